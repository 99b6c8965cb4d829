/*
 * Builds the request for function 338200, which sets the hedge attribution of an index-futures
 * position. Callers fill the properties, FunctionID gives the fixed number, and InitParams writes
 * ten fields into a packer, starting with user_token rather than op_branch_no. PtinvestAccount,
 * OperatorNo, PasswordType and RequestID are held on the object but are not among the packed
 * fields. The password travels only as the encoded bytes produced by Pwd.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能包含:股指期 货指定套保归属
    /// 
    /// </summary>
    public class Req338200 : T2Conn.IApiReq
    {

        private int m_RequestID;


        private int m_OpBranchNo;


        private char m_OpEntrustWay;


        private string m_OpStation;


        private string m_PtinvestAccount;


        private int m_BranchNo;


        private string m_FundAccount;


        private string m_OperatorNo;


        /// <summary>
        /// The summary lists '1' and '2'. An unset char holds '\0', and InitParams does not write
        /// this value.
        /// </summary>
        private char m_PasswordType;


        private string m_UserToken;


        private string m_ExchangeType;


        /// <summary>
        /// Passed to the packer as is, with no length or content check. The summary gives an empty
        /// code a special meaning on the server side.
        /// </summary>
        private string m_FutuCode;


        /// <summary>
        /// Sent as a single character. The summary names '1' and '0', while an unset field holds
        /// '\0'.
        /// </summary>
        private char m_HedgeType;


        private string m_Password;


        /// <summary>
        /// Same pipeline as the query request: Tool.PwdString2Byte, then Crypto.EncodeExCSharp,
        /// evaluated anew on each read.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        ///此次查询的请求序列号
        /// </summary>
        public int RequestID
        {
            get { return m_RequestID; }
            set { m_RequestID = value; }
        }


        /// <summary>
        ///柜员所属的分支机构代码
        /// </summary>
        public int OpBranchNo
        {
            get { return m_OpBranchNo; }
            set { m_OpBranchNo = value; }
        }


        /// <summary>
        ///发起本次请求的委托方式
        /// </summary>
        public char OpEntrustWay
        {
            get { return m_OpEntrustWay; }
            set { m_OpEntrustWay = value; }
        }


        /// <summary>
        ///操作站点地址或 MAC 地址
        /// </summary>
        public string OpStation
        {
            get { return m_OpStation; }
            set { m_OpStation = value; }
        }


        /// <summary>
        ///投资账户的编号
        /// </summary>
        public string PtinvestAccount
        {
            get { return m_PtinvestAccount; }
            set { m_PtinvestAccount = value; }
        }


        /// <summary>
        ///股票账户所属的分支机构代码
        /// </summary>
        public int BranchNo
        {
            get { return m_BranchNo; }
            set { m_BranchNo = value; }
        }


        /// <summary>
        ///资金账户。对内使用
        /// </summary>
        public string FundAccount
        {
            get { return m_FundAccount; }
            set { m_FundAccount = value; }
        }


        /// <summary>
        ///进行本次查询的操作员代码。
        /// 
        /// 可以不填
        /// </summary>
        public string OperatorNo
        {
            get { return m_OperatorNo; }
            set { m_OperatorNo = value; }
        }


        /// <summary>
        ///:期货交易密码类型 1－28 位交易密码 2－资金密码(默认)
        /// </summary>
        public char PasswordType
        {
            get { return m_PasswordType; }
            set { m_PasswordType = value; }
        }


        /// <summary>
        ///用于校验该操作员是否已经登录
        /// </summary>
        public string UserToken
        {
            get { return m_UserToken; }
            set { m_UserToken = value; }
        }


        /// <summary>
        ///0－默认全部(上交所和深交所) 9-中金所
        /// 
        /// （与期货账户有关，期货账户自动确认，股票账户须商品期权业务权限）
        /// </summary>
        public string ExchangeType
        {
            get { return m_ExchangeType; }
            set { m_ExchangeType = value; }
        }


        /// <summary>
        ///期货合约代码；代码可以为空，为空时（长度=1），关闭本套保归属的对冲持仓（向对内发送指令，让系统采取某种措施防止），发送此笔指令时应填写期货账户、交易所
        /// </summary>
        public string FutuCode
        {
            get { return m_FutuCode; }
            set { m_FutuCode = value; }
        }


        /// <summary>
        ///对冲类型 1－ 对冲  0－ 返回对冲 <默认返回对冲>
        /// 
        /// （例如设定合约 000001 为对冲持仓，返现对冲为解除对冲持仓）
        /// </summary>
        public char HedgeType
        {
            get { return m_HedgeType; }
            set { m_HedgeType = value; }
        }


        /// <summary>
        ///资金密码（如正填写，则可上送密文请求）
        /// </summary>
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }


        public int FunctionID
        {
            get
            {
                // Constant function number, independent of the property values.
                return 338200;
            }
        }


        /// <summary>
        /// Field definitions first, then values matched to them by position. Adding or removing a
        /// field means changing both lists at the same place.
        /// </summary>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            // user_token comes first here, so the first AddValue below must also be UserToken.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Raw bytes, because Pwd returns a byte array.
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);


            // Mirrors the AddField order above one for one; a mismatch would label values with the
            // wrong field names.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(FundAccount);
            // The encoding happens at this read, so Password must already be set.
            packer.AddValue(Pwd);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            // Last value; it pairs with hedge_type, the tenth field declared.
            packer.AddValue(HedgeType);

        }
    }
}
