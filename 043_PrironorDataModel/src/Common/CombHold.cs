/*
 * Pairs a command id with one hold response record and its trade results; the constructor makes
 * both the collection and the record non-null from the start.
 */
using System.Collections.ObjectModel;
using Prironor.DataModel.Rsponse;

namespace Prironor.DataModel.Common
{
    public class CombHold
    {
        public string CmdId { get; set; }
        public RspQryHold hold { get; set; }

        //成交结果
        public ObservableCollection<CombTrade> TradeInfo { get; set; }

        public CombHold()
        {
            TradeInfo = new ObservableCollection<CombTrade>();
            hold = new RspQryHold();
        }
    }
}
