/*
 * Error list that Call fills when a request does not succeed.
 */
using System.Collections.Generic;

namespace GALBENO.API.Subscriptions.Client.NetCore.Domain
{
    public class APIErrorResponse
    {
        public List<APIResponseError> Errors { get; set; }

    }
}
