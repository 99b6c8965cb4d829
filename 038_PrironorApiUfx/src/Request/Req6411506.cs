/*
 * Describes one call to function 6411506, labelled a stock index futures reverse order. A caller
 * sets the properties, then InitParams declares twelve packer fields and appends twelve values in
 * the same order. FunctionID supplies the fixed number for the call. Pwd turns the plain Password
 * into encoded bytes at the moment it is read, so Password has to be set before InitParams runs.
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
	///接口6411506，为[股指期货反手]的请求类
	///</summary>
	public class Req6411506 : IApiReq
	{
        /// <summary>
        /// 请求编号
        /// </summary>
		public int RequestID { get; set; }
		
		/// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }
        
        /// <summary>
        /// 操作委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
        
        /// <summary>
        /// 分支机构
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
        /// 会话令牌
        /// </summary>
        public string UserToken { get; set; }
        
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        
        /// <summary>
        /// 申报数量
        /// </summary>
        public int RequestNum { get; set; }
        
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        
        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId { get; set; }
        
        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }
        
        /// <summary>
        /// 期货合约交易资质类别
        /// </summary>
        public char FutufareType { get; set; }
        
        /// <summary>
        /// 期货代码类型
        /// </summary>
        public char FutucodeType { get; set; }
        
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        
        /// <summary>
        /// 期货产品类型
        /// </summary>
        public char FutuProductType { get; set; }
        
        /// <summary>
        /// 交易密码(密文)
        /// </summary>
		public byte[] Pwd 
		{ 
		    // Recomputed on every read: Password is converted to bytes by Tool.PwdString2Byte and
		    // then encoded by Impl.Crypto.EncodeExCSharp, so a later change to Password shows up
		    // on the next read and no encoded copy is kept on the object.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { return Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
		}
		
        /// <summary>
        /// The body is empty and no property has an initializer, so numbers start at 0, chars at
        /// '\0' and strings at null until the caller sets them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req6411506() 
        {
        }
        
        ///<summary>
		///获得本次API调用的功能号
		///</summary>
        public int FunctionID
        {
            // Returns the same constant for every instance, independent of any property value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 6411506; }
        }
		
		///<summary>
		///生成用于向恒生UFX系统发送的二进制请求数据，仅限框架内部使用
		///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All twelve fields are declared before any value is added, and their declared types
            // in order are INT, CHAR, STRING, INT, STRING, STRING, RAW, then three STRINGs, INT
            // and STRING; the value list below has to follow exactly this sequence.
            packer.AddField("13000", T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("99858", T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("01078", T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("00906", T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("02106", T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("02080", T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("13120", T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("08502", T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("01004", T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("03234", T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("13118", T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("05758", T2PackerFieldType.TYPE_STRING,16000000,4);
            // Values follow the field list position by position, and each matches the type
            // declared there. For example, the seventh field is TYPE_RAW and the seventh value is
            // the byte array Pwd, and the eleventh is TYPE_INT and takes RequestNum. Adding,
            // removing or reordering on one side only would put every later value out of step with
            // its field.
            packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			// Reading Pwd here runs the encoding once per packed request, using whatever Password
			// holds at this point.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
        }
	}
}
