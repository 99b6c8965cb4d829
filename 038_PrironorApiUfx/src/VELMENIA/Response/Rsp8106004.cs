/*
 * Holds one response record and fills it from a T2 unpacker. The Parser method reads each value by
 * name through the typed getters GetInt, GetStr, GetChar and GetDouble of IT2UnPacker. It stores
 * each result through the matching property, whose setter writes the backing field. Every field
 * name is produced at call time by StringDecoder.Decode from a numeric argument, so no name
 * literal appears in the parsing code. RequestID, ErrorNo and ErrorInfo are never read by Parser
 * and change only through their setters.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// Implements IApiRsp. Every member other than Parser is a plain get/set pair over a private
    /// field with no validation, so any value can be assigned, including negative amounts or null
    /// strings.
    /// </summary>
    public class Rsp8106004 : IApiRsp
    {
        /// <summary>
        /// _RequestID, _ErrorNo and _ErrorInfo are not assigned by Parser, so after parsing they
        /// keep their earlier values, or 0 and null on a fresh instance.
        /// </summary>
        private int _RequestID;
        private int _ErrorNo;
        private string _ErrorInfo;
        /// <summary>
        /// From here down, each field has exactly one read in Parser, in the same order as these
        /// declarations. A new field needs its property and its own Parser line, or it stays at its
        /// default value after parsing.
        /// </summary>
        private int _OpenDate;
        private int _SerialNo;
        private int _BranchNo;
        private string _TraderAccount;
        private string _TraderId;
        private string _ProdAccount;
        private string _ExchangeType;
        private string _FutuCode;
        /// <summary>
        /// _EntrustBs and _HedgeType, like _ArbitrageType and _FutuCombineType below, are single
        /// char codes filled through GetChar, which Parser calls with a space as its second
        /// argument.
        /// </summary>
        private char _EntrustBs;
        private char _HedgeType;
        private string _MoneyType;
        /// <summary>
        /// Amount counts are int and are read with GetInt, while prices, margins, income and
        /// per-hand figures are double and are read with GetDouble. A count outside int range
        /// cannot be held in these fields.
        /// </summary>
        private int _BeginAmount;
        private int _CurrentAmount;
        private int _BusinessAmount;
        private double _FutuOpenPrice;
        private double _SquarePrice;
        private double _HoldMargin;
        private double _HoldIncome;
        private double _HoldIncomeFloat;
        private int _DropAmount;
        private double _DropBalance;
        private string _BusinessId;
        private double _AmountPerHand;
        private double _MarginPerHand;
        private int _SplitSerialNo;
        private char _ArbitrageType;
        private char _FutuCombineType;
        private string _ArbitholdId;
        private int _FutulegNo;
        private double _MaintainMargin;
        private double _MaintainMarginPerHand;
        /// <summary>
        /// _SettleDate, like _OpenDate, is kept as a plain int rather than a date type, so no
        /// calendar check happens in this class.
        /// </summary>
        private int _SettleDate;
        private string _PositionStr;

        public int RequestID
        {
            get { return _RequestID; }
            set { _RequestID = value; }
        }

        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }

        public int OpenDate
        {
            get { return _OpenDate; }
            set { _OpenDate = value; }
        }

        public int SerialNo
        {
            get { return _SerialNo; }
            set { _SerialNo = value; }
        }

        public int BranchNo
        {
            get { return _BranchNo; }
            set { _BranchNo = value; }
        }

        public string TraderAccount
        {
            get { return _TraderAccount; }
            set { _TraderAccount = value; }
        }

        public string TraderId
        {
            get { return _TraderId; }
            set { _TraderId = value; }
        }

        public string ProdAccount
        {
            get { return _ProdAccount; }
            set { _ProdAccount = value; }
        }

        public string ExchangeType
        {
            get { return _ExchangeType; }
            set { _ExchangeType = value; }
        }

        public string FutuCode
        {
            get { return _FutuCode; }
            set { _FutuCode = value; }
        }

        public char EntrustBs
        {
            get { return _EntrustBs; }
            set { _EntrustBs = value; }
        }

        public char HedgeType
        {
            get { return _HedgeType; }
            set { _HedgeType = value; }
        }

        public string MoneyType
        {
            get { return _MoneyType; }
            set { _MoneyType = value; }
        }

        public int BeginAmount
        {
            get { return _BeginAmount; }
            set { _BeginAmount = value; }
        }

        public int CurrentAmount
        {
            get { return _CurrentAmount; }
            set { _CurrentAmount = value; }
        }

        public int BusinessAmount
        {
            get { return _BusinessAmount; }
            set { _BusinessAmount = value; }
        }

        public double FutuOpenPrice
        {
            get { return _FutuOpenPrice; }
            set { _FutuOpenPrice = value; }
        }

        public double SquarePrice
        {
            get { return _SquarePrice; }
            set { _SquarePrice = value; }
        }

        public double HoldMargin
        {
            get { return _HoldMargin; }
            set { _HoldMargin = value; }
        }

        public double HoldIncome
        {
            get { return _HoldIncome; }
            set { _HoldIncome = value; }
        }

        public double HoldIncomeFloat
        {
            get { return _HoldIncomeFloat; }
            set { _HoldIncomeFloat = value; }
        }

        public int DropAmount
        {
            get { return _DropAmount; }
            set { _DropAmount = value; }
        }

        public double DropBalance
        {
            get { return _DropBalance; }
            set { _DropBalance = value; }
        }

        public string BusinessId
        {
            get { return _BusinessId; }
            set { _BusinessId = value; }
        }

        public double AmountPerHand
        {
            get { return _AmountPerHand; }
            set { _AmountPerHand = value; }
        }

        public double MarginPerHand
        {
            get { return _MarginPerHand; }
            set { _MarginPerHand = value; }
        }

        public int SplitSerialNo
        {
            get { return _SplitSerialNo; }
            set { _SplitSerialNo = value; }
        }

        public char ArbitrageType
        {
            get { return _ArbitrageType; }
            set { _ArbitrageType = value; }
        }

        public char FutuCombineType
        {
            get { return _FutuCombineType; }
            set { _FutuCombineType = value; }
        }

        public string ArbitholdId
        {
            get { return _ArbitholdId; }
            set { _ArbitholdId = value; }
        }

        public int FutulegNo
        {
            get { return _FutulegNo; }
            set { _FutulegNo = value; }
        }

        public double MaintainMargin
        {
            get { return _MaintainMargin; }
            set { _MaintainMargin = value; }
        }

        public double MaintainMarginPerHand
        {
            get { return _MaintainMarginPerHand; }
            set { _MaintainMarginPerHand = value; }
        }

        public int SettleDate
        {
            get { return _SettleDate; }
            set { _SettleDate = value; }
        }

        public string PositionStr
        {
            get { return _PositionStr; }
            set { _PositionStr = value; }
        }

        /// <summary>
        /// Copies one record from unPacker into this instance. Each line decodes a field name,
        /// calls the getter that matches the property's type, and assigns the result through the
        /// property. Every assignment is unconditional, so calling Parser again on the same
        /// instance overwrites all 33 parsed properties with the new record's values.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each int read passes 0 as its second argument. Every Decode call in this method gets
            // a different number, so each property is filled from its own named field.
            OpenDate = unPacker.GetInt(StringDecoder.Decode(8968), 0);
            SerialNo = unPacker.GetInt(StringDecoder.Decode(3752), 0);
            BranchNo = unPacker.GetInt(StringDecoder.Decode(906), 0);
            // String reads pass an empty string as their second argument, the same pattern used
            // for TraderId, ProdAccount, ExchangeType, FutuCode, MoneyType, BusinessId,
            // ArbitholdId and PositionStr.
            TraderAccount = unPacker.GetStr(StringDecoder.Decode(22970), "");
            TraderId = unPacker.GetStr(StringDecoder.Decode(2436), "");
            ProdAccount = unPacker.GetStr(StringDecoder.Decode(2458), "");
            ExchangeType = unPacker.GetStr(StringDecoder.Decode(1004), "");
            FutuCode = unPacker.GetStr(StringDecoder.Decode(3234), "");
            // Char reads pass a space as their second argument. The same pattern is used for
            // HedgeType, ArbitrageType and FutuCombineType.
            EntrustBs = unPacker.GetChar(StringDecoder.Decode(1206), ' ');
            HedgeType = unPacker.GetChar(StringDecoder.Decode(2606), ' ');
            MoneyType = unPacker.GetStr(StringDecoder.Decode(2544), "");
            BeginAmount = unPacker.GetInt(StringDecoder.Decode(15160), 0);
            CurrentAmount = unPacker.GetInt(StringDecoder.Decode(12278), 0);
            BusinessAmount = unPacker.GetInt(StringDecoder.Decode(1312), 0);
            // Double reads pass 0d as their second argument. This block fills the price, margin
            // and income values in declaration order.
            FutuOpenPrice = unPacker.GetDouble(StringDecoder.Decode(6026), 0d);
            SquarePrice = unPacker.GetDouble(StringDecoder.Decode(5998), 0d);
            HoldMargin = unPacker.GetDouble(StringDecoder.Decode(14124), 0d);
            HoldIncome = unPacker.GetDouble(StringDecoder.Decode(13884), 0d);
            HoldIncomeFloat = unPacker.GetDouble(StringDecoder.Decode(13910), 0d);
            // DropAmount is read as an int and DropBalance as a double, matching the types of
            // their backing fields.
            DropAmount = unPacker.GetInt(StringDecoder.Decode(15908), 0);
            DropBalance = unPacker.GetDouble(StringDecoder.Decode(20772), 0d);
            BusinessId = unPacker.GetStr(StringDecoder.Decode(1570), "");
            AmountPerHand = unPacker.GetDouble(StringDecoder.Decode(4482), 0d);
            MarginPerHand = unPacker.GetDouble(StringDecoder.Decode(16288), 0d);
            // SplitSerialNo through FutulegNo mix int, char and string reads. Each getter is
            // chosen to match the property's declared type, so changing a property's type means
            // changing its getter here too.
            SplitSerialNo = unPacker.GetInt(StringDecoder.Decode(21928), 0);
            ArbitrageType = unPacker.GetChar(StringDecoder.Decode(21962), ' ');
            FutuCombineType = unPacker.GetChar(StringDecoder.Decode(21994), ' ');
            ArbitholdId = unPacker.GetStr(StringDecoder.Decode(16208), "");
            FutulegNo = unPacker.GetInt(StringDecoder.Decode(16236), 0);
            MaintainMargin = unPacker.GetDouble(StringDecoder.Decode(21854), 0d);
            MaintainMarginPerHand = unPacker.GetDouble(StringDecoder.Decode(22032), 0d);
            SettleDate = unPacker.GetInt(StringDecoder.Decode(22084), 0);
            // PositionStr is the last value read. The method then returns without checking ErrorNo
            // or any other property.
            PositionStr = unPacker.GetStr(StringDecoder.Decode(5758), "");
        }
    }
}
