/*
 * Holds the latest real-time quote for one security and refreshes it from an unpacked message.
 * Parser reads an error number, an error text and one packed quote string. Only when that string
 * starts with '0' does it cut out a length-prefixed, comma-separated body and copy exchange, code,
 * prices, status and five levels of buy and sell depth into the properties. The four depth arrays
 * are allocated once in the constructor and overwritten element by element. An instance reused
 * across pushes therefore keeps any value that a later message does not carry.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Linq;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    /// <summary>
    /// 实时行情推送 (订阅类型11)
    /// </summary>
    public class Push11 : IApiRsp
    {
        #region 公共信息

        /// <summary>
        /// 错误信息
        /// </summary>
        private string errorInfo;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            // Parser sets ErrorInfo from every message, whatever its quote type. RequestID is
            // never written by Parser and stays 0 unless a caller sets it.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.errorInfo;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.errorInfo = value;
            }
        }

        /// <summary>
        /// 请求编号
        /// </summary>
        private int requestId;

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.requestId;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.requestId = value;
            }
        }

        #endregion

        #region 行情信息

        /// <summary>
        /// 行情类型
        /// </summary>
        private char quoteType;

        /// <summary>
        /// 行情类型
        /// </summary>
        public char QuoteType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.quoteType;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.quoteType = value;
            }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        private string code;

        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.code;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.code = value;
            }
        }

        /// <summary>
        /// 市场
        /// </summary>
        private string exchangeType;

        /// <summary>
        /// 市场
        /// </summary>
        public string ExchangeType
        {
            // ExchangeType has no initial value, so it stays null until a type '0' message is
            // parsed, unlike Code, which the constructor sets to an empty string.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.exchangeType;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.exchangeType = value;
            }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        private double latestPrice;

        /// <summary>
        /// 最新价
        /// </summary>
        public double LatestPrice
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.latestPrice;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.latestPrice = value;
            }
        }

        /// <summary>
        /// 昨收价
        /// </summary>
        private double ydClosePrice;

        /// <summary>
        /// 昨收价
        /// </summary>
        public double YdClosePrice
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.ydClosePrice;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.ydClosePrice = value;
            }
        }

        /// <summary>
        /// 状态
        /// </summary>
        private char exStatus;

        /// <summary>
        /// 状态
        /// </summary>
        public char ExStatus
        {
            // Holds the first character of the fifth body field; an empty field gives '\0'.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.exStatus;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.exStatus = value;
            }
        }

        /// <summary>
        /// 最高价
        /// </summary>
        private double highPrice;

        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPrice
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.highPrice;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.highPrice = value;
            }
        }

        /// <summary>
        /// 最低价
        /// </summary>
        private double lowPrice;

        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPrice
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.lowPrice;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.lowPrice = value;
            }
        }

        /// <summary>
        /// 成交金额
        /// </summary>
        private double businessBalance;

        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.businessBalance;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.businessBalance = value;
            }
        }

        /// <summary>
        /// 成交数量
        /// </summary>
        private int businessAmount;

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.businessAmount;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.businessAmount = value;
            }
        }

        /// <summary>
        /// 买价
        /// </summary>
        private double[] buyPrice;

        /// <summary>
        /// 买价
        /// </summary>
        public double[] BuyPrice
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.buyPrice;
            }

            // Parser writes depth levels into this array by index and does not replace it. An
            // array assigned here must hold at least five elements, and any code holding the array
            // reference sees later pushes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.buyPrice = value;
            }
        }

        /// <summary>
        /// 卖价
        /// </summary>
        private double[] sellPrice;

        /// <summary>
        /// 卖价
        /// </summary>
        public double[] SellPrice
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.sellPrice;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.sellPrice = value;
            }
        }

        /// <summary>
        /// 买量
        /// </summary>
        private int[] buyVolume;

        /// <summary>
        /// 买量
        /// </summary>
        public int[] BuyVolume
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.buyVolume;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.buyVolume = value;
            }
        }

        /// <summary>
        /// 卖量
        /// </summary>
        private int[] sellVolume;

        /// <summary>
        /// 卖量
        /// </summary>
        public int[] SellVolume
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.sellVolume;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.sellVolume = value;
            }
        }

        /// <summary>
        /// 错误号
        /// </summary>
        private int errorNo;

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo
        {
            // Parser reads ErrorNo on every call, before the quote type is checked, with 0 passed
            // as the fallback value.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.errorNo;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.errorNo = value;
            }
        }

        #endregion

        /// <summary>
        /// Allocates the four depth arrays once, each with five slots. Parser only overwrites their
        /// elements, so the depth stays at five levels for the object's lifetime unless a setter
        /// swaps an array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Push11()
        {
            this.Code = "";
            this.BuyPrice = new double[5];
            this.SellPrice = new double[5];
            this.BuyVolume = new int[5];
            this.SellVolume = new int[5];
        }

        /// <summary>
        /// 行情推送解析
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">T2数据处理器</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error number and text are read for every message, independent of the quote type
            // check, so they refresh even when no quote body follows.
            this.ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
            this.ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
            // The whole quote arrives as a single string: a type character at index 0, a
            // five-character space-padded length at indexes 1 to 5, and the comma-separated body
            // from index 6.
            string quoteData = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(876), "");
            // A null string gives a space and an empty string gives '\0' through FirstOrDefault;
            // neither equals '0', so both skip the body parsing below.
            this.QuoteType = quoteData != null ? quoteData.FirstOrDefault() : ' ';

            // Any other type leaves every quote property exactly as the previous call left it.
            if (this.QuoteType == '0')
            {
                // Trim drops the padding before parsing. For "0   13A,B,1.5,1.4,T" the header "
                // 13" yields 13, and the body taken next is "A,B,1.5,1.4,T".
                string lengthText = quoteData.Substring(1, 5).Trim();
                int length = 0;
                // If the header is not a number, TryParse leaves length at 0. The body is then
                // empty, and Split yields a single empty field, too few for the reads of indexes 1
                // to 4 below.
                int.TryParse(lengthText, out length);
                // Characters past the declared length are ignored. The string must hold at least 6
                // + length characters, or Substring throws ArgumentOutOfRangeException.
                string[] fields = quoteData.Substring(6, length).Split(',');

                // Indexes 0 to 4 are read with no count check, so every type '0' body must carry
                // at least five fields. The example above has exactly five, so only these five
                // properties change.
                this.ExchangeType = fields[0];
                this.Code = fields[1];

                double latestPriceValue = 0;
                // A failed TryParse sets its result to 0, so an empty or malformed price field
                // stores 0 rather than keeping the old price.
                double.TryParse(fields[2], out latestPriceValue);
                this.LatestPrice = latestPriceValue;
                double ydClosePriceValue = 0;
                double.TryParse(fields[3], out ydClosePriceValue);
                this.YdClosePrice = ydClosePriceValue;
                // FirstOrDefault keeps only the first character of the status field, so a longer
                // status such as "TX" is stored as 'T'.
                this.ExStatus = fields[4].FirstOrDefault();

                // The full depth section needs indexes 5 to 28, so the list must hold at least 29
                // fields.
                // Shorter messages leave high, low, turnover, volume and all depth levels at their
                // previous values.
                if (fields.Length >= 29)
                {
                    // Each value is parsed on its own, so one malformed field becomes 0 while its
                    // neighbours still parse normally.
                    double highPriceValue = 0;
                    double.TryParse(fields[5], out highPriceValue);
                    this.HighPrice = highPriceValue;
                    double lowPriceValue = 0;
                    double.TryParse(fields[6], out lowPriceValue);
                    this.LowPrice = lowPriceValue;
                    double balanceValue = 0;
                    double.TryParse(fields[7], out balanceValue);
                    this.BusinessBalance = balanceValue;
                    double amountValue = 0;
                    double.TryParse(fields[8], out amountValue);
                    // The amount is parsed as a double and then truncated toward zero by the cast,
                    // so a field of "1234.9" gives 1234.
                    this.BusinessAmount = (int)amountValue;

                    // The depth section is four consecutive blocks of five: buy prices at 9 to 13,
                    // sell prices at 14 to 18, buy volumes at 19 to 23 and sell volumes at 24 to
                    // 28. Level i of each block sits at base + i, so the best buy price at
                    // fields[9] pairs with its volume at fields[19].
                    for (int i = 0; i < 5; ++i)
                    {
                        double value = 0;
                        double.TryParse(fields[9 + i], out value);
                        this.BuyPrice[i] = value;
                    }

                    // Sell prices start at index 14, directly after the last buy price at index
                    // 13.
                    for (int i = 0; i < 5; ++i)
                    {
                        double value = 0;
                        double.TryParse(fields[14 + i], out value);
                        this.SellPrice[i] = value;
                    }

                    // Volumes are parsed as doubles and then cast, so a field written as "300.0"
                    // still becomes 300 and any fraction is dropped.
                    for (int i = 0; i < 5; ++i)
                    {
                        double value = 0;
                        double.TryParse(fields[19 + i], out value);
                        this.BuyVolume[i] = (int)value;
                    }

                    // Sell volumes end at index 28, the last index read; any fields after it in
                    // the body are ignored.
                    for (int i = 0; i < 5; ++i)
                    {
                        double value = 0;
                        double.TryParse(fields[24 + i], out value);
                        this.SellVolume[i] = (int)value;
                    }
                }
            }
        }
    }
}
