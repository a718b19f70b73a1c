/*
 * Error body shape that Call parses on 400, 404 and 500 statuses.
 */
namespace GALBENO.API.Subscriptions.Client.NetCore.Domain
{
    public class ResponseStatus
    {
        public string ErrorCode { get; set; }
        public string Message { get; set; }
    }
}
