/*
 * Holds one arbitrage command: its identifying strings, basis, cumulative open and close amounts,
 * status, related instructions, holdings keyed by string and fund totals. Only OpenAmount,
 * CloseAmount and Status raise PropertyChanged, on every set. A bound view therefore refreshes for
 * those three, while changes to other properties or to the contents of the collections stay
 * silent. The constructor fills the collections and Fund so callers can use them at once. CombTime
 * is computed on each read from characters of CombCmdId.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Prironor.DataModel.Common
{
    /// <summary>
    ///套利指令
    /// </summary>
    public class CombineCmd : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the three notifying properties; assigning a field directly skips the
        /// PropertyChanged event.
        /// </summary>
        private int _openAmount;
        private int _closeAmount;
        private CombStatus _status;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProductAccount { get; set; }
        /// <summary>
        /// 套利合约
        /// </summary>
        public string CombId { get; set; }
        /// <summary>
        /// 变更标志
        /// </summary>
        public uint ChangeFlag { get; set; }
        /// <summary>
        /// 套利指令编码
        /// </summary>
        public string CombCmdId { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// 拼合名称
        /// </summary>
        public string CombName { get; set; }
        /// <summary>
        /// 基差
        /// </summary>
        public double Basis { get; set; }
        /// <summary>
        /// 开仓累计数量
        /// </summary>
        public int OpenAmount
        {
            get { return _openAmount; }
            set
            {
                // The field is stored before the event fires so a handler reading OpenAmount sees
                // the new value; the event fires even when the value is unchanged.
                _openAmount = value;
                NotifyPropertyChanged("OpenAmount");
            }
        }
        /// <summary>
        /// 平仓累计数量
        /// </summary>
        public int CloseAmount
        {
            get { return _closeAmount; }
            set
            {
                _closeAmount = value;
                NotifyPropertyChanged("CloseAmount");
            }
        }
        /// <summary>
        /// 本套利指令相关的所有交易指令
        /// </summary>
        public List<Instruction> TradeCmdList { get; set; }
        /// <summary>
        /// 本组合合约的持仓
        /// </summary>
        public ConcurrentDictionary<string, CombHold> HoldDict { get; set; }
        /// <summary>
        /// 交易金额
        /// </summary>
        public CombFund Fund { get; set; }
        /// <summary>
        /// 指令状态
        /// </summary>
        public CombStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyPropertyChanged("Status");
            }
        }
        /// <summary>
        /// 套利指令生成时间
        /// </summary>
        public DateTime CombTime
        {
            get
            {
                // Fallback used when CombCmdId is null or has 10 characters or fewer; it parses as
                // midnight.
                string strDate = "000000";
                if (CombCmdId != null && CombCmdId.Length > 10)
                {
                    // Takes the six characters at indexes 4 through 9 as an HHmmss time; for
                    // example, an id of ABCD093015X gives 093015, read as 09:30:15.
                    strDate = CombCmdId.Substring(4, 6);
                }
                DateTime outTime;
                // With only a time in the format, the date part is the current date, so the result
                // is today at that time; on a failed parse, such as 256070, the return value is
                // ignored and outTime is DateTime.MinValue.
                DateTime.TryParseExact(strDate, "HHmmss", CultureInfo.CurrentCulture,
                    DateTimeStyles.AssumeLocal, out outTime);
                return outTime;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public CombineCmd()
        {
            // Assigned through the property, but no handler can be attached yet, so no event is
            // seen.
            Status = CombStatus.建仓中;
            // Collections and Fund start non-null so callers can add to them without null checks.
            HoldDict = new ConcurrentDictionary<string, CombHold>();
            Fund = new CombFund();
            TradeCmdList = new List<Instruction>();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            // PropertyChanged is null when nothing is subscribed; the check makes such a set do
            // nothing instead of throwing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
