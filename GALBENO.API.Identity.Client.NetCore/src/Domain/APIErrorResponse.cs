/*
 * Holds the error list that GetFirstError takes its first entry from.
 */
using System.Collections.Generic;

namespace GALBENO.API.Identity.Client.NetCore.Domain
{
	public class APIErrorResponse
	{
		public List<APIResponseError> Errors { get; set; }
	}
}
