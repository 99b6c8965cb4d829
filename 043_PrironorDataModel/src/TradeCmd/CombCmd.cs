/*
 * Holds one combination instruction: its order fields, fill figures, status and a list of CombLeg
 * legs. The fields are exposed as properties for data binding, and each setter raises
 * PropertyChanged only when the value really changes. The EntrustAmount and TradeAmount setters
 * also recompute UnfilledAmount. WriteToFile and ReadFromFile store the instruction as a flat
 * binary record followed by a leg count and each leg's own record, so both methods must keep the
 * same field order and types. FuturesDirection, HedgeType, AccountInfo and the other fields that
 * WriteToFile skips are not part of that record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System.ComponentModel;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 组合指令信息
    /// </summary>
    public class CombCmd : INotifyPropertyChanged
    {
        #region 字段

        /// <summary>
        /// 组合指令文件标识
        /// </summary>
        public static string cmdFileVersionFlag = "Comb CMD File Version:";
        /// <summary>
        /// 组合指令文件版本
        /// </summary>
        public static string cmdFileVersion = "1.0.0.0";


        /// <summary>
        /// 策略指令名称
        /// </summary>
        public string cmdName;

        /// <summary>
        /// 是否服务器
        /// </summary>
        private bool _isServer;

        /// <summary>
        /// 策略ID
        /// </summary>
        public string entrustHandle;

        /// <summary>
        /// Backing field for StrategyKey; in the binary record it is the first string, written
        /// right after the IsServer flag.
        /// </summary>
        private string _strategyKey;

        /// <summary>
        /// 产品
        /// </summary>
        public string exchangeType;

        /// <summary>
        /// 期货代码
        /// </summary>
        public string code;

        /// <summary>
        /// 委托方向
        /// </summary>
        public char entrustBs;

        /// <summary>
        /// 期货方向
        /// </summary>
        public char futuresDirection;

        /// <summary>
        /// 投保标志
        /// </summary>
        private char _hedgeType;

        /// <summary>
        /// 委托价格
        /// </summary>
        public double entrustPrice;

        /// <summary>
        /// 调整后委托价格
        /// </summary>
        public double newEntrustPrice;

        /// <summary>
        /// Ordered quantity, kept as a double although TradeAmount and UnfilledAmount are ints;
        /// UnfilledAmount is derived from it by truncating the difference to int.
        /// </summary>
        public double entrustAmount;

        /// <summary>
        /// 调整后委托数量
        /// </summary>
        public double newEntrustAmount;

        /// <summary>
        /// 账号
        /// </summary>
        private string _accountInfo;

        /// <summary>
        /// 处理状态
        /// </summary>
        public CmdRunStatus runStatus;

        /// <summary>
        /// 指令运行状态
        /// </summary>
        public StrategyStatus strategyStatus;

        /// <summary>
        /// 委托日期
        /// </summary>
        public int entrustDate;

        /// <summary>
        /// 委托时间
        /// </summary>
        public int entrustTime;

        /// <summary>
        /// 出错信息
        /// </summary>
        public string errorMssage;

        /// <summary>
        /// 成交数量
        /// </summary>
        public int tradeAmount;

        /// <summary>
        /// 成交价格
        /// </summary>
        public double tradePrice;

        /// <summary>
        /// 撤单量
        /// </summary>
        public int cancelAmount;

        /// <summary>
        /// 未成交量
        /// </summary>
        public int unfilledAmount;

        /// <summary>
        /// 内部委托号
        /// </summary>
        private string _combiNo;

        /// <summary>
        /// 产品代码
        /// </summary>
        private string _prodAccount;

        /// <summary>
        /// 备注
        /// </summary>
        private string _remark;

        /// <summary>
        /// 更新时间
        /// </summary>
        private int _updateTime;

        /// <summary>
        /// 交易员ID
        /// </summary>
        private string _traderId;

        /// <summary>
        /// 是否选中
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// 风控状态
        /// </summary>
        private int _riskStatus;

        /// <summary>
        /// 组合腿信息
        /// </summary>
        List<CombLeg> _legInfo;
        #endregion


        #region 属性

        /// <summary>
        /// 属性变化
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性处理
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // The null-conditional call makes raising the event a no-op while nobody has
            // subscribed, for example during the constructor.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 指令名称
        /// </summary>
        public string CmdName
        {
            get { return cmdName; }
            set
            {
                // String inequality in C# compares contents, so assigning an equal string raises
                // no notification; every setter below follows this compare-then-assign-then-notify
                // pattern.
                if (value != cmdName)
                {
                    cmdName = value;
                    OnPropertyChanged("CmdName");
                }
            }
        }

        /// <summary>
        /// 是否服务器
        /// </summary>
        public bool IsServer
        {
            get { return _isServer; }
            set
            {
                if (value != _isServer)
                {
                    _isServer = value;
                    OnPropertyChanged("IsServer");
                }
            }
        }

        /// <summary>
        /// 委托号
        /// </summary>
        public String EntrustHandle
        {
            get { return entrustHandle; }
            set
            {
                if (value != entrustHandle)
                {
                    entrustHandle = value;
                    OnPropertyChanged("EntrustHandle");
                }
            }
        }

        /// <summary>
        /// 策略标识
        /// </summary>
        public string StrategyKey
        {
            get { return _strategyKey; }
            set
            {
                if (value != _strategyKey)
                {
                    _strategyKey = value;
                    OnPropertyChanged("StrategyKey");
                }
            }
        }

        /// <summary>
        /// 产品
        /// </summary>
        public String ExchangeType
        {
            get { return exchangeType; }
            set
            {
                if (value != exchangeType)
                {
                    exchangeType = value;
                    OnPropertyChanged("ExchangeType");
                }
            }
        }

        /// <summary>
        /// 期货代码
        /// </summary>
        public String Code
        {
            get { return code; }
            set
            {
                if (value != code)
                {
                    code = value;
                    OnPropertyChanged("Code");
                }
            }
        }

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs
        {
            get { return entrustBs; }
            set
            {
                if (value != entrustBs)
                {
                    entrustBs = value;
                    OnPropertyChanged("EntrustBs");
                }
            }
        }

        /// <summary>
        /// 期货方向
        /// </summary>
        public char FuturesDirection
        {
            get { return futuresDirection; }
            set
            {
                if (value != futuresDirection)
                {
                    futuresDirection = value;
                    OnPropertyChanged("FuturesDirection");
                }
            }
        }

        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType
        {
            get { return _hedgeType; }
            set
            {
                if (value != _hedgeType)
                {
                    _hedgeType = value;
                    OnPropertyChanged("HedgeType");
                }
            }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            get { return entrustPrice; }
            set
            {
                // Doubles are compared exactly, so a value that differs only in the last bit still
                // counts as a change and raises the event.
                if (value != entrustPrice)
                {
                    entrustPrice = value;
                    OnPropertyChanged("EntrustPrice");
                }
            }
        }

        /// <summary>
        /// 调整后委托价格
        /// </summary>
        public double NewEntrustPrice
        {
            get { return newEntrustPrice; }
            set
            {
                if (value != newEntrustPrice)
                {
                    newEntrustPrice = value;
                    OnPropertyChanged("NewEntrustPrice");
                }
            }
        }

        public double EntrustAmount
        {
            get { return entrustAmount; }
            set
            {
                if (value != entrustAmount)
                {
                    entrustAmount = value;
                    // Assigning through the UnfilledAmount property lets it raise its own
                    // notification, which happens before the one for EntrustAmount. Example:
                    // entrustAmount 10.7 with tradeAmount 3 gives 7.7, and the cast truncates
                    // toward zero to 7.
                    UnfilledAmount = (int)(entrustAmount - tradeAmount);
                    OnPropertyChanged("EntrustAmount");
                }
            }
        }

        /// <summary>
        /// 调整后委托数量
        /// </summary>
        public double NewEntrustAmount
        {
            get { return newEntrustAmount; }
            set
            {
                if (value != newEntrustAmount)
                {
                    newEntrustAmount = value;
                    OnPropertyChanged("NewEntrustAmount");
                }
            }
        }

        /// <summary>
        /// 账号
        /// </summary>
        public string AccountInfo
        {
            get { return _accountInfo; }
            set
            {
                // The operands are in the reverse order from the other setters, but the meaning is
                // the same: a change only when the strings differ.
                if (_accountInfo != value)
                {
                    _accountInfo = value;
                    OnPropertyChanged("AccountInfo");
                }
            }
        }

        /// <summary>
        /// 处理状态
        /// </summary>
        public CmdRunStatus RunStatus
        {
            get { return runStatus; }
            set
            {
                if (value != runStatus)
                {
                    runStatus = value;
                    OnPropertyChanged("RunStatus");
                }
            }
        }

        /// <summary>
        /// 指令运行状态
        /// </summary>
        public StrategyStatus StrategyStatus
        {
            get { return strategyStatus; }
            set
            {
                if (value != strategyStatus)
                {
                    strategyStatus = value;
                    OnPropertyChanged("StrategyStatus");
                }
            }
        }

        /// <summary>
        /// 委托日期
        /// </summary>
        public int EntrustDate
        {
            get { return entrustDate; }
            set
            {
                if (value != entrustDate)
                {
                    entrustDate = value;
                    OnPropertyChanged("EntrustDate");
                }
            }
        }

        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime
        {
            get { return entrustTime; }
            set
            {
                if (value != entrustTime)
                {
                    entrustTime = value;
                    OnPropertyChanged("EntrustTime");
                }
            }
        }

        /// <summary>
        /// 出错信息
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMssage; }
            set
            {
                if (value != errorMssage)
                {
                    errorMssage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int TradeAmount
        {
            get { return tradeAmount; }
            set
            {
                if (value != tradeAmount)
                {
                    tradeAmount = value;
                    // Keeps UnfilledAmount in step with fills. Example: entrustAmount 10 and a new
                    // tradeAmount 4 give 6. A tradeAmount larger than entrustAmount gives a
                    // negative result, because nothing here clamps it.
                    UnfilledAmount = (int)(entrustAmount - tradeAmount);
                    OnPropertyChanged("TradeAmount");
                }
            }
        }

        /// <summary>
        /// 成交价格
        /// </summary>
        public double TradePrice
        {
            get { return tradePrice; }
            set
            {
                if (value != tradePrice)
                {
                    tradePrice = value;
                    OnPropertyChanged("TradePrice");
                }
            }
        }

        /// <summary>
        /// 撤单量
        /// </summary>
        public int CancelAmount
        {
            get { return cancelAmount; }
            set
            {
                if (value != cancelAmount)
                {
                    cancelAmount = value;
                    OnPropertyChanged("CancelAmount");
                }
            }
        }

        /// <summary>
        /// 未成交量
        /// </summary>
        public int UnfilledAmount
        {
            get { return unfilledAmount; }
            set
            {
                if (value != unfilledAmount)
                {
                    unfilledAmount = value;
                    OnPropertyChanged("UnfilledAmount");
                }
            }
        }

        /// <summary>
        /// 内部委托号
        /// </summary>
        public string CombiNo
        {
            get { return _combiNo; }
            set
            {
                if (value != _combiNo)
                {
                    _combiNo = value;
                    OnPropertyChanged("CombiNo");
                }
            }
        }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProdAccount
        {
            get { return _prodAccount; }
            set
            {
                if (value != _prodAccount)
                {
                    _prodAccount = value;
                    OnPropertyChanged("ProdAccount");
                }
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public String Remark
        {
            get { return _remark; }
            set
            {
                if (value != _remark)
                {
                    _remark = value;
                    OnPropertyChanged("Remark");
                }
            }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public int UpdateTime
        {
            get { return _updateTime; }
            set
            {
                if (value != _updateTime)
                {
                    _updateTime = value;
                    OnPropertyChanged("UpdateTime");
                }
            }
        }

        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId
        {
            get { return _traderId; }
            set
            {
                if (value != _traderId)
                {
                    _traderId = value;
                    OnPropertyChanged("TraderId");
                }
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (value != _isChecked)
                {
                    _isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// 风控状态
        /// </summary>
        public int RiskStatus
        {
            get { return _riskStatus; }
            set
            {
                if (value != _riskStatus)
                {
                    _riskStatus = value;
                    OnPropertyChanged("RiskStatus");
                }
            }
        }

        /// <summary>
        /// 组合腿信息
        /// </summary>
        public List<CombLeg> LegInfo
        {
            get { return _legInfo; }
            // This setter assigns without comparing and raises no PropertyChanged, so replacing
            // the whole list is invisible to bound listeners.
            set { _legInfo = value; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public CombCmd()
        {
            // LegInfo starts as an empty list, so ReadFromFile can add legs and WriteToFile can
            // read Count without null checks. Setting IsServer to false changes nothing and raises
            // nothing, while IsChecked changes to true, which makes every new instance selected by
            // default.
            LegInfo = new List<CombLeg>();
            IsServer = false;
            IsChecked = true;
        }

        public List<RspQryBusiness> GetBusinesses(List<RspQryBusiness> businesses)
        {
			// Returns a new list of the business records whose CmdId equals this instruction's
			// EntrustHandle. The list is empty when none match. Because Where throws on a null
			// source, a null argument raises ArgumentNullException.
			return businesses.Where(t => t.CmdId == EntrustHandle).ToList();
        }

        /// <summary>
        /// 取状态的中文名
        /// </summary>
        /// <returns></returns>
        public string GetStatusName()
        {
            // The RunStatus enum is cast to char to form the lookup key in the command-status
            // dictionary; the same char form is used in the binary record.
            return DataDictionary.GetInstance().GetDisp(DataDictionary.MtDictNoCmdStatus, (char)RunStatus);
        }

        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="bw"></param>
        public bool WriteToFile(BinaryWriter bw, ref string errMsg)
        {
            // Any exception from the writer or from a leg is turned into a false result with its
            // message in errMsg. Bytes already written before the failure stay in the stream.
            try
            {
                // The order and types of every write below must mirror ReadFromFile exactly,
                // because the record has no field tags and is read back purely by position.
                bw.Write(IsServer);
                WriteString(bw, StrategyKey);
                WriteString(bw, EntrustHandle);
                WriteString(bw, ProdAccount);
                WriteString(bw, CombiNo);
                WriteString(bw, TraderId);
                WriteString(bw, ExchangeType);
                // This writes the field directly rather than the Code property; it is the same
                // value, and it still goes through WriteString, which handles null.
                WriteString(bw, code);
                // The enum is stored as a single char, which ReadFromFile reads back and casts to
                // CmdRunStatus.
                char c = (char)RunStatus;
                bw.Write(c);
                bw.Write(EntrustBs);
                bw.Write(EntrustPrice);
                // EntrustAmount goes out as a double but TradeAmount as an Int32, so the reader
                // must call ReadDouble and ReadInt32 in that order to stay aligned.
                bw.Write(EntrustAmount);
                bw.Write(TradePrice);
                bw.Write(TradeAmount);
                WriteString(bw, ErrorMessage);
                bw.Write(EntrustDate);
                bw.Write(EntrustTime);
                // Remark is always written here, whereas ReadFromFile reads it only for the
                // current version string, so any record written by this method carries it.
                WriteString(bw, Remark);
                // The leg count comes before the legs, so the reader knows how many CombLeg
                // records follow. An empty LegInfo writes 0 and no leg data.
                bw.Write(LegInfo.Count);
                foreach (CombLeg tmpCombLeg in LegInfo)
                {
                    // Stops at the first leg that fails and returns false, leaving the error text
                    // that the leg put into errMsg.
                    if (tmpCombLeg.WriteToFile(bw, ref errMsg) == false)
                        return false;
                }
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 从文件读取
        /// </summary>
        /// <param name="br"></param>
        public bool ReadFromFile(BinaryReader br, string version, ref string errMsg)
        {
            try
            {
                // The values are assigned through the properties, so loading raises
                // PropertyChanged for each value that differs from the current one and runs the
                // UnfilledAmount recalculation.
                IsServer = br.ReadBoolean();
                StrategyKey = br.ReadString();
                EntrustHandle = br.ReadString();
                ProdAccount = br.ReadString();
                CombiNo = br.ReadString();
                TraderId = br.ReadString();
                ExchangeType = br.ReadString();
                Code = br.ReadString();
                // The stored char is cast straight to CmdRunStatus; a char that matches no defined
                // member still becomes that numeric enum value, with no check.
                char curRunStatus = br.ReadChar();
                RunStatus = (CmdRunStatus)curRunStatus;
                EntrustBs = br.ReadChar();

                EntrustPrice = br.ReadDouble();
                // EntrustAmount is set before TradeAmount, so UnfilledAmount is recomputed twice,
                // and the final value uses both loaded numbers. Example: with a fresh object,
                // loading 10.0 first gives 10, then loading a TradeAmount of 4 gives 6.
                EntrustAmount = br.ReadDouble();
                TradePrice = br.ReadDouble();
                TradeAmount = br.ReadInt32();
                ErrorMessage = br.ReadString();
                EntrustDate = br.ReadInt32();
                EntrustTime = br.ReadInt32();
                // The version string must match cmdFileVersion exactly for Remark to be read. For
                // any other version the next Int32 is taken as the leg count, so such a file must
                // have no Remark between EntrustTime and the count.
                if(version == cmdFileVersion)
                {
                    Remark = br.ReadString();
                }

                // Legs read from the file are appended to the current LegInfo, which is not
                // cleared first, so legs already on the instance stay in front of the loaded ones.
                int tmpLegCount = br.ReadInt32();
                for (int i = 0; i < tmpLegCount; i++)
                { 
                    CombLeg tmpCombLeg = new CombLeg();
                    // A leg that fails to read is not added, and the method returns false at once.
                    // Legs read before it remain in LegInfo, and errMsg holds the leg's message.
                    if (tmpCombLeg.ReadFromFile(br, ref errMsg) == false)
                        return false;
                    LegInfo.Add(tmpCombLeg);
                }
            }
            catch (Exception e)
            {
                // A truncated or misaligned record usually ends here, for example as an
                // EndOfStreamException from the reader, and produces false with that exception's
                // message.
                errMsg = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 写入字符串，空值写为空串
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="value"></param>
        private void WriteString(BinaryWriter bw, string value)
        {
            // Null is written as an empty string because BinaryWriter.Write(string) throws on
            // null; after a round trip through ReadFromFile, a null field comes back as "".
            bw.Write(value == null ? "" : value);
        }
        #endregion
    }
}
