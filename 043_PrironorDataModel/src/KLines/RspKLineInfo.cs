/*
 * Holds a request id, a list of KLineData items and a separate last item, with both created at
 * construction.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.KLines
{
    public class RspKLineInfo
    {
        public int RequestID {
            get;
            set;
        }

        public List<KLineData> KLineDataList;

        public KLineData LastKLineData;

        public RspKLineInfo()
        {
            this.KLineDataList = new List<KLineData>();
            // A fresh instance is placed here, so reading the last item before any data arrives
            // gives an empty object, not null.
            this.LastKLineData = new KLineData();
        }
    }
}
