using System;
using System.ComponentModel;
using System.Runtime;

using System.IO;

namespace Prironor.DataModel.TradeCmd
{   /// <summary>
    /// 组合订单腿
    /// </summary>
    public class CombLeg : INotifyPropertyChanged
    {
        #region   -----------INotifyPropertyChanged    接口   ----------
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A null propertyName tells bound WPF views that all properties changed. None of the
        /// properties here call this, so setting them does not notify views on its own.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a null reference.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region 合约标识号
        /// <summary>
        /// 序号
        /// </summary>
        public int SequenceID { get; set; }

        /// <summary>
        ///合约标识码 
        /// </summary>
        public string Contract { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 产品号（科目）
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        ///  买卖方向 
        /// </summary>
        public char Direction { get; set; }

        /// <summary>
        /// 买卖类型
        /// </summary>
        public int Mode { get; set; }

        /// <summary>
        /// 投机套保
        /// </summary>
        public char HedgeFlag { get; set; }

        /// <summary>
        ///开平标志 
        /// </summary>
        public char OCFlag { get; set; }

        /// <summary>
        /// 指令类型
        /// </summary>
        public int OrderCommand { get; set; }

        /// <summary>
        /// 基础单量
        /// </summary>
        public double BaseSize { get; set; }

        /// <summary>
        /// 最小持仓量
        /// </summary>
        public double MinSustainSize { get; set; }

        /// <summary>
        /// 升跌容忍
        /// </summary>
        public double ToleranceTick { get; set; }

        /// <summary>
        /// 盘口
        /// </summary>
        public bool IsUsePriceDepth { get; set; }

        /// <summary>
        /// 盘口
        /// </summary>
        public double PriceDepth { get; set; }

        /// <summary>
        /// 主动区域
        /// </summary>
        public double ActiveRegion { get; set; }

        /// <summary>
        /// 是否使用缓冲点位追价
        /// </summary>
        public bool IsUseStopLossTick { get; set; }

        /// <summary>
        /// 追价缓冲点位
        /// </summary>
        public double StopLossTick { get; set; }

        /// <summary>
        /// 是否使用时间容忍
        /// </summary>
        public bool IsUseTimeTick { get; set; }

        /// <summary>
        /// 时间容忍(秒级)
        /// </summary>
        public double TimeTick { get; set; }

        #endregion

        /// <summary>
        /// 通过文件写出
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="errMsg">错误信息</param>
        public bool WriteToFile(BinaryWriter bw, ref string errMsg)
        {
            // Only SequenceID, Contract, ExchangeType, FundAccount, HedgeFlag and OCFlag are
            // persisted, in this fixed order; ReadFromFile must read the same fields in the same
            // order and types, so any field added or reordered here has to change both methods
            // together.
            try
            {
                //--1--
                bw.Write(SequenceID);

                //--2--.Contract
                WriteString(bw, Contract);

                //--3--.ExchangeType
                WriteString(bw, ExchangeType);

                //--4--.FundAccount
                WriteString(bw, FundAccount);

                //--5--.HedgeFlag
                bw.Write(HedgeFlag);

                //--6--.OCFlag
                bw.Write(OCFlag);
            }
            catch (Exception e)
            {
                // errMsg is only set on failure; on success it keeps whatever value the caller
                // passed in.
                errMsg = e.Message;
                return false;
            }
            return true;
        }



        /// <summary>
        /// 从文件中读入
        /// </summary>
        /// <param name="br"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool ReadFromFile(BinaryReader br, ref string errMsg)
        {
            // Reads the layout WriteToFile produces. A null string written there comes back as an
            // empty string, not null. A failure partway leaves the fields read so far already
            // assigned on this object.
            try
            {
                //--1--
                SequenceID = br.ReadInt32();

                //--2--.Contract
                Contract = br.ReadString();

                //--3--.ExchangeType
                ExchangeType = br.ReadString();

                //--4--.FundAccount
                FundAccount = br.ReadString();

                //--5--.HedgeFlag
                HedgeFlag = br.ReadChar();

                //--6--.OCFlag
                OCFlag = br.ReadChar();
            }
            catch (Exception e)
            {
                // The exception is swallowed and only its message is passed back; callers must
                // check the return value, because the stream position is left wherever the failed
                // read stopped.
                errMsg = e.Message;
                return false;
            }
            return true;
        }

        #region 字符串写出

        /// <summary>
        /// 写出一个字符串
        /// </summary>
        /// <param name="m"></param>
        /// <param name="p"></param>
        private void WriteString(BinaryWriter m, string p)
        {
            // BinaryWriter.Write(string) rejects null, so null is written as an empty string to
            // keep the record readable by ReadString.
            m.Write((p == null) ? string.Empty : p);
        }

        #endregion
    }
}
