/*
 * Defines a character-coded action flag and a trade command record that extends its parameter base
 * with identifiers, status bytes, dates, and traded and cancelled amounts.
 */
using System;

namespace CMDBridge
{
    public enum TALBERIAActionFlag
    {
        /// <summary>
        /// Each value is a character code cast to sbyte, so '0', '1' and '2' are stored as 48, 49
        /// and 50.
        /// </summary>
        afInsert = (sbyte)'0',        /* 增加*/
        afDelete = (sbyte)'1',        /* 删除*/
        afModify = (sbyte)'2'         /* 修改*/
    };

    public class TALBERIATradeCmd : TALBERIATradeCmdParam
    {
        public String CmdId;
        public String PositionStr;
        public sbyte RunStatus;          /*!< 下单状态 */
        public sbyte StrategyStatus;     /*!< 策略状态 */
        public String Message;
        public Int32 InitDate;
        public Int32 Sequence;
        public Int32 OrderDate;
        public Int32 OrderTime;
        public Int32 TradeAmount;
        public Int32 CancelAmount;
        public Double TradePrice;
    };
}
