/*
 * Builds the request for function 6411507. The caller first sets the properties, then passes a
 * packer to InitParams. InitParams declares thirteen fields on that packer and appends one value
 * for each field, taken from the properties. Values are matched to fields only by position. Pwd is
 * not stored: it is encrypted from Password each time it is read.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Req6411507 :IApiReq
    {
        #region IApiReq 成员

        public int RequestID { get; set; }

        
		// 用户令牌
		public string UserToken { get; set; }
		
		// 分支机构
		public int OpBranchNo { get; set; }
		
		// 委托方式
		public char OpEntrustWay { get; set; }
		
		// 站点地址
		public string OpStation { get; set; }
		
		// 营业部代码
		public int BranchNo { get; set; }
		
		// 投资账户
		public string PtinvestAccount { get; set; }
		
		// 交易单元
		public string TradeUnit { get; set; }
		
		// 操作员编号
		public string OperatorNo { get; set; }
		
		// 密码明文
		public string Password { get; set; }
		
		// 密码
		public byte[] Pwd 
		{
			// Pwd is recomputed from Password on every read, so a change to Password takes effect
			// in the next InitParams call. The resulting byte array fills the eighth field, which
			// is declared TYPE_RAW.
			get{ return  Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
		}
		
		// 客户号
		public string ClientId { get; set; }
		
		// 资金账号
		public string FundAccount { get; set; }

        // 交易所类型
        public string ExchangeType { get; set; }

		// 请求次数
		public int RequestNum { get; set; }

        // 期货合约代码
        public string FutuCode { get; set; }

		// 定位串
		public string PositionStr { get; set; }
		
		// 功能号
        public int FunctionID
        {
            // This is a constant code for the request type and does not depend on any property.
            get { return 6411507; }
        }
		
		// 初始化
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // These declarations come first and fix the packet layout: thirteen fields, all passed
            // the same two numeric arguments. The AddValue calls below must follow the same order
            // and types; for example, the fourth field is a string and receives PtinvestAccount.
            packer.AddField("dwUWAaebfOlW", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("chTfoAazOtCYU", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("szOAhGGW6qL", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("szpAhAX8oxa", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("dwBAhULERYs", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("szjAhpG8Vyk", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("szJLAh8apybS", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("szhAhinAoZm", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("szucXAhBr4oxP", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("szlAhIkQS64", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("szkAhoS0dry", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("dwukAhHlbl0D", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("szjAhJq88nh", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// Values fill the declared fields in order. The first, an int, goes to the TYPE_INT
			// field; the second, a char, goes to the TYPE_CHAR field; and so on. Reordering one
			// list without the other shifts every later value into a different field.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(PtinvestAccount);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			// ExchangeType comes before FutuCode to match the tenth and eleventh declarations.
			// Req6411508 declares those two fields in the opposite order and swaps its values to
			// match.
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
        }

       
		// 对冲类型
		public char HedgeType { get; set; }
		
		// 期货代码类型
		public string FutucodeType { get; set; }
		
		// 买卖标志
		public char EntrustBs { get; set; }
		
		// 期货产业类型
		public char FutuProductType { get; set; }
		#endregion
    }
}
