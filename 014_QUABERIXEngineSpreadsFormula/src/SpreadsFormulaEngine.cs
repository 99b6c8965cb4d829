/*
 * Computes a spread between two weighted groups of stock units and keeps a per-minute history of
 * spread values. Calculate reads the current prices in GroupA and GroupB, which are set up through
 * SetGroupInfo or edited through SpreadsSettingDialog. UpdateSpreadsList then records a result
 * against the minute it falls in. SetGroupInfo also collects the stock codes of both groups into
 * StockList.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Engine.SpreadsFormula
{
    public class SpreadsFormulaEngine:ISpreadsFormulaEngine
    {
        List<Spreads> spreadsList;
        public List<Spreads> SpreadsList
        {
            get
            {
                // The lock covers only the lazy creation of the list; callers use the returned
                // list outside it.
                lock (lockobj)
                {
                    if (spreadsList == null) {
                        spreadsList = new List<Spreads>();
                    }
                    return spreadsList;
                }
            }
        }
        object lockobj = new object();

        public SpreadsGroupInfo GroupA { get;private set; }
        public SpreadsGroupInfo GroupB { get;private set; }

        public SpreadsFormulaEngine()
        {
            this.GroupA = new SpreadsGroupInfo();
            this.GroupB = new SpreadsGroupInfo();
            this.StockList = new List<string>();
        }

        internal void UpdateSpreadsList(Spreads spreads, DateTime dTime)
        {
            //解的時間要是dTime的分鐘0秒
            //如果List最後的時間和當下時間相同，則直接覆寫數值。如果不同則新增一筆

            if (this.SpreadsList != null)
            {
                // Drops seconds and milliseconds, e.g. 09:31:45.250 becomes 09:31:00.000, so every
                // tick in that minute maps to the same row.
                DateTime MinutesOncePerTick = dTime.AddSeconds(-dTime.Second).AddMilliseconds(-dTime.Millisecond);

                Spreads LastSpread = null;
                if (this.SpreadsList.Count > 0)
                    LastSpread = this.SpreadsList[this.SpreadsList.Count - 1];

                // The whole minute is compared, so a tick in the same minute of another hour or
                // day adds a new row.
                if (LastSpread != null && MinutesOncePerTick == LastSpread.DateTime)
                {
                    LastSpread.Value = spreads.Value;
                }
                else
                {
                    Spreads NewSpreads = new Spreads();
                    NewSpreads.Value = spreads.Value;
                    NewSpreads.DateTime = MinutesOncePerTick;
                    this.SpreadsList.Add(NewSpreads);
                }
            }
        }

        /// <summary>
        /// Throws when either group or its unit list is missing or empty. Each group sums Weight ×
        /// (Price + OffSet × 0.01), each sum is divided by its group's SpreadsDivisor, and B is
        /// subtracted from A. Example: A has Weight 2, Price 10, OffSet 5, giving 20.1 over divisor
        /// 1; B has Weight 1, Price 20, OffSet 0, giving 20 over divisor 2, i.e. 10; the result is
        /// 10.1. A zero divisor on either side yields 0.
        /// </summary>
        public Spreads Calculate()
        {
            if (GroupA == null)
                throw new NullReferenceException("參數設定錯誤: GroupA is null");
            if (GroupB == null)
                throw new NullReferenceException("參數設定錯誤: GroupB is null");
            if (GroupA.Units == null || GroupA.Units.Count <= 0)
                throw new Exception("參數設定錯誤: GroupA Units is null or zero");
            if (GroupB.Units == null || GroupB.Units.Count <= 0)
                throw new Exception("參數設定錯誤: GroupB Units is null or zero");
            double result = 0;
            int multiplier = 1;
            double denominatorA = 0;
            double denominatorB = 0;

            bool did_not_update_even_once = false;
            denominatorA = 0;
            denominatorB = 0;
            GroupA.Units.ForEach(unit =>
            {
                double price = unit.Price + GetOffsetValue(unit.OffSet);
                denominatorA += unit.Weight * price * multiplier;
            });
            GroupB.Units.ForEach(unit =>
            {
                double price = unit.Price + GetOffsetValue(unit.OffSet);
                denominatorB += unit.Weight * price * multiplier;
            });
            result = (did_not_update_even_once || GroupA.SpreadsDivisor == 0 || GroupB.SpreadsDivisor == 0) ? 0 : (denominatorA / GroupA.SpreadsDivisor) - (denominatorB / GroupB.SpreadsDivisor);
            Spreads spreads = new Spreads();
            spreads.Value = result;
            return spreads;
        }

        /// <summary>
        /// OffSet counts hundredths: an offset of 5 adds 0.05 to the price.
        /// </summary>
        private double GetOffsetValue(int offset)
        {
            return offset * 0.01;
        }

        /// <summary>
        /// The groups are taken as given, including null, which makes Calculate throw later. Stock
        /// codes of both groups are appended to StockList without duplicates, and existing codes
        /// are never removed here.
        /// </summary>
        public void SetGroupInfo(SpreadsGroupInfo groupA, SpreadsGroupInfo groupB)
        {
            this.GroupA = groupA;
            this.GroupB = groupB;
            if (this.GroupA != null && this.GroupA.Units != null)
                this.GroupA.Units.ForEach(s => AddStockCodeA(s));
            if (this.GroupB != null && this.GroupB.Units != null)
                this.GroupB.Units.ForEach(s => AddStockCodeB(s));
        }

        internal List<string> StockList { get; set; }
        private void AddStockCodeA(SpreadsUnit s)
        {
            if (!StockList.Contains(s.StockCode))
                StockList.Add(s.StockCode);
        }
        private void AddStockCodeB(SpreadsUnit s)
        {
            if (!StockList.Contains(s.StockCode))
                StockList.Add(s.StockCode);
        }
        /// <summary>
        /// Returns true only when the dialog's Save set DialogResult to true; cancelling or closing
        /// the window gives false.
        /// </summary>
        public bool SpreadsSettingDialog()
        {
            SpreadsEngineSetting setting = new SpreadsEngineSetting(this);
            bool? isOk = setting.ShowDialog();
            if (isOk == true)
            {
                return true;
            }
            else
                return false;
        }
    }
}
