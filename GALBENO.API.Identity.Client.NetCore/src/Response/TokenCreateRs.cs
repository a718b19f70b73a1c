/*
 * The response to a token create request, holding the created token.
 */
using GALBENO.API.Identity.Client.NetCore.Domain;

namespace GALBENO.API.Identity.Client.NetCore.Response
{
	public class TokenCreateRs
	{
		public AuthToken Token { get; set; }
	}
}
