/*
 * Represents one position, either parsed from a line of the base CSV file or built as a virtual
 * position straight from a quote snapshot. Both constructors turn the exchange code into its short
 * name through ExchangeConvert and keep the owning SourceFile and the path, which stay fixed after
 * construction. The CSV constructor also fetches the latest quote from PublicDataService; a
 * missing quote is logged, not treated as an error. BaseVolume is the only property that reports a
 * change only when its value actually differs.
 */
using System;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 仓位
    /// </summary>
    public class PositionBase : ObservableObject
    {
        /// <summary>
        /// Row index within the file; it is used only in the warning and error messages.
        /// </summary>
        private int _rowNum;
        private string _instrumentId;
        private string _exchangeId;
        private string _exchangeName;
        private SourceFile _source;
        private int _baseVolume;
        private RspQryHQSnapshot _contract;
        private DateTime _updateTime;
        private readonly string _path;

        #region 属性
        /// <summary>
        /// 可以是期货或期权的合约代码
        /// </summary>
        public string InstrumentID
        {
            get { return this._instrumentId; }
            set
            {
                this._instrumentId = value;
                RaisePropertyChanged(() => InstrumentID);
            }
        }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get { return this._exchangeId; }
            set
            {
                this._exchangeId = value;
                RaisePropertyChanged(() => ExchangeID);
            }
        }
        /// <summary>
        /// 交易所名称
        /// </summary>
        public string ExchangeName
        {
            get { return _exchangeName; }
            set
            {
                _exchangeName = value;
                RaisePropertyChanged(() => ExchangeName);
            }
        }


        /// <summary>
        /// Only the constructors set this.
        /// </summary>
        public SourceFile Source
        {
            get { return _source; }
            private set { _source = value; }
        }

        /// <summary>
        /// 基数量
        /// </summary>
        public int BaseVolume
        {
            get { return this._baseVolume; }
            set
            {
                // The old value is kept for comparison. For example, setting 5 when the value is
                // already 5 raises nothing, while changing 5 to 7 raises one notification.
                var baseVolume = this._baseVolume;
                this._baseVolume = value;
                if (baseVolume != BaseVolume)
                {
                    RaisePropertyChanged(() => BaseVolume);
                }
            }
        }
          
        /// <summary>
        /// 合约信息
        /// </summary>
        public RspQryHQSnapshot Contract
        {
            get { return this._contract; }
            set
            {
                this._contract = value;
                RaisePropertyChanged(() => Contract);
            }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return this._updateTime; }
            set
            {
                this._updateTime = value;
                RaisePropertyChanged(() => UpdateTime);
            }
        }
        public string Path
        {
            get { return _path; }
        }
        #endregion
        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="path"></param>
        /// <param name="strLine"></param>
        /// <param name="n"></param>
        /// <param name="source"></param>
        public PositionBase(string path, string strLine, int n, SourceFile source)
        {
            try
            {
                this._path = path;
                // The row is stored before parsing so the catch block can report it.
                this._rowNum = n;
                // Column 0 is the exchange name, column 1 the instrument code and column 3 the
                // base volume; column 2 is not read. For the line A,B,C,15 the base volume becomes
                // 15. A line with fewer than four fields, or a non-integer in column 3, throws.
                string[] line = strLine.Split(',');
                this.ExchangeID = ExchangeConvert.GetExchangeTypeByExchangeName(line[0]);
                ExchangeName = ExchangeConvert.GetExchangeTypeAbbrName(this.ExchangeID);
                this.InstrumentID = line[1];
                this.BaseVolume = int.Parse(line[3]);
                this.UpdateTime = DateTime.Now;
                this.Source = source;
                // The field is assigned directly, so no Contract change notification is raised
                // here.
                this._contract = PublicDataService.GetInstance().GetLastHQ(this._instrumentId, this._exchangeId);
                // A missing quote only logs a warning; the position is still built with a null
                // Contract.
                if (_contract == null)
                {
                    NLogger.LogSysWarn("基础文件读取:第" + _rowNum + "行,合约" + _instrumentId + ",行情为null", "");
                }
            }
            catch
            {
                // Anything that throws in the block above ends up as this one generic Exception,
                // naming the file, the row and the raw line; the original exception is not
                // attached.
                throw new Exception("CSV文件" + path + "表头之后的位置" + this._rowNum + ":该行位置设置错误" + strLine + "(数据)");
            }
        }

        /// <summary>
        /// 构造器,形成虚拟仓位
        /// </summary>
        /// <param name="path"></param>
        /// <param name="contract"></param>
        /// <param name="source"></param>
        public PositionBase(string path, RspQryHQSnapshot contract, SourceFile source)
        {
            // contract must not be null, because its ExchangeType and Code supply the exchange and
            // the instrument. UpdateTime stays at its default value and the row number stays at 0.
            this._path = path;
            this._contract = contract;
            this.Source = source;
            this.ExchangeID = contract.ExchangeType;
            ExchangeName = ExchangeConvert.GetExchangeTypeAbbrName(this.ExchangeID);
            this.InstrumentID = contract.Code;
            // _baseVolume already starts at 0, so this assignment raises no notification.
            this.BaseVolume = 0;
        }
    }
}
