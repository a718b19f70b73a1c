/*
 * A request to fetch a token by ID within a scope and subscope.
 */
namespace GALBENO.API.Identity.Client.NetCore.Request
{
	public class TokenGetRq
	{
		public string Scope { get; set; }
		public string SubScope { get; set; }
		public string TokenID { get; set; }
		public string CorrelationID { get; set; }
	}
}
