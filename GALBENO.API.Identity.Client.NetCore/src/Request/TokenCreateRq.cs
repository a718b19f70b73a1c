/*
 * A request to create a token for a scope and subscope, with a correlation ID and a list of
 * name/value parameters.
 */
using System.Collections.Generic;
using GALBENO.API.Identity.Client.NetCore.Domain;

namespace GALBENO.API.Identity.Client.NetCore.Request
{
	public class TokenCreateRq
	{
		public string Scope { get; set; }
		public string SubScope { get; set; }
		public string CorrelationID { get; set; }

		public List<ApiParameter> Parameters { get; set; }
	}
}
