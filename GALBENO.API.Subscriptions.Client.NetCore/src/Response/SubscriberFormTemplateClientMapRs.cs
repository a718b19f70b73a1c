/*
 * Response body for GetFormTemplateMappingsByNationalID; its TemplateMaps list is deserialized
 * from the returned JSON.
 */
using System.Collections.Generic;
using GALBENO.API.Subscriptions.Client.NetCore.Domain;

namespace GALBENO.API.Subscriptions.Client.NetCore.Response
{
    public class SubscriberFormTemplateClientMapRs
    {
        public List<SubscriberFormTemplateClientMap> TemplateMaps { get; set; }
    }
}
