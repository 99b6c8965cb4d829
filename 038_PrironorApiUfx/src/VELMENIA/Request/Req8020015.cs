/*
 * Builds one position query request (the fields include futu_code and entrust_bs) and writes it
 * into a T2 packer. A caller sets the public properties and then passes a packer to InitParams.
 * InitParams first declares fourteen named fields and then appends one value for each, in the same
 * order. The password is never packed as typed: the Pwd getter encodes Password at the moment
 * InitParams reads it. FunctionID returns the same fixed number whatever the properties hold.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request {
    /// <summary>
    /// 期权持仓查询
    /// </summary>
    public class Req8020015 : IApiReq {

        /// <summary>
        /// (大于0)客户端请求编号,同一个客户端连接中保持唯一,(UFX内部用)
        /// </summary>
        public int RequestID {
            get;
            set;
        }
        /// <summary>
        /// (大于0)操作员分支机构代码,查看机构字典
        /// </summary>
        public int OpBranchNo {
            get;
            set;
        }
        /// <summary>
        /// (单字符)操作员委托方式,查看委托方式字典
        /// </summary>
        public char OpEntrustWay {
            get;
            set;
        }
        /// <summary>
        /// (文本)委托站点
        /// </summary>
        public string OpStation {
            get;
            set;
        }
        /// <summary>
        /// (文本)操作员代码
        /// </summary>
        public string OperatorNo {
            get;
            set;
        }
        /// <summary>
        /// (文本)操作员密码
        /// </summary>
        public string Password {
            get;
            set;
        }
        /// <summary>
        /// 操作员令牌
        /// </summary>
        public string UserToken {
            get;
            set;
        }
        /// <summary>
        /// (大于0)交易分支机构代码,查看机构字典
        /// </summary>
        public int BranchNo {
            get;
            set;
        }
        /// <summary>
        /// (文本)交易账户,可以为控股账户,资产账户,外部账户,主体账户
        /// </summary>
        public string TraderAccount {
            get;
            set;
        }
        /// <summary>
        /// (单字符)操作员类别,约定: 0 所有员工 7 营业部操作员 8 分公司操作员 9 总公司操作员
        /// </summary>
        public char OperatorKind {
            get;
            set;
        }
        /// <summary>
        /// (必填,文本)交易所类别,可以传多个交易所类别，中间以,分隔
        /// </summary>
        public string ExchangeType {
            get;
            set;
        }
        /// <summary>
        /// (可选,文本)期权代码
        /// </summary>
        public string FutuCode {
            get;
            set;
        }
        /// <summary>
        /// (必填,单字符)1持多仓2持空仓
        /// </summary>
        public char EntrustBs {
            get;
            set;
        }
        /// <summary>
        /// (可选,整数)想要获取的条目数
        /// </summary>
        public int RequestNum {
            get;
            set;
        }
        /// <summary>
        /// (文本)定位串,每次请求返回结果包的末尾附带, 查询其它页面时查询请求的这个字段数据要传返回包的值,并且每次请求request_num(想要获取的条目数)字段都要大于0不能为空，必填字段，若想查询到全部数据，请将此字段设为默认值（first），表示从头查询
        /// </summary>
        public string PositionStr {
            get;
            set;
        }

        /// <summary>
        /// 交易密码加密结果,无需赋值,此过程已自动完成
        /// </summary>
        public byte[] Pwd {
            get {
                // Pwd is computed on every read, not stored. Tool.PwdString2Byte turns Password
                // into bytes and Crypto.EncodeExCSharp encodes them. Changing Password at any time
                // before InitParams runs therefore changes what gets packed.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }
        /// <summary>
        /// 功能号,期权持仓查询
        /// </summary>
        public int FunctionID {
            get {
                // This is a constant on every read, and it is not one of the fields InitParams
                // writes into the packer.
                return 8020015;
            }
        }

        /// <summary>
        /// All fields are declared before any value is added. AddValue takes no field name, so each
        /// value lines up with a field only through its place in the sequence. Keep both blocks the
        /// same length and order when adding or removing a field.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
            // Every field gets the same two trailing arguments; only the name and type change from
            // line to line.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This field is declared as raw bytes because the value written for it is the encoded
            // Pwd array, not the Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // The wire name here is fund_account, but the value packed in this slot comes from the
            // TraderAccount property.
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The values follow the field order above exactly, so each int, char or string
            // property lands on a TYPE_INT, TYPE_CHAR or TYPE_STRING declaration.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            // Reading Pwd here is what triggers the encoding, so Password must already be set when
            // InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(OperatorKind);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustBs);
            // RequestNum and PositionStr are packed exactly as given. Any paging rules described
            // on those properties must be met by the caller before this method runs.
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
    }
}
