/*
 * Holds a response's status code plus its X-Correlation-ID, X-Request-ID, X-Api-Version and
 * X-Deprecated header values.
 */
using System.Net;

namespace GALBENO.API.Subscriptions.Client.NetCore.Domain
{
    public class ApiResponseHeader
    {
        public HttpStatusCode StatusCode { get; set; }
        public string CorrelationID { get; set; }
        public string RequestID { get; set; }
        public string ApiVerion { get; set; }
        public bool IsDeprecated { get; set; }
    }

}
