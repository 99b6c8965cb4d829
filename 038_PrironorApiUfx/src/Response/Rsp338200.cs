/*
 * Holds one reply to the binary-option underlying quote query as plain properties. Parser reads
 * every field except RequestID from an IT2UnPacker by its wire name. For each field it passes 0,
 * an empty string or a space as the second argument to the matching GetInt, GetDouble, GetStr or
 * GetChar call. Parser never touches RequestID, which changes only through its own setter. Each
 * property wraps its private field with no checks, so any value, including a negative amount or a
 * zero price, is stored as given.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{

    /// <summary>
    /// 二元期权标的物行情查询
    /// </summary>
    public class Rsp338200:IApiRsp
    {
		//----------------------------------------------------------------------
		//来自<IApiRsp>的成员
		//----------------------------------------------------------------------

        // 请求编号
        int _requestID;
        /// <summary>
        /// Parser does not assign this, so it holds 0 from construction until a caller sets it
        /// through this setter.
        /// </summary>
        public int RequestID { 
			get { return _requestID; }
			set { _requestID = value; } 
		}

		//----------------------------------------------------------------------
		//来自<IApiBizMsg>的成员
		//----------------------------------------------------------------------

        // 错误代码
        int _errorNo;
        /// <summary>
        /// Filled by Parser from error_no, with 0 as the second argument; the setter stores any
        /// value unchanged.
        /// </summary>
        public int ErrorNo { 
			get { return _errorNo; }
			set { _errorNo = value; } 
		}

        // 错误信息
        String _errorInfo;
        /// <summary>
        /// Filled from error_info, with an empty string as the second argument; no trimming or null
        /// check happens here.
        /// </summary>
        public String ErrorInfo { 
			get { return _errorInfo; }
			set { _errorInfo = value; } 
		}

		//----------------------------------------------------------------------
		//应答字段
		//----------------------------------------------------------------------

        // 交易类型
        String _exchangeType;
        /// <summary>
        /// Read as text from exchange_type and kept as given, with no check against any list of
        /// codes.
        /// </summary>
        public String ExchangeType { 
			get { return _exchangeType; }
			set { _exchangeType = value; } 
		}

        // 期指代码
        String _futuCode;
        /// <summary>
        /// Read as text from futu_code, with an empty string as the second argument.
        /// </summary>
        public String FutuCode { 
			get { return _futuCode; }
			set { _futuCode = value; } 
		}

        // 期指最小变动价位
        double _futuPriceStep;
        /// <summary>
        /// Read with GetDouble from futu_price_step; 0 is passed as the second argument, and
        /// nothing here rejects a zero step.
        /// </summary>
        public double FutuPriceStep { 
			get { return _futuPriceStep; }
			set { _futuPriceStep = value; } 
		}

        // 买入头寸
        int _buyAmount;
        /// <summary>
        /// Read with GetInt from buy_amount; BuyAmount and SaleAmount are both int.
        /// </summary>
        public int BuyAmount { 
			get { return _buyAmount; }
			set { _buyAmount = value; } 
		}

        // 卖出头寸
        int _saleAmount;
        public int SaleAmount { 
			get { return _saleAmount; }
			set { _saleAmount = value; } 
		}

        // 实际买入头寸(如有对冲则买入头寸-对冲头寸)
        int _realBuyAmount;
        /// <summary>
        /// Read with GetInt from real_buy_amount; this int value is stored apart from BuyAmount,
        /// and nothing here derives one from the other.
        /// </summary>
        public int RealBuyAmount { 
			get { return _realBuyAmount; }
			set { _realBuyAmount = value; } 
		}

        // 实际卖出头寸(如有对冲则卖出头寸-对冲头寸)
        double _realSaleAmount;
        /// <summary>
        /// Unlike RealBuyAmount, this is a double, and Parser reads real_sale_amount with
        /// GetDouble, so the two real amounts differ in type.
        /// </summary>
        public double RealSaleAmount { 
			get { return _realSaleAmount; }
			set { _realSaleAmount = value; } 
		}

        // 期指前结算价
        double _preSquarePrice;
        /// <summary>
        /// Read with GetDouble from pre_square_price, with 0 as the second argument.
        /// </summary>
        public double PreSquarePrice { 
			get { return _preSquarePrice; }
			set { _preSquarePrice = value; } 
		}

        // 涨停价
        double _uplimitedPrice;
        /// <summary>
        /// UplimitedPrice and DownlimitedPrice are read independently; nothing here checks that the
        /// up limit is above the down limit.
        /// </summary>
        public double UplimitedPrice { 
			get { return _uplimitedPrice; }
			set { _uplimitedPrice = value; } 
		}

        // 跌停价
        double _downlimitedPrice;
        public double DownlimitedPrice { 
			get { return _downlimitedPrice; }
			set { _downlimitedPrice = value; } 
		}

        // 期指最近成交价
        double _futuLastPrice;
        /// <summary>
        /// Read with GetDouble from futu_last_price; it is not compared with the limit prices.
        /// </summary>
        public double FutuLastPrice { 
			get { return _futuLastPrice; }
			set { _futuLastPrice = value; } 
		}

        // 当前买入最高价
        double _buyHighPrice;
        public double BuyHighPrice { 
			get { return _buyHighPrice; }
			set { _buyHighPrice = value; } 
		}

        // 当前卖出最低价
        double _saleLowPrice;
        public double SaleLowPrice { 
			get { return _saleLowPrice; }
			set { _saleLowPrice = value; } 
		}

        // 客户可用资金
        double _enableBalance;
        /// <summary>
        /// Read with GetDouble from enable_balance, with 0 as the second argument.
        /// </summary>
        public double EnableBalance { 
			get { return _enableBalance; }
			set { _enableBalance = value; } 
		}

        // 实时最高买入价
        double _highBuyPrice;
        public double HighBuyPrice { 
			get { return _highBuyPrice; }
			set { _highBuyPrice = value; } 
		}

        // 实时最高买入量
        double _highBuyAmount;
        /// <summary>
        /// Declared double, but Parser reads high_buy_amount with GetInt, so the stored value is
        /// that integer widened to double; for example, 300 becomes 300.0.
        /// </summary>
        public double HighBuyAmount { 
			get { return _highBuyAmount; }
			set { _highBuyAmount = value; } 
		}

        // 实时最低卖出价
        double _lowSellPrice;
        public double LowSellPrice { 
			get { return _lowSellPrice; }
			set { _lowSellPrice = value; } 
		}

        // 实时最低卖出量
        double _lowSellAmount;
        /// <summary>
        /// As with HighBuyAmount, Parser reads low_sell_amount with GetInt and the int is widened
        /// to double on assignment.
        /// </summary>
        public double LowSellAmount { 
			get { return _lowSellAmount; }
			set { _lowSellAmount = value; } 
		}

        // 期指开仓价格
        double _futuOpenPrice;
        /// <summary>
        /// Read with GetDouble from futu_open_price, the last numeric field Parser reads.
        /// </summary>
        public double FutuOpenPrice { 
			get { return _futuOpenPrice; }
			set { _futuOpenPrice = value; } 
		}

        // 对冲标志('0':不对冲'1':期指对冲'2':现货对冲)
        char _hedgeType;
        /// <summary>
        /// Parser reads hedge_type with GetChar and a space as the second argument; the setter
        /// accepts any char, not only the listed codes.
        /// </summary>
        public char HedgeType { 
			get { return _hedgeType; }
			set { _hedgeType = value; } 
		}

        /// <summary>
		/// 解析数据
		/// </summary>
		/// <param name="unPacker"></param>
		/// <param name="t2"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker,IT2DataHandler t2=null)
		{
			 // 错误代码
			 ErrorNo = unPacker.GetInt("error_no",0);
			 // 错误信息
			 ErrorInfo = unPacker.GetStr("error_info","");
			 // 交易类型
			 ExchangeType = unPacker.GetStr("exchange_type","");
			 // 期指代码
			 FutuCode = unPacker.GetStr("futu_code","");
			 // Ｖ客户可用资金
			 EnableBalance = unPacker.GetDouble("enable_balance",0);
			 // 期指最小变动价位
			 FutuPriceStep = unPacker.GetDouble("futu_price_step",0);
			 // Ｖ买入头寸
			 BuyAmount = unPacker.GetInt("buy_amount",0);
			 // Ｖ卖出头寸
			 SaleAmount = unPacker.GetInt("sale_amount",0);
			 // Ｖ实际买入头寸(如有对冲则买入头寸-对冲头寸)
			 RealBuyAmount = unPacker.GetInt("real_buy_amount",0);
			 // Ｖ实际卖出头寸(如有对冲则卖出头寸-对冲头寸)
			 RealSaleAmount = unPacker.GetDouble("real_sale_amount",0);
			 // 期指前结算价
			 PreSquarePrice = unPacker.GetDouble("pre_square_price",0);
			 // 涨停价
			 UplimitedPrice = unPacker.GetDouble("uplimited_price",0);
			 // 跌停价
			 DownlimitedPrice = unPacker.GetDouble("downlimited_price",0);
			 // 期指最近成交价
			 FutuLastPrice = unPacker.GetDouble("futu_last_price",0);
			 // Ｖ当前买入最高价
			 BuyHighPrice = unPacker.GetDouble("buy_high_price",0);
			 // * 实时最高买入价
			 HighBuyPrice = unPacker.GetDouble("high_buy_price",0);
			 // * 实时最高买入量
			 HighBuyAmount = unPacker.GetInt("high_buy_amount",0);
			 // Ｖ当前卖出最低价
			 SaleLowPrice = unPacker.GetDouble("sale_low_price",0);
			 // * 实时最低卖出价
			 LowSellPrice = unPacker.GetDouble("low_sell_price",0);
			 // * 实时最低卖出量
			 LowSellAmount = unPacker.GetInt("low_sell_amount",0);
			 // 期指开仓价格
			 FutuOpenPrice = unPacker.GetDouble("futu_open_price",0);
			 // 对冲标志('0':不对冲'1':期指对冲'2':现货对冲)
			 HedgeType = unPacker.GetChar("hedge_type",' ');
        }

    }

}
