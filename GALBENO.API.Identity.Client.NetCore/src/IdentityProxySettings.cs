/*
 * Plain mutable holder for three string settings, each null until a caller assigns it.
 */
using ServiceStack;

namespace GALBENO.API.Identity.Client.NetCore
{
    public class IdentityProxySettings
    {
        public string AuthValue { get; set; } = null;
        public string AuthScheme { get; set; } = null;
        public string BaseUrl { get; set; } = null;
    }
}
