/*
 * Packs a withdraw request under function number 6500001: InitParams declares eight header fields
 * on the caller's packer and adds the matching property values in the same order. Unlike the order
 * request, Pwd here is a plain stored byte array that the caller sets, and no nested pack is
 * built, so t2 is not used.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using System.Collections.Generic;
    
    /// <summary>
    /// 业务撤销下单
    /// </summary>
    public class Req6500001 : IApiReq
    {
        ///<summary>
        /// 外部系统编号
        ///</summary>
        public int RequestID { get; set; }

        ///<summary>
        /// 营业部代码
        ///</summary>
        public int OpBranchNo { get; set; }

        ///<summary>
        /// 委托方式
        ///</summary>
        public char OpEntrustWay { get; set; }

        ///<summary>
        /// 站点地址
        ///</summary>
        public string OpStation { get; set; }

        ///<summary>
        /// 操作员代码
        ///</summary>
        public string OperatorNo { get; set; }

        ///<summary>
        /// 用户口令
        ///</summary>
        public string Password { get; set; }

        ///<summary>
        /// 口令类型
        ///</summary>
        public char PasswordType { get; set; }

        ///<summary>
        /// 配股、申购、第三方基金开户等时需要返回口令
        ///</summary>
        public string UserToken { get; set; }

        ///<summary>
        /// 批次号
        ///</summary>
        public string BatchNo { get; set; }

        ///<summary>
        /// 组合结构
        ///</summary>
        public List<UfxComboWithdrawClob> ComClob;
        
        /// <summary>
        /// Pwd
        /// </summary>
        private byte[] _pwd;

        /// <summary>
        /// Pwd
        /// </summary>
        public byte[] Pwd
        {
            // Returns exactly what was assigned, or null if never set; Password is not converted
            // here, so the packed password field holds whatever bytes the caller put in Pwd.
            get { return _pwd; }
            set { _pwd = value; }
        }
        
        ///<summary>
        /// 构造函数
        ///</summary>
        public Req6500001()
        {
            // ComClob starts as an empty list so callers can add entries without creating it
            // first.
            ComClob = new List<UfxComboWithdrawClob>();
        }
        
        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID
        {
            // Fixed function number identifying this request type.
            get { return 6500001; }
        }
        
        /// <summary>
        /// 根据参数初始化打包数据
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each AddValue below fills the next of these eight fields, so the two lists must stay
            // in the same order and length.
            packer.AddField("operation_orgid", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("station_addr", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // operation_orgid takes OpBranchNo and password takes Pwd.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(BatchNo);
        }
    }
}
