/*
 * Holds a typed result with its error list and header details; the constructor creates HeaderInfo,
 * so it starts out non-null.
 */
using System.Linq;

namespace GALBENO.API.Identity.Client.NetCore.Domain
{
	public class APIClientResponse<T>
	{
		public APIClientResponse()
		{
			HeaderInfo = new ApiResponseHeader();
		}

		public T Data { get; set; }
		public APIErrorResponse ErrorResponse { get; set; }
		public ApiResponseHeader HeaderInfo { get; set; }

		/// <summary>
		/// Returns null when there is no error response, no error list, or the list is empty.
		/// </summary>
		public APIResponseError GetFirstError()
		{
			if (ErrorResponse != null &&
				ErrorResponse.Errors != null)
			{
				return ErrorResponse.Errors.FirstOrDefault();
			}

			return null;
		}
	}
}
