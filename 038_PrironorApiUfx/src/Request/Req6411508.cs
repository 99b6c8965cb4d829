/*
 * Builds the request for function 6411508 in the same way. The caller fills the properties, then
 * InitParams declares eleven fields on the packer and appends eleven values in the same order.
 * Unlike 6411507, it packs no PtinvestAccount or TradeUnit. Pwd is again encrypted from Password
 * each time it is read.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Req6411508 :IApiReq
    {
        #region IApiReq 成员

        public int RequestID { get; set; }

        
		// 分支机构
		public int OpBranchNo { get; set; }
		
		// 委托方式
		public char OpEntrustWay { get; set; }
		
		// 站点地址
		public string OpStation { get; set; }
		
		// 营业部代码
		public int BranchNo { get; set; }
		
		// 操作员编号
		public string OperatorNo { get; set; }
		
		// 密码明文
		public string Password { get; set; }
		
		// 密码
		public byte[] Pwd 
		{
			// Pwd is recomputed from Password on every access. The result fills the sixth field,
			// the one declared TYPE_RAW.
			get{ return  Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
		}
		
		// 用户令牌
		public string UserToken { get; set; }
        // 交易所类型
        public string ExchangeType { get; set; }

        // 期货合约代码
        public string FutuCode { get; set; }

		// 请求次数
		public int RequestNum { get; set; }

		// 定位串
		public string PositionStr { get; set; }
		
		// 功能号
        public int FunctionID
        {
            get { return 6411508; }
        }
		
		// 初始化
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // These eleven declarations define the packet layout. The eleven AddValue calls below
            // must stay matched to them one for one, in both order and type.
            packer.AddField("dwUWAaebfOlW", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("chTfoAazOtCYU", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("szOAhGGW6qL", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("dwBAhULERYs", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("szJLAh8apybS", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("szhAhinAoZm", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("szucXAhBr4oxP", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("szkAhoS0dry", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("szlAhIkQS64", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("dwukAhHlbl0D", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("szjAhJq88nh", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			// FutuCode comes before ExchangeType because szkAhoS0dry is declared before
			// szlAhIkQS64 here. Req6411507 uses the reverse order.
			packer.AddValue(FutuCode);
			packer.AddValue(ExchangeType);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
        }

       
		// 投资账户
		public string PtinvestAccount { get; set; }
		
		// 交易单元
		public string TradeUnit { get; set; }
		
		// 持仓日期
		public int HoldDate { get; set; }
		
		// 期货产业类型
		public char FutuProductType { get; set; }
		#endregion
    }
}
