/*
 * Describes one call to function 6501001, labelled a stock index futures cancel order. A caller
 * fills the properties, then InitParams declares eleven packer fields and appends eleven values in
 * the same order. Compared with the reverse-order request, it also carries a batch number and a
 * password type. Pwd again encodes Password only when it is read.
 */
#region 命名空间导入
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;
#endregion

namespace Prironor.Api.Ufx.Request
{
    ///<summary>
	///接口6501001，为[股指期货交易撤单]的请求类
	///</summary>
	public class Req6501001 : IApiReq
	{
        /// <summary>
        /// 请求编号
        /// </summary>
		public int RequestID { get; set; }
		
		/// <summary>
        /// 营业部ID
        /// </summary>
        public int OpBranchNo { get; set; }
        
        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        
        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }
        
        /// <summary>
        /// 营业部编号
        /// </summary>
        public int BranchNo { get; set; }
        
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        
        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// Token
        /// </summary>
        public string UserToken { get; set; }
        
        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }
        
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        
        /// <summary>
        /// 批序号
        /// </summary>
        public int BatchNo { get; set; }
        
        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }
        
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        
        /// <summary>
        /// 交易密码(密文)
        /// </summary>
		public byte[] Pwd 
		{ 
		    // Each read converts Password with Tool.PwdString2Byte and encodes the result with
		    // Impl.Crypto.EncodeExCSharp; nothing is cached, so the bytes always reflect the
		    // current Password.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { return Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
		}
		
        /// <summary>
        /// Leaves every property at its type default, so BatchNo and RequestNum are 0 and strings
        /// are null unless set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req6501001() 
        {
        }
        
        ///<summary>
		///获得本次API调用的功能号
		///</summary>
        public int FunctionID
        {
            // Fixed per class and unaffected by any property.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 6501001; }
        }
		
		///<summary>
		///生成用于向恒生UFX系统发送的二进制请求数据，仅限框架内部使用
		///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Eleven fields are declared before any value. The fourth, 01492, is TYPE_INT and the
            // ninth, 13113, is TYPE_CHAR, which is where BatchNo and PasswordType land in the
            // value list below.
            packer.AddField("13000", T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("99858", T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("01078", T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("01492", T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("00906", T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("02080", T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("13120", T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("08502", T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("13113", T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("13118", T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("05758", T2PackerFieldType.TYPE_STRING,16000000,4);
            // Order mirrors the fields exactly: BatchNo sits fourth, between OpStation and
            // BranchNo, and PasswordType sits ninth, after UserToken. Swapping BatchNo and
            // BranchNo would still match the two INT types, yet each number would go under the
            // other's field.
            packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BatchNo);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			// Pwd is evaluated here, so Password must already hold the plain password when
			// InitParams is called.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(PasswordType);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
        }
	}
}
