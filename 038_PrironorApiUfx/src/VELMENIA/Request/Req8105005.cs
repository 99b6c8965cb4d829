/*
 * Carries the input of one request with function number 8105005 and writes it into a T2 packer. A
 * caller sets the public properties and then calls InitParams, which declares nineteen fields and
 * then appends one value for each in the same order. The only derived value is Pwd, which is built
 * from Password when it is read, so Password must be set before InitParams runs. RequestID stays
 * on the object and is not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 股指期货单腿报价大宗交易
    /// </summary>
    public class Req8105005 : IApiReq
    {
        /// <summary>
        /// Kept on the request object only; InitParams never reads it, so it does not appear among
        /// the packed fields.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 操作营业部
        /// </summary>				
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>				
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 站点地址
        /// </summary>				
        public string OpStation { get; set; }
        /// <summary>
        /// 营业部代码
        /// </summary>				
        public int BranchNo { get; set; }
        /// <summary>
        /// 交易账号
        /// </summary>				
        public string TraderAccount { get; set; }
        /// <summary>
        /// 操作员代码
        /// </summary>				
        public string OperatorNo { get; set; }
        /// <summary>
        /// 交易密码
        /// </summary>				
        public string Password { get; set; }
        /// <summary>
        /// Recomputed on every read: Password goes through Tool.PwdString2Byte and the resulting
        /// bytes through Crypto.EncodeExCSharp. A change to Password changes the next value of Pwd.
        /// The Password string itself is never packed.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }
        /// <summary>
        /// 密码类别
        /// </summary>				
        public char PasswordType { get; set; }
        /// <summary>
        /// 用户令牌
        /// </summary>				
        public string UserToken { get; set; }
        /// <summary>
        /// 客户代码
        /// </summary>				
        public string TraderId { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>				
        public string ExchangeType { get; set; }
        /// <summary>
        /// 市场类型
        /// </summary>				
        public char WeaveType { get; set; }
        /// <summary>
        /// 套利组合代码
        /// </summary>				
        public string ArbitCode { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>				
        public string FutuCode { get; set; }
        /// <summary>
        /// 交易品种代码
        /// </summary>				
        public string SecondCode { get; set; }
        /// <summary>
        /// 委托买卖类别
        /// </summary>				
        public char EntrustBs { get; set; }
        /// <summary>
        /// 期货交易方向
        /// </summary>				
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 投机套保标志
        /// </summary>				
        public char HedgeType { get; set; }
        /// <summary>
        /// 期货委托价格
        /// </summary>				
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        /// Fixed for this request type, unlike RequestID, which the caller sets.
        /// </summary>
        public int FunctionID { get { return 8105005; } }

        /// <summary>
        /// Works in two passes of fixed shape: every field definition first, then every value.
        /// AddValue takes no field name, so the nth value belongs to the nth field. Adding,
        /// removing or reordering a property means changing both lists at the same position.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("operator_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw bytes, so the value added for it is the byte array from Pwd rather
            // than the Password string.
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("pwd_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("Arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("Hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);



            // Each value's C# type matches its declared field type: int for TYPE_INT, char for
            // TYPE_CHAR, string for TYPE_STRING and double for TYPE_DOUBLE.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(OperatorNo);
            // Reading Pwd here runs the encoding at this moment, using whatever Password holds
            // when InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(TraderId);
            packer.AddValue(ExchangeType);
            packer.AddValue(WeaveType);
            packer.AddValue(ArbitCode);
            packer.AddValue(FutuCode);
            packer.AddValue(SecondCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(HedgeType);
            // This is the last of nineteen values and pairs with futu_entrust_price, the last
            // declared field. The two lists must keep equal counts.
            packer.AddValue(FutuEntrustPrice);



        }
    }
}
