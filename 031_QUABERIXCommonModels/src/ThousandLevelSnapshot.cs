/*
 * Holds order-book depth data: a timestamped snapshot with separate bid and offer lists, each
 * entry giving an index, a price and a total amount, plus a per-price view that adds a direction
 * and a list of individual entrust amounts. The constructors start every list empty so callers can
 * add entries, but the public setters can still replace a list with null.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models {
    public class ThousandLevelSnapshot {
        public ThousandLevelSnapshot() {
            BidInfoGroup = new List<ThousandLevelBidOfferInfo>();
            OfferInfoGroup = new List<ThousandLevelBidOfferInfo>();
        }

        public System.DateTime Time {
            get;
            set;
        }

        public List<ThousandLevelBidOfferInfo> BidInfoGroup {
            get;
            set;
        }

        public List<ThousandLevelBidOfferInfo> OfferInfoGroup {
            get;
            set;
        }
    }

    public class ThousandLevelBidOfferInfo {
        public int Index {
            get;
            set;
        }

        public decimal EntrustPrice {
            get;
            set;
        }

        public decimal TotalEntrustAmount {
            get;
            set;
        }
    }

    public class ThousandLevelEntrustDetailInfo {
        public ThousandLevelEntrustDetailInfo() {
            EntrustDetailInfoGroup = new List<EntrustDetailInfo>();
        }

        public decimal EntrustPrice {
            get;
            set;
        }

        public EntrustDirection Direction {
            get;
            set;
        }

        public decimal TotalEntrustAmount {
            get;
            set;
        }

        public List<EntrustDetailInfo> EntrustDetailInfoGroup {
            get;
            set;
        }

        /// <summary>
        /// Prints price and total to three decimals followed by the detail count: price 10.5, total
        /// 200 and two details give "10.500 [200.000*2笔]"; a null detail list throws here.
        /// </summary>
        public override string ToString() {
            return string.Format("{0:f3} [{1:f3}*{2:0}笔]", EntrustPrice, TotalEntrustAmount, EntrustDetailInfoGroup.Count);
        }
    }

    public class EntrustDetailInfo {
        public decimal EntrustAmount {
            get;
            set;
        }
    }
}
