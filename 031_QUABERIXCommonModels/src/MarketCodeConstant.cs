using System;
using System.Linq;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 交易所标识，参照ISO10383
    /// XXXX.YY.ZZZ 
    /// | | |
    /// | | +------- Security ISO17442
    /// | +--------- Segment un ISO10383
    /// +----------- Market Identifier Code ISO10383
    /// </summary>
    public partial class MarketCodeConstant
    {
        /// <summary>
        /// 上交所
        /// </summary>
        public const string ShangHaiExchanges = "XSHG";
        /// <summary>
        /// 深交所
        /// </summary>
        public const string ShenZhenExchanges = "XSHE";
        /// <summary>
        /// 美国交易所
        /// </summary>
        public const string NewYorkExchange = "XNYS";
        /// <summary>
        /// 美国交易所
        /// </summary>
        public const string USAExchanges = "XASE";
        /// <summary>
        /// 美国交易所
        /// </summary>
        public const string NasdaqExchanges = "XNAS";
        /// <summary>
        /// 港交所(恒生提供带"-":XHKG-M)
        /// </summary>
        public const string HongKongExchanges_M = "XHKG-M";
        /// <summary>
        /// 港交所(恒生提供带"-":XHKG-G)
        /// </summary>
        public const string HongKongExchanges_G = "XHKG-G";
        /// <summary>
        /// 港交所(新华提供带"-":XHKG-I)
        /// </summary>
        public const string HongKongExchanges_I = "XHKG-I";
        /// <summary>
        /// 港交所(新华提供带"-":XHKG-E)
        /// </summary>
        public const string HongKongExchanges_E = "XHKG-E";
        /// <summary>
        /// 港交所(券商欠:XHKG-N)
        /// </summary>
        public const string HongKongExchanges_N = "XHKG-N";
        /// <summary>
        /// 港股数据源(券商欠:GL-HKHS)
        /// </summary>
        public const string GL_HKHS = "GL-HKHS";
        /// <summary>
        /// 香港基金(券商欠:XBCJHK)
        /// </summary>
        public const string XBCJHK = "XBCJHK";
        /// <summary>
        /// 上期所
        /// </summary>
        public const string ShangHaiFuturesExchanges = "XSGE";
        /// <summary>
        /// 大商所
        /// </summary>
        public const string DalianCommodityExchanges = "XDCE";
        /// <summary>
        /// 郑商所
        /// </summary>
        public const string ZhengzhouCommodityExchanges = "XZCE";
        /// <summary>
        /// 中金所
        /// </summary>
        public const string ChinaFinancialFuturesExchanges = "CCFX";
        /// <summary>
        /// 上海金交所
        /// </summary>
        public const string ShangHaiGoldExchanges = "SHGE";
        /// <summary>
        /// 上海期权交易所
        /// </summary>
        public const string ShangeHaiOptionsExchanges = "XSHO";
        /// <summary>
        /// 深圳期权交易所
        /// </summary>
        public const string ShenZhenOptionsExchanges = "XSZO";
        /// <summary>
        /// 大连商品期权交易所
        /// </summary>
        public const string DaLianOptionsExchanges = "XDCE-O";
        /// <summary>
        /// 郑州商品期权交易所
        /// </summary>
        public const string ZhenZhouOptionsExchanges = "XZCE-O";
        /// <summary>
        /// 上期能源期权交易所
        /// </summary>
        public const string ShanghaiEnergyExchanges = "XINE";
        /// <summary>
        /// 上海金交所期权交易所
        /// </summary>
        public const string ShanghaiXSGE_OExchanges = "XSGE-O";
        /// <summary>
        /// 中金所期权交易所
        /// </summary>
        public const string ChinaFinancialOptionsExchanges = "CCFX-O";
        /// <summary>
        /// 恒生提供的估值数据源：指数期权指数
        /// </summary>
        public const string AlnonexOptionIndexExchanges = "OPTION-I";
        /// <summary>
        /// 恒生提供的估值数据源：指数期权指数
        /// </summary>
        public const string AlnonexOptionIVExchanges = "OPTION-IV";

        /// <summary>
        /// 外汇交易中心
        /// </summary>
        public const string FXCFES = "FXCFES";

        #region 外汇行情标识

        /// <summary>
        /// 外汇交易中心即期报价
        /// </summary>
        public const string FXCFESSpotExchange = "FXCFES.FSRH";
        /// <summary>
        /// 外汇交易中心掉期报价
        /// </summary>
        public const string FXCFESSwapExchange = "FXCFES.FWRX";
        /// <summary>
        /// 外汇交易中心掉期成交
        /// </summary>
        public const string FXCFESSwapExchangeMatch = "FXCFES.FWRC";
        /// <summary>
        /// 外汇交易中心远期
        /// </summary>
        public const string FXCFESFwdExchange = "FXCFES.FFRX";
        /// <summary>
        /// 外汇交易中心远期询价成交
        /// </summary>
        public const string FXCFESFCExchange = "FXCFES.FC";
        /// <summary>
        /// 外汇交易中心即期最优报价
        /// </summary>
        public const string FXCFESSpotBestPrice = "FXCFES.FSQX";
        /// <summary>
        /// 外汇交易中心即期成交最优报价
        /// </summary>
        public const string FXCFESSpotBestPriceMatch = "FXCFES.FSQC";
        /// <summary>
        /// 外汇交易中心掉期最优报价
        /// </summary>
        public const string FXCFESSwapBestPrice = "FXCFES.FWQX";
        /// <summary>
        /// 外汇交易中心掉期成交最优报价
        /// </summary>
        public const string FXCFESSwapBestPriceMatch = "FXCFES.FWQC";
        /// <summary>
        /// 外汇交易中心单一货币对即期报价
        /// </summary>
        public const string FXCFESCurrencyPairSpot = "FXCFES.FSRX";
        /// <summary>
        /// 外汇交易中心单一货币对即期最优报价
        /// </summary>
        public const string FXCFESCurrencyPairSpotBestPrice = "FXCFES.FFSQX";
        /// <summary>
        /// 外汇交易中心单一货币对即期成交
        /// </summary>
        public const string FXCFESCurrencyPairSpotMatch = "FXCFES.FSRC";
        /// <summary>
        /// 外汇交易中心单一货币对即期成交
        /// </summary>
        public const string FXCFESCurrencyPairSpotBid = "FXCFES.FSRJ";
        /// <summary>
        /// 外汇交易中心单一货币对即期成交
        /// </summary>
        public const string FXCFESCurrencyPairSpotMatchBestPrice = "FXCFES.FFSQC";
        /// <summary>
        /// 外汇交易中心人民币中间价
        /// </summary>
        public const string FXCFESCentralParity = "FXCFES.RBD";
        /// <summary>
        /// 外汇交易中心人民币汇率指数
        /// </summary>
        public const string FXCFESExchangeIndex = "FXCFES.RMBI";
        /// <summary>
        /// 外汇交易中心外汇掉期特殊指令
        /// </summary>
        public const string FXCFESFODL = "FXCFES.FODL";

        /// <summary>
        /// 外汇交易中心非标远期特殊指令
        /// </summary>
        public const string FXCFESFWL = "FXCFES.FWL";
        /// <summary>
        /// 外汇交易中心非标掉期特殊指令
        /// </summary>
        public const string FXCFESFWCSL = "FXCFES.FWCSL";

        #endregion

        /// <summary>
        /// 外汇交易中心
        /// </summary>
        public const string BONDCFES = "BONDCFES";

        /// <summary>
        /// 中债价格指数
        /// </summary>
        public const string BONDCFESINDEX = "BONDCFES.BCBI";

        /// <summary>
        /// 货币市场交易系统
        /// </summary>
        public const string MMCFES = "MMCFES";
        
        /// <summary>
        /// 场外f交易
        /// </summary>
        public const string OpenFund = "OF";

        /// <summary>
        /// 银行间市场
        /// </summary>
        public const string CJFX = "CJFX";

        /// <summary>
        /// 伦敦金属交易所
        /// </summary>
        public const string XLME = "XLME";
        /// <summary>
        /// 纽约商品交易所COMEX
        /// </summary>
        public const string XCEC = "XCEC";
        /// <summary>
        /// 纽约商品交易所
        /// </summary>
        public const string XNYM = "XNYM";
        /// <summary>
        /// 洲际交易所
        /// </summary>
        public const string ICEU = "ICEU";
        /// <summary>
        /// 洲际交易所
        /// </summary>
        public const string ICEE = "ICEE";
        /// <summary>
        /// 美国芝加哥商品交易所期货
        /// </summary>
        public const string CMES = "CMES";
        /// <summary>
        /// 美国芝加哥期货交易
        /// </summary>
        public const string XCBT = "XCBT";
        /// <summary>
        /// 中证指数
        /// </summary>
        public const string CCI = "CCI";
        /// <summary>
        /// 外汇交易系统(兼容.WM和.CFETS的)
        /// </summary>
        public const string CJFXFSQ = "CJFX.FSQ";
        /// <summary>
        /// 货币市场-上清所基础资产利率
        /// </summary>
        public const string MMCFESSDDS = "MMCFES.SOC";
        #region ETF
        /// <summary>
        /// 上海Etf基金市场 在更新期权合约时要把ETF的铺出来
        /// </summary>
        public const string ShangHaiExchangesETF = "XSHG.EM.ETF";
        /// <summary>
        /// 深圳Etf基金市场 在更新期权合约时要把ETF的铺出来
        /// </summary>
        public const string ShenZhenExchangesETF = "XSHE.EM.ETF";
        #endregion
        #region SZ53Status
        /// <summary>
        /// 深圳社会服务基金
        /// </summary>
        public const string ShenZhenExchangesSF = "XSHE.EM.SF";
        /// <summary>
        /// 深圳LOF基金
        /// </summary>
        public const string ShenZhenExchangesLOF = "XSHE.EM.LOF";
        /// <summary>
        /// 深圳CEF基金
        /// </summary>
        public const string ShenZhenExchangesCEF = "XSHE.EM.CEF";
        /// <summary>
        /// 中证中债国债期货产品市场
        /// </summary>
        public const string CITICBondFutures = "CCI.CITICS.RI";
        /// <summary>
        /// 中证CCCC信用利差指数
        /// </summary>
        public const string CCCCIFutures = "CCI.CCCCI";
        /// <summary>
        /// 全国股转系统市场
        /// </summary>
        public const string NEEQConvertibleBond = "NEEQ.D.CCF.BJ";
        #endregion
        /// <summary>
        /// 郑州商品
        /// </summary>
        public const string XDCC = "XDCC";
        /// <summary>
        /// 郑州商品
        /// </summary>
        public const string XZCC = "XZCC";
        /// <summary>
        /// 广期所
        /// </summary>
        public const string XGFE = "XGFE";
        /// <summary>
        /// 广期所
        /// </summary>
        public const string XGFEOptions = "XGFE-O";

        /// <summary>
        /// 非法的价格
        /// </summary>
        public const decimal InValidPrice = 2147479278;


        /// <summary>
        /// 获取市场类型的Mic，即取'.'前面的部分
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static string GetMic(string marketCode)
        {
            // A null code gives index -1, so the method returns null instead of throwing. An empty
            // string has no '.', so it comes back unchanged.
            int index = marketCode == null ? -1 : marketCode.IndexOf('.');
            if (index != -1)
            {
                // Everything before the first dot is kept, so "XSHG.EM.ETF" gives "XSHG" and
                // "FXCFES.FSRH" gives "FXCFES". A leading dot gives an empty string.
                return marketCode.Substring(0, index);
            }
            else
            {
                // A code with no dot, such as "XHKG-M" or "OF", is already its own MIC and is
                // returned as is.
                return marketCode;
            }
        }

        /// <summary>
        /// 是否是深交所基金数据
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsSZFundData(string marketCode)
        {
            // Exact, case-sensitive equality is used, so a bare "XSHE" or a longer code that
            // starts with these values does not match.
            return marketCode == ShenZhenExchangesSF ||
                marketCode == ShenZhenExchangesLOF ||
                marketCode == ShenZhenExchangesCEF ||
                marketCode == ShenZhenExchangesETF;
        }

        /// <summary>
        /// 是否是ETFData
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsETFData(string marketCode)
        {
            // Only the two full ETF segment codes match. The plain exchange codes "XSHG" and
            // "XSHE" are not counted as ETF data.
            return marketCode == ShangHaiExchangesETF ||
                marketCode == ShenZhenExchangesETF;
        }

        /// <summary>
        /// 是否是期货数据,上海、大连、郑州、中金所
        /// /使用FutureReference存储相关信息
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsFutureData(string mic)
        {
            if (mic != null)
            {
                // The exclusion pairs are needed because each option code embeds its futures code:
                // "XSGE-O" contains "XSGE", "XDCE-O" contains "XDCE", "XZCE-O" contains "XZCE" and
                // "CCFX-O" contains "CCFX". Without the negated check, an option code such as
                // "XDCE-O" would also be classed as futures. The XGFE check has the same guard, so
                // "XGFE-O" returns true only from IsOptionData.
                if ((!mic.Contains(ShanghaiXSGE_OExchanges) && mic.Contains(ShangHaiFuturesExchanges))
                    || (!mic.Contains(DaLianOptionsExchanges) && mic.Contains(DalianCommodityExchanges))
                    || (!mic.Contains(ZhenZhouOptionsExchanges) && mic.Contains(ZhengzhouCommodityExchanges))
                    || (!mic.Contains(ChinaFinancialOptionsExchanges) && mic.Contains(ChinaFinancialFuturesExchanges))
                    || mic.Contains(ShanghaiEnergyExchanges)
                    || mic.Contains(ShangHaiGoldExchanges)
                    || mic.Contains(XCEC)
                    || mic.Contains(XLME)
                    || mic.Contains(XNYM)
                    || mic.Contains(ICEU)
                    || mic.Contains(ICEE)
                    || mic.Contains(CMES)
                    || mic.Contains(XCBT)
                    || (!mic.Contains(XGFEOptions) && mic.Contains(XGFE))
                    || mic.Contains(XDCC)
                    || mic.Contains(XZCC)
                    )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 是否国际期货
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsInternationalFutureData(string mic)
        {
            // Substring matching is used, so both a bare MIC and a dotted code such as "XLME.x"
            // match. Any code that contains one of these four-letter values anywhere is also
            // accepted.
            return mic != null && (mic.Contains(XLME) || mic.Contains(XNYM)
                  || mic.Contains(ICEU) || mic.Contains(ICEE)
                  || mic.Contains(CMES) || mic.Contains(XCBT)
                  || mic.Contains(XCEC));
        }

        /// <summary>
        /// 是否是期权市场数据
        /// /使用OptionReference存储相关信息
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsOptionData(string mic)
        {
            // "XSHO" and "XSZO" are separate codes rather than "-O" suffixes, so they need their
            // own checks. The suffixed codes also contain their futures MIC, which is why
            // IsFutureData excludes them.
            return mic != null && (mic.Contains(ShangeHaiOptionsExchanges)
                   || mic.Contains(DaLianOptionsExchanges)
                   || mic.Contains(ZhenZhouOptionsExchanges)
                   || mic.Contains(ShanghaiXSGE_OExchanges)
                   || mic.Contains(ShenZhenOptionsExchanges)
                   || mic.Contains(ChinaFinancialOptionsExchanges)
                   || mic.Contains(XGFEOptions));
        }

        /// <summary>
        /// 是否是期货数据或者期权数据
        /// /使用OptionReference或者FutureReference存储相关信息
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsFutureOrOptionData(string mic)
        {
            // For the codes that IsFutureData excludes, such as "XDCE-O", this still returns true
            // through IsOptionData. This also holds for "XGFE-O".
            return IsFutureData(mic) || IsOptionData(mic);
        }

        /// <summary>
        /// 是否是港股数据
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsHKData(string mic)
        {
            // This is wider than IsHKMarket: it also accepts the -E and -N variants and the XBCJHK
            // and GL-HKHS feed codes.
            return mic != null && (mic.Contains(HongKongExchanges_M)
                   || mic.Contains(HongKongExchanges_G)
                    || mic.Contains(HongKongExchanges_I)
                    || mic.Contains(HongKongExchanges_E)
                    || mic.Contains(HongKongExchanges_N)
                    || mic.Contains(XBCJHK)
                    || mic.Contains(GL_HKHS));
        }

        /// <summary>
        /// 是否是港交所
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsHKMarket(string mic)
        {
            // Only the -M, -G and -I variants count as the exchange. A code with "XHKG-E",
            // "XHKG-N" or a feed code gives false here even though IsHKData accepts it.
            return mic != null && (mic.Contains(HongKongExchanges_M)
                   || mic.Contains(HongKongExchanges_G)
                    || mic.Contains(HongKongExchanges_I));
        }


        /// <summary>
        /// 是否是外汇交易中心的数据
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsFXCFES(string mic)
        {
            // Every FXCFES.* feed constant contains "FXCFES", so any of them, including swap,
            // forward and central parity, returns true.
            return mic != null && mic.Contains(FXCFES);
        }

        /// <summary>
        /// 是否是外汇即期报价行情
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsSpotForeignExchange(string mic)
        {
            // Substring matching means "FXCFES.FSRH" also matches a longer code that starts with
            // it. The best-price codes "FXCFES.FFSQX" and "FXCFES.FFSQC" are checked separately
            // because they do not contain "FXCFES.FSRX" or "FXCFES.FSRC".
            return mic != null && (mic.Contains(FXCFESSpotExchange)
                || mic.Contains(FXCFESSpotBestPrice)
                || mic.Contains(FXCFESCurrencyPairSpotMatch)
                || mic.Contains(FXCFESCurrencyPairSpotMatchBestPrice)
                || mic.Contains(FXCFESCurrencyPairSpot)
                || mic.Contains(FXCFESCurrencyPairSpotBestPrice)
                || mic.Contains(FXCFESCurrencyPairSpotBid)
                   );
        }

        /// <summary>
        /// 是否是人民币外汇即期报价行情
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsRMBSpotForeignExchange(string mic)
        {
            // This narrower set excludes the single-currency-pair feeds but includes the central
            // parity feed "FXCFES.RBD", which IsSpotForeignExchange does not accept.
            return mic != null && (mic.Contains(FXCFESSpotExchange)
                || mic.Contains(FXCFESSpotBestPrice)
                || mic.Contains(FXCFESCentralParity)
                   );
        }
        /// <summary>
        /// 是否是基金数据
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsOpenFund(string mic)
        {
            // Only the exact value "OF" matches. Substring matching is avoided here because a
            // two-letter value would appear inside many unrelated codes.
            return mic != null && mic.Equals(OpenFund);
        }


        /// <summary>
        /// 即期报价最优报价数据源转换
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static string GetSpotBestPriceMarketCode(string marketCode)
        {
            // A switch on a null string goes to the default branch, so null also maps to "FXCFES".
            switch (marketCode)
            {
                // Each quote feed maps to its best-price feed, for example "FXCFES.FSRH" to
                // "FXCFES.FSQX" and "FXCFES.FSRX" to "FXCFES.FFSQX".
                case FXCFESSpotExchange:
                    return FXCFESSpotBestPrice;
                case FXCFESCurrencyPairSpotMatch:
                    return FXCFESCurrencyPairSpotMatchBestPrice;
                case FXCFESCurrencyPairSpot:
                    return FXCFESCurrencyPairSpotBestPrice;
                default:
                    // Any code without a mapping, including a feed that is already best-price,
                    // gives the bare "FXCFES" rather than the input or null. Callers cannot tell
                    // an unmapped code from the root code by the result alone.
                    return FXCFES;
            }
        }

        /// <summary>
        /// 掉期报价最优报价数据源转换
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static string GetSwapBestPriceMarketCode(string marketCode)
        {
            // Matching is exact and case-sensitive. A null code falls to the default branch and
            // returns "FXCFES".
            switch (marketCode)
            {
                case FXCFESSwapExchangeMatch:
                    return FXCFESSwapBestPriceMatch;
                case FXCFESSwapExchange:
                    return FXCFESSwapBestPrice;
                default:
                    // Unmapped codes, including the best-price swap codes themselves, give the
                    // bare "FXCFES" root code.
                    return FXCFES;
            }
        }


        /// <summary>
        /// 是否是掉期行情
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsSwapForeignExchange(string mic)
        {
            // Both the quote feeds and their best-price counterparts are accepted, so a code
            // returned by GetSwapBestPriceMarketCode is still classed as swap.
            return mic != null && (mic.Contains(FXCFESSwapExchange) || mic.Contains(FXCFESSwapBestPrice) || mic.Contains(FXCFESSwapExchangeMatch) || mic.Contains(FXCFESSwapBestPriceMatch));
        }

        /// <summary>
        /// 是否是远期行情
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsFwdForeignExchange(string mic)
        {
            return mic != null && mic.Contains(FXCFESFwdExchange);
        }

        /// <summary>
        /// 是否是远期询价行情
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsFCForeignExchange(string mic)
        {
            // "FXCFES.FC" is a prefix of "FXCFES.FC" followed by any suffix, so any longer code
            // that starts this way also matches.
            return mic != null && mic.Contains(FXCFESFCExchange);
        }

        /// <summary>
        /// 是否是债券行情
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsBONDCFES(string mic)
        {
            // The value is the root code, so "BONDCFES.BCBI" and any other BONDCFES.* code return
            // true.
            return mic != null && mic.Contains(BONDCFES);
        }

        /// <summary>
        /// 是否是债券成交
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsMMCFES(string mic)
        {
            // The value is the root code, so every MMCFES.* code, including "MMCFES.SOC", returns
            // true.
            return mic != null && mic.Contains(MMCFES);
        }
        /// <summary>
        /// 是否是报价类型 
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsMMCFESRate(string marketCode)
        {
            return marketCode == MMCFESSDRATE || marketCode == MMCFESSHIBOR || marketCode == MMCFESSLR
                || marketCode == MMCFESSDR;
        }
        /// <summary>
        /// 是否是成交类型
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsMMCFESBuyBack(string marketCode)
        {
            return marketCode == MMCFESSDOR || marketCode == MMCFESSDREPO
                || marketCode == MMCFESSLOR || marketCode == MMCFESSLENDOR
                || marketCode == MMCFESSDRepo;
        }
        /// <summary>
        /// 是否是bond类型样类 
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsBONDCFESIndex(string marketCode)
        {
            return marketCode == BONDCFESINDEXYTM || marketCode == BONDCFESINDEXDURATION;
        }



        /// <summary>
        /// 中间价
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsCJFX(string mic)
        {
            // The "CJFX" substring is also found in "CJFX.FSQ", so that foreign exchange code is
            // matched here as well.
            return mic != null && mic.Contains(CJFX);
        }

        /// <summary>
        /// 指数交易所市场
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsExchangeIndex(string mic)
        {
            return mic != null && mic.Contains(CNESEI);
        }

        /// <summary>
        /// 中证中债国债期货
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsCITICBondFutures(string mic)
        {
            return mic != null && mic.Contains(CITICBondFutures);
        }
        /// <summary>
        /// 中证CCCC信用利差指数
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsCCCCIFutures(string mic)
        {
            return mic != null && mic.Contains(CCCCIFutures);
        }
        /// <summary>
        /// 全国股转系统可转债
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsNEEQConvertibleBond(string mic)
        {
            return mic != null && mic.Contains(NEEQConvertibleBond);
        }
        /// <summary>
        /// 中证指数MIC
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsCCIFutures(string mic)
        {
            // Any code that contains "CCI" matches, including "CCI.CITICS.RI" and "CCI.CCCCI",
            // which also have their own specific checks.
            return mic != null && mic.Contains(CCI);
        }
        /// <summary>
        /// 是否是单一货币对询价成交
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsFXCurrencyPairSpotBid(string mic)
        {
            return mic != null && mic.Contains(FXCFESCurrencyPairSpotBid);
        }


        /// <summary>
        /// 是否是单一债券远期
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static bool IsBondFwdContract(string marketCode)
        {
            return marketCode == BondOutrightForward || marketCode == BondForward;
        }

        public static bool IsBondFwdForSpecial(string marketCode)
        {
            return marketCode == BondForwardForSpecial;
        }

        /// <summary>
        /// 判断是否是普通债券（银行间市场）
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsNormalBond(string marketCode)
        {
            return marketCode == XBEE || marketCode == XSHP;
        }

        /// <summary>
        /// 是否是上交所债券或者深交所债券
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsHSExBond(string marketCode)
        {
            // Null or empty returns false here, whereas most other checks in this class only guard
            // against null.
            if (string.IsNullOrEmpty(marketCode))
            {
                return false;
            }
            // The prefix check passes first, and then codes that end in either exchange's WO
            // suffix are rejected. Both conditions must hold for the method to return true.
            if (marketCode.StartsWith(XSHP) || marketCode.StartsWith(XBEE))
            {
                //排除银证转债
                if (!marketCode.EndsWith(XSHGWO) && !marketCode.EndsWith(XSHEWO))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 判断是否是北交所债券
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsBJSBond(string marketCode)
        {
            if (string.IsNullOrEmpty(marketCode))
            {
                return false;
            }
            // Only the prefix matters, so any code that starts with the XBSE value counts.
            if (marketCode.StartsWith(XBSE))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 其他
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsHSOther(string marketCode)
        {
            return marketCode == XUCO || marketCode == XUBB;
        }

        /// <summary>
        /// 保证金市场
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsBZMarket(string marketCode)
        {
            return marketCode == XUBZ;
        }
        /// <summary>
        /// 全国股转系统
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsNEEQ(string marketCode)
        {
            if (string.IsNullOrEmpty(marketCode))
            {
                return false;
            }
            // This is substring matching, so "NEEQ.D.CCF.BJ" and any other code that contains the
            // NEEQ value also match.
            return marketCode.Contains(NEEQ);
        }
        /// <summary>
        /// 是否科创板
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsKSH(string marketCode)
        {
            if (string.IsNullOrEmpty(marketCode))
            {
                return false;
            }
            return marketCode.Contains(XKS);
        }

        /// <summary>
        /// 是否是美国市场
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static bool IsUSAMarket(string mic)
        {
            if (string.IsNullOrEmpty(mic))
            {
                return false;
            }
            // Only the part before the first dot is compared, so "XNAS.x" matches, while "XNASX"
            // does not, because exact equality is used after the split.
            mic = mic.Split('.')[0];
            return mic == USAExchanges || mic == NasdaqExchanges || mic == NewYorkExchange;
        }
    }
}
