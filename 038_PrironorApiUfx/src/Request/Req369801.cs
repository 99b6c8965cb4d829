/*
 * Builds the request for function 369801, which its header describes as operator permission
 * management. A caller constructs the object, overrides any properties it needs, then calls
 * InitParams. InitParams declares twelve fields on the packer and then adds twelve values in the
 * same order, so each value matches its declared slot by position. The password is never packed as
 * typed: the Pwd property converts and encodes it at the moment InitParams reads it.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

/***************************************************************
 * 请求369801 - 操作人员权限管理
 * ***************************************************************/

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Implements IApiReq, so callers can read FunctionID to route the request and call InitParams
    /// to fill the packet.
    /// </summary>
    public class Req369801 : IApiReq
    {
        /// <summary>
        /// 本次请求的标识号，该标识号用于唯一性地标识这次请求
        /// 默认为：3
        /// </summary>
        public Int32 RequestID { get; set; }
        
        /// <summary>
        /// 请求时网点号码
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
        /// 默认为：132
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
        /// 模块名
        ///  默认为：o
        /// </summary>
        public String ModelName { get; set; }
        
        /// <summary>
        /// 操作员类型（ROLE_TYPE）0:通用，1:机构操作员，2:中心操作员。中心操作员只能设置权限为机构操作员的权限
        /// 默认为：5
        /// </summary>
        public Char PowerType { get; set; }
        
        /// <summary>
        /// 被设置人
        /// 默认为：e
        /// </summary>
        public String EnOperatorNo { get; set; }
        
        /// <summary>
        /// 备注信息
        /// 默认为：k
        /// </summary>
        public String Remark { get; set; }
        
        /// <summary>
        /// Derived on every read rather than stored, so a Password assigned after construction is
        /// used the next time InitParams runs.
        /// </summary>
        public Byte[] Pwd
        {
            get
            {
                // Password goes through Tool.PwdString2Byte first, and the resulting bytes are
                // then passed to Crypto.EncodeExCSharp; the returned array is what gets packed.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// Read-only, so every instance reports 369801.
        /// </summary>
        public Int32 FunctionID
        {
            get
            {
                return 369801;
            }
        }

        /// <summary>
        /// Presets every property so the request can be packed without any caller input.
        /// </summary>
        public Req369801()
        {
            // 以下属性采用默认值
            RequestID = 3;
            OpBranchNo = 322;
            OpEntrustWay = '9';
            OpStation = "203.0.113.76";
            BranchNo = 132;
            OperatorNo = "6";
            Password = "6";
            PasswordType = '1';
            UserToken = "5";
            ModelName = "o";
            PowerType = '5';
            EnOperatorNo = "e";
            Remark = "k";
        }
        
        
        /// <summary>
        /// 封装调用信息
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field declaration comes before any AddValue call, and the order and types set
            // the layout the values below must follow.
            packer.AddField(Globals.KeyName[23780], T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Globals.KeyName[18858], T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Globals.KeyName[11078], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Globals.KeyName[906], T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Globals.KeyName[2080], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The sixth field is declared raw because its value is the encoded byte array from
            // Pwd, not the plain Password string.
            packer.AddField(Globals.KeyName[23838], T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(Globals.KeyName[23808], T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Globals.KeyName[8502], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Globals.KeyName[20030], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Globals.KeyName[19974], T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Globals.KeyName[19998], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Globals.KeyName[11062], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // Values go in exactly the declared field order: OpBranchNo fills the first INT slot
            // and Pwd the sixth, RAW slot. Reordering one list without the other misaligns the
            // packet.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ModelName);
            packer.AddValue(PowerType);
            packer.AddValue(EnOperatorNo);
            packer.AddValue(Remark);
        }
    }
}
