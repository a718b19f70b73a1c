/*
 * A simple pair of an error code string and a message.
 */
namespace GALBENO.API.Identity.Client.NetCore.Domain
{
    public class ResponseStatus
    {
        public string ErrorCode { get; set; }

        public string Message { get; set; }
    }
}
