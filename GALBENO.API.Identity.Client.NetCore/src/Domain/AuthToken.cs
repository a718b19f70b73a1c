/*
 * The token carried by the create, get and data-get responses; Expires and IssuedAt are plain
 * longs.
 */
namespace GALBENO.API.Identity.Client.NetCore.Domain
{
	public class AuthToken
	{
		public string Id { get; set; }

		public string Type { get; set; }

		public string Value { get; set; }

		public long Expires { get; set; }

		public long IssuedAt { get; set; }
	}
}
