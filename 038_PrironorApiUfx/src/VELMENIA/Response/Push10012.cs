/*
 * Holds a pushed exchange or contract status update. Parser copies five named fields from the
 * unpacker into the properties, passing an empty string or a space as the fallback value for each
 * read. The error and request properties required by IApiRsp are not touched by Parser.
 */
namespace Prironor.Api.Ufx.VELMENIA.Response
{
	using Prironor.Api.Ufx.Comm;
	using Prironor.Api.Ufx.T2Conn;
	using System.Runtime.CompilerServices;

	public class Push10012 : IApiRsp
	{
		public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 期权品种类型
		/// </summary>
		public char FutuProductType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 合约代码
		/// </summary>
		public string FutucodeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 交易所交易状态
		/// </summary>
		public char EntradeFlag { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 合约状态
		/// </summary>
		public char ExchStatus { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// Every call assigns all five properties, so reusing one object for several messages
		/// leaves no value from an earlier message behind.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ExchangeType = unPacker.GetStr("exchange_type", "");
			this.FutuProductType = unPacker.GetChar("futu_product_type", ' ');
			this.FutucodeType = unPacker.GetStr("futu_code_type", "");
			this.EntradeFlag = unPacker.GetChar("entrade_flag", ' ');
			this.ExchStatus = unPacker.GetChar("exch_status", ' ');
		}
	}
}
