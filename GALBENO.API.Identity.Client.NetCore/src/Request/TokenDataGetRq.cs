/*
 * A request to fetch token data by token ID within a scope and subscope.
 */
namespace GALBENO.API.Identity.Client.NetCore.Request
{
	public class TokenDataGetRq
	{
		public string Scope { get; set; }
		public string SubScope { get; set; }
		public string CorrelationID { get; set; }
		public string TokenID { get; set; }
	}
}
