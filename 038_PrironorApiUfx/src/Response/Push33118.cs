using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 个股 合约状态变更通知
    /// </summary>
    public class Push33118 : IApiRsp
    {
        public string FutuExchType { get; set; }//(7)期货交易所类型
        public char ExchStatus { get; set; }//(1)合约交易状态
        public char EnTradeFlag { get; set; }//(1)合约进入交易状态
        public char FutuProductType { get; set; }//(1)期货合约产品类型
        public string FutuCode { get; set; }//(31)期货合约代码
        public string FutuCodeType { get; set; }//(128)期货合约代码类型
        public char ReportFlag { get; set; }//(1)是否需要报盘
        public int RequestID { get; set; }//(4)请求ID
        public string ErrorInfo { get; set; }//(256)错误提示
        public int ErrorNo { get; set; }//(0)错误代码
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            var lst = unPacker.GetStr("OutBuff", "").Split('\u0001');
            // Parts beyond index 4 are not read, so longer records are accepted.
            if (lst != null && lst.Length >= 5)
            {
                char temp;
                // char.TryParse succeeds only for a string of exactly one character. For example,
                // "1" gives '1', while "" or "12" gives '\0'.
                char.TryParse(lst[0], out temp);
                this.FutuProductType = temp;
                this.FutuCodeType = lst[1];
                char.TryParse(lst[2], out temp);
                this.EnTradeFlag = temp;
                this.FutuExchType = lst[3];
                char.TryParse(lst[4], out temp);
                this.ExchStatus = temp;
            }
            else
            {
                Prironor.Log.NLogger.LogBusiError("数据格式错误", "");
            }
        }
    }
}
