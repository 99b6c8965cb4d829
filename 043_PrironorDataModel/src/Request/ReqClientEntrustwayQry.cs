/*
 * Carries only a request number, which defaults to zero if unset.
 */
namespace Prironor.DataModel.Request
{
    public class ReqClientEntrustwayQry
    {
        public int RequestID { get; set; }
    }
}
