/*
 * Holds one combined exercise order that pairs a call code and name with a put code and name. It
 * also carries market, amount, status, order number, seat and a check flag. Fields go through the
 * inherited GetValue and SetValue helpers, except CancelFlag and AccountId, which are plain
 * auto-properties. Time and status each appear twice, as a raw value and a display string, with no
 * link between the two here.
 */
using System.Linq.Expressions;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 合并行权委托数据绑定对象
    /// </summary>
    public class MergeRightEntrustModel : ViewModelBase
    {
        /// <summary>
        /// 委托时间
        /// </summary>

        public int EntrustTime
        {
            // EntrustTime is an int and EntrustTimeStr is a string. Setting one does not update
            // the other, so a caller changing the time must set both.
            get { return GetValue<int>(() => EntrustTime); }
            set { SetValue<int>(()=>EntrustTime,value); }
        }
        /// <summary>
        /// 委托时间字符串
        /// </summary>
        public string EntrustTimeStr
        {
            get { return GetValue<string>(() => EntrustTimeStr); }
            set { SetValue<string>(() => EntrustTimeStr, value); }
        }
        /// <summary>
        /// 认购期权代码
        /// </summary>
        public string CallOptionCode
        {
            get { return GetValue<string>(() => CallOptionCode); }
            set { SetValue<string>(()=>CallOptionCode,value); }
        }

        /// <summary>
        /// 认方期权代码
        /// </summary>
        public string PutOptionCode
        {
            get { return GetValue<string>(() => PutOptionCode); }
            set { SetValue<string>(()=>PutOptionCode,value); }
        }
        /// <summary>
        /// 认购期权名称
        /// </summary>
        public string CallOptionName
        {
            get { return GetValue<string>(() => CallOptionName); }
            set { SetValue<string>(()=>CallOptionName,value); }
        }
        /// <summary>
        /// 认方期权名称
        /// </summary>

        public string PutOptionName
        {
            get { return GetValue<string>(() => PutOptionName); }
            set { SetValue<string>(()=>PutOptionName,value); }
        }
        /// <summary>
        /// 市场代码
        /// </summary>

        public string ExchangeType
        {
            get { return GetValue<string>(() => ExchangeType); }
            set { SetValue<string>(()=>ExchangeType,value); }
        }

        public int EntrustAmount
        {
            get { return GetValue<int>(() => EntrustAmount); }
            // EntrustAmount is an int, unlike the string amounts in the other row models. Its
            // setter stores zero or negative values without a check.
            set { SetValue<int>(()=>EntrustAmount,value); }
        }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus
        {
            // EntrustStatus is a single char and EntrustStatusStr is its text form. Nothing here
            // maps one to the other, so each is assigned separately.
            get { return GetValue<char>(() => EntrustStatus); }
            set { SetValue<char>(()=>EntrustStatus,value); }
        }
        /// <summary>
        /// 委托状态字符
        /// </summary>
        public string EntrustStatusStr
        {
            get { return GetValue<string>(() => EntrustStatusStr); }
            set { SetValue<string>(() => EntrustStatusStr, value); }
        }
        /// <summary>
        /// 委托编号
        /// </summary>

        public int EntrustNo
        {
            get { return GetValue<int>(() => EntrustNo); }
            set { SetValue<int>(()=>EntrustNo,value); }
        }
        /// <summary>
        /// 席位代码
        /// </summary>

        public string SeatNo
        {
            get { return GetValue<string>(() => SeatNo); }
            set { SetValue<string>(()=>SeatNo,value); }
        }

        /// <summary>
        /// 撤单标记
        /// </summary>
        public bool CancelFlag { get; set; }

        /// <summary>
        /// Like CancelFlag above it, AccountId bypasses SetValue. CancelFlag starts false, as any
        /// unassigned bool auto-property does.
        /// </summary>
        public string AccountId { get; set; }

        public bool IsChecked
        {
            // Unlike CancelFlag, IsChecked goes through SetValue, the same path as the displayed
            // fields.
            get { return GetValue<bool>(() => IsChecked); }
            set { SetValue<bool>(()=>IsChecked,value); }
        }
    }
}
