using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货合约详细信息查询
    /// </summary>
    public class Rsp330853 : IApiRsp
    {
        /// <summary>
        /// 请求ID
        /// 每个请求有一个请求ID，请求ID从0开始，依次递增1
        /// 异步请求每响应一个包，请求ID会递增 1
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码，输出值为0代表查询合约信息成功
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 出错时的错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 内部品种代码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 交易状态,' 可交易,'N' 不可新开仓,'T' 暂停交易
        /// </summary>
        public char ArbitStatus { get; set; }
        /// <summary>
        /// 期货腿数
        /// </summary>
        public int FutulegCount { get; set; }
        /// <summary>
        /// 合约种类,1 未知,2 股票合约,3 期货合约,4 汇率合约
        /// </summary>
        public string ArbitKind { get; set; }
        /// <summary>
        /// 最大限价下单数量
        /// </summary>
        public int MaxLimitAmount { get; set; }
        /// <summary>
        /// 最小限价下单数量
        /// </summary>
        public int MinLimitAmount { get; set; }
        /// <summary>
        /// 合约最小变动价位
        /// </summary>
        public double FutuPriceStep { get; set; }
        /// <summary>
        /// 腿信息 腿1市场代码|腿1期货代码|方向符号 扩展|证券代码|方向符号;腿2市场代码|腿2期货代码|方向符号扩展|证券代码|方向符号;
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 接收回包
        /// </summary>
        /// <param name="unPacker">解包对象</param>
        /// <param name="t2">T2实例，保留参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            //统一调用当前应答包完成实体类的填充工作
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            ArbitCode = unPacker.GetStr("arbit_code", "");
            FutuExchType = unPacker.GetStr("futu_exch_type", "");
            // The default is a space, which the status list documents as tradable. A packet
            // without this field therefore reads as tradable, not as 'N' or 'T'.
            ArbitStatus = unPacker.GetChar("arbit_status", ' ');
            // A missing field gives 0 legs. It is read independently of PositionStr, so nothing
            // here checks that the count matches the number of ';'-separated legs in that string.
            FutulegCount = unPacker.GetInt("futuleg_count", 0);
            ArbitKind = unPacker.GetStr("arbit_kind", "");
            MaxLimitAmount = unPacker.GetInt("max_limit_amount", 0);
            // Unlike the other numeric fields, the minimum order size falls back to 1, not 0. This
            // keeps a missing field from reading as a zero-lot minimum.
            MinLimitAmount = unPacker.GetInt("min_limit_amount", 1);
            // A missing tick size reads as 0. Code that divides by it or rounds to it must handle
            // that case.
            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0);
            // Kept as the raw delimited text. Legs are separated by ';' and fields within a leg by
            // '|'.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
