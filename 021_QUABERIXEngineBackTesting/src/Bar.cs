/*
 * Builds and updates one price bar (time, OHLC, volume, limit prices, settlement and a tag) for
 * back-testing. A bar can start empty, flat at a previous close, from a KLineInfo, or from a
 * comma-separated line. ToString writes the fields from open through tag as comma-terminated text,
 * without the time. updateBar folds quote snapshots into a given bar one at a time.
 */
using QUABERIX.Common.Models;
using System;
using System.Linq;
using System.Text;

namespace QUABERIX.Engine.BackTesting
{
    public class Bar
    {
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime time;

        /// <summary>
        /// 开盘
        /// </summary>
        public double open;

        /// <summary>
        /// 最高
        /// </summary>
        public double high;

        /// <summary>
        /// 最低
        /// </summary>
        public double low;

        /// <summary>
        /// 收盘
        /// </summary>
        public double close;

        /// <summary>
        /// 成交量
        /// </summary>
        public double volume;

        public double limit_up;

        public double limit_down;

        public double preClose;

        /// <summary>
        /// 原始撮合时间段
        /// </summary>
        public string tag;

        /// <summary>
        /// 两次主力切换期间K线基差
        /// </summary>
        public double basis_spread;

        /// <summary>
        /// 结算价
        /// </summary>
        public double settlement;

        /// <summary>
        /// 前结算价
        /// </summary>
        public double prev_settlement;

        public Bar()
        {
            tag = String.Empty;
        }

        /// <summary>
        /// Makes a flat bar where every price and both limits equal the previous close and volume
        /// is zero, tagged as a first bar.
        /// </summary>
        public Bar(DateTime time, decimal preclose)
        {
            tag = String.Empty;
            this.time = time;
            this.open = (double)preclose;
            this.close = (double)preclose;
            this.high = (double)preclose;
            this.low = (double)preclose;
            this.volume = 0;
            this.limit_down = (double)preclose;
            this.limit_up = (double)preclose;
            this.preClose = (double)preclose;
            this.tag = "#FIRST_BAR";
        }

        public Bar(KLineInfo kLine)
        {
            tag = String.Empty;
            time = kLine.DateTime;
            open = (double)kLine.OpenPrice;
            high = (double)kLine.HighPrice;
            low = (double)kLine.LowPrice;
            close = (double)kLine.ClosePrice;
            // Amount is scaled by 100 before it is stored as volume; updateBar applies the same
            // factor to TotalAmount.
            volume = kLine.Amount * 100;
            preClose = (double)kLine.PreClosePrice;

            // Limits are fixed at ±10% of the previous close, e.g. preClose 10 gives limit_down 9
            // and limit_up 11.
            limit_down = preClose * 0.90d;
            limit_up = preClose * 1.10d;
            basis_spread = 0d;
            this.settlement = (double)kLine.SettlePrice;
        }

        public Bar(string line)
        {
            tag = String.Empty;
            // Expects at least 13 fields in the order time, open, high, low, close, volume,
            // preClose, limit_down, limit_up, basis_spread, settlement, prev_settlement, tag;
            // fewer fields throws, and a bad time throws from Convert.ToDateTime.
            var items = line.Split(',');
            time = Convert.ToDateTime(items[0]);
            // A number that fails to parse leaves its field at 0 rather than throwing.
            double.TryParse(items[1], out open);
            double.TryParse(items[2], out high);
            double.TryParse(items[3], out low);
            double.TryParse(items[4], out close);

            double.TryParse(items[5], out volume);
            double.TryParse(items[6], out preClose);
            double.TryParse(items[7], out limit_down);
            double.TryParse(items[8], out limit_up);

            double.TryParse(items[9], out basis_spread);
            double.TryParse(items[10], out settlement);

            double.TryParse(items[11], out prev_settlement);
            tag = items[12];
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(open.ToString() + ",");

            builder.Append(high.ToString() + ",");
            builder.Append(low.ToString() + ",");
            builder.Append(close.ToString() + ",");

            builder.Append(volume.ToString() + ",");
            builder.Append(preClose.ToString() + ",");
            builder.Append(limit_down.ToString() + ",");
            builder.Append(limit_up.ToString() + ",");

            builder.Append(basis_spread.ToString() + ",");
            builder.Append(settlement.ToString() + ",");
            builder.Append(prev_settlement.ToString() + ",");
            builder.Append(tag + ",");

            return builder.ToString();
        }

        /// <summary>
        /// Changes and returns the bar passed in, not this instance.
        /// </summary>
        public Bar updateBar(Bar bar, QuoteSnapshot snapshot)
        {
            if ((double)snapshot.LastPrice > bar.high)
            {
                bar.high = (double)snapshot.LastPrice;
            }
            // A low or open of 0 counts as not yet set, so the first snapshot sets it. For
            // example, low 0 and last price 10.5 give low 10.5.
            if ((double)snapshot.LastPrice < bar.low || bar.low == 0)
            {
                bar.low = (double)snapshot.LastPrice;
            }

            if (bar.open == 0)
            {
                bar.open = (double)snapshot.LastPrice;
            }
            bar.close = (double)snapshot.LastPrice;
            // Volume is accumulated on every call, so feeding the same snapshot twice counts it
            // twice.
            bar.volume += (double)snapshot.TotalAmount * 100;
            return bar;
        }

    }
}
