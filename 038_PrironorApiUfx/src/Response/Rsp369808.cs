/*
 * Holds one combi record: branch, combi number and name, product account, product name, establish
 * date and remark, plus the shared error code and text. Parser pulls each value it needs by key
 * from an IT2UnPacker in one pass and writes it through the public setters. RequestID and
 * ProductName are not assigned there, so after parsing they hold whatever a caller set, 0 and null
 * by default.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;
namespace Prironor.Api.Ufx.Response
{
    public class Rsp369808:IApiRsp
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp369808()
		{
		}

		private int requestID;
		/// <summary>
		/// 委托批号
		/// </summary>
		public int RequestID
		{
			get { return requestID; }
			set { requestID = value; }
		}
		private int errorNo;
		/// <summary>
		/// 错误代码
		/// </summary>
		public int ErrorNo
		{
			get { return errorNo; }
			set { errorNo = value; }
		}
		private string errorInfo;
		/// <summary>
		/// 错误描述
		/// </summary>
		public string ErrorInfo
		{
			get { return errorInfo; }
			set { errorInfo = value; }
		}
		private int branchNo;
		/// <summary>
		/// 交易网点
		/// </summary>
		public int BranchNo
		{
			get { return branchNo; }
			set { branchNo = value; }
		}
		private string combiNo;
		/// <summary>
		/// 组合编号
		/// </summary>
		public string CombiNo
		{
			get { return combiNo; }
			set { combiNo = value; }
		}
		private string combiName;
		/// <summary>
		/// 组合名称
		/// </summary>
		public string CombiName
		{
			get { return combiName; }
			set { combiName = value; }
		}
		private string prodAccount;
		/// <summary>
		/// 产品账号
		/// </summary>
		public string ProdAccount
		{
			get { return prodAccount; }
			set { prodAccount = value; }
		}
		private string productName;
		/// <summary>
		/// 产品名称
		/// </summary>
		public string ProductName
		{
			get { return productName; }
			set { productName = value; }
		}
		/// <summary>
		/// Kept as an int because Parser reads it with GetInt; a 0 after parsing matches the
		/// fallback passed there.
		/// </summary>
		private int establishDate;
		/// <summary>
		/// 建立日期
		/// </summary>
		public int EstablishDate
		{
			get { return establishDate; }
			set { establishDate = value; }
		}
		private string remark;
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get { return remark; }
			set { remark = value; }
		}


        /// <summary>
        /// Each call names a snake_case key and a fallback: "" for strings and 0 for ints. Because
        /// every property is set from its own key, two keys can be read in either order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorInfo = unPacker.GetStr("error_info", "");
			ErrorNo = unPacker.GetInt("error_no", 0);
			BranchNo = unPacker.GetInt("branch_no", 0);
			CombiNo = unPacker.GetStr("combi_no", "");
			CombiName = unPacker.GetStr("combi_name", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			// The key string here is "establish_data", the same key Rsp369809 reads into
			// EstablishData; the packer field that is read follows this string, not the property
			// name.
			EstablishDate = unPacker.GetInt("establish_data", 0);
			Remark = unPacker.GetStr("remark", "");
		}
    }
}
