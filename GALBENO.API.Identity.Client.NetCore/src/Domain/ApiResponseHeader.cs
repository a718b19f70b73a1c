using System.Net;

namespace GALBENO.API.Identity.Client.NetCore.Domain
{
	/// <summary>
	/// Details read from the response headers; StatusCode tells how the call ended even when Data
	/// is missing.
	/// </summary>
	public class ApiResponseHeader
	{
		/// <summary>
		/// Should match the HTTP code when the response was completed. This can be used to deal with broken
		/// middleware that modifies the HTTP status codes.
		/// </summary>
		public HttpStatusCode StatusCode { get; set; }

		/// <summary>
		/// correlationID is set by APIs when a valid correlationID is not supplied in the request.
		/// The correlationID used by the Client is also used by the API for all server side logging along with responses.
		/// </summary>
		public string CorrelationID { get; set; }

		/// <summary>
		/// RequestId should be a unique identifier across all requests across all API's and should
		/// be included in all responses to aid in diagnostics.  The API Client SDK may log responses
		/// along with the corresponding requestId for logging and diagnostic purposes.
		/// </summary>
		public string RequestID { get; set; }

		/// <summary>
		/// The current API Contract Version for the API, using YYYY-MM-DD to capture the version date.
		/// </summary>
		public string ApiVerion { get; set; }

		/// <summary>
		/// A flag indicating the API has marked the API Version as Deprecated.
		/// </summary>
		public bool IsDeprecated { get; set; }
	}
}
