/*
 * Builds the packed request for function 8105003, whose class documentation describes it as a
 * cancellation request for a declared order. The caller fills the plain settable properties, and
 * InitParams then writes them to a T2 packer. InitParams declares 22 fields and then appends 22
 * values in the same positional order, so the n-th AddValue lands in the n-th declared field and
 * its C# type must fit that field's declared type. The operator password is held as plain text in
 * Password and reaches the packer only through Pwd, which converts and encodes it on every read.
 * RequestID is stored on the object but InitParams never writes it to the packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	/// <summary> 
	/// <para>功能描述:申报撤单委托请求</para>
	/// </summary>
	public class Req8105003 : IApiReq
	{
		/// <summary>
		/// Request queue number kept on the object for the caller; InitParams does not pack it, so
		/// setting it has no effect on the packed message.
		/// </summary>
		private int requestId;
		/// <summary>获取&nbsp;设置请求队列号. </summary>
		public int RequestID
		{
			// NoInlining stops the JIT from inlining this accessor, so each get or set stays a
			// real method call; every accessor in the class carries the same attribute.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return requestId; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { requestId = value; }
		}

		/// <summary>
		/// Packed first, into the first declared INT field; when left unset it goes out as the int
		/// default 0.
		/// </summary>
		private int opBranchNo;
		/// <summary>获取&nbsp;设置表示请求终端的机构代码. </summary>
		public int OpBranchNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return opBranchNo; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { opBranchNo = value; }
		}

		/// <summary>
		/// Packed second, into the first declared CHAR field; when left unset it holds the char
		/// default '\0'.
		/// </summary>
		private char opEntrustWay;
		/// <summary>获取&nbsp;设置委托方式. </summary>
		public char OpEntrustWay
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return opEntrustWay; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { opEntrustWay = value; }
		}

		/// <summary>
		/// Packed third, into the first declared STRING field.
		/// </summary>
		private string opStation;
		/// <summary>获取&nbsp;设置请求终端的环境信息串. </summary>
		public string OpStation
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return opStation; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { opStation = value; }
		}

		/// <summary>
		/// Packed fourth, into the second declared INT field; it defaults to 0 like every int here.
		/// </summary>
		private int branchNo;
		/// <summary>获取&nbsp;设置交易员所属机构. </summary>
		public int BranchNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return branchNo; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { branchNo = value; }
		}

		/// <summary>
		/// Packed fifth, into a STRING field.
		/// </summary>
		private string traderAccount;
		/// <summary>获取&nbsp;设置交易员内部账户. </summary>
		public string TraderAccount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return traderAccount; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { traderAccount = value; }
		}

		/// <summary>
		/// Packed sixth, directly before the encoded password.
		/// </summary>
		private string operatorNo;
		/// <summary>获取&nbsp;设置操作员代码. </summary>
		public string OperatorNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return operatorNo; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { operatorNo = value; }
		}

		/// <summary>
		/// Plain-text password that InitParams never packs directly; Pwd reads it at each access,
		/// so a change here shows up the next time InitParams runs.
		/// </summary>
		private string password;
		/// <summary>获取&nbsp;设置操作员密码. </summary>
		public string Password
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return password; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { password = value; }
		}

		/// <summary> 
		/// <para>获取&nbsp;操作员密码</para>
		/// </summary>
		public byte[] Pwd { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

		/// <summary>
		/// Packed right after Pwd, into the second declared CHAR field.
		/// </summary>
		private char passwordType;
		/// <summary>获取&nbsp;设置操作员密码类别. </summary>
		public char PasswordType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return passwordType; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { passwordType = value; }
		}

		/// <summary>
		/// Packed ninth, into a STRING field.
		/// </summary>
		private string userToken;
		/// <summary>获取&nbsp;设置UFX登录标记串. </summary>
		public string UserToken
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return userToken; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { userToken = value; }
		}

		/// <summary>
		/// Packed tenth, into a STRING field.
		/// </summary>
		private string traderId;
		/// <summary>获取&nbsp;设置交易员代码. </summary>
		public string TraderId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return traderId; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { traderId = value; }
		}

		/// <summary>
		/// Packed eleventh, into a STRING field.
		/// </summary>
		private string prodAccount;
		/// <summary>获取&nbsp;设置产品代码,所指定的交易产品. </summary>
		public string ProdAccount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return prodAccount; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { prodAccount = value; }
		}

		/// <summary>
		/// Held as a string rather than a number, matching the STRING type declared for the twelfth
		/// field.
		/// </summary>
		private string exchangeType;
		/// <summary>获取&nbsp;设置交易市场. </summary>
		public string ExchangeType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return exchangeType; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { exchangeType = value; }
		}

		/// <summary>
		/// Packed thirteenth, into an INT field; it defaults to 0 when unset.
		/// </summary>
		private int entrustNo;
		/// <summary>获取&nbsp;设置委托合同序号. </summary>
		public int EntrustNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return entrustNo; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { entrustNo = value; }
		}

		/// <summary>
		/// Packed fourteenth, into a STRING field, between EntrustNo and PtSessionNo.
		/// </summary>
		private string ptEntrustReference;
		/// <summary>获取&nbsp;设置PT系统的订单引用. </summary>
		public string PtEntrustReference
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return ptEntrustReference; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { ptEntrustReference = value; }
		}

		/// <summary>
		/// Packed fifteenth, into an INT field.
		/// </summary>
		private int ptSessionNo;
		/// <summary>获取&nbsp;设置PT系统的用户会话. </summary>
		public int PtSessionNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return ptSessionNo; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { ptSessionNo = value; }
		}

		/// <summary>
		/// Packed sixteenth, into a STRING field.
		/// </summary>
		private string withdrawReference;
		/// <summary>获取&nbsp;设置撤单订单引用. </summary>
		public string WithdrawReference
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return withdrawReference; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { withdrawReference = value; }
		}

		/// <summary>
		/// Packed seventeenth, into a STRING field.
		/// </summary>
		private string confirmId;
		/// <summary>获取&nbsp;设置confirmId. </summary>
		public string ConfirmId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return confirmId; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { confirmId = value; }
		}

		/// <summary>
		/// Kept as a plain int and packed eighteenth into an INT field; the code applies no date
		/// check, so the packer receives whatever integer the caller set.
		/// </summary>
		private int initDate;
		/// <summary>获取&nbsp;设置委托日期. </summary>
		public int InitDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return initDate; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { initDate = value; }
		}

		/// <summary>
		/// Declared before the order-indicator and mifid properties but packed last, after
		/// MifidAlgorithmIdType; the packed order follows the field declarations in InitParams, not
		/// the order of these property declarations.
		/// </summary>
		private string telephone;
		/// <summary>获取&nbsp;设置telephone. </summary>
		public string Telephone
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return telephone; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { telephone = value; }
		}

		/// <summary>
		/// Packed nineteenth, into the third and last declared CHAR field.
		/// </summary>
		private char manualOrderIndicator;
		/// <summary>获取&nbsp;设置manualOrderIndicator. </summary>
		public char ManualOrderIndicator
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return manualOrderIndicator; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { manualOrderIndicator = value; }
		}

		/// <summary>
		/// Packed twentieth, into a STRING field.
		/// </summary>
		private string mifidAlgorithmId;
		/// <summary>获取&nbsp;设置mifid算法标识. </summary>
		public string MifidAlgorithmId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return mifidAlgorithmId; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { mifidAlgorithmId = value; }
		}

		/// <summary>
		/// Packed twenty-first, into the last declared INT field, just before Telephone.
		/// </summary>
		private int mifidAlgorithmIdType;
		/// <summary>获取&nbsp;设置mifid算法标识类型. </summary>
		public int MifidAlgorithmIdType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return mifidAlgorithmIdType; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { mifidAlgorithmIdType = value; }
		}

		/// <summary>获取请求功能号. </summary>
		public int FunctionID
		{
			// Fixed at 8105003 with no setter, so every instance of this class reports the same
			// function number.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 8105003; }
		}

		/// <summary>初始化包. </summary>
		/// <param name="packer">打包DLL传入的Ipacker，无需用户修改</param>
		/// <param name="t2">交易接口指针，无需用户赋值</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Declares the field layout before any value is added; all 22 declarations pass the
			// same two trailing arguments and differ only in name and type. Adding or removing a
			// declaration without the matching AddValue call shifts every later value into the
			// wrong field.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22970), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Seventh declaration and the only TYPE_RAW field; it pairs with the seventh value,
			// Pwd, which is a byte array. Swapping the OperatorNo and Pwd value calls would put a
			// string into this RAW slot.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2436), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2458), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Twelfth declaration, a STRING field, pairing with ExchangeType; the next
			// declaration, an INT, pairs with EntrustNo.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2208), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2252), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21476), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3256), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Eighteenth declaration, an INT field, pairing with InitDate, which is followed by
			// the CHAR declaration for ManualOrderIndicator.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(884), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24158), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24206), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24246), T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Twenty-second and last declaration, a STRING field, which pairs with Telephone, the
			// last value appended.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(19122), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values start here and must follow the declarations one to one: INT, CHAR, STRING,
			// INT, and so on. For example, the second declaration is TYPE_CHAR and the second
			// value is the char OpEntrustWay.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TraderAccount);
			packer.AddValue(OperatorNo);
			// Reading Pwd here converts and encodes the current Password, so calling InitParams
			// twice with the same Password packs the result of two separate encodings.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(ExchangeType);
			// Thirteenth value, the int EntrustNo, filling the INT field declared thirteenth.
			packer.AddValue(EntrustNo);
			packer.AddValue(PtEntrustReference);
			// Fifteenth value, the int PtSessionNo, filling the INT field declared fifteenth.
			packer.AddValue(PtSessionNo);
			packer.AddValue(WithdrawReference);
			packer.AddValue(ConfirmId);
			packer.AddValue(InitDate);
			// Nineteenth value, the char ManualOrderIndicator, filling the last CHAR field
			// declared.
			packer.AddValue(ManualOrderIndicator);
			packer.AddValue(MifidAlgorithmId);
			packer.AddValue(MifidAlgorithmIdType);
			// Twenty-second and last value, filling the final STRING field; it closes the
			// positional match, so the number of values equals the 22 declared fields.
			packer.AddValue(Telephone);
		}

		/// <summary> 
		/// <para>创建实例<see cref="Req8105003"/> 请求参数类.</para>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Req8105003()
		{
		}}
}
