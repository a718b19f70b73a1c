/*
 * A request to validate a token string for a scope, subscope and audience, with a correlation ID.
 */
namespace GALBENO.API.Identity.Client.NetCore.Request
{
	public class TokenValidationRq
	{
		public string Scope { get; set; }
		public string SubScope { get; set; }
		public string Token { get; set; }
		public string Audience { get; set; }
		public string CorrelationID { get; set; }
	}
}
