/*
 * Builds the request for function 369802, which its header describes as changing an operator
 * user's permissions. It follows the same sequence as the 369801 request: constructor defaults,
 * caller overrides, then InitParams. InitParams declares nine fields and appends nine values in
 * matching order, with the password sent as the encoded bytes from Pwd. Its last field carries
 * ModelCode in place of the permission type, target operator and remark.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

/***************************************************************
 * 请求369802 - 修改操作用户权限
 * ***************************************************************/

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Implements IApiReq, so it is dispatched by FunctionID and packed through InitParams like
    /// other requests.
    /// </summary>
    public class Req369802 : IApiReq
    {
        /// <summary>
        /// 本次请求的标识号，该标识号用于唯一性地标识这次请求
        /// 默认为：3
        /// </summary>
        public Int32 RequestID { get; set; }
        
        /// <summary>
        /// 默认为：322
        /// </summary>
        public Int32 OpBranchNo { get; set; }
        
        /// <summary>
        /// 委托方式 0-柜台委托 1-电话委托
        /// 默认为：9
        /// </summary>
        public Char OpEntrustWay { get; set; }
        
        /// <summary>
        /// 操作站点
        /// </summary>
        public String OpStation { get; set; }
        
        /// <summary>
        /// 请求时网点号码
        /// 默认为：130
        /// </summary>
        public Int32 BranchNo { get; set; }
        
        /// <summary>
        /// 操作员编号
        /// 默认为：6
        /// </summary>
        public String OperatorNo { get; set; }
        
        /// <summary>
        /// 操作员密码
        /// 默认为：6
        /// </summary>
        public String Password { get; set; }
        
        /// <summary>
        /// 操作员密码类型
        /// 默认为：1
        /// </summary>
        public Char PasswordType { get; set; }
        
        /// <summary>
        /// 标识用户身份的登录标识，用于登录系统使用
        /// 默认为：5
        /// </summary>
        public String UserToken { get; set; }
        
        /// <summary>
        /// 机型编码
        /// 默认为：A
        /// </summary>
        public String ModelCode { get; set; }
        
        /// <summary>
        /// Recomputed from Password on each read, so changes made after construction carry through
        /// to the packed value.
        /// </summary>
        public Byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        public Int32 FunctionID
        {
            get
            {
                // Constant function number, with no setter.
                return 369802;
            }
        }

        /// <summary>
        /// Presets all properties; the BranchNo default here is 130, not the 132 used by the 369801
        /// request.
        /// </summary>
        public Req369802()
        {
            // 以下属性采用默认值
            RequestID = 3;
            OpBranchNo = 322;
            OpEntrustWay = '9';
            OpStation = "203.0.113.76";
            BranchNo = 130;
            OperatorNo = "6";
            Password = "6";
            PasswordType = '1';
            UserToken = "5";
            ModelCode = "A";
        }
        
        
        /// <summary>
        /// 封装调用信息
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All nine declarations come before the values, and their order and types define the
            // layout the AddValue calls must match.
            packer.AddField(Globals.KeyName[23780], T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Globals.KeyName[18858], T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Globals.KeyName[11078], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Globals.KeyName[906], T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Globals.KeyName[2080], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Globals.KeyName[23838], T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(Globals.KeyName[23808], T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Globals.KeyName[8502], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The ninth field is a string slot, filled by ModelCode below.
            packer.AddField(Globals.KeyName[19934], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // Appended in declared order: OpBranchNo and BranchNo fill the INT slots at positions
            // one and four, and the encoded Pwd bytes fill the RAW slot at position six.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ModelCode);
        }
    }
}
