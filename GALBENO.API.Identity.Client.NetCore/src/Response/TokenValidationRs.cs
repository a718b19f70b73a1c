/*
 * Wraps a validation result and looks up a claim value by name.
 */
using System.Linq;
using GALBENO.API.Identity.Client.NetCore.Domain;

namespace GALBENO.API.Identity.Client.NetCore.Response
{
	public class TokenValidationRs
	{
		public TokenValidationResult Result { get; set; }

		public string GetClaimValue(string claimId)
		{
			if (Result != null &&
				Result.Claims != null)
			{
				// Both names are lowercased before comparing, so "Role" matches "role"; a missing
				// result, claim list, claim or value gives an empty string.
				var claim = Result.Claims.FirstOrDefault(c => c.Name.ToLower() == claimId.ToLower());
				if (claim != null)
					return claim.Value ?? string.Empty;
			}

			return string.Empty;
		}
	}
}
