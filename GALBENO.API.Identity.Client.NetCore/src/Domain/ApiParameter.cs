/*
 * A name/value string pair, used for request parameters and for claims.
 */
namespace GALBENO.API.Identity.Client.NetCore.Domain
{
	public class ApiParameter
	{
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
