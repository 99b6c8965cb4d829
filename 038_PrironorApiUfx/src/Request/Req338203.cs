using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary> 
    ///  * 6338-商品期权撤单（二级）
    ///  * 
    ///  * 请求参数
    ///  * 字段名           类型     长度    是否可空 字段含义  
    ///  * op_branch_no     int      16000000 true     操作操作分支机构  
    ///  * op_entrust_way   char     16000000 true     委托方式  
    ///  * op_station       string   16000000 true     操作站点  
    ///  * branch_no        int      16000000 true               
    ///  * client_id        string   16000000 false    客户代码  
    ///  * fund_account     string   16000000 false    资金账户  
    ///  * password         raw      16000000 false    操作密码  
    ///  * user_token       string   16000000 false    用户令牌  
    ///  * futures_account  string   16000000 false    期权账户  
    ///  * futu_exch_type   string   16000000 false    交易市场  
    ///  * futu_code        string   16000000 false    商品期权代码  
    ///  * entrust_bs       char     16000000 false    买卖标志  
    ///  * futures_direction char     16000000 false    期权方向  
    ///  * second_code      string   16000000 false    合约代码  
    ///  * arbit_code       string   16000000 false    套利合约代码  
    /// 
    /// </summary>
    public class Req338203 : IApiReq
    {

        /// <summary>
        /// 请求序列号. 
        /// </summary>
        public int RequestID {get; set;}

        /// <summary>
        /// 操作操作分支机构. 
        /// </summary>
        public int OpBranchNo {get; set;}

        /// <summary>
        /// 委托方式. 
        /// </summary>
        public char OpEntrustWay {get; set;}

        /// <summary>
        /// 操作站点. 
        /// </summary>
        public string OpStation {get; set;}

        /// <summary>
        /// The branch that owns the account, sent as "branch_no"; it is distinct from OpBranchNo,
        /// the operating branch.
        /// </summary>
        public int BranchNo {get; set;}

        /// <summary>
        /// 客户代码. 
        /// </summary>
        public string ClientId {get; set;}

        /// <summary>
        /// 资金账户. 
        /// </summary>
        public string FundAccount {get; set;}

        /// <summary>
        /// 用户令牌. 
        /// </summary>
        public string UserToken {get; set;}

        /// <summary>
        /// 期权账户. 
        /// </summary>
        public string FuturesAccount {get; set;}

        /// <summary>
        /// 交易市场. 
        /// </summary>
        public string FutuExchType {get; set;}

        /// <summary>
        /// 商品期权代码. 
        /// </summary>
        public string FutuCode {get; set;}

        /// <summary>
        /// 买卖标志. 
        /// </summary>
        public char EntrustBs {get; set;}

        /// <summary>
        /// 期权方向. 
        /// </summary>
        public char FuturesDirection {get; set;}

        /// <summary>
        /// 合约代码. 
        /// </summary>
        public string SecondCode {get; set;}

        /// <summary>
        /// 套利合约代码. 
        /// </summary>
        public string ArbitCode {get; set;}

        /// <summary>
        /// 操作密码. 
        /// </summary>
        public string Password {get; set;}
        /// <summary>
        /// Recomputed on every read, so each access encodes the current Password again; Password
        /// must be set before InitParams runs.
        /// </summary>
        public byte[] Pwd => Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
        #region Implementation of IApiReq

        public Req338203()
        {
            InitializeInstanceFields();
        }

        /// <summary>
        /// The function number the packed request is sent under; it must stay in step with the
        /// field layout built in InitParams.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 338203;
            }
        }

        /// <summary>
        /// Declares the fifteen request fields and then writes one row of values; the optional T2
        /// handler is not used here.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field is declared with the same width 16000000 and scale 4, matching the
            // length column in the table above.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("futures_account",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("futu_exch_type",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("futu_code",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("entrust_bs",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("futures_direction",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("second_code",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("arbit_code",T2PackerFieldType.TYPE_STRING,16000000,4);
            // Values must be added in exactly the order the fields were declared above, because
            // the packer pairs each value with the next field by position; moving one line here or
            // there shifts every later value into the wrong column.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // The value passed here is the byte array from Pwd, not the Password string, which is
            // why "password" is declared as TYPE_RAW rather than TYPE_STRING.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuExchType);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(SecondCode);
            packer.AddValue(ArbitCode);
        }

        #endregion

        /// <summary>
        /// RequestID starts at 0; it is not written to the packer.
        /// </summary>
        private void InitializeInstanceFields()
        {
            RequestID = 0;
        }
    }
}
