/*
 * Decodes one packed push message into typed records. Parser selects five named datasets in turn
 * and splits each row's Result string on the character with code 1. It maps the fields by fixed
 * position into order, execution, trade, fund and holding records, which it appends to the five
 * public lists. The POSITIONSTR dataset fills only scalar properties from its current row, and
 * each MX row goes to an order or an execution record according to its EntrustReturnType. Numeric
 * and character fields pass through TryParse into three static temporaries, then are copied
 * straight into the record, and rows with too few fields are dropped without notice.
 */
using System;
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements T2Conn.IApiRsp; the lists are only ever appended to, so a second Parser call on
    /// the same instance adds its records after those already there.
    /// </summary>
    public class Push33115 : T2Conn.IApiRsp
    {
        /// <summary>
        /// 解析用临时整数
        /// </summary>
        private static int iValue = 0;

        /// <summary>
        /// 解析用临时浮点数
        /// </summary>
        private static double UFXR = 0d;

        /// <summary>
        /// 解析用临时字符
        /// </summary>
        private static char cValue = '\0';

        /// <summary>
        /// All five lists exist before Parser runs, so Parser can append without null checks and a
        /// caller sees an empty list for any dataset that had no rows.
        /// </summary>
        public Push33115()
        {
            // These three lists are filled from the MX and TRMX datasets.
            this.orlist = new List<UfxPushOrderRtn>();
            this.trlist = new List<UfxPushTradeRtn>();
            this.exlist = new List<UfxPushExecRtn>();

            // These two lists are filled from the QAR and HSR datasets.
            this.fulist = new List<UfxRspFutuQryFund>();
            this.holist = new List<UfxRspFutuQryHold>();
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo{ get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount{ get; set; }

        /// <summary>
        /// 更新时间	    
        /// </summary>
        public int UpdataTime { get; set; }

        /// <summary>
        /// 持仓信息
        /// </summary>
        public string PositionStr { get; set; }


        /// <summary>
        /// 委托回报类型
        /// </summary>
        public char EntrustReturnType { get; set; }
     


        /// <summary>
        /// 委托回报
        /// </summary>
        public List<UfxPushOrderRtn> orlist;

        /// <summary>
        /// 执行回报
        /// </summary>
        public List<UfxPushExecRtn> exlist;

        /// <summary>
        /// 成交回报
        /// </summary>
        public List<UfxPushTradeRtn> trlist;

        
        /// <summary>
        /// 资金查询
        /// </summary>
        public List<UfxRspFutuQryFund> fulist;

        /// <summary>
        /// 持仓查询
        /// </summary>
        public List<UfxRspFutuQryHold> holist;


        /// <summary>
        /// Datasets are read in a fixed order: POSITIONSTR, MX, TRMX, QAR, HSR. Each must be
        /// selected with SetCurrentDataset before its rows are read, and every loop calls Next
        /// after each row, including rows it skips, so that IsEOF is eventually reached.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            string[] vStrs = null;
            // Only the current row of POSITIONSTR is read, with no loop, so any further rows in
            // that dataset are ignored.
            unPacker.SetCurrentDataset("POSITIONSTR");
            // An empty Result splits into a single empty string, giving a length of 1, which fails
            // the check below.
            vStrs = unPacker.GetStr("Result", "").Split((char)1);
            // Indices 0 to 2 are read, so at least three fields are needed; otherwise FundAccount,
            // UpdataTime and PositionStr keep whatever values they already had.
            if (vStrs.Length > 2)
            {
                this.FundAccount = vStrs[0];
                // A non-numeric time field leaves iValue at 0, so UpdataTime becomes 0 instead of
                // an exception being thrown.
                int.TryParse(vStrs[1],out iValue);
                this.UpdataTime = iValue;
                this.PositionStr = vStrs[2];
            }
            // Each MX row carries either an order or an execution report, told apart by its
            // EntrustReturnType column.
            unPacker.SetCurrentDataset("MX");
            while (!unPacker.IsEOF)
            {
                vStrs = unPacker.GetStr("Result", "").Split((char)1);
                // The value is stored on the instance, so after the loop the property holds the
                // type of the last MX row. 'O' rows become orders and 'E' rows become executions;
                // any other value, including the ' ' default, produces no record.
                this.EntrustReturnType = unPacker.GetChar("EntrustReturnType", ' ');
                if (EntrustReturnType == 'O')
                {
                    // At least 34 fields are required, indices 0 to 33, and indices 1 and 3 are
                    // not mapped. A row of exactly 34 fields yields an order whose WithdrawReason
                    // is left at its default.
                    if (vStrs.Length > 33)
                    {
                        UfxPushOrderRtn t = new UfxPushOrderRtn();
                        t.TradeUnit = vStrs[0];                  // 产品单元
                        // Each TryParse writes a shared temporary that the next line copies out.
                        // Inserting a read between the two would pick up the value of the previous
                        // field of the same type.
                        int.TryParse(vStrs[2],out iValue);
                        t.EntrustNo = iValue;                 // 委托序号
                        t.PtEntrustReference = vStrs[4];         // 第三方委托索引
                        t.ExchangeType = vStrs[5];               // 交易场所
                        t.FutuCode = vStrs[6];                   // 期货品种
                        // char.TryParse succeeds only for a one-character string: "1" gives '1',
                        // while "" or "12" leaves cValue at '\0'.
                        char.TryParse(vStrs[7],out cValue);       // 买卖方向
                        t.EntrustBs = cValue;                  // 买卖方向
                        char.TryParse(vStrs[8],out cValue);     // 开平方向
                        t.FuturesDirection = cValue;    // 开平方向
                        char.TryParse(vStrs[9],out cValue);     // 投保类型
                        t.HedgeType = cValue;                   // 投保类型
                        // A blank or malformed price makes double.TryParse set UFXR to 0, so the
                        // order carries a price of 0.
                        double.TryParse(vStrs[10],out UFXR);
                        t.FutuEntrustPrice = UFXR;                // 期货委托价格
                        int.TryParse(vStrs[11],out iValue);     // 委托数量
                        t.EntrustAmount = iValue;
                        char.TryParse(vStrs[12],out cValue);     // 委托状态
                        t.EntrustStatus = cValue;             // 委托状态
                        double.TryParse(vStrs[13],out UFXR);
                        t.BusinessBalance = UFXR;         // 期货业务金额
                        int.TryParse(vStrs[14],out iValue);     // 当前有效委托量
                        t.CurrEntrustAmount = iValue;
                        int.TryParse(vStrs[15],out iValue);     // 撤单数量
                        t.WithdrawAmount = iValue;
                        int.TryParse(vStrs[16],out iValue);     // 初始日期
                        t.InitDate = iValue;
                        int.TryParse(vStrs[17],out iValue);     // 委托时间
                        t.EntrustTime = iValue;
                        int.TryParse(vStrs[18],out iValue);     // 申报时间
                        t.ReportTime = iValue;
                        double.TryParse(vStrs[19],out UFXR);
                        t.CurrEntrustMargin = UFXR;    // 当前委托保证金
                        double.TryParse(vStrs[20],out UFXR);
                        t.CurrEntrustFare = UFXR;        // 当前委托交易费用
                        double.TryParse(vStrs[21],out UFXR);
                        t.CurrEntrustPremium = UFXR;
                        t.ArbitCode = vStrs[22];             // 套利成本指令代码
                        t.SecondCode = vStrs[23];           // 次席代码
                        int.TryParse(vStrs[24],out iValue);     // 申报单元
                        t.FexMinVolume = iValue;
                        double.TryParse(vStrs[25],out UFXR);
                        t.SpringPrice = UFXR;          // 触发价格
                        char.TryParse(vStrs[26],out cValue);     // 时间条件
                        t.TimeCondition = cValue;                 // 时间条件
                        int.TryParse(vStrs[27],out iValue);     // 有效期
                        t.ValidData = iValue;
                        char.TryParse(vStrs[28],out cValue);     // 数量条件
                        t.VolumeCondition = cValue;                   // 数量条件
                        t.EntrustProp = vStrs[29];           // 委托属性
                        char.TryParse(vStrs[30],out cValue);     // 保值编制类型
                        t.WeaveType = cValue;                   // 保值编制类型
                        char.TryParse(vStrs[31],out cValue);     // 强平原因
                        t.ForcedropReason = cValue;              // 强平原因
                        t.ErrorMessage = vStrs[32];           // 错误信息
                        t.EntrustOccasion = vStrs[33];        // 委托场合
                        // The withdraw reason at index 34 is optional, so rows of 34 fields and
                        // rows of 35 or more are both accepted.
                        if (vStrs.Length >= 35)
                        {
                            char.TryParse(vStrs[34],out cValue);     // 撤单原因
                            t.WithdrawReason = cValue;
                        }
                        this.orlist.Add(t);
                    }
                }
                else if (EntrustReturnType == 'E')
                {
                    // At least 19 fields are required, indices 0 to 18, and every one of them is
                    // mapped in order.
                    if (vStrs.Length > 18)
                    {
                        UfxPushExecRtn t = new UfxPushExecRtn();
                        t.TradeUnit = vStrs[0];            // 产品单元
                        t.ConfirmId = vStrs[1];            // 执行确认编号
                        int.TryParse(vStrs[2],out iValue);      // 操作序号
                        t.ExerciseNo = iValue;         // 操作序号
                        int.TryParse(vStrs[3],out iValue);      // 会话序号
                        t.SessionNo = iValue;          // 会话序号
                        t.ExerciseReference = vStrs[4];    // 第三方操作索引
                        t.FutuExchType = vStrs[5];         // 期货市场
                        t.FutuCode = vStrs[6];             // 期货品种
                        char.TryParse(vStrs[7],out cValue);      // 投保类型
                        t.HedgeType = cValue;            // 投保类型
                        char.TryParse(vStrs[8],out cValue);      // 行权标志
                        t.ApplyFlag = cValue;           // 行权标志
                        int.TryParse(vStrs[9],out iValue);      // 申请数量
                        t.ApplyAmount = iValue;        // 申请数量
                        char.TryParse(vStrs[10],out cValue);      // 操作状态
                        t.EntrustStatus = cValue;     // 操作状态
                        int.TryParse(vStrs[11],out iValue);      // 初始日期
                        t.InitDate = iValue;           // 初始日期
                        int.TryParse(vStrs[12],out iValue);      // 操作时间
                        t.ExerciseTime = iValue;       // 操作时间
                        // Like every char field here, a flag must be exactly one character, or it
                        // is stored as '\0'.
                        char.TryParse(vStrs[13],out cValue);     // 自动放弃标志  
                        t.AutoDropFlag = cValue;         // 自动放弃标志  
                        char.TryParse(vStrs[14],out cValue);     // 标的合约预留标志  
                        t.ApplyReserveFoptFlag = cValue;  // 标的合约预留标志  
                        double.TryParse(vStrs[15],out UFXR);
                        t.ExecPreFrozenMargin = UFXR; // 行权预冻结保证金
                        double.TryParse(vStrs[16],out UFXR);
                        t.ExecPreFrozenFare = UFXR;    // 行权预冻结手续费
                        t.ErrorMessage = vStrs[17];           // 错误信息
                        t.EntrustOccasion = vStrs[18];        // 委托场合

                        this.exlist.Add(t);
                    }
                }

                // Next runs for every MX row, whether the row produced a record or was skipped for
                // its type or length.
                unPacker.Next();
            }

            // Each TRMX row becomes one trade record; this dataset has no type column to branch
            // on.
            unPacker.SetCurrentDataset("TRMX");
            while (!unPacker.IsEOF)
            {
                vStrs = unPacker.GetStr("Result").Split((char)1);
                // At least 18 fields are required, indices 0 to 17. Index 4 is not mapped, so the
                // reference comes from index 5 and the remaining fields shift by one compared with
                // the order layout.
                if (vStrs.Length > 17)
                {
                    UfxPushTradeRtn t = new UfxPushTradeRtn();
                    t.TradeUnit = vStrs[0];           // 产品单元
                    t.BusinessId = vStrs[1];          // 成交编号
                    t.ConfirmId = vStrs[2];           // 确认编号
                    int.TryParse(vStrs[3],out iValue);     // 委托序号
                    t.EntrustNo = iValue;   // 委托序号
                    t.PtEntrustReference = vStrs[5];  // 第三方索引
                    t.ExchangeType = vStrs[6];        // 交易场所
                    t.FutuCode = vStrs[7];            // 期货品种
                    char.TryParse(vStrs[8],out cValue);     // 买卖方向
                    t.EntrustBs = cValue;   // 买卖方向
                    char.TryParse(vStrs[9],out cValue);     // 开平方向
                    t.FuturesDirection = cValue;   // 开平方向
                    char.TryParse(vStrs[10],out cValue);     // 投保类型
                    t.HedgeType = cValue;           // 投保类型
                    // A failed parse of the traded amount leaves 0, which cannot be told apart
                    // from a genuine zero.
                    int.TryParse(vStrs[11],out iValue);     // 成交数量
                    t.BusinessAmount = iValue;    // 成交数量
                    double.TryParse(vStrs[12],out UFXR);
                    t.FutuBusinessPrice = UFXR;       // 成交价格
                    int.TryParse(vStrs[13],out iValue);     // 初始日期
                    t.InitDate = iValue;          // 初始日期
                    int.TryParse(vStrs[14],out iValue);     // 成交时间
                    t.BusinessTime = iValue;      // 成交时间
                    double.TryParse(vStrs[15],out UFXR);
                    t.BusinessFare = UFXR;   // 成交手续费
                    double.TryParse(vStrs[16],out UFXR);
                    t.DeltaDropIncome = UFXR; // 平仓盈亏（期货平仓盈亏）
                    double.TryParse(vStrs[17],out UFXR);
                    t.DeltaDropIncomeFloat = UFXR;  // 平仓盈亏浮动
                    this.trlist.Add(t);
                }
                // Next advances past every trade row, including short rows that were skipped.
                unPacker.Next();
            }

            // Each QAR row becomes one fund record. It needs at least 27 fields: index 0 is the
            // trade unit, indices 1 to 25 are parsed as double, and index 26, the money type, is
            // kept as text.
            unPacker.SetCurrentDataset("QAR");
            while (!unPacker.IsEOF)
            {
                // The field order below must match the sender's layout exactly, because every
                // value is taken by position with no names to check against.
                vStrs = unPacker.GetStr("Result", "").Split((char)1);
                if (vStrs.Length > 26)
                {
                    UfxRspFutuQryFund t = new UfxRspFutuQryFund();
                    t.TradeUnit = vStrs[0];
                    double.TryParse(vStrs[1],out UFXR);
                    t.BeginBalance = UFXR;
                    double.TryParse(vStrs[2],out UFXR);
                    t.BeginHoldMargin = UFXR;
                    double.TryParse(vStrs[3],out UFXR);
                    t.BeginEquityBalance = UFXR;
                    double.TryParse(vStrs[4],out UFXR);
                    t.EquityBalance = UFXR;
                    double.TryParse(vStrs[5],out UFXR);
                    t.DynaMarketValue = UFXR;
                    double.TryParse(vStrs[6],out UFXR);
                    t.MarketBalance = UFXR;
                    double.TryParse(vStrs[7],out UFXR);
                    t.EnableBalance = UFXR;
                    double.TryParse(vStrs[8],out UFXR);
                    t.FetchBalance = UFXR;
                    double.TryParse(vStrs[9],out UFXR);
                    t.HoldMargin = UFXR;
                    double.TryParse(vStrs[10],out UFXR);
                    t.CurrEntrustMargin = UFXR;
                    double.TryParse(vStrs[11],out UFXR);
                    t.ClientRiskRate = UFXR;
                    double.TryParse(vStrs[12],out UFXR);
                    t.Premium = UFXR;
                    double.TryParse(vStrs[13],out UFXR);
                    t.CurrEntrustPremium = UFXR;
                    double.TryParse(vStrs[14],out UFXR);
                    t.BusinessFare = UFXR;
                    double.TryParse(vStrs[15],out UFXR);
                    t.CurrEntrustFare = UFXR;
                    double.TryParse(vStrs[16],out UFXR);
                    t.DropIncomeFloat = UFXR;
                    double.TryParse(vStrs[17],out UFXR);
                    t.HoldIncomeFloat = UFXR;
                    double.TryParse(vStrs[18],out UFXR);
                    t.DropIncome = UFXR;
                    double.TryParse(vStrs[19],out UFXR);
                    t.HoldIncome = UFXR;
                    double.TryParse(vStrs[20],out UFXR);
                    t.InBalance = UFXR;
                    double.TryParse(vStrs[21],out UFXR);
                    t.OutBalance = UFXR;
                    double.TryParse(vStrs[22],out UFXR);
                    t.InImpawnBalance = UFXR;
                    double.TryParse(vStrs[23],out UFXR);
                    t.FutuImpawnBalance = UFXR;
                    double.TryParse(vStrs[24],out UFXR);
                    t.FrozenBalance = UFXR;
                    double.TryParse(vStrs[25],out UFXR);
                    t.UnfrozenBalance = UFXR;
                    // MoneyType is copied as raw text and is not converted to a char.
                    t.MoneyType = vStrs[26];
                    this.fulist.Add(t);
                }
                // Next advances past every fund row, whether or not it had enough fields.
                unPacker.Next();
            }

            // Each HSR row becomes one holding record.
            unPacker.SetCurrentDataset("HSR");
            while (!unPacker.IsEOF)
            {
                vStrs = unPacker.GetStr("Result", "").Split((char)1);
                // At least 18 fields are required, indices 0 to 17, all mapped in order.
                if (vStrs.Length > 17)
                {
                    UfxRspFutuQryHold t = new UfxRspFutuQryHold();
                    t.TradeUnit = vStrs[0];
                    t.ExchangeType = vStrs[1];
                    t.FutuCode = vStrs[2];
                    // The holding's direction and hedge type use the same one-character rule as
                    // the order fields, so a longer value becomes '\0'.
                    char.TryParse(vStrs[3],out cValue);
                    t.EntrustBs = cValue;
                    char.TryParse(vStrs[4],out cValue);
                    t.HedgeType = cValue;
                    int.TryParse(vStrs[5],out iValue);
                    t.BeginAmount = iValue;
                    int.TryParse(vStrs[6],out iValue);
                    t.RealAmount = iValue;
                    // Unlike the neighbouring amounts, this field is parsed as a double and then
                    // cast to int, which truncates toward zero. For example, "12.7" gives 12,
                    // "-3.9" gives -3, and "12.0" gives 12, whereas int.TryParse would have
                    // rejected "12.0" and given 0.
                    double.TryParse(vStrs[7],out UFXR);
                    t.RealCurrentAmount = (int)UFXR;
                    // The other amounts use int.TryParse, so a decimal string such as "5.0" in
                    // these fields becomes 0.
                    int.TryParse(vStrs[8],out iValue);
                    t.OldCurrentAmount = iValue;
                    int.TryParse(vStrs[9],out iValue);
                    t.EnableAmount = iValue;
                    int.TryParse(vStrs[10],out iValue);
                    t.RealEnableAmount = iValue;
                    double.TryParse(vStrs[11],out UFXR);
                    t.HoldMargin = UFXR;
                    double.TryParse(vStrs[12],out UFXR);
                    t.OldOpenBalance = UFXR;
                    double.TryParse(vStrs[13],out UFXR);
                    t.RealOpenBalance = UFXR;
                    double.TryParse(vStrs[14],out UFXR);
                    t.HoldIncome = UFXR;
                    double.TryParse(vStrs[15],out UFXR);
                    t.AverageHoldPrice = UFXR;
                    double.TryParse(vStrs[16],out UFXR);
                    t.HoldIncomeFloat = UFXR;
                    double.TryParse(vStrs[17],out UFXR);
                    t.AveragePrice = UFXR;
                    // Records are added in row order, so holist keeps the dataset's order;
                    // duplicate rows are not merged.
                    this.holist.Add(t);
                }
                // Next advances past every holding row; once this loop ends, all five datasets
                // have been consumed.
                unPacker.Next();
            }
        }
    }
}
