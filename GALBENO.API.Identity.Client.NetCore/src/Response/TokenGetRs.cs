/*
 * The response to a token get request, holding the returned token.
 */
using GALBENO.API.Identity.Client.NetCore.Domain;

namespace GALBENO.API.Identity.Client.NetCore.Response
{
	public class TokenGetRs
	{
		public AuthToken Token { get; set; }
	}
}
