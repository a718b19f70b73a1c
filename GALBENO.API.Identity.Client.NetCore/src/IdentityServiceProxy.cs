/*
 * Wraps an identity web API behind async methods that each build an endpoint URL from
 * Settings.BaseUrl and request fields, then delegate to the shared Call method. Call serializes
 * the request with ServiceStack, attaches Accept, Authorization and correlation headers, sends it,
 * and sorts the outcome by status code into Data or ErrorResponse on an APIClientResponse.
 * GetHeaderValues copies selected response headers into ApiResponseHeader for every completed
 * exchange. Settings has a public setter and is read anew by each endpoint method, so changes
 * apply to later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using GALBENO.API.Identity.Client.NetCore.Domain;
using GALBENO.API.Identity.Client.NetCore.Request;
using GALBENO.API.Identity.Client.NetCore.Response;
using ServiceStack;

namespace GALBENO.API.Identity.Client.NetCore
{
    public class IdentityServiceProxy
    {
        /// <summary>
        /// Every setting is empty here, so each endpoint method throws "Missing AppSetting" until
        /// Settings is replaced with a usable BaseUrl.
        /// </summary>
        public IdentityServiceProxy()
        {
            Settings = new IdentityProxySettings
            {
                AuthScheme = string.Empty,
                AuthValue = string.Empty,
                BaseUrl = string.Empty
            };
        }

        /// <summary>
        /// The settings object is stored as given; if it is null, endpoint methods throw
        /// NullReferenceException when they read BaseUrl.
        /// </summary>
        public IdentityServiceProxy(IdentityProxySettings settings)
        {
            Settings = settings;
        }

        public IdentityProxySettings Settings { get; set; }

        /// <summary>
        /// Returns BaseUrl unchanged once it is non-empty and parses as an absolute Uri; a relative
        /// or whitespace-only value makes the Uri constructor throw, and that error becomes the
        /// inner exception of "Invalid AppSetting".
        /// </summary>
        private string GetIdentityApiUrlOrThrow()
        {
            string identityApiUrl = this.Settings.BaseUrl;

            if (!string.IsNullOrEmpty(identityApiUrl))
            {
                try
                {
                    new Uri(identityApiUrl);
                }
                catch (Exception ex)
                {
                    throw new Exception("Invalid AppSetting \"IdentityAPIUrl\"", ex);
                }
            }
            else
            {
                throw new Exception("Missing AppSetting \"IdentityAPIUrl\"");
            }

            return identityApiUrl;
        }

        /// <summary>
        /// Passing null scheme and value means no Authorization header is added.
        /// </summary>
        public async Task<APIClientResponse<T>> Call<T>(string uri, string method, object requestObj, string correlationID)
        {
            return await Call<T>(uri, method, requestObj, correlationID, null, null);
        }

        /// <summary>
        /// Generic Call method supporting most useful Rest HTTP Methods (GET, PUT, POST, DELETE)
        /// </summary>
        /// <typeparam name="T">return object type</typeparam>
        /// <param name="uri">fully-qualified endpoint full address (excluding parameters)</param>
        /// <param name="method">HTTP Request Type, or 'verb' (currently GET/PUT/POST/DELETE)</param>
        /// <param name="requestObj">Request </param>
        /// <param name="correlationID">ID that client application would like to attach to the logging
        /// and any subsequent calls IAM might make to other APIs they propagate unchanged.</param>
        /// <returns>API Response (with any subsequent Error info) from IAM application.</returns>
        public async Task<APIClientResponse<T>> Call<T>(string uri, string method, object requestObj, string correlationID, string authorizationScheme, string authorizationValue)
        {
            // The request is serialized for every verb, but the bytes are only sent for verbs
            // other than GET and DELETE.
            string requestJson = requestObj.ToJson();

            var requestData = UTF8Encoding.UTF8.GetBytes(requestJson);

            string responseJson = null;

            // must default this to something other than ok
            HttpStatusCode statusCode = HttpStatusCode.ServiceUnavailable;
            APIClientResponse<T> result = new APIClientResponse<T>();

            HttpResponseMessage responseMessage;

            // Upper-casing lets "post" or "get" equal HttpMethod.Post or HttpMethod.Get in the
            // body check below. These constructors run outside the try block, so a malformed uri
            // or method throws to the caller instead of producing a 500 result.
            var httpRequestMessage = new HttpRequestMessage
            {
                Method = new HttpMethod(method.ToUpper()),
                RequestUri = new Uri(uri)
            };

            httpRequestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // The header is added only when a scheme is given; a null value becomes an empty
            // parameter, e.g. scheme "Bearer" with null value sends "Bearer" alone.
            if (!string.IsNullOrWhiteSpace(authorizationScheme))
            {
                httpRequestMessage.Headers.Authorization =
                    new AuthenticationHeaderValue(authorizationScheme, authorizationValue ?? string.Empty);
            }

            if (!string.IsNullOrWhiteSpace(correlationID))
            {
                httpRequestMessage.Headers.Add("X-Correlation-ID", correlationID);
            }

            // POST, PUT and any other verb except GET and DELETE carry the JSON body with a JSON
            // content type.
            if (!(httpRequestMessage.Method == HttpMethod.Get || httpRequestMessage.Method == HttpMethod.Delete))
            {
                httpRequestMessage.Content = new ByteArrayContent(requestData);
                httpRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");
            }

            try
            {
                // A new HttpClient is created and disposed for each call. SendAsync by default
                // buffers the whole response body before returning, which is why the content can
                // still be read after the client is disposed.
                using (var httpClient = new HttpClient())
                {
                    responseMessage = await httpClient.SendAsync(httpRequestMessage);
                }

                responseJson = await responseMessage.Content.ReadAsStringAsync();
                statusCode = responseMessage.StatusCode;

                result.HeaderInfo = this.GetHeaderValues(responseMessage);
            }
            catch (Exception)
            {
                // A failure while sending, reading or taking headers is reported as status 500
                // with an empty body and a default header object, so it flows into the error
                // branch below and the exception details are dropped.
                statusCode = HttpStatusCode.InternalServerError;
                responseJson = string.Empty;
                result.HeaderInfo = new ApiResponseHeader();
            }

            // Only 200 and 201 fill Data. A body that fails to parse leaves Data at its default and
            // sets ErrorResponse with the parse error, so callers can tell it from an empty success.
            if (statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.Created)
            {
                try {
                    // first lets attempt to deserialize to the expected POCO
                    result.Data = responseJson.FromJson<T>();
                }
                catch (Exception deSerializationEx) {
                    // Code takes the exception's type name and Message its text, while Data stays
                    // at the default for T.
                    result.ErrorResponse = new APIErrorResponse
                    {
                        Errors = new List<APIResponseError>
                        {
                            new APIResponseError { Code = deSerializationEx.GetType().Name, Message = deSerializationEx.Message }
                        }
                    };
                }
            }
            else if (statusCode == HttpStatusCode.BadRequest || statusCode == HttpStatusCode.InternalServerError || statusCode == HttpStatusCode.NotFound)
            {
                // Bodies of 400, 404 and 500 responses are read as ServiceStack ResponseStatus. If
                // parsing throws, the error is swallowed and Errors ends up null rather than an
                // empty list.
                ResponseStatus errorResult = null;

                try {
                    errorResult = responseJson.FromJson<ResponseStatus>();
                }
                catch (Exception) {
                }

                result.ErrorResponse = new APIErrorResponse
                {
                    Errors = errorResult != null ? new List<APIResponseError>
                    {
                        new APIResponseError
                        {
                            Code = errorResult.ErrorCode,
                            Message = errorResult.Message
                        }
                    } : null
                };
            }
            else
            {
                // Any other status, such as 401, 403 or 503, yields an empty Errors list and no
                // Data; the actual status is only visible through HeaderInfo.StatusCode.
                result.ErrorResponse = new APIErrorResponse
                {
                    Errors = new List<APIResponseError>()
                };
            }

            return result;
        }

        /// <summary>
        /// Capture a subset of relevant response headers into a convenient object.
        /// </summary>
        /// <param name="response"></param>
        public ApiResponseHeader GetHeaderValues(HttpResponseMessage response)
        {
            // Each header value defaults to an empty string when absent, and only the first value
            // of a repeated header is kept.
            var requestIDHeader = string.Empty;
            var correlationIDHeader = string.Empty;
            var apiVersionHeader = string.Empty;
            var isDeprecated = string.Empty;

            if (response.Headers.Contains("X-Correlation-ID"))
            {
                correlationIDHeader = response.Headers.GetValues("X-Correlation-ID")
                    .FirstOrDefault() ?? string.Empty;
            }

            if (response.Headers.Contains("X-Api-Version"))
            {
                apiVersionHeader = response.Headers.GetValues("X-Api-Version").FirstOrDefault() ??
                                   string.Empty;
            }

            if (response.Headers.Contains("X-Request-ID"))
            {
                requestIDHeader = response.Headers.GetValues("X-Request-ID").FirstOrDefault() ??
                                  string.Empty;
            }

            if (response.Headers.Contains("X-Deprecated"))
            {
                isDeprecated = response.Headers.GetValues("X-Deprecated")
                                   .FirstOrDefault() ?? string.Empty;
            }

            bool isDeprecatedParsed = false;
            // bool.TryParse accepts "true" or "false" in any letter case, so "True" gives true,
            // while "1", "yes" or a missing header leave false.
            bool.TryParse(isDeprecated, out isDeprecatedParsed);

            // StatusCode here is the raw response status, matching the statusCode that Call uses
            // for branching when the exchange completes.
            return new ApiResponseHeader
            {
                ApiVerion = apiVersionHeader,
                CorrelationID = correlationIDHeader,
                RequestID = requestIDHeader,
                StatusCode = response.StatusCode,
                IsDeprecated = isDeprecatedParsed
            };
        }

        /// <summary>
        /// With base URL B, Scope a and SubScope b this posts to B/api/a/b/access/token/validate;
        /// the values are inserted without escaping, and the configured auth header is always sent.
        /// </summary>
        public async Task<APIClientResponse<TokenValidationRs>> ValidateToken(TokenValidationRq request)
        {
            return await this.Call<TokenValidationRs>(
                string.Format("{0}/api/{1}/{2}/access/token/validate", this.GetIdentityApiUrlOrThrow(),
                    request.Scope, request.SubScope), "POST", request, request.CorrelationID,
                    this.Settings.AuthScheme, this.Settings.AuthValue);
        }

        public async Task<APIClientResponse<TokenCreateRs>> CreateToken(TokenCreateRq request)
        {
            // Delegates with authenticate false, so token creation sends no Authorization header
            // by default.
            return await this.CreateToken(request, false);
        }

        public async Task<APIClientResponse<TokenCreateRs>> CreateToken(TokenCreateRq request, bool authenticate)
        {
            // When authenticate is false, both auth arguments are null and Call skips the
            // Authorization header entirely.
            return await this.Call<TokenCreateRs>(
                string.Format("{0}/api/{1}/{2}/access/token", this.GetIdentityApiUrlOrThrow(),
                    request.Scope, request.SubScope), "POST", request, request.CorrelationID,
                    authenticate ? this.Settings.AuthScheme : null, authenticate ? this.Settings.AuthValue : null);
        }

        public async Task<APIClientResponse<TokenDataGetRs>> GetTokenData(TokenDataGetRq request)
        {
            // As a GET, only Scope, SubScope, TokenID and CorrelationID reach the server; the rest
            // of the request object is serialized but not sent.
            return await this.Call<TokenDataGetRs>(
                string.Format("{0}/api/{1}/{2}/access/token/{3}/data", this.GetIdentityApiUrlOrThrow(),
                    request.Scope, request.SubScope, request.TokenID), "GET", request, request.CorrelationID,
                    this.Settings.AuthScheme, this.Settings.AuthValue);
        }

        public async Task<APIClientResponse<ErrorInvocationRs>> GetError(ErrorInvocationRq request)
        {
            // This route has no scope segments, e.g. Area x and Type y give
            // B/api/diagnostics/error/x/y.
            return await this.Call<ErrorInvocationRs>(
                string.Format("{0}/api/diagnostics/error/{1}/{2}", this.GetIdentityApiUrlOrThrow(),
                    request.Area, request.Type), "GET", request, request.CorrelationID,
                    this.Settings.AuthScheme, this.Settings.AuthValue);
        }

        public async Task<APIClientResponse<TokenGetRs>> GetAuthData(TokenGetRq request)
        {
            // Same route as GetTokenData without the trailing /data segment, also sent as a GET
            // with the configured auth header.
            return await this.Call<TokenGetRs>(
                string.Format("{0}/api/{1}/{2}/access/token/{3}", this.GetIdentityApiUrlOrThrow(),
                    request.Scope, request.SubScope, request.TokenID), "GET", request, request.CorrelationID,
                    this.Settings.AuthScheme, this.Settings.AuthValue);
        }
    }
}
