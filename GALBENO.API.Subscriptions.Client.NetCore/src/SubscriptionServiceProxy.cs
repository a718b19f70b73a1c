/*
 * Sends JSON requests to the subscription service and wraps each reply in an APIClientResponse.
 * The two lookup methods build a URL from Settings.BaseUrl, which GetSubscriptionApiUrlOrThrow
 * checks, then pass it to Call along with the request's CorrelationID and
 * Settings.SignedAuthValue. Call builds the HTTP message and its headers, sends it through a new
 * HttpClient and reads the header values through GetHeaderValues. It then sorts the reply by
 * status: 200 and 201 fill Data, 400, 404 and 500 parse a ResponseStatus body into ErrorResponse,
 * and any other status gets an empty error list. Settings must hold a valid absolute BaseUrl
 * before any lookup runs.
 */
using GALBENO.API.Subscriptions.Client.NetCore;
using GALBENO.API.Subscriptions.Client.NetCore.Domain;
using GALBENO.API.Subscriptions.Client.NetCore.Request;
using GALBENO.API.Subscriptions.Client.NetCore.Response;
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace GALBENO.API.Subscriptions.Client.NetCore
{
    public class SubscriptionServiceProxy
    {
        /// <summary>
        /// BaseUrl starts empty, so every lookup throws until Settings is replaced or filled in.
        /// </summary>
        public SubscriptionServiceProxy()
        {
            Settings = new SubscriptionProxySettings()
            {
                SignedAuthValue = string.Empty,
                BaseUrl = string.Empty
            };
        }

        /// <summary>
        /// Keeps a reference to the given object, so later changes to it are seen by the lookups.
        /// </summary>
        public SubscriptionServiceProxy(SubscriptionProxySettings settings)
        {
            Settings = settings;
        }
        public SubscriptionProxySettings Settings { get; set; }

        /// <summary>
        /// Returns BaseUrl unchanged once it passes the checks. A null or empty value throws the
        /// Missing error, and text the Uri constructor rejects, such as a relative path, throws the
        /// Invalid error wrapping the cause.
        /// </summary>
        private string GetSubscriptionApiUrlOrThrow()
        {
            string subscriptionApiUrl = Settings.BaseUrl;
            if (!String.IsNullOrEmpty(subscriptionApiUrl))
            {
                try
                {
                    // The Uri is built only to validate the text and is then discarded.
                    new Uri(subscriptionApiUrl);
                }
                catch (Exception ex)
                {
                    throw new Exception("Invalid AppSetting \"SubscriptionAPIUrl\"", ex);
                }
            }
            else
            {
                throw new Exception("Missing AppSetting \"SubscriptionAPIUrl\"");
            }
            return subscriptionApiUrl;
        }

        #region web calls
        /// <summary>
        /// Sends the request with no BHSigned header and no Authorization header.
        /// </summary>
        public async Task<APIClientResponse<T>> Call<T>(string uri, string method, object requestObj, string correlationID)
        {
            return await Call<T>(uri, method, requestObj, correlationID, null, null);
        }

        /// <summary>
        /// Network and read failures don't throw; they become a 500. An invalid uri, a null method
        /// or a failed serialization still throws, because those steps run before the try block.
        /// </summary>
        public async Task<APIClientResponse<T>> Call<T>(string uri, string method, object requestObj, string correlationID, string signedAuthValue, string apiKey)
        {
            string requestString = requestObj.ToJson();
            byte[] requestContent = Encoding.UTF8.GetBytes(requestString);
            string responseJson = null;
            // Placeholder status; both paths through the try block overwrite it before it is
            // checked.
            HttpStatusCode statusCode = HttpStatusCode.ServiceUnavailable;
            APIClientResponse<T> rs = new APIClientResponse<T>();

            // Upper-casing lets callers pass "get" or "Get" and still match the HttpMethod.Get
            // comparison that decides whether a body is attached.
            var request = new HttpRequestMessage
            {
                Method = new HttpMethod(method.ToUpper()),
                RequestUri = new Uri(uri)

            };
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            if ((!String.IsNullOrWhiteSpace(signedAuthValue)))
            {
                request.Headers.Add("BHSigned", signedAuthValue);
            }

            if (!String.IsNullOrWhiteSpace(apiKey))
            {
                // The Basic credentials are the key followed by a colon and an empty password; for
                // key abc the header value is the Base64 of "abc:", which is YWJjOg==.
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(String.Format("{0}:", apiKey))));
            }

            if (!String.IsNullOrWhiteSpace(correlationID))
            {
                request.Headers.Add("X-Correlation-ID", correlationID);
            }

            // GET and DELETE carry no body, so the serialized request is sent only for other
            // methods such as POST or PUT.
            if (request.Method != HttpMethod.Get && request.Method != HttpMethod.Delete)
            {
                request.Content = new ByteArrayContent(requestContent);
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }

            try
            {
                HttpResponseMessage response = null;
                using (var client = new HttpClient())
                {
                    response = await client.SendAsync(request);
                }
                responseJson = await response.Content.ReadAsStringAsync();
                statusCode = response.StatusCode;//test for error status, else extract object from response
                rs.HeaderInfo = GetHeaderValues(response);
            }
            catch (Exception)
            {
                // Any failure to send or read is reported as a 500 with an empty body, so it takes
                // the same error branch as a real server error.
                statusCode = HttpStatusCode.InternalServerError;
                responseJson = string.Empty;
                rs.HeaderInfo = new ApiResponseHeader();
            }

            // Only 200 and 201 fill Data; a body that fails to deserialize leaves Data at its
            // default and sets ErrorResponse with the deserialization error.
            if (statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.Created)
            {
                try
                {
                    rs.Data = responseJson.FromJson<T>();
                }
                catch (Exception ex)
                {
                    // The exception type name becomes the error Code, so callers can tell a parse
                    // failure from a service error.
                    rs.ErrorResponse = new APIErrorResponse() { Errors = new List<APIResponseError>() { new APIResponseError() { Code = ex.GetType().Name, Message = ex.Message } } };
                }
            }
            else if ((statusCode == System.Net.HttpStatusCode.BadRequest || statusCode == System.Net.HttpStatusCode.InternalServerError) || statusCode == System.Net.HttpStatusCode.NotFound)
            {
                ResponseStatus errorStatus = null;
                try
                {
                    // If the body can't be parsed, errorStatus stays null, so Errors ends up null
                    // rather than empty.
                    errorStatus = responseJson.FromJson<ResponseStatus>(); //deserialize exception
                }
                catch (Exception)
                {
                }

                List<APIResponseError> errors = errorStatus != null
                                                    ?
                                                    new List<APIResponseError>(new APIResponseError[] {
                                                                                                            new APIResponseError() { Code = errorStatus.ErrorCode, Message = errorStatus.Message }
                                                                                                            }
                                                                                )
                                                    : null;
                rs.ErrorResponse = new APIErrorResponse() { Errors = errors };
            }
            else
            {
                // Other statuses, such as 401 or 204, get an empty list, so GetFirstError returns
                // null and only HeaderInfo.StatusCode shows the cause.
                rs.ErrorResponse = new APIErrorResponse() { Errors = new List<APIResponseError>() };
            }

            return rs;
        }

        /// <summary>
        /// Headers that are missing become empty strings, and only the first value of each header
        /// is kept. IsDeprecated is true only when X-Deprecated parses as a boolean true, so "True"
        /// gives true while "yes" or no header gives false.
        /// </summary>
        public ApiResponseHeader GetHeaderValues(HttpResponseMessage response)
        {

            string requestID = string.Empty;
            string correlationID = string.Empty;
            string apiVersion = string.Empty;
            string strIsDeprecated = string.Empty;
            if (response.Headers.Contains("X-Correlation-ID"))
            {
                correlationID = response.Headers.GetValues("X-Correlation-ID").FirstOrDefault() ?? string.Empty;
            }
            if (response.Headers.Contains("X-Api-Version"))
            {
                apiVersion = response.Headers.GetValues("X-Api-Version").FirstOrDefault() ?? string.Empty;
            }
            if (response.Headers.Contains("X-Request-ID"))
            {
                requestID = response.Headers.GetValues("X-Request-ID").FirstOrDefault() ?? string.Empty;
            }
            if (response.Headers.Contains("X-Deprecated"))
            {
                strIsDeprecated = response.Headers.GetValues("X-Deprecated").FirstOrDefault() ?? string.Empty;
            }
            bool isDeprecated = false;
            Boolean.TryParse(strIsDeprecated, out isDeprecated);
            return new ApiResponseHeader()
            {
                ApiVerion = apiVersion,
                CorrelationID = correlationID,
                RequestID = requestID,
                StatusCode = response.StatusCode,
                IsDeprecated = isDeprecated

            };
        }

        #endregion

        #region Lookup Calls

        /// <summary>
        /// With BaseUrl B and NationalID 42, the URL is
        /// B/signup/api/forms/templates/nat/42/clientmap; the request goes out as a GET, so its
        /// body is not sent.
        /// </summary>
        public async Task<APIClientResponse<SubscriberFormTemplateClientMapRs>> GetFormTemplateMappingsByNationalID(SubscriberFormTemplateClientMapRq request) 
        {
            string url = String.Format("{0}/{1}/api/forms/templates/nat/{2}/clientmap",
                                                this.GetSubscriptionApiUrlOrThrow(),
                                                "signup",
                                                request.NationalID
                                                );
            // An empty apiKey means no Authorization header is added; only BHSigned is added, and
            // only when SignedAuthValue is set.
            return await this.Call<SubscriberFormTemplateClientMapRs>(url, "GET", request, request.CorrelationID, this.Settings.SignedAuthValue, String.Empty);
        }

        public async Task<APIClientResponse<ClientMappingsRs>> GetClientMappingsByTypeAndTarget(ClientMappingsByTypeAndTargetRq request)
        {

            // Unlike the template lookup, this path has no signup segment; TypeDesc and Target are
            // placed into the path as given.
            string url = String.Format("{0}/api/client/mappings/type/{1}/target/{2}",
                                                this.GetSubscriptionApiUrlOrThrow(),
                                                request.TypeDesc,
                                                request.Target
                                                );
            return await this.Call<ClientMappingsRs>(url, "GET", request, request.CorrelationID, this.Settings.SignedAuthValue, String.Empty);
        }

        #endregion

    }

}
