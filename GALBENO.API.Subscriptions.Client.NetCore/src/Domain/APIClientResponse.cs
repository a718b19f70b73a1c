using System.Linq;

namespace GALBENO.API.Subscriptions.Client.NetCore.Domain
{
    /// <summary>
    /// Data is filled only on success; ErrorResponse is set on failure statuses and when a success
    /// body can't be read.
    /// </summary>
    public class APIClientResponse<T>
    {
        public APIClientResponse()
        {
            this.HeaderInfo = new ApiResponseHeader();
        }
        public T Data { get; set; }
        public APIErrorResponse ErrorResponse { get; set; }

        public ApiResponseHeader HeaderInfo { get; set; }

        /// <summary>
        /// Returns the first error
        /// </summary>
        /// <returns>APIResponseError: the first error</returns>
        public APIResponseError GetFirstError()
        {
            if (this.ErrorResponse != null && this.ErrorResponse.Errors != null)
                return this.ErrorResponse.Errors.FirstOrDefault();
            else
                return null;
        }

    }


}
