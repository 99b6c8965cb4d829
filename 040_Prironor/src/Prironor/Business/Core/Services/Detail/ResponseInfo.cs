/*
 * Carries the error code, error text and finish flag of one response.
 */
namespace Prironor.Business.Core.Services.Detail {
    public class ResponseInfo {
        public int ErrorNo;
        public string ErrorInfo;
        public bool isFinish;
    }
}
