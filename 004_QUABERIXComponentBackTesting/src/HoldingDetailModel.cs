/*
 * Turns an engine PositionInfo into a bindable holding row and maps the engine's side codes to
 * Chinese display labels. GetHoldingDetailModel derives price, quantity, cost, market value and
 * profit from the position and calls GetReadableHoldSide for the side text. The trade-side
 * overloads map "1" and "-1" to buy or sell labels, and the two-argument form flips that mapping
 * for business directions it does not recognise. Properties store their values in private fields
 * through ModelBase.SetProperty.
 */
using System;
using QUABERIX.Engine.BackTesting;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.BackTesting {
    public class HoldingDetailModel : ModelBase {
        /// <summary>
        /// Backing fields for the properties at the end of the class. Only the property setters
        /// write them, so every change passes through SetProperty.
        /// </summary>
        private string _date;
        private string _time;
        private string _stockCode;
        private decimal _lastPrice;
        private int _holding;
        private string _side;
        private decimal _openAvgPrice;
        private decimal _marketValue;
        private decimal _accumulatedEarning;
        private decimal _fee;

        /// <summary>
        /// Builds a fresh row from one position. The Date and Time properties are left unset.
        /// isfuture selects how the open price is chosen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HoldingDetailModel GetHoldingDetailModel(PositionInfo position, bool isfuture = false) {
            var data = new HoldingDetailModel();
            data.StockCode = position.StockCode;
            data.LastPrice = Convert.ToDecimal(position.LastPrice);
            // The cast truncates any fractional part of HoldAmount, so 150.7 becomes 150.
            data.Holding = (int)position.HoldAmount;
            // For futures, side "1" takes LongCostBasis and every other side, including "-1",
            // takes ShortCostBasis. Non-futures always use CostBasis.
            data.OpenAvgPrice = isfuture ? (position.Side == "1" ? Convert.ToDecimal(position.LongCostBasis) : Convert.ToDecimal(position.ShortCostBasis)) : Convert.ToDecimal(position.CostBasis);
            data.Side = HoldingDetailModel.GetReadableHoldSide(position.Side);
            // Market value is last price × quantity × multiplier. For example, 10.5 × 200 × 1
            // gives 2100. This uses the untruncated HoldAmount, not Holding.
            data.MarketValue = Convert.ToDecimal(position.LastPrice * position.HoldAmount * position.ContractMultiplier);
            // Profit is (LastPrice − CostBasis) × HoldAmount × multiplier, negated for short side
            // "-1". For example, (10.5 − 10) × 200 × 1 = 100 long, or −100 short. It uses
            // CostBasis even when isfuture picked the long or short basis above.
            if (position.Side == "-1")
                data.AccumulatedEarning = Convert.ToDecimal(-1.0 * (position.LastPrice - position.CostBasis) * position.HoldAmount * position.ContractMultiplier);
            else
                data.AccumulatedEarning = Convert.ToDecimal((position.LastPrice - position.CostBasis) * position.HoldAmount * position.ContractMultiplier);
            //手续费
            data.Fee = 0.0m;
            return data;
        }

        /// <summary>
        /// "1" maps to the long label, "-1" to the short label, and any other value, including
        /// null, to "-".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetReadableHoldSide(string side) {
            switch (side) {
                case "1":
                    return "做多";
                case "-1":
                    return "做空";
                default:
                    return "-";
            }
        }
        /// <summary>
        /// Buy and sell labels for "1" and "-1". Anything else gives "-".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetReadableTradeSide(string side) {
            switch (side) {
                case "1":
                    return "买入";
                case "-1":
                    return "卖出";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// When businessDirection is "0" or the other literal checked next, the plain side mapping
        /// applies. Any other direction, including null, swaps the mapping so that "1" reads as
        /// sell and "-1" as buy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetReadableTradeSide(string side, string businessDirection) {
            if (businessDirection == "0") {
                return HoldingDetailModel.GetReadableTradeSide(side);
            }
            else if (businessDirection == "DIRECTION_PLACEHOLDER") {
                return HoldingDetailModel.GetReadableTradeSide(side);
            }
            else {
                switch (side) {
                    case "1":
                        return "卖出";
                    case "-1":
                        return "买入";
                    default:
                        return "-";
                }
            }
        }

        /// <summary>
        /// Every property passes null as the name argument to SetProperty. What that argument does
        /// is decided inside ModelBase.
        /// </summary>
        public string Date {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _date; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _date, value, null); }
        }
        public string Time {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _time; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _time, value, null); }
        }
        public string StockCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _stockCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _stockCode, value, null); }
        }
        public decimal LastPrice {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lastPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _lastPrice, value, null); }
        }
        public int Holding {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _holding; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _holding, value, null); }
        }
        public string Side {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _side; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _side, value, null); }
        }
        public decimal OpenAvgPrice {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _openAvgPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _openAvgPrice, value, null); }
        }
        public decimal MarketValue {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _marketValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _marketValue, value, null); }
        }
        public decimal AccumulatedEarning {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _accumulatedEarning; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _accumulatedEarning, value, null); }
        }
        public decimal Fee {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _fee; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _fee, value, null); }
        }
    }
}
