/*
 * The response to a token data request, holding the returned token.
 */
using GALBENO.API.Identity.Client.NetCore.Domain;

namespace GALBENO.API.Identity.Client.NetCore.Response
{
	public class TokenDataGetRs
	{
		public AuthToken Token { get; set; }
	}
}
