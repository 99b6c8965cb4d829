/*
 * Holds one market quote snapshot returned by a query, as a plain bag of settable properties with
 * no logic of its own. Scalar members keep their type defaults until a caller fills them: 0 for
 * numbers, '\0' for chars and null for strings. The only work done at construction is creating the
 * two price-level lists, so they start empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.Response
{
	public class UfxRspQryHQSnapshot
	{
		public string CurrMonth { get; set; }
		public string BuyOrSale { get; set; }
		/// <summary>
		/// ProductType is a single char, so an unset value reads as '\0', while CodeType and the
		/// neighbouring string members read as null.
		/// </summary>
		public char ProductType { get; set; }
		public string CodeType { get; set; }

		public double ExePrice { get; set; }
		public double SoptExePric { get; set; }

		public double Eps { get; set; }
		/// <summary>
		/// 活跃度标识
		///  ‘I’：代表不活跃的股票
		///  ‘L’：代表非常不活跃的股票
		/// </summary>
		public string ActivityDegree { get; set; }
		/// <summary>
		/// 内在价值
		/// </summary>
		public string IntrinsicValue { get; set; }
		/// <summary>
		/// 时间价值
		/// </summary>
		public string TimeValue { get; set; }
		public string OriginalExchangeType { get; set; }

		public double TickSize { get; set; }
		/// <summary>
		/// DeltaBusinessAmount and DeltaBusinessScale are unsigned, while DeltaHoldAmount is
		/// signed, so only the hold delta can hold a negative change.
		/// </summary>
		public ulong DeltaBusinessAmount { get; set; }
		public long DeltaHoldAmount { get; set; }
		public ulong DeltaBusinessScale { get; set; }
		/// <summary>
		/// DataTimestamp is an unsigned 32-bit value and UpdateTime is a signed one; no conversion
		/// between the two happens here.
		/// </summary>
		public UInt32 DataTimestamp { get; set; }
		/// <summary>
		/// 振幅
		/// </summary>
		public double Amplitude { get; set; }
		/// <summary>
		/// The in and out amounts are unsigned 64-bit, so neither can be negative.
		/// </summary>
		public UInt64 BusinessAmountIn { get; set; }
		public UInt64 BusinessAmountOut { get; set; }
		/// <summary>
		/// 流通股本
		/// </summary>
		public Int64 CirculationAmount { get; set; }
		/// <summary>
		/// 总股本
		/// </summary>
		public UInt64 TotalShares { get; set; }
		/// <summary>
		/// EntrustDiff is signed and can carry a negative difference.
		/// </summary>
		public Int64 EntrustDiff { get; set; }
		public double Bps { get; set; }
		public string Code { get; set; }
		public string CodeName { get; set; }
		public string UnderlyingCode { get; set; }
		public double PxChangeRate { get; set; }
		public double LastPx { get; set; }
		public double BuyPx { get; set; }
		public double SalePx { get; set; }
		/// <summary>
		/// LastAmount, BuyAmount, SaleAmount and BusinessAmount are doubles, while HoldAmount is an
		/// Int64, so combining them needs an explicit cast.
		/// </summary>
		public double LastAmount { get; set; }
		public double Speed { get; set; }
		public double BuyAmount { get; set; }
		public double SaleAmount { get; set; }
		public double PxChange { get; set; }
		public double BusinessAmount { get; set; }
		public double BusinessBalance { get; set; }
		public Int64 HoldAmount { get; set; }
		public double WHouseBad { get; set; }
		public double PrevSettlement { get; set; }
		public double Premium { get; set; }
		public double PrecFunds { get; set; }
		public double TurnoverRatio { get; set; }
		public double OpenPx { get; set; }
		public double HighPx { get; set; }
		public double LowPx { get; set; }
		public double PreClosePx { get; set; }
		public double VolRatio { get; set; }
		/// <summary>
		/// LastAndOpenPx is a string, unlike the double price members around it, so callers must
		/// parse it before doing arithmetic.
		/// </summary>
		public string LastAndOpenPx { get; set; }
		public string ExchangeType { get; set; }
		public string MicAbbr { get; set; }
		public string FinanceName { get; set; }
		/// <summary>
		/// HqLevel is a byte, so it only holds values from 0 to 255.
		/// </summary>
		public byte HqLevel { get; set; }
		public string HqTypeCode { get; set; }
		public string TradeStatus { get; set; }
		public double ClosePx { get; set; }
		public double AvgPx { get; set; }
		public double WavgPx { get; set; }
		public UInt32 BusinessCount { get; set; }
		public double UpPx { get; set; }
		public double DownPx { get; set; }
		public double EntrustRate { get; set; }
		public int TradeSection { get; set; }
		/// <summary>
		/// 构成的市值
		/// </summary>
		public Int64 MarketValue { get; set; }
		/// <summary>
		/// CirculationValue, PrevAmount and AmountDelta are signed 64-bit like MarketValue, while
		/// TotalShares above is unsigned.
		/// </summary>
		public Int64 CirculationValue { get; set; }
		public Int64 PrevAmount { get; set; }
		public Int64 AmountDelta { get; set; }
		/// <summary>
		/// 结算价
		/// </summary>
		public double Settlement { get; set; }
		/// <summary>
		/// 最小报价单位
		/// </summary>
		public double PriceStep { get; set; }
		public char WeaveType { get; set; }
		public int DynPbRate { get; set; }
		public int SharesPerHand { get; set; }
		/// <summary>
		/// 合约单位
		/// </summary>
		public UInt32 ContractUnit { get; set; }
		/// <summary>
		/// 期权行权类型
		/// </summary>
		public string ExerciseType { get; set; }
		//当前委托卖的总数量
		public Int64 TotalOfferqty { get; set; }
		//当期那委托买的总数量
		public Int64 TotalBidqty { get; set; }
		public Int64 TotalOfferTurnover { get; set; }
		public Int64 TotalBidTurnover { get; set; }
		/// <summary>
		/// SubType is unsigned and reads as 0 when unset.
		/// </summary>
		public uint   SubType { get; set; }
		/// <summary>
		/// 昨日虚实度
		/// </summary>
		public double PreDelta { get; set; }
		/// <summary>
		/// 今日虚实度
		/// </summary>
		public double CurrDelta { get; set; }
		/// <summary>
		/// 数据更新时间
		/// </summary>
		public Int32 UpdateTime { get; set; }
		/// <summary>
		/// 限购信息
		/// </summary>
		public string OpenRestriction { get; set; }
		/// <summary>
		/// 行情中可交易类型提示
		/// 期权（Option）：'O'
		/// 股票(Stock)：'S'
		/// 基金(Fund)：'F'
		/// 债券（Bond）：'B'
		/// 回购（Repurchase）：'R'
		/// 指数（Index）：'I'
		/// 权证（Warrant）：'W'
		/// 逆回购(ReverseRepurchase):'N'
		/// </summary>
		public char QuoteType { get; set; }
		/// <summary>
		/// 期权总持仓量。
		/// </summary>
		public Int32 OpenInterest { get; set; }
		/// <summary>
		/// 期权昨日总持仓量。
		/// </summary>
		public Int32 PreOpenInterest { get; set; }
		/// <summary>
		/// ChangeDirection is stored as a double, not as a char or an enum.
		/// </summary>
		public double ChangeDirection { get; set; }
		/// <summary>
		/// 期权最大市价单下单量
		/// </summary>
		public Int32 MaxMarketAmount { get; set; }
		/// <summary>
		/// 期权最大限价委托下单量
		/// </summary>
		public Int32 MaxLimitedAmount { get; set; }
		/// <summary>
		/// 组合合约类型
		/// </summary>
		public char CombTye { get; set; }
		/// <summary>
		/// 套利合约类型。
		/// </summary>
		public string SpOrArb { get; set; }
		/// <summary>
		/// 期权对冲标志。
		/// 选项值:Speculate(‘S’ - 投机), Arbitrage(‘B’ - 套利), HedgeO(‘O’ - 单向对冲标识), HedgeB(‘B’ - 双向对冲标识), Unknown(‘\0’ - 未知类型)
		/// </summary>
		public char Hedge { get; set; }
		/// <summary> 组合合约代码id。</summary>
		public string CombCodeId { get; set; }
		/// <summary>
		/// ReportFlag is a char and reads as '\0' until set.
		/// </summary>
		public char ReportFlag { get; set; }


		/// <summary>
		/// BidGrd and OfferGrp are public fields rather than properties, so code that enumerates
		/// only properties through reflection will not see them.
		/// </summary>
		public List<UfxFiveRangeHQ> BidGrd;
		public List<UfxFiveRangeHQ> OfferGrp;

		/// <summary>
		/// The constructor sets only the two lists. Every other member keeps its default until it
		/// is assigned.
		/// </summary>
		public UfxRspQryHQSnapshot()
		{
			// Both lists start empty so callers can add price levels without a null check. Because
			// the fields are public and writable, a caller can still replace either list or set it
			// to null after construction.
			BidGrd = new List<UfxFiveRangeHQ>();
			OfferGrp = new List<UfxFiveRangeHQ>();
		}

	}				//class
}				//namespace
