
/*
 * Describes one leg of a multi-leg order: login and account data, the instrument, the leg's share
 * of the amount and its direction flags. It also carries an open-ended byte payload whose length
 * is kept in a separate field that nothing here ties to the array's real length.
 */
namespace Prironor.DataModel.TradeCmd
{
    public class LegParam
    {
        public string Operator;
        public string BrokerId;
        public char AccessPlatType;
        public string FundAccount;
        public string PassWord;
        public string ExchangeID;
        public string Code;
        //(0<比率<1)
        public double AmountRatio;
        /// <summary>
        /// A new instance starts with null strings and array, zero numbers and '\0' chars.
        /// </summary>
        public char Direction;
        public char Kp;
        public char HedgeType;
        public char WeaveType;
        /// <summary>
        /// 当前特殊字段的长度
        /// </summary>
        public int SpeicalLen;
        /// <summary>
        /// 特殊字段，需要扩展的字段自定义
        /// </summary>
        public byte[] SpeicalParam;
    }
}
