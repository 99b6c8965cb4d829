/*
 * Builds the parameter packet for remote function 338201 from a set of order properties. The
 * caller fills the properties, then InitParams writes a fixed field layout followed by one row of
 * values into the supplied packer. The plaintext Password is never packed directly: the Pwd
 * property converts and encodes it whenever it is read, and that result goes into the raw password
 * field. Values are matched to fields by position, so the field list and the value list must stay
 * in the same order.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期货申报 (Req338201_0)
    /// </summary>
    public class Req338201 : IApiReq
    {
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式, 现货委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址, 本地IP或UBAK银证节点号
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 投资者账号
        /// </summary>
        public string PtinvestAccount { get; set; }

        /// <summary>
        /// 资金账户分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 密码类别
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 口令串
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public char FuturesDirection { get; set; }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        /// 密码明文
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 加密后的密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Recomputed on every read from the current Password, so whatever Password holds
                // when InitParams runs is what gets encoded.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// Fixed identifier of the remote function; it does not depend on any property value.
        /// </summary>
        public int FunctionID { get { return 338201; } }

        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            // Declares the thirteen columns of the packet in order. Each later AddValue call fills
            // the next declared column, so reordering, adding or removing a field here needs the
            // matching change in the value list below.
            packer.AddField(T2UserField.UserToken, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);  //口令串（用于统一的身份鉴别）
            packer.AddField(T2UserField.OpBranchNo, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);  //操作分支机构
            packer.AddField(T2UserField.OpEntrustWay, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);  //委托方式 现货委托方式
            packer.AddField(T2UserField.OpStation, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);  //站点地址 (本地IP或UBAK银证节点号)
            packer.AddField(T2UserField.BranchNo, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);  //资金账户分支机构
            packer.AddField(T2UserField.FundAccount, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);  //资金帐号
            // Raw column, because the encoded password is a byte array rather than text.
            packer.AddField(T2UserField.Pwd, Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);  //密码
            packer.AddField(T2UserField.ExchangeType, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);  //交易所代码
            packer.AddField(T2UserField.FutuCode, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);  //期货代码
            packer.AddField(T2UserField.EntrustBs, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);  //买卖方向
            packer.AddField(T2UserField.FuturesDirection, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);  //开平标志
            packer.AddField(T2UserField.HedgeType, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);  //投机套保标志
            // Declared as a double column to match the type of the FutuEntrustPrice property.
            packer.AddField(T2UserField.FutuEntrustPrice, Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);  //委托价格
            // One value per declared field, in the same order as the declarations: UserToken
            // first, FutuEntrustPrice last.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(FundAccount);
            // Reads the Pwd getter, which encodes Password at this moment rather than when the
            // request was built.
            packer.AddValue(Pwd);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(HedgeType);
            packer.AddValue(FutuEntrustPrice);
        }
    }
}
