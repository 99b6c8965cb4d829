/*
 * Builds the parameter packet for function 8106007, a futures order cancellation. It follows the
 * same two-pass pattern as the order request: InitParams declares nine fields, then appends one
 * value per field in matching order to form a single row. Unlike the order request, it sends an
 * explicit password_type alongside the password and carries no contract, account or quantity
 * fields. The password goes out as the raw bytes produced by Pwd, not as the Password string.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 8106007 期货撤单
    /// </summary>
    public class Req8106007 : IApiReq
    {
        /// <summary>
        /// 用于对应返回结果
        /// </summary>
        public Int32 RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public Int32 OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点
        /// </summary>
        public String OpStation { get; set; }

        /// <summary>
        /// 分支机构代码
        /// </summary>
        public Int32 BranchNo { get; set; }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public String OperatorNo { get; set; }

        /// <summary>
        /// 操作员密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 操作员密码
        /// </summary>
        public String Password { get; set; }

        /// <summary>
        /// 终端标识串
        /// </summary>
        public String UserToken { get; set; }

        /// <summary>
        /// 期货交易员
        /// </summary>
        public String TraderId { get; set; }

        /// <summary>
        /// 获取密码信息
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// 功能号
        /// </summary>
        public Int32 FunctionID { get { return 8106007; } }

        /// <summary>
        /// 打包参数
        /// </summary>
        /// <param name="packer">打包对象</param>
        /// <param name="t2">连接对象</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // This field sequence is the column order, and each AddValue below must stay at the
            // same position as its field, or values land in the wrong columns.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // password_type is declared immediately before password, so PasswordType must be
            // appended immediately before Pwd.
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TraderId is sent under the wire name future_trader_id.
            packer.AddField("future_trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderId);
        }
    }
}
