/*
 * Builds the request for function 8106004 by copying its settable properties into a T2 packer.
 * InitParams first declares all eighteen fields and then adds one value per field in the same
 * order, so each value is matched to a field by its position alone. The operator password is never
 * sent as typed: the Pwd property passes it through Tool.PwdString2Byte and then
 * Crypto.EncodeExCSharp, and the result goes out as a raw field.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// RequestID is not written into the packet; only the properties passed to AddValue below are
    /// sent.
    /// </summary>
    public class Req8106004 : IApiReq
    {
        public int RequestID { get; set; }

        public int OpBranchNo { get; set; } // 营业部代码

        public char OpEntrustWay { get; set; } // 委托方式

        public string OpStation { get; set; } // 操作站点

        public string OperatorNo { get; set; } // 操作员代码

        public string Password { get; set; } // 密码

        public string UserToken { get; set; } // 用户令牌

        public int BranchNo { get; set; } // 分支机构

        public string TradeUnit { get; set; } // 交易单元

        public string TraderId { get; set; } // 交易员代码

        public string ProdAccount { get; set; } // 产品账户

        public string BrokerId { get; set; } // 券商标识

        public char AccessPlatType { get; set; } // 接入平台类型

        public string FundAccount { get; set; } // 资金账户

        public string ExchangeType { get; set; } // 交易所代码

        public string FutuCode { get; set; } // 合约代码

        public char EntrustBs { get; set; } // 委托方向

        public int RequestNum { get; set; } // 申请查询笔数

        public string PositionStr { get; set; } // 定位串


        /// <summary>
        /// Pwd is recomputed from Password on every read, so a change to Password shows up the next
        /// time InitParams runs.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } } // 操作员密码

        /// <summary>
        /// The function number is fixed and does not depend on any property value.
        /// </summary>
        public int FunctionID { get { return 8106004; } }

        /// <summary>
        /// All AddField calls must come before any AddValue call. The two sequences must keep the
        /// same length and order.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("ebz", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("bz", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("gd", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("czy", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The field mec is declared as raw because it carries the encoded Pwd bytes rather
            // than the Password string.
            packer.AddField("mec", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("zfk", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("yyb", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("jydy", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("khdm", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("cpzh", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("qsbs", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("jrpt", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("zjzh", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("jysdm", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("hydm", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The field initwth receives EntrustBs, because EntrustBs is the sixteenth value added
            // and initwth is the sixteenth field declared.
            packer.AddField("initwth", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sqcxbs", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("dwzf", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Each value must match the type of the field in its position. For example, OpBranchNo
            // (int) pairs with ebz (TYPE_INT). Inserting or reordering one call shifts every later
            // value onto the wrong field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            packer.AddValue(FundAccount);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
    }
}
