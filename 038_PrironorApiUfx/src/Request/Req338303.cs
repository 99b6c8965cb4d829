/*
 * Builds the request for function 338303, a query of futures contract intention orders, and writes
 * it into a T2 packer. Callers set the public properties and then call InitParams. InitParams
 * declares eighteen typed fields and then appends eighteen values in the same order, so the nth
 * value fills the nth field. The password goes out only as the byte array from Pwd, which is
 * computed from Password when InitParams reads it. FunctionID reports the fixed number 338303, and
 * RequestID stays on the object without being packed.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{    
	///<summary>
	///业务名    : 意向单经纪业务查询(柜台)
	///功能号    : 338303
    ///描述      : 期货合约意向单经纪业务查询
	///</summary>
	public class Req338303 : IApiReq
	{
        #region properties
		///<summary>
		///请求编号
		///</summary>
        public int RequestID { 
            // NoInlining on each accessor stops the JIT from inlining it, but the property still
            // behaves as a plain auto-property. InitParams never packs RequestID, so changing it
            // does not alter the packed request.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///用户令牌
		///</summary>
        public string UserToken { 
            // UserToken is the first value packed, so it fills the first field, which is declared
            // as TYPE_STRING.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///操作分支机构
		///</summary>
        public int OpBranchNo { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///委托方式
		///</summary>
        public char OpEntrustWay { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///站点地址
		///</summary>
        public string OpStation { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///分支机构
		///</summary>
        public int BranchNo { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///客户编号
		///</summary>
        public string ClientId { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///资金账号
		///</summary>
        public string FundAccount { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///交易密码
		///</summary>
        public byte[] Pwd
        { [MethodImpl(MethodImplOptions.NoInlining)]get{return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));}}

		///<summary>
		///交易密码
		///</summary>
        public string Password { 
            // Password itself is never packed. Reading Pwd turns it into bytes with
            // Tool.PwdString2Byte and passes them through Crypto.EncodeExCSharp, and that result
            // fills the TYPE_RAW field. Pwd has no backing store, so each read recomputes it from
            // the current Password.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///交易所类别
		///</summary>
        public string FutuExchType { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///客户期货账号
		///</summary>
        public string FuturesAccount { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///期货合约
		///</summary>
        public string FutuCode { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///委托买卖
		///</summary>
        public char EntrustBs { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///排序方向
		///</summary>
        public char SortDirection { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///查询模式
		///</summary>
        public char QueryMode { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///请求数量
		///</summary>
        public int RequestNum { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///投机保值标志
		///</summary>
        public char HedgeFlag { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///品种类型
		///</summary>
        public char FutuProductType { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }

		///<summary>
		///定位串
		///</summary>
        public string PositionStr { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            set; }
        #endregion

        #region contructor
		///<summary>
		///初始化构造函数
		///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Req338303()
		{
		}
        #endregion

        #region method
		///<summary>
		///序列化请求对象
		///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Each AddField names a column through a number passed to a lookup, gives the column's
			// packer type and repeats the same two trailing arguments. The declared types follow
			// the property types in order: STRING for string, INT for int, CHAR for char.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The eighth field is TYPE_RAW because its value, Pwd, is a byte array rather than
			// text.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10602), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23982), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24110), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// This fifteenth field is an INT and pairs with RequestNum, the fifteenth value
			// appended below.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24134), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5852), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values are appended strictly in the declared field order, because the only pairing
			// between a value and its field is position. To add, remove or reorder a property,
			// both lists must change at the same position. Otherwise a value lands under the wrong
			// column with a mismatched type.
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// This line reads Pwd, so the password is encoded here during packing, not when
			// Password is set.
			packer.AddValue(Pwd);
			packer.AddValue(FutuExchType);
			packer.AddValue(FuturesAccount);
			packer.AddValue(FutuCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(SortDirection);
			packer.AddValue(QueryMode);
			// RequestNum is the only int packed after BranchNo, which matches the single INT field
			// declared after the fifth.
			packer.AddValue(RequestNum);
			packer.AddValue(HedgeFlag);
			packer.AddValue(FutuProductType);
			// PositionStr fills the eighteenth and last field, a STRING. After it, the value count
			// equals the field count of eighteen.
			packer.AddValue(PositionStr);
		}

        ///<summary>
		///请求的功能号
		///</summary>
        public int FunctionID
        {
            // FunctionID returns the fixed number 338303, which names this request type. It does
            // not depend on any property value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return 338303;}
        }
        #endregion
	}
}
