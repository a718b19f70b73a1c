/*
 * Input for GetClientMappingsByTypeAndTarget: TypeDesc and Target fill the URL path, and
 * CorrelationID becomes a header.
 */
namespace GALBENO.API.Subscriptions.Client.NetCore.Request
{
    public class ClientMappingsByTypeAndTargetRq
    {
        public string TypeDesc { get; set; }
        public string Target { get; set; }
        public string CorrelationID { get; set; }
    }

}
