
/*
 * Wraps one RspQryHQSnapshot in a settable HQ property backed by a field.
 */
namespace Prironor.DataModel.Hq.Rsponse
{
    public class TradeHQCode
    {

        private RspQryHQSnapshot _HQ;

        public RspQryHQSnapshot HQ
        {
            get { return _HQ; }
            set { _HQ = value; }
        }
    }
}
