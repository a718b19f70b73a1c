/*
 * One error entry: a code string and a readable message.
 */
namespace GALBENO.API.Subscriptions.Client.NetCore.Domain
{
    public class APIResponseError
    {
        public string Code { get; set; }
        public string Message { get; set; }

    }


}
