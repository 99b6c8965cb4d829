/*
 * Holds one row of a combination-position query reply and fills it from a T2 unpacker. Parser
 * reads each value from the IT2UnPacker by its wire key and stores it in a property, one call per
 * key. Each call passes a fixed fallback value: 0 for ints, 0d for doubles, an empty string for
 * strings and a space for chars. Apart from Parser the class is only properties. Calling Parser
 * again on the same instance overwrites each property it assigns. Every accessor and Parser are
 * marked NoInlining, so the JIT compiles each as a real call instead of inlining it into callers.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 查询组合持仓
    /// </summary>
    public class Rsp6411504 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 错误代码 
        /// </summary>
        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 开户日期
        /// </summary>
        public int OpenDate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public int SerialNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 营业部
        /// </summary>
        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 买卖标志
        /// </summary>
        public char EntrustBs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 货币
        /// </summary>
        public string MoneyType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 空头总持仓 分仓里是前持
        /// </summary>
        public int BeginAmount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 多头总持仓 分仓里是前持
        /// </summary>
        public int CurrentAmount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 当前数量 分仓里是前持
        /// </summary>
        public int BusinessAmount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 昨结算价 分仓业务为持仓价格
        /// </summary>
        public double FutuOpenPrice { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 今结算价
        /// </summary>
        public double SquarePrice { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double HoldMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 前日转让数量
        /// </summary>
        public double PreDropAmount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 今日转让数量
        /// </summary>
        public int DropAmount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 转让盈亏
        /// </summary>
        public double DropBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 套保号
        /// </summary>
        public string BusinessId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 每手乘数
        /// </summary>
        public int AmountPerHand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 每手保证金
        /// </summary>
        public double MarginPerHand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 套利持仓对冲号
        /// </summary>
        public string ArbitholdId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 组合成份字符串
        /// </summary>
        public string PositionStr { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 场外合约账户
        /// </summary>
        public string FuturesAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 合约代码类型
        /// </summary>
        public string FutucodeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 日初持仓保证金
        /// </summary>
        public double BeginHoldMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 单日投机日初持仓保证金
        /// </summary>
        public double BeginExchHoldMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double ExchHoldMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 转让盈亏
        /// </summary>
        public double DropIncome { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 实际持仓盈亏
        /// </summary>
        public double RealHoldIncome { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 实际持仓浮动盈亏
        /// </summary>
        public double RealHoldIncomeFloat { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 已冻结持仓保证金
        /// </summary>
        public double OldUnfrozenMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 未冻结持仓保证金
        /// </summary>
        public double RealUnfrozenMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 持仓占用保证金（已使用保证金）
        /// </summary>
        public double RealOpenMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 已冻结持仓投机保证金
        /// </summary>
        public double OldUnfrozenExchMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 未冻结持仓投机保证金
        /// </summary>
        public double RealUnfrozenExchMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 持仓投机占用保证金（已使用投机保证金）
        /// </summary>
        public double RealExchOpenMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 合约账户序号
        /// </summary>
        public int FutulegNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 交割标志
        /// </summary>
        public char DeliverFlag { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 历史投机每手保证金
        /// </summary>
        public double ExchMarginPerHand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 产品类型
        /// </summary>
        public char FutuProductType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 期权类型
        /// </summary>
        public char FoptType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 标的物合约
        /// </summary>
        public string UnderlyingCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">T2数据处理</param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error fields are read first, but Parser never branches on them. Every later
            // field is read the same way whatever ErrorNo holds, so a caller must test ErrorNo
            // itself before using the position values. The 0 is the fallback argument given to the
            // unpacker for this key.
            ErrorNo = unPacker.GetInt("error_no", 0);
            // String reads pass "" as their fallback argument, and every string read below follows
            // the same pattern.
            ErrorInfo = unPacker.GetStr("error_info", "");
            // The key "opendate" has no underscore, unlike most keys here. Keys are matched as
            // literal strings, so a key added or edited must be copied exactly as the reply spells
            // it.
            OpenDate = unPacker.GetInt("opendate", 0);
            // Int reads pass 0 as the fallback. A value of 0 in SerialNo or BranchNo therefore
            // cannot by itself tell a caller whether the field was present.
            SerialNo = unPacker.GetInt("serial_no", 0);
            BranchNo = unPacker.GetInt("branch_no", 0);
            // Property names and wire keys are not the same here: TradeUnit is read from
            // "trade_unit_id". Renaming a property does not change the key it reads.
            TradeUnit = unPacker.GetStr("trade_unit_id", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            // The contract code is stored in FutuCode but read from the key "stock_code".
            FutuCode = unPacker.GetStr("stock_code", "");
            // Char reads pass a space ' ' as the fallback, so code testing EntrustBs should not
            // expect '\0' for a blank flag.
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            // HedgeType is filled from the key "hedge_flag".
            HedgeType = unPacker.GetChar("hedge_flag", ' ');
            MoneyType = unPacker.GetStr("money_type", "");
            // BeginAmount, CurrentAmount and BusinessAmount come from "init_amount",
            // "current_amount" and "business_amount". Each is stored as an int exactly as
            // received, with no arithmetic between them.
            BeginAmount = unPacker.GetInt("init_amount", 0);
            CurrentAmount = unPacker.GetInt("current_amount", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            // Double reads pass 0d as the fallback. FutuOpenPrice takes the key "open_price".
            FutuOpenPrice = unPacker.GetDouble("open_price", 0d);
            // SquarePrice takes the key "close_price". Both prices are stored as received, with no
            // rounding.
            SquarePrice = unPacker.GetDouble("close_price", 0d);
            // HoldMargin is read from the key "delivery_margin", not from a key named after the
            // property.
            HoldMargin = unPacker.GetDouble("delivery_margin", 0d);
            // HoldIncome comes from "date_income" and, on the next line, HoldIncomeFloat from
            // "float_income". The two are kept separate and never combined here.
            HoldIncome = unPacker.GetDouble("date_income", 0d);
            HoldIncomeFloat = unPacker.GetDouble("float_income", 0d);
            // The getter must match the property type. GetDouble is used here for the double
            // PreDropAmount, while the next line uses GetInt for the int DropAmount. Changing
            // either property's type means changing its getter call as well.
            PreDropAmount = unPacker.GetDouble("pre_drop_amount", 0d);
            // DropAmount is an int read with a 0 fallback, in the same way as the position amounts
            // above.
            DropAmount = unPacker.GetInt("drop_amount", 0);
            // The key "drop_income" is stored into DropBalance. Which property a key feeds is
            // fixed only by this line, not by the names.
            DropBalance = unPacker.GetDouble("drop_income", 0d);
            // BusinessId is read as a string from "futu_businessid" and stored without trimming or
            // parsing.
            BusinessId = unPacker.GetStr("futu_businessid", "");
            // AmountPerHand is read from "amount_per_hand" as an int. Parser does not multiply it
            // by any amount or price.
            AmountPerHand = unPacker.GetInt("amount_per_hand", 0);
            // The short key "margin" fills MarginPerHand. Parser computes no value from
            // AmountPerHand or the position amounts; it only copies what the reply carries.
            MarginPerHand = unPacker.GetDouble("margin", 0d);
            // ArbitholdId is read from "arbit_holdid" as a string with an empty fallback.
            ArbitholdId = unPacker.GetStr("arbit_holdid", "");
            // PositionStr keeps the whole "position_str" value as one string. Parser does not
            // split it into legs, so any caller that needs the parts must parse it itself.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
