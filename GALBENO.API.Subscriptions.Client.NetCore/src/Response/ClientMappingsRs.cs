/*
 * Response body for GetClientMappingsByTypeAndTarget, deserialized into Data on 200 or 201.
 */
using GALBENO.API.Subscriptions.Client.NetCore.Domain;
using System.Collections.Generic;

namespace GALBENO.API.Subscriptions.Client.NetCore.Response
{
    public class ClientMappingsRs
    {
        public List<ClientMap> ClientMappings { get; set; }

    }
}
