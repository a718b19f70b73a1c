/*
 * A single error entry: a code string and a message string.
 */
namespace GALBENO.API.Identity.Client.NetCore.Domain
{
	public class APIResponseError
	{
		public string Code { get; set; }

		public string Message { get; set; }
	}
}
