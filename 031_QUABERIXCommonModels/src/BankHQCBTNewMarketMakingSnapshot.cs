/*
 * Holds one market-making quote snapshot as plain data: a header of trade time, symbol, security
 * type and settlement type, followed by five numbered quote levels. Each level has a buy side (B)
 * and a sell side (S) with the same thirteen fields: quote ID, settlement type, price, yield, full
 * price, amount, exercise method, settlement date, delivery method, settlement currency, exchange
 * rate, counterparty and trader. The class derives from QuoteCode and adds only auto-properties,
 * with no constructor, validation or behaviour. Callers fill it by setting properties and read it
 * back the same way, so the meaning of every value comes from whoever sets it.
 */
using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Runtime binary serialization writes the compiler-generated backing field of each
    /// auto-property, so renaming a property changes what is written and can stop older serialized
    /// data from loading. It also needs every base type to be serializable, or it throws a
    /// SerializationException.
    /// </summary>
    [Serializable]
    public class BankHQCBTNewMarketMakingSnapshot : QuoteCode
    {
        #region Properties
        //TransTime(0)
        public string TransTime
        {
            // Kept as a raw string and never parsed here, so its format is whatever the producer
            // supplies. Comparing two values orders them as text, which matches time order only if
            // both share one fixed-width layout.
            get;
            set;
        }

        //合约代码(1)
        public string Symbol
        {
            // Reference-type properties start as null until set, so readers should handle a
            // missing symbol.
            get;
            set;
        }

        //证券类型(2)
        public string SecurityTp
        {
            // The value is stored without any check against a fixed set of codes, so an unknown or
            // empty type passes through unchanged.
            get;
            set;
        }

        //清算类型(3)
        public string SettlTp
        {
            // This settlement type sits in the header. Each side of each level also has its own
            // settlement type, and nothing here keeps the two in step.
            get;
            set;
        }

        //B1报价编号(4)
        public string B1QuoteID
        {
            // The level-1 block starts here at index 4. Buy and sell fields alternate one by one,
            // so field k of a level sits at index 4 + 26 × (level − 1) + 2k for the buy side and
            // one higher for the sell side.
            get;
            set;
        }

        //S1报价编号(5)
        public string S1QuoteID
        {
            // Sell-side counterpart of the field above. The B/S prefix is the only thing that
            // tells the two sides apart, because their types and order match.
            get;
            set;
        }

        //B1清算类型(6)
        public string B1SettlTp
        {
            get;
            set;
        }

        //S1清算类型(7)
        public string S1SettlTp
        {
            get;
            set;
        }

        //B1价格(8)
        public double B1Price
        {
            // Numeric fields are double and start at 0.0. A zero price therefore looks the same as
            // a price that was never set, and NaN, negative or infinite values are accepted
            // unchanged.
            get;
            set;
        }

        //S1价格(9)
        public double S1Price
        {
            get;
            set;
        }

        //B1到期收益率(10)
        public double B1Yield2
        {
            // Yield is stored beside price, not computed from it, so the two can disagree if the
            // producer sets only one of them.
            get;
            set;
        }

        //S1到期收益率(11)
        public double S1Yield2
        {
            get;
            set;
        }

        //B1结算领全价(12)
        public double B1FullPrc
        {
            // Full price is stored independently of the clean price above; nothing here derives
            // one from the other.
            get;
            set;
        }

        //S1结算领全价(13)
        public double S1FullPrc
        {
            get;
            set;
        }

        //B1数量(14)
        public double B1Amount
        {
            // Amounts are binary doubles, so decimal quantities such as 0.1 are not exact. Summing
            // amounts across levels can build up small rounding errors.
            get;
            set;
        }

        //S1数量(15)
        public double S1Amount
        {
            get;
            set;
        }

        //B1行权方法(16)
        public string B1ClMethod
        {
            get;
            set;
        }

        //S1行权方法(17)
        public string S1ClMethod
        {
            get;
            set;
        }

        //B1结算日(18)
        public string B1SettlDt
        {
            // The settlement date is a string, like the transaction time, so date arithmetic or
            // comparison requires the caller to parse it first.
            get;
            set;
        }

        //S1结算日(19)
        public string S1SettlDt
        {
            get;
            set;
        }

        //B1交割方式(20)
        public string B1DelivTp
        {
            get;
            set;
        }

        //S1交割方式(21)
        public string S1DelivTp
        {
            get;
            set;
        }

        //B1结算货币(22)
        public string B1SettCur
        {
            get;
            set;
        }

        //S1结算货币(23)
        public string S1SettCur
        {
            get;
            set;
        }

        //B1结算汇率(24)
        public double B1CurRate
        {
            // The exchange rate is stored as given. Converting between currencies with it is left
            // to callers, and a default of 0.0 would zero out any product.
            get;
            set;
        }

        //S1结算汇率(25)
        public double S1CurRate
        {
            get;
            set;
        }

        //B1交易对手(26)
        public string B1PartyID
        {
            get;
            set;
        }

        //S1交易对手(27)
        public string S1PartyID
        {
            get;
            set;
        }

        //B1交易员(28)
        public string B1TraderID
        {
            // Last buy-side field of level 1, at index 28. The matching sell field at 29 closes
            // the 26-field block, and level 2 begins at 30.
            get;
            set;
        }

        //S1交易员(29)
        public string S1TraderID
        {
            get;
            set;
        }

        //B2报价编号(30)
        public string B2QuoteID
        {
            // Level 2 starts at index 30, which is 4 + 26. It repeats the level-1 layout exactly,
            // so a change to one level's fields has to be repeated in all five levels to keep them
            // aligned.
            get;
            set;
        }

        //S2报价编号(31)
        public string S2QuoteID
        {
            get;
            set;
        }

        //B2清算类型(32)
        public string B2SettlTp
        {
            get;
            set;
        }

        //S2清算类型(33)
        public string S2SettlTp
        {
            get;
            set;
        }

        //B2价格(34)
        public double B2Price
        {
            // Only the level number marks depth. Nothing here enforces that level-2 prices rank
            // behind level-1 prices or that a level is filled only when the one before it is.
            get;
            set;
        }

        //S2价格(35)
        public double S2Price
        {
            get;
            set;
        }

        //B2收益率(36)
        public double B2Yield2
        {
            get;
            set;
        }

        //S2收益率(37)
        public double S2Yield2
        {
            get;
            set;
        }

        //B2结算全价(38)
        public double B2FullPrc
        {
            get;
            set;
        }

        //S2结算全价(39)
        public double S2FullPrc
        {
            get;
            set;
        }

        //B2数量(40)
        public double B2Amount
        {
            get;
            set;
        }

        //S2数量(41)
        public double S2Amount
        {
            get;
            set;
        }

        //B2行权方法(42)
        public string B2ClMethod
        {
            get;
            set;
        }

        //S2行权方法(43)
        public string S2ClMethod
        {
            get;
            set;
        }

        //B2结算日(44)
        public string B2SettlDt
        {
            get;
            set;
        }

        //S2结算日(45)
        public string S2SettlDt
        {
            get;
            set;
        }

        //B2交割方式(46)
        public string B2DelivTp
        {
            get;
            set;
        }

        //S2交割方式(47)
        public string S2DelivTp
        {
            get;
            set;
        }

        //B2结算货币(48)
        public string B2SettCur
        {
            get;
            set;
        }

        //S2结算货币(49)
        public string S2SettCur
        {
            get;
            set;
        }

        //B2结算汇率(50)
        public double B2CurRate
        {
            get;
            set;
        }

        //S2结算汇率(51)
        public double S2CurRate
        {
            get;
            set;
        }

        //B2交易对手(52)
        public string B2PartyID
        {
            get;
            set;
        }

        //S2交易对手(53)
        public string S2PartyID
        {
            get;
            set;
        }

        //B2交易员(54)
        public string B2TraderID
        {
            get;
            set;
        }

        //S2交易员(55)
        public string S2TraderID
        {
            // Closes level 2 at index 55. The next level therefore begins at 56 (30 + 26).
            get;
            set;
        }

        //B3报价编号(56)
        public string B3QuoteID
        {
            // Level 3 begins at index 56. The index in each comment goes up by one per property in
            // declaration order, so inserting a property in the middle would leave every later
            // index out of step with its position.
            get;
            set;
        }

        //S3报价编号(57)
        public string S3QuoteID
        {
            get;
            set;
        }

        //B3清算类型(58)
        public string B3SettlTp
        {
            get;
            set;
        }

        //S3清算类型(59)
        public string S3SettlTp
        {
            get;
            set;
        }

        //B3价格(60)
        public double B3Price
        {
            get;
            set;
        }

        //S3价格(61)
        public double S3Price
        {
            get;
            set;
        }

        //B3收益率(62)
        public double B3Yield2
        {
            get;
            set;
        }

        //S3收益率(63)
        public double S3Yield2
        {
            get;
            set;
        }

        //B3结算全价(64)
        public double B3FullPrc
        {
            get;
            set;
        }

        //S3结算全价(65)
        public double S3FullPrc
        {
            get;
            set;
        }

        //B3数量(66)
        public double B3Amount
        {
            get;
            set;
        }

        //S3数量(67)
        public double S3Amount
        {
            get;
            set;
        }

        //B3行权方法(68)
        public string B3ClMethod
        {
            get;
            set;
        }

        //S3行权方法(69)
        public string S3ClMethod
        {
            get;
            set;
        }

        //B3结算日(70)
        public string B3SettlDt
        {
            get;
            set;
        }

        //S3结算日(71)
        public string S3SettlDt
        {
            get;
            set;
        }

        //B3交割方式(72)
        public string B3DelivTp
        {
            get;
            set;
        }

        //S3交割方式(73)
        public string S3DelivTp
        {
            get;
            set;
        }

        //B3结算货币(74)
        public string B3SettCur
        {
            get;
            set;
        }

        //S3结算货币(75)
        public string S3SettCur
        {
            get;
            set;
        }

        //B3结算汇率(76)
        public double B3CurRate
        {
            // Like every double here, this rate reads as 0.0 when unset, which is hard to tell
            // from a real zero.
            get;
            set;
        }

        //S3结算汇率(77)
        public double S3CurRate
        {
            get;
            set;
        }

        //B3交易对手(78)
        public string B3PartyID
        {
            get;
            set;
        }

        //S3交易对手(79)
        public string S3PartyID
        {
            get;
            set;
        }

        //B3交易员(80)
        public string B3TraderID
        {
            get;
            set;
        }

        //S3交易员(81)
        public string S3TraderID
        {
            get;
            set;
        }

        //B4报价编号(82)
        public string B4QuoteID
        {
            // Level 4 begins at index 82, which is 4 + 26 × 3. The same thirteen paired fields
            // follow through index 107.
            get;
            set;
        }

        //S4报价编号(83)
        public string S4QuoteID
        {
            get;
            set;
        }

        //B4清算类型(84)
        public string B4SettlTp
        {
            get;
            set;
        }

        //S4清算类型(85)
        public string S4SettlTp
        {
            get;
            set;
        }

        //B4价格(86)
        public double B4Price
        {
            get;
            set;
        }

        //S4价格(87)
        public double S4Price
        {
            get;
            set;
        }

        //B4收益率(88)
        public double B4Yield2
        {
            get;
            set;
        }

        //S4收益率(89)
        public double S4Yield2
        {
            get;
            set;
        }

        //B4结算全价(90)
        public double B4FullPrc
        {
            get;
            set;
        }

        //S4结算全价(91)
        public double S4FullPrc
        {
            get;
            set;
        }

        //B4数量(92)
        public double B4Amount
        {
            // The buy amount for level 4, at index 92 (82 + 2 × 5), since Amount is the sixth
            // field of a level (k = 5).
            get;
            set;
        }

        //S4数量(93)
        public double S4Amount
        {
            get;
            set;
        }

        //B4行权方法(94)
        public string B4ClMethod
        {
            get;
            set;
        }

        //S4行权方法(95)
        public string S4ClMethod
        {
            get;
            set;
        }

        //B4结算日(96)
        public string B4SettlDt
        {
            get;
            set;
        }

        //S4结算日(97)
        public string S4SettlDt
        {
            get;
            set;
        }

        //B4交割方式(98)
        public string B4DelivTp
        {
            get;
            set;
        }

        //S4交割方式(99)
        public string S4DelivTp
        {
            get;
            set;
        }

        //B4结算货币(100)
        public string B4SettCur
        {
            get;
            set;
        }

        //S4结算货币(101)
        public string S4SettCur
        {
            get;
            set;
        }

        //B4结算汇率(102)
        public double B4CurRate
        {
            get;
            set;
        }

        //S4结算汇率(103)
        public double S4CurRate
        {
            get;
            set;
        }

        //B4交易对手(104)
        public string B4PartyID
        {
            get;
            set;
        }

        //S4交易对手(105)
        public string S4PartyID
        {
            get;
            set;
        }

        //B4交易员(106)
        public string B4TraderID
        {
            get;
            set;
        }

        //S4交易员(107)
        public string S4TraderID
        {
            get;
            set;
        }

        //B5报价编号(108)
        public string B5QuoteID
        {
            // Level 5, the last, begins at index 108, which is 4 + 26 × 4, and runs through index
            // 133.
            get;
            set;
        }

        //S5报价编号(109)
        public string S5QuoteID
        {
            get;
            set;
        }

        //B5清算类型(110)
        public string B5SettlTp
        {
            get;
            set;
        }

        //S5清算类型(111)
        public string S5SettlTp
        {
            get;
            set;
        }

        //B5价格(112)
        public double B5Price
        {
            get;
            set;
        }

        //S5价格(113)
        public double S5Price
        {
            get;
            set;
        }

        //B5收益率(114)
        public double B5Yield2
        {
            get;
            set;
        }

        //S5收益率(115)
        public double S5Yield2
        {
            get;
            set;
        }

        //B5结算全价(116)
        public double B5FullPrc
        {
            get;
            set;
        }

        //S5结算全价(117)
        public double S5FullPrc
        {
            get;
            set;
        }

        //B5数量(118)
        public double B5Amount
        {
            // The level-5 buy amount is at index 118 (108 + 10). Its sell counterpart follows at
            // 119.
            get;
            set;
        }

        //S5数量(119)
        public double S5Amount
        {
            get;
            set;
        }

        //B5行权方法(120)
        public string B5ClMethod
        {
            get;
            set;
        }

        //S5行权方法(121)
        public string S5ClMethod
        {
            get;
            set;
        }

        //B5结算日(122)
        public string B5SettlDt
        {
            get;
            set;
        }

        //S5结算日(123)
        public string S5SettlDt
        {
            get;
            set;
        }

        //B5交割方式(124)
        public string B5DelivTp
        {
            get;
            set;
        }

        //S5交割方式(125)
        public string S5DelivTp
        {
            get;
            set;
        }

        //B5结算货币(126)
        public string B5SettCur
        {
            get;
            set;
        }

        //S5结算货币(127)
        public string S5SettCur
        {
            get;
            set;
        }

        //B5结算汇率(128)
        public double B5CurRate
        {
            get;
            set;
        }

        //S5结算汇率(129)
        public double S5CurRate
        {
            get;
            set;
        }

        //B5交易对手(130)
        public string B5PartyID
        {
            get;
            set;
        }

        //S5交易对手(131)
        public string S5PartyID
        {
            get;
            set;
        }

        //B5交易员(132)
        public string B5TraderID
        {
            get;
            set;
        }

        //S5交易员(133)
        public string S5TraderID
        {
            // Final property at index 133, giving 134 indexed properties in total: 4 header fields
            // plus 5 levels × 26.
            get;
            set;
        }

        #endregion
    }
}
