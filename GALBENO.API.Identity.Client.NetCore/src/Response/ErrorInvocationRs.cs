/*
 * The response to an error invocation, holding a single string value.
 */
namespace GALBENO.API.Identity.Client.NetCore.Response
{
	public class ErrorInvocationRs
	{
		public string Value { get; set; }
	}
}
