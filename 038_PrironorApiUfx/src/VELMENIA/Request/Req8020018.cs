/*
 * Builds a position equity calculation request and writes it into a T2 packer. A caller sets the
 * public properties and then calls InitParams. InitParams declares eleven named fields and then
 * appends one value for each, in matching order. The password goes out only as the encoded bytes
 * from Pwd, built from Password when InitParams reads it. FunctionID returns a fixed number that
 * does not depend on any property.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request {
    /// <summary>
    /// 期权持仓权益计算
    /// </summary>
    public class Req8020018 : IApiReq {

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
        /// (必填,文本)币种,参见币种字典 1、0#：人民币 2、1#：美元 3、2#：港币
        /// </summary>
        public string MoneyType {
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
        /// (必填,文本)交易商代码
        /// </summary>
        public string TraderId {
            get;
            set;
        }

        /// <summary>
        /// 交易密码加密结果,无需赋值,此过程已自动完成
        /// </summary>
        public byte[] Pwd {
            get {
                // Pwd is recomputed from Password on each read through Tool.PwdString2Byte and
                // then Crypto.EncodeExCSharp, so the packed bytes always reflect Password as it
                // stands when InitParams runs.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }
        /// <summary>
        /// 功能号,期权持仓权益计算
        /// </summary>
        public int FunctionID {
            get {
                return 8020018;
            }
        }

        /// <summary>
        /// The value calls below must mirror the field declarations one to one. AddValue carries no
        /// field name, so a value added in the wrong place ends up under another field's name.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This field is declared raw because the value in this slot is the encoded byte array
            // from Pwd rather than text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // The wire name is fund_account, while the value in this position comes from
            // TraderAccount.
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            // Reading Pwd here runs the encoding, so Password needs to be set before InitParams is
            // called.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            // MoneyType and TraderId are packed as plain strings with no conversion, so the codes
            // described on those properties go out exactly as the caller set them.
            packer.AddValue(MoneyType);
            packer.AddValue(OperatorKind);
            packer.AddValue(TraderId);
        }
    }
}
