/*
 * Holds one reply record for function 338327 and fills it from a T2 unpacker. A caller creates the
 * object and calls Parser with the unpacker. Parser copies each named reply field into its
 * property, and callers then read the properties as plain values. Parser never assigns RequestID,
 * so that property keeps whatever the object held before the call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
   /// <summary>
   /// 交易代码:338327
   /// 交易名称:期货汇率查询_普通
   /// </summary>
	public class Rsp338327 : IApiRsp
   { 
		/// <summary>
		/// Each property below only reads or writes its private field, with no checks or
		/// conversions.
		/// </summary>
		private int _requestID;
		/// <summary>
		/// 功能号
		/// </summary>
		public int RequestID 
		{ 
			get{ return _requestID; }
			set{ this._requestID = value; }
		}
		
		private int _errorNo;
		/// <summary>
		/// 错误号
		/// </summary>
		public int ErrorNo 
		{ 
			get{ return _errorNo; }
			set{ this._errorNo = value; }
		}
		
		private string _errorInfo;
		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo 
		{ 
			get{ return _errorInfo; }
			set{ this._errorInfo = value; }
		}
		
		/// <summary>
		/// Parser fills this from the "current_date" key, not from a key named after the property,
		/// so renaming the property must leave that key as it is.
		/// </summary>
		private int _initDate;
		/// <summary>
		/// 汇率初始日期
		/// </summary>
		public int InitDate 
		{ 
			get{ return _initDate; }
			set{ this._initDate = value; }
		}
		
		private char _exchrateType;
		/// <summary>
		/// 期货币种汇率类型
		/// </summary>
		public char ExchrateType 
		{ 
			get{ return _exchrateType; }
			set{ this._exchrateType = value; }
		}
		
		private string _moneyTypeSrc;
		/// <summary>
		/// 交易币种
		/// </summary>
		public string MoneyTypeSrc 
		{ 
			get{ return _moneyTypeSrc; }
			set{ this._moneyTypeSrc = value; }
		}
		
		private string _moneyTypeDest;
		/// <summary>
		/// 清算币种
		/// </summary>
		public string MoneyTypeDest 
		{ 
			get{ return _moneyTypeDest; }
			set{ this._moneyTypeDest = value; }
		}
		
		private double _exchangeRate;
		/// <summary>
		/// 最新汇率
		/// </summary>
		public double ExchangeRate 
		{ 
			get{ return _exchangeRate; }
			set{ this._exchangeRate = value; }
		}
		
		private double _preExchangeRate;
		/// <summary>
		/// 昨收盘汇率
		/// </summary>
		public double PreExchangeRate 
		{ 
			get{ return _preExchangeRate; }
			set{ this._preExchangeRate = value; }
		}
		
		private int _exchangeUnit;
		/// <summary>
		/// 兑换单位
		/// </summary>
		public int ExchangeUnit 
		{ 
			get{ return _exchangeUnit; }
			set{ this._exchangeUnit = value; }
		}
		
		private string _positionStr;
		/// <summary>
		/// 持仓串
		/// </summary>
		public string PositionStr 
		{ 
			get{ return _positionStr; }
			set{ this._positionStr = value; }
		}



		/// <summary>
		/// 解析返回函数
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  void Parser( IT2UnPacker unPacker ,  IT2DataHandler t2 = null )
		{
			// The error fields are read first, but every data field below is still read regardless
			// of ErrorNo. Each call passes a fallback as its second argument: 0 for numbers, an
			// empty string for text and a space for characters.
			ErrorNo = unPacker.GetInt( "error_no" , 0 );
			ErrorInfo = unPacker.GetStr( "error_info" , "" );
			InitDate = unPacker.GetInt( "current_date" , 0 );
			ExchrateType = unPacker.GetChar( "exchrate_type" , ' ' );
			MoneyTypeSrc = unPacker.GetStr( "money_type_src" , "" );
			MoneyTypeDest = unPacker.GetStr( "money_type_dest" , "" );
			ExchangeRate = unPacker.GetDouble( "exchange_rate" , 0 );
			// PreExchangeRate is read from the "close_exchange_rate" key.
			PreExchangeRate = unPacker.GetDouble( "close_exchange_rate" , 0 );
			ExchangeUnit = unPacker.GetInt( "exchange_unit" , 0 );
			PositionStr = unPacker.GetStr( "position_str" , "" );

		}
		
   }
}
