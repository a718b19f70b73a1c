/*
 * Input for GetFormTemplateMappingsByNationalID: NationalID goes into the URL, CorrelationID into
 * a header.
 */
namespace GALBENO.API.Subscriptions.Client.NetCore.Request
{
    public class SubscriberFormTemplateClientMapRq
    {
        public string CorrelationID { get; set; }
        public int NationalID { get; set; }
    }
}
