/*
 * Defines a value key for orders and string-key extension methods. Equality and hashing use only
 * fund account, entrust number and init date. CompareTo also uses EntrustTime to order keys within
 * one InitDate. The GetOrderKey overloads build the same account_number_date string from either a
 * key or an RspQryOrder.
 */
using System;

namespace Prironor.DataModel.Rsponse
{
    public class EntrustPriceChangedArgs
    {
        public double NewValue;
        public double OldValue;
        public bool Handled;
    }

    /// <summary>
    /// Equality ignores EntrustTime, so keys differing only in time are equal and CompareTo returns
    /// 0 for them.
    /// </summary>
    public struct BusinessOrderKey : IComparable<BusinessOrderKey>, IEquatable<BusinessOrderKey>
    {
        public int EntrustTime;
        public string FundAccount;
        public int EntrustNo;
        public int InitDate;
        /// <summary>构造函数</summary>
        public BusinessOrderKey(string FundAccount, int EntrustTime, int EntrustNo, int  InitDate)
        {
            this.FundAccount = FundAccount;
            this.EntrustTime = EntrustTime;
            this.EntrustNo = EntrustNo;
            this.InitDate = InitDate;
        }
        /// <summary>
        /// True for the closed range 190000 to 235959; CompareTo sorts these ahead of other times
        /// on the same InitDate.
        /// </summary>
        bool IsAfterClose(int nTime)
        {
            return nTime >= 190000 && nTime <= 235959;
        }
        public int CompareTo(BusinessOrderKey other)
        {
            if (Equals(other)) return 0;

            //先比较下单日期时间
            if (this.InitDate > other.InitDate) return 1;
            if (this.InitDate < other.InitDate) return -1;

            // With equal times, ties break by EntrustNo and then ordinal FundAccount, so distinct
            // keys never compare as 0 here.
            if (this.EntrustTime == other.EntrustTime)
            {
                int cmp = this.EntrustNo.CompareTo(other.EntrustNo);
                if (cmp != 0) return cmp;
                return string.CompareOrdinal(this.FundAccount, other.FundAccount);
            }

            //盘后单

            if (IsAfterClose(this.EntrustTime) && !IsAfterClose(other.EntrustTime)) return -1;
            if (!IsAfterClose(this.EntrustTime) && IsAfterClose(other.EntrustTime)) return 1;

            return this.EntrustTime.CompareTo(other.EntrustTime);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the three Equals fields with multiplier 31, wrapping on overflow; a null
                // FundAccount contributes 0.
                int h = FundAccount == null ? 0 : FundAccount.GetHashCode();
                h = h * 31 + EntrustNo;
                h = h * 31 + InitDate;
                return h;
            }
        }

        public override bool  Equals(object obj)
        {
            return obj is BusinessOrderKey && Equals((BusinessOrderKey)obj);
        }
        public bool Equals(BusinessOrderKey other)
        {
            return FundAccount == other.FundAccount
                && EntrustNo == other.EntrustNo
                && InitDate == other.InitDate;

        }



        /// <remarks>方法重载运算符</remarks>
        public static bool operator ==(BusinessOrderKey key1, BusinessOrderKey key2)
        {
            return key1.Equals(key2);
        }

        /// <remarks>方法重载运算符</remarks>
        public static bool operator !=(BusinessOrderKey key1, BusinessOrderKey key2)
        {
            return !key1.Equals(key2);
        }

        public static bool operator >(BusinessOrderKey key1, BusinessOrderKey key2)
        {
            return key1.CompareTo(key2) > 0;
        }
        public static bool operator <(BusinessOrderKey key1, BusinessOrderKey key2)
        {
            return key1.CompareTo(key2) < 0;
        }
    }

    public static class RspQryOrderEx
    {
        public static string GetUserKey(this RspQryOrder order)
        {
            // A null FundAccount formats as an empty string.
            return string.Format("{0}", order.FundAccount);
        }

        #region 委托键，用于构建扩展排序顺序
        /// <summary>返回排序委托键，用于扩展委托的排序</summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static string GetOrderKey(this BusinessOrderKey order)
        {
            // For account "A", EntrustNo 12 and InitDate 5 this gives "A_12_5", so equal keys give
            // equal strings.
            return string.Format("{0}_{1}_{2}", order.FundAccount, order.EntrustNo,order.InitDate);
        }
        /// <summary>返回排序委托键，用于扩展委托的排序</summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static string GetOrderKey(this RspQryOrder order)
        {
            return string.Format("{0}_{1}_{2}", order.FundAccount, order.EntrustNo, order.InitDate);
        }

        #endregion

    }
}
