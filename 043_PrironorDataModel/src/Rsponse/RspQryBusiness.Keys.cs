/*
 * Gives business records an ordering and equality key, and builds string keys from record fields.
 * BusinessTradeKey sorts by BusinessTime first, placing times from 190000 to 235959 ahead of all
 * others. Ties then fall to BusinessId and then to EntrustNo. Its == and != operators compare all
 * three fields. RspQryBusinessEx formats record fields into keys for grouping by account or by
 * order.
 */
using System;

namespace Prironor.DataModel.Rsponse
{
    public struct BusinessTradeKey : IComparable, IComparable<BusinessTradeKey>, IEquatable<BusinessTradeKey>
    {
        public int BusinessTime;
        public string BusinessId;
        public int EntrustNo;

        public BusinessTradeKey(int BusinessTime, string BusinessId, int EntrustNo)
        {
            this.BusinessTime = BusinessTime;
            this.BusinessId = BusinessId;
            this.EntrustNo = EntrustNo;
        }

        public int CompareTo(object obj)
        {
            // obj must be a boxed BusinessTradeKey, because the unboxing cast throws for null or
            // for any other type.
            return this.CompareTo((BusinessTradeKey)obj);
        }

        bool isMarket(int value)
        {

            // Both bounds are inclusive: 190000 and 235959 are in range, while 189959 is not.
            return value >= 190000 && value <= 235959;
        }
        public int CompareTo(BusinessTradeKey other)
        {
            if (this.BusinessTime == other.BusinessTime)
            {
                // Equality here is an ordinal string test, so two null ids match and the
                // comparison moves on to EntrustNo.
                if (this.BusinessId == other.BusinessId)
                {
                    return this.EntrustNo.CompareTo(other.EntrustNo);
                }
                return this.BusinessId.CompareTo(other.BusinessId);
            }
            
            // This point is reached only when the times differ. An in-range time sorts before any
            // out-of-range time, so 200000 against 93000 returns -1 even though 200000 is
            // numerically larger. When both or neither are in range, plain numeric order applies,
            // so 190000 precedes 200000.
            if (this.isMarket(BusinessTime) && !this.isMarket(other.BusinessTime))
            {
                return -1;
            }
            else if (!this.isMarket(BusinessTime) && this.isMarket(other.BusinessTime))
            {
                return 1;
            }
            else 
            return this.BusinessTime.CompareTo(other.BusinessTime);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public bool Equals(BusinessTradeKey other)
        {
            // Compares all three fields, using the same ordinal string test for BusinessId as
            // CompareTo.
            return this.BusinessTime == other.BusinessTime && this.BusinessId == other.BusinessId && this.EntrustNo == other.EntrustNo;
        }
        public static bool operator ==(BusinessTradeKey key1, BusinessTradeKey key2)
        {
            return key1.Equals(key2);
        }

        public static bool operator !=(BusinessTradeKey key1, BusinessTradeKey key2)
        {
            return !key1.Equals(key2);
        }

        public static bool operator >(BusinessTradeKey key1, BusinessTradeKey key2)
        {
            return key1.CompareTo(key2) > 0;
        }

        public static bool operator <(BusinessTradeKey key1, BusinessTradeKey key2)
        {
            return key1.CompareTo(key2) < 0;
        }
    }

    public static class RspQryBusinessEx
    {
        public static string GetUserKey(this RspQryBusiness trade)
        {
            return String.Format("{0}", trade.FundAccount);
        }

        public static string GetOrderKey(this RspQryBusiness trade)
        {
            // The fields are joined with no separator. For example, FundAccount 7, EntrustNo 12
            // and JoinInitDate 3 give "7123", and a null field formats as an empty string.
            return String.Format("{0}{1}{2}", trade.FundAccount, trade.EntrustNo, trade.JoinInitDate);
        }
    }

}
