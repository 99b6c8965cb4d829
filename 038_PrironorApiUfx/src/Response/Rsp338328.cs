/*
 * Holds one reply record for function 338328 and fills it from a T2 unpacker, in the same way as
 * Rsp338327. The properties are simple get/set pairs over private fields. Parser is the only code
 * that reads from the unpacker, and it reads twenty-seven keys in a fixed sequence, one for each
 * property except RequestID. Nothing is validated or cross-checked, so values such as ApplyAmount
 * and AmountPerHand are stored exactly as the unpacker returns them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
   /// <summary>
   /// 交易代码:338328
   /// 交易名称:期货约定购回查询_普通
   /// </summary>
	public class Rsp338328 : IApiRsp
   { 
		/// <summary>
		/// Parser never writes this field, so it stays 0 unless code outside Parser sets RequestID.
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
		
		private string _fundAccount;
		/// <summary>
		/// 资金账户
		/// </summary>
		public string FundAccount 
		{ 
			get{ return _fundAccount; }
			set{ this._fundAccount = value; }
		}
		
		private string _futuresAccount;
		/// <summary>
		/// 期货账号
		/// </summary>
		public string FuturesAccount 
		{ 
			get{ return _futuresAccount; }
			set{ this._futuresAccount = value; }
		}
		
		private string _futuExchType;
		/// <summary>
		/// 交易市场
		/// </summary>
		public string FutuExchType 
		{ 
			get{ return _futuExchType; }
			set{ this._futuExchType = value; }
		}
		
		private string _futuCode;
		/// <summary>
		/// 期货代码
		/// </summary>
		public string FutuCode 
		{ 
			get{ return _futuCode; }
			set{ this._futuCode = value; }
		}
		
		/// <summary>
		/// Parser fills this from the "hedge_flag" key, so renaming the property must leave that
		/// key as it is.
		/// </summary>
		private char _hedgeType;
		/// <summary>
		/// 套保标识
		/// </summary>
		public char HedgeType 
		{ 
			get{ return _hedgeType; }
			set{ this._hedgeType = value; }
		}
		
		private string _entrustProp;
		/// <summary>
		/// 委托属性
		/// </summary>
		public string EntrustProp 
		{ 
			get{ return _entrustProp; }
			set{ this._entrustProp = value; }
		}
		
		private int _amountPerHand;
		/// <summary>
		/// 每手量
		/// </summary>
		public int AmountPerHand 
		{ 
			get{ return _amountPerHand; }
			set{ this._amountPerHand = value; }
		}
		
		/// <summary>
		/// ExerciseNo is an int while ConfirmId below is a string, so the two identifiers are read
		/// with different unpacker calls and different fallbacks.
		/// </summary>
		private int _exerciseNo;
		/// <summary>
		/// 合同编号
		/// </summary>
		public int ExerciseNo 
		{ 
			get{ return _exerciseNo; }
			set{ this._exerciseNo = value; }
		}
		
		private char _entrustStatus;
		/// <summary>
		/// 委托状态
		/// </summary>
		public char EntrustStatus 
		{ 
			get{ return _entrustStatus; }
			set{ this._entrustStatus = value; }
		}
		
		private string _confirmId;
		/// <summary>
		/// 合同交易编号
		/// </summary>
		public string ConfirmId 
		{ 
			get{ return _confirmId; }
			set{ this._confirmId = value; }
		}
		
		private char _positionFlag;
		/// <summary>
		/// 开平标志
		/// </summary>
		public char PositionFlag 
		{ 
			get{ return _positionFlag; }
			set{ this._positionFlag = value; }
		}
		
		private char _futuresDirection;
		/// <summary>
		/// 合同买卖方向
		/// </summary>
		public char FuturesDirection 
		{ 
			get{ return _futuresDirection; }
			set{ this._futuresDirection = value; }
		}
		
		private char _applyFlag;
		/// <summary>
		/// 申请标志
		/// </summary>
		public char ApplyFlag 
		{ 
			get{ return _applyFlag; }
			set{ this._applyFlag = value; }
		}
		
		private int _applyAmount;
		/// <summary>
		/// 申请数量
		/// </summary>
		public int ApplyAmount 
		{ 
			get{ return _applyAmount; }
			set{ this._applyAmount = value; }
		}
		
		private char _autoDropFlag;
		/// <summary>
		/// 自动取消标志
		/// </summary>
		public char AutoDropFlag 
		{ 
			get{ return _autoDropFlag; }
			set{ this._autoDropFlag = value; }
		}
		
		private char _applyReserveFlag;
		/// <summary>
		/// 预约单标志
		/// </summary>
		public char ApplyReserveFlag 
		{ 
			get{ return _applyReserveFlag; }
			set{ this._applyReserveFlag = value; }
		}
		
		private char _applyReserveFoptFlag;
		/// <summary>
		/// 预约交易标识
		/// </summary>
		public char ApplyReserveFoptFlag 
		{ 
			get{ return _applyReserveFoptFlag; }
			set{ this._applyReserveFoptFlag = value; }
		}
		
		/// <summary>
		/// Parser fills this from the "entrust_way" key rather than from a key named after the
		/// property.
		/// </summary>
		private string _entrustOccasion;
		/// <summary>
		/// 委托场合
		/// </summary>
		public string EntrustOccasion 
		{ 
			get{ return _entrustOccasion; }
			set{ this._entrustOccasion = value; }
		}
		
		private string _exerciseReference;
		/// <summary>
		/// 合同参考
		/// </summary>
		public string ExerciseReference 
		{ 
			get{ return _exerciseReference; }
			set{ this._exerciseReference = value; }
		}
		
		/// <summary>
		/// The value is kept as the raw int read from "exercise_time". No conversion to a date or
		/// time type is done here.
		/// </summary>
		private int _exerciseTime;
		/// <summary>
		/// 申报时间
		/// </summary>
		public int ExerciseTime 
		{ 
			get{ return _exerciseTime; }
			set{ this._exerciseTime = value; }
		}
		
		private char _execReportType;
		/// <summary>
		/// 执行异常申报类型
		/// </summary>
		public char ExecReportType 
		{ 
			get{ return _execReportType; }
			set{ this._execReportType = value; }
		}
		
		private int _sessionNo;
		/// <summary>
		/// 批次号
		/// </summary>
		public int SessionNo 
		{ 
			get{ return _sessionNo; }
			set{ this._sessionNo = value; }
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
		/// Both frozen amounts are doubles read with a fallback of 0, so a zero here may be that
		/// fallback rather than an amount sent in the reply.
		/// </summary>
		private double _execPreFrozenMargin;
		/// <summary>
		/// 执行前冻结保证金
		/// </summary>
		public double ExecPreFrozenMargin 
		{ 
			get{ return _execPreFrozenMargin; }
			set{ this._execPreFrozenMargin = value; }
		}
		
		private double _execPreFrozenFare;
		/// <summary>
		/// 执行前冻结手续费
		/// </summary>
		public double ExecPreFrozenFare 
		{ 
			get{ return _execPreFrozenFare; }
			set{ this._execPreFrozenFare = value; }
		}



		/// <summary>
		/// 解析返回函数
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  void Parser( IT2UnPacker unPacker ,  IT2DataHandler t2 = null )
		{
			// All keys are read in one straight sequence with no branch on ErrorNo, so an error
			// reply still assigns every property. The second argument of each call is its
			// fallback: 0 for ints and doubles, an empty string for strings and a space for chars.
			ErrorNo = unPacker.GetInt( "error_no" , 0 );
			ErrorInfo = unPacker.GetStr( "error_info" , "" );
			FundAccount = unPacker.GetStr( "fund_account" , "" );
			FuturesAccount = unPacker.GetStr( "futures_account" , "" );
			FutuExchType = unPacker.GetStr( "futu_exch_type" , "" );
			FutuCode = unPacker.GetStr( "futu_code" , "" );
			// Char fields such as this one use a space as their fallback, so a space may mean the
			// flag's value was the fallback rather than a code sent in the reply.
			HedgeType = unPacker.GetChar( "hedge_flag" , ' ' );
			EntrustProp = unPacker.GetStr( "entrust_prop" , "" );
			AmountPerHand = unPacker.GetInt( "amount_per_hand" , 0 );
			ExerciseNo = unPacker.GetInt( "exercise_no" , 0 );
			EntrustStatus = unPacker.GetChar( "entrust_status" , ' ' );
			ConfirmId = unPacker.GetStr( "confirm_id" , "" );
			PositionFlag = unPacker.GetChar( "position_flag" , ' ' );
			FuturesDirection = unPacker.GetChar( "futures_direction" , ' ' );
			ApplyFlag = unPacker.GetChar( "apply_flag" , ' ' );
			ApplyAmount = unPacker.GetInt( "apply_amount" , 0 );
			AutoDropFlag = unPacker.GetChar( "auto_drop_flag" , ' ' );
			ApplyReserveFlag = unPacker.GetChar( "apply_reserve_flag" , ' ' );
			ApplyReserveFoptFlag = unPacker.GetChar( "apply_reserve_fopt_flag" , ' ' );
			EntrustOccasion = unPacker.GetStr( "entrust_way" , "" );
			ExerciseReference = unPacker.GetStr( "exercise_reference" , "" );
			ExerciseTime = unPacker.GetInt( "exercise_time" , 0 );
			ExecReportType = unPacker.GetChar( "exec_report_type" , ' ' );
			SessionNo = unPacker.GetInt( "session_no" , 0 );
			// PositionStr is stored as the unpacker returns it, and Parser does not interpret it.
			PositionStr = unPacker.GetStr( "position_str" , "" );
			ExecPreFrozenMargin = unPacker.GetDouble( "exec_pre_frozen_margin" , 0 );
			ExecPreFrozenFare = unPacker.GetDouble( "exec_pre_frozen_fare" , 0 );

		}
		
   }
}
