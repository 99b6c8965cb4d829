/*
 * Defines a request object for function 8105002 and serializes it into a T2 packer. Callers set
 * the plain properties, then call InitParams. InitParams first declares 34 fields with their wire
 * types, then appends 34 values in the same order. The packer pairs each value with a field by
 * position alone. The only derived value is Pwd, which turns the plain-text Password into an
 * encoded byte array each time it is read. RequestID and FunctionID are exposed through IApiReq
 * but are not written into the packed body.
 */
#pragma warning disable CS1591

using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.DB;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Each property is a bare backing field with a NoInlining getter and setter, so every access
    /// stays a separate method call; nothing here validates or normalizes input, and whatever a
    /// property holds when InitParams runs is what gets sent.
    /// </summary>
    public class Req8105002 : IApiReq
    {
        #region RequestID
        /// <summary>
        /// RequestID is only stored and returned; InitParams never packs it, so it travels outside
        /// the field list built below.
        /// </summary>
        private int _requestId;
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _requestId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _requestId = value; }
        }
        #endregion
        

        #region OpBranchNo [所属分支]
        /// <summary>
        /// OpBranchNo is the first value appended, so it fills the first declared field (an INT);
        /// left unset it is sent as 0.
        /// </summary>
        private int _opBranchNo;
        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _opBranchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _opBranchNo = value; }
        }
        #endregion
        

        #region OpEntrustWay [委托方式]
        /// <summary>
        /// Unset char properties such as this one hold '\0' and are packed as that character, since
        /// no default substitution happens anywhere in the class.
        /// </summary>
        private char _opEntrustWay;
        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _opEntrustWay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _opEntrustWay = value; }
        }
        #endregion
        

        #region OpStation [站点地址]
        /// <summary>
        /// Unset string properties stay null and are passed to AddValue unchanged; how the packer
        /// writes null is decided by the packer, not here.
        /// </summary>
        private string _opStation;
        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _opStation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _opStation = value; }
        }
        #endregion
        

        #region BranchNo [营业部号]
        private int _branchNo;
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _branchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _branchNo = value; }
        }
        #endregion
        

        #region TradeUnit [交易单元]
        private string _tradeUnit;
        public string TradeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _tradeUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _tradeUnit = value; }
        }
        #endregion
        

        #region OperatorNo [操作员]
        private string _operatorNo;
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _operatorNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _operatorNo = value; }
        }
        #endregion
        

        #region Password [操作员密码]
        /// <summary>
        /// Password is never packed directly; only its encoded form, produced by Pwd, reaches the
        /// packer, so the plain string stays in this object alone.
        /// </summary>
        private string _password;
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _password; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _password = value; }
        }
        #endregion
        

        #region PasswordType [密码类型]
        /// <summary>
        /// PasswordType is appended right after Pwd, so it fills the eighth declared field (a CHAR)
        /// rather than the seventh.
        /// </summary>
        private char _passwordType;
        public char PasswordType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _passwordType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _passwordType = value; }
        }
        #endregion
        

        #region UserToken [UserToken]
        /// <summary>
        /// UserToken is the ninth value and lands in the ninth declared field, a STRING, so keeping
        /// it a string matches that slot's type.
        /// </summary>
        private string _userToken;
        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _userToken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _userToken = value; }
        }
        #endregion
        

        #region TraderId
        private string _traderId;
        public string TraderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _traderId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _traderId = value; }
        }
        #endregion
        

        #region ProdAccount [交易账户]
        private string _prodAccount;
        public string ProdAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _prodAccount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _prodAccount = value; }
        }
        #endregion
        

        #region BrokerId [子账户]
        private string _brokerId;
        public string BrokerId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _brokerId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _brokerId = value; }
        }
        #endregion
        

        #region AccessPlatType
        private char _accessPlatType;
        public char AccessPlatType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _accessPlatType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _accessPlatType = value; }
        }
        #endregion
        

        #region FundAccount [资金账户]
        /// <summary>
        /// FundAccount is the fourteenth value, so by position it occupies the fourteenth declared
        /// STRING field and not the ninth.
        /// </summary>
        private string _fundAccount;
        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _fundAccount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _fundAccount = value; }
        }
        #endregion
        

        #region ExchangeType [交易市场]
        private string _exchangeType;
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _exchangeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _exchangeType = value; }
        }
        #endregion
        

        #region WeaveType [套利类型]
        private char _weaveType;
        public char WeaveType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _weaveType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _weaveType = value; }
        }
        #endregion
        

        #region ArbitCode [套利组合编码]
        private string _arbitCode;
        public string ArbitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _arbitCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _arbitCode = value; }
        }
        #endregion
        

        #region FutuCode [期货代码]
        private string _futuCode;
        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _futuCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _futuCode = value; }
        }
        #endregion
        

        #region SecondCode [二级代码]
        private string _secondCode;
        public string SecondCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _secondCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _secondCode = value; }
        }
        #endregion
        

        #region EntrustBs [买卖方向]
        private char _entrustBs;
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _entrustBs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _entrustBs = value; }
        }
        #endregion
        

        #region FuturesDirection [开平标志]
        private char _futuresDirection;
        public char FuturesDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _futuresDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _futuresDirection = value; }
        }
        #endregion
        

        #region HedgeType [投机套保类型]
        private char _hedgeType;
        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _hedgeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _hedgeType = value; }
        }
        #endregion
        

        #region EntrustAmount [委托数量]
        /// <summary>
        /// EntrustAmount is a 32-bit int and matches the TYPE_INT slot at position 23; quantities
        /// beyond int range cannot be represented by this property.
        /// </summary>
        private int _entrustAmount;
        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _entrustAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _entrustAmount = value; }
        }
        #endregion
        

        #region FutuEntrustPrice [期货价格]
        /// <summary>
        /// FutuEntrustPrice and SpringPrice are doubles and line up with the two TYPE_DOUBLE slots
        /// at positions 24 and 25, so changing either to decimal or float would break that type
        /// pairing.
        /// </summary>
        private double _futuEntrustPrice;
        public double FutuEntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _futuEntrustPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _futuEntrustPrice = value; }
        }
        #endregion
        

        #region SpringPrice [互换点]
        private double _springPrice;
        public double SpringPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _springPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _springPrice = value; }
        }
        #endregion
        

        #region PtEntrustProp [委托属性]
        private string _ptEntrustProp;
        public string PtEntrustProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ptEntrustProp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ptEntrustProp = value; }
        }
        #endregion
        

        #region TimeCondition [IOC指令标志]
        /// <summary>
        /// TimeCondition and VolumeCondition are single chars feeding the two consecutive CHAR
        /// slots at positions 27 and 28; swapping their AddValue order would swap which flag the
        /// receiver sees.
        /// </summary>
        private char _timeCondition;
        public char TimeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _timeCondition; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _timeCondition = value; }
        }
        #endregion
        

        #region VolumeCondition [FOK指令标志]
        private char _volumeCondition;
        public char VolumeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _volumeCondition; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _volumeCondition = value; }
        }
        #endregion
        

        #region FexMinVolume [fex最小成交量]
        private int _fexMinVolume;
        public int FexMinVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _fexMinVolume; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _fexMinVolume = value; }
        }
        #endregion
        

        #region ValidDate [成交有效期]
        /// <summary>
        /// ValidDate is a plain int sent as-is into the INT slot at position 30; no date format or
        /// range is checked here.
        /// </summary>
        private int _validDate;
        public int ValidDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _validDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _validDate = value; }
        }
        #endregion
        

        #region DirectNo [直通车编号]
        private int _directNo;
        public int DirectNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _directNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _directNo = value; }
        }
        #endregion
        

        #region PtcombiNo [套利编号]
        /// <summary>
        /// PtcombiNo is the 32nd value, so it fills the 32nd declared field, a STRING, regardless
        /// of that field's label.
        /// </summary>
        private string _ptcombiNo;
        public string PtcombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ptcombiNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ptcombiNo = value; }
        }
        #endregion
        

        #region PtEntrustReference [自定义申报序号]
        private string _ptEntrustReference;
        public string PtEntrustReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ptEntrustReference; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ptEntrustReference = value; }
        }
        #endregion
        

        #region TodayFlag [当日成交标志]
        /// <summary>
        /// TodayFlag is the last value appended and pairs with the last declared field, so any
        /// field added later must go after it in both lists to keep earlier positions intact.
        /// </summary>
        private char _todayFlag;
        public char TodayFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _todayFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _todayFlag = value; }
        }
        #endregion
        
        
        #region Pwd [操作员密码(加密)](READ)
        /// <summary>
        /// Pwd has no setter and no cache: it calls Tool.PwdString2Byte on the current Password and
        /// then Crypto.EncodeExCSharp on the result.
        /// </summary>
        public byte[] Pwd
        {
            // Because encoding happens on every read, changing Password after construction but
            // before InitParams changes the bytes that get sent.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        #endregion
        
        /// <summary>
        /// FunctionID ignores all instance state and always returns the constant 8105002, so every
        /// instance reports the same function regardless of its field values.
        /// </summary>
        public int      FunctionID      { [MethodImpl(MethodImplOptions.NoInlining)] get { return 8105002; } }

        /// <summary>
        /// The packer is filled in two passes: all AddField calls first, then all AddValue calls.
        /// Each value matches its field by position, so both lists must keep the same length (34)
        /// and order. An inserted or missing line on either side shifts every later value into the
        /// wrong field and type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every declaration passes the same two trailing arguments, 16000000 and 4; only the
            // field name and type change from line to line.
            packer.AddField(ReturnConst.性能监控, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(ReturnConst.终端协议号, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ReturnConst.站点地址, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This fourth field is TYPE_INT, and the fourth value appended is BranchNo, an int, so
            // the types agree by position even though the two names differ.
            packer.AddField(ReturnConst.交易单元, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(ReturnConst.操作员, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.操作员密码, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The one TYPE_RAW field sits seventh, matching the byte array returned by Pwd, the
            // seventh value appended.
            packer.AddField(ReturnConst.KEY, T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // This CHAR field is eighth and receives PasswordType, the eighth value appended.
            packer.AddField(ReturnConst.SnSpace14, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ReturnConst.资金账号, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.交易账户, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.投资者ID, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.子帐户代码, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.接入平台, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ReturnConst.预留, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.交易市场, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.套利类型, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ReturnConst.套利组合编码, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.期货代码, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.二级代码, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.买卖方向, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ReturnConst.开平标志, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ReturnConst.投机套保类型, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ReturnConst.数量, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(ReturnConst.期货价格, T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField(ReturnConst.互换点, T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField(ReturnConst.委托属性, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.IOC指令, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ReturnConst.FOK指令, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ReturnConst.FEX最小成交量, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(ReturnConst.成交有效期, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(ReturnConst.直通车编号, T2PackerFieldType.TYPE_INT, 16000000, 4);
            // This STRING field is the 32nd declared and receives PtcombiNo, the 32nd value
            // appended.
            packer.AddField(ReturnConst.YYBBH, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.自定义申报序号, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ReturnConst.当日成交标志, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
     
            // Values start here in strict field order. The first four go out as int, char, string,
            // int, matching the first four declarations.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            // TradeUnit is the fifth value, so it fills the fifth declared field, a STRING, not
            // the fourth field whose label shares its name.
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here runs the encoding at pack time, so the packer receives the encoded
            // bytes, never the plain-text Password.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            // FundAccount goes in fourteenth, after AccessPlatType; its slot follows from this
            // position, not from its name.
            packer.AddValue(FundAccount);
            packer.AddValue(ExchangeType);
            packer.AddValue(WeaveType);
            packer.AddValue(ArbitCode);
            packer.AddValue(FutuCode);
            packer.AddValue(SecondCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(HedgeType);
            // EntrustAmount, FutuEntrustPrice and SpringPrice are appended as int, double and
            // double, matching the INT and two DOUBLE slots declared at positions 23 to 25.
            packer.AddValue(EntrustAmount);
            packer.AddValue(FutuEntrustPrice);
            packer.AddValue(SpringPrice);
            packer.AddValue(PtEntrustProp);
            packer.AddValue(TimeCondition);
            packer.AddValue(VolumeCondition);
            // FexMinVolume, ValidDate and DirectNo are the three consecutive int values at
            // positions 29 to 31, paired with the three INT declarations in the same run.
            packer.AddValue(FexMinVolume);
            packer.AddValue(ValidDate);
            packer.AddValue(DirectNo);
            packer.AddValue(PtcombiNo);
            packer.AddValue(PtEntrustReference);
            // TodayFlag closes the list at 34 values, equal to the 34 declarations above, so the
            // last field receives its char.
            packer.AddValue(TodayFlag);
            
        }
    }
}
