/*
 * Describes one call to function 338205 as a flat set of properties and writes it into an
 * IT2Packer as a single record. The caller fills the properties, then InitParams declares the 21
 * columns by name and type and afterwards appends the 21 values in the same sequence, so the n-th
 * AddValue lands in the n-th declared column. Password is the only property not sent as it stands:
 * it goes out through Pwd, which turns it into bytes with Tool.PwdString2Byte and passes them to
 * Crypto.EncodeExCSharp on every read.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Holds no logic besides FunctionID, Pwd and InitParams; every other member is a plain
    /// settable value that InitParams reads once when packing.
    /// </summary>
    public class Req338205 : IApiReq
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            set;
            get;
        }

        /// <summary>
        /// Read-only and recomputed from Password at each access, so it always reflects Password as
        /// it is when InitParams runs; it cannot be assigned directly.
        /// </summary>
        public byte[] Pwd
        {
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

        /// <summary>
        /// 资金账户的根密码: 一般提供修改密码的时候用到;是否主资金账户通过功能355162获得"是否根设置级资金账户"查询
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 期货交易账户
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 申请标志
        /// </summary>
        public char ApplyFlag { get; set; }

        /// <summary>
        /// 申请数量
        /// </summary>
        public int ApplyAmount { get; set; }

        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }

        /// <summary>
        /// 证券交易所约定号
        /// </summary>
        public string ExerciseReference { get; set; }

        /// <summary>
        /// 自动转入总可用标志:
        /// </summary>
        public char AutoDropFlag { get; set; }

        /// <summary>
        /// 申请保留开仓手续费标志:
        /// </summary>
        public char ApplyReserveFlag { get; set; }

        /// <summary>
        /// 申请保留行权手续费标志:
        /// </summary>
        public char ApplyReserveFoptFlag { get; set; }

        /// <summary>
        /// 期货交易所类型
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 套保标识
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 期权持仓方向
        /// </summary>
        public char PositionFlag { get; set; }

        /// <summary>
        /// 上报方式
        /// </summary>
        public char ExecReportType { get; set; }

        #region IApiReq 成员

        /// <summary>
        /// Fixed function number that matches the class name and does not depend on any property
        /// value.
        /// </summary>
        public int FunctionID
        {
            get { return 338205; }
        }

        /// <summary>
        /// Declares every column before adding any value; packing values before fields, or in a
        /// different sequence, would shift them into the wrong columns.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The field is named "op_entrust_way", declared TYPE_CHAR and filled from
            // OpEntrustWay, so this column carries a single char, not a number.
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW rather than TYPE_STRING because the value supplied for it is the
            // byte array from Pwd, not the Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("apply_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Besides branch_no, this is the only TYPE_INT column, matching the two int properties
            // BranchNo and ApplyAmount.
            packer.AddField("apply_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_occasion", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exercise_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("auto_drop_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("apply_reserve_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("apply_reserve_fopt_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exec_report_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // From here the values follow the field list one for one; adding or removing a column
            // means editing both lists at the same position.
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here is what triggers the encoding, so Password must already be set when
            // InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            packer.AddValue(ApplyFlag);
            packer.AddValue(ApplyAmount);
            packer.AddValue(EntrustOccasion);
            packer.AddValue(ExerciseReference);
            packer.AddValue(AutoDropFlag);
            packer.AddValue(ApplyReserveFlag);
            packer.AddValue(ApplyReserveFoptFlag);
            packer.AddValue(FutuExchType);
            packer.AddValue(HedgeType);
            packer.AddValue(FuturesDirection);
            packer.AddValue(PositionFlag);
            // Last of the 21 values, pairing with exec_report_type, the last declared column.
            packer.AddValue(ExecReportType);
        }

        #endregion
    }
}
