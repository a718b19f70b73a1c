/*
 * A request naming an error type and a processing area to trigger, plus an unauthorized scheme and
 * a correlation ID.
 */
using GALBENO.API.Identity.Client.NetCore.Domain;

namespace GALBENO.API.Identity.Client.NetCore.Request
{
	public class ErrorInvocationRq
	{
		public ApiInvocationType Type { get; set; }
		public ApiInvocationArea Area { get; set; }
		public AuthorizationSchemeTypes UnauthorizedScheme { get; set; }
		public string CorrelationID { get; set; }
	}
}
