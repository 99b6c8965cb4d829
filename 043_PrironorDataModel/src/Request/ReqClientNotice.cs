/*
 * Carries only a request number, defaulting to zero when never assigned.
 */
namespace Prironor.DataModel.Request
{
    public class ReqClientNotice
    {
        public int RequestID { get; set; }
    }
}
