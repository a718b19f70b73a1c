/*
 * Configuration for SubscriptionServiceProxy: BaseUrl prefixes the lookup URLs and SignedAuthValue
 * is sent as the BHSigned header.
 */
namespace GALBENO.API.Subscriptions.Client.NetCore
{
    public class SubscriptionProxySettings
    {
        public string SignedAuthValue { get; set; }
        public string BaseUrl { get; set; }
        public string RelativeGroupInfoServiceApi { get; set; }
        public string RelativeGroupInfoServiceWithUserApi { get; set; }
    }
}
