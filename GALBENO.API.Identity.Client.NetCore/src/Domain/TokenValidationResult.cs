/*
 * The outcome of a token check: an authenticated flag, name/value claims and a reason string.
 */
using System.Collections.Generic;

namespace GALBENO.API.Identity.Client.NetCore.Domain
{
	public class TokenValidationResult
	{
		public bool IsAuthenticated { get; set; }
		public List<ApiParameter> Claims { get; set; }
		public string Reason { get; set; }
	}
}
