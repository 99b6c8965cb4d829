using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 查询行权交收成功确认委托情况Response
	/// </summary>
	public class Rsp338424: IApiRsp
	{
		#region 变量定义
		/// <summary>	
		/// 索引ID  	
		/// </summary>
		private	int RequestID_ ;
	
		/// <summary>	
		/// 错误号  	
		/// </summary>
		private	int ErrorNo_ ;
	
		/// <summary>	
		/// 错误原因  	
		/// </summary>
		private	string ErrorInfo_ ;
	
		/// <summary>	
		/// 资金账号  	
		/// </summary>
		private	string FundAccount_ ;
	
		/// <summary>	
		/// 初始化日期  	
		/// 格式为 YYYYMMDD
		/// </summary>
		private	int InitDate_ ;
	
		/// <summary>	
		/// 当前日期  	
		/// 格式为 YYYYMMDD
		/// </summary>
		private	int CurrDate_ ;
	
		/// <summary>	
		/// 成交时间  	
		/// HH:MM:SS
		/// </summary>
		private	int FuswapTime_ ;
	
		/// <summary>	
		/// 流水号  	
		/// </summary>
		private	int SerialNo_ ;
	
		/// <summary>	
		/// 交收类型  	
		/// 0-正常交收
		/// 1-行权交收
		/// 2-提前交收
		/// F-厂商交收
		/// </summary>
		private	char FuswapFlag_ ;
	
		/// <summary>	
		/// 交收方向  	
		/// 0-标的交收
		/// 1-余额交收
		/// </summary>
		private	char FuswapType_ ;
	
		/// <summary>	
		/// 申请余额  	
		/// </summary>
		private	double AskBalance_ ;
	
		/// <summary>	
		/// 交收状态  	
		/// 0-商户可改
		/// 1-提交成功
		/// 2-提交失败
		/// 3-交易所校验通过
		/// 4-交易所校验未通过
		/// </summary>
		private	char FuswapStatus_ ;
	
		/// <summary>	
		/// 定位串  	
		/// </summary>
		private	string PositionStr_ ;
		#endregion
		#region 属性定义
		/// <summary>
		/// 索引ID
		/// </summary>
		public int RequestID
		{
			
			get 
			{
				return RequestID_;
			}
			set
			{
				RequestID_ = value;
			}
		}

		/// <summary>
		/// 错误号
		/// </summary>
		public int ErrorNo
		{
			
			get 
			{
				return ErrorNo_;
			}
			set
			{
				ErrorNo_ = value;
			}
		}

		/// <summary>
		/// 错误原因
		/// </summary>
		public string ErrorInfo
		{
			
			get 
			{
				return ErrorInfo_;
			}
			set
			{
				ErrorInfo_ = value;
			}
		}

		/// <summary>
		/// 资金账号
		/// </summary>
		public string FundAccount
		{
			
			get 
			{
				return FundAccount_;
			}
			set
			{
				FundAccount_ = value;
			}
		}

		/// <summary>
		/// 初始化日期
		/// 格式为 YYYYMMDD
		/// </summary>
		public int InitDate
		{
			
			get 
			{
				return InitDate_;
			}
			set
			{
				InitDate_ = value;
			}
		}

		/// <summary>
		/// 当前日期
		/// 格式为 YYYYMMDD
		/// </summary>
		public int CurrDate
		{
			
			get 
			{
				return CurrDate_;
			}
			set
			{
				CurrDate_ = value;
			}
		}

		/// <summary>
		/// 成交时间
		/// HH:MM:SS
		/// </summary>
		public int FuswapTime
		{
			
			get 
			{
				return FuswapTime_;
			}
			set
			{
				FuswapTime_ = value;
			}
		}

		/// <summary>
		/// 流水号
		/// </summary>
		public int SerialNo
		{
			
			get 
			{
				return SerialNo_;
			}
			set
			{
				SerialNo_ = value;
			}
		}

		/// <summary>
		/// 交收类型
		/// 0-正常交收
		/// 1-行权交收
		/// 2-提前交收
		/// F-厂商交收
		/// </summary>
		public char FuswapFlag
		{
			
			get 
			{
				return FuswapFlag_;
			}
			set
			{
				FuswapFlag_ = value;
			}
		}

		/// <summary>
		/// 交收方向
		/// 0-标的交收
		/// 1-余额交收
		/// </summary>
		public char FuswapType
		{
			
			get 
			{
				return FuswapType_;
			}
			set
			{
				FuswapType_ = value;
			}
		}

		/// <summary>
		/// 申请余额
		/// </summary>
		public double AskBalance
		{
			
			get 
			{
				return AskBalance_;
			}
			set
			{
				AskBalance_ = value;
			}
		}

		/// <summary>
		/// 交收状态
		/// 0-商户可改
		/// 1-提交成功
		/// 2-提交失败
		/// 3-交易所校验通过
		/// 4-交易所校验未通过
		/// </summary>
		public char FuswapStatus
		{
			
			get 
			{
				return FuswapStatus_;
			}
			set
			{
				FuswapStatus_ = value;
			}
		}

		/// <summary>
		/// 定位串
		/// </summary>
		public string PositionStr
		{
			
			get 
			{
				// This string is copied unchanged from the reply.
				return PositionStr_;
			}
			set
			{
				PositionStr_ = value;
			}
		}
		#endregion
		#region 功能函数定义
		/// <summary>
		/// 从业务包分析结果集数据
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = default(IT2DataHandler))
		{
			// Parser reads only the result-set columns; RequestID, ErrorNo and ErrorInfo are never
			// set here, so they keep whatever value the caller assigns.
			FundAccount = unPacker.GetStr("fund_account", "");
			// A missing column falls back to the default argument, so zero can mean an absent date
			// or a server-sent zero.
			InitDate = unPacker.GetInt("init_date", 0);
			CurrDate = unPacker.GetInt("curr_date", 0);
			// The time is held as an int, so a value like 93015 stands for 09:30:15 without a
			// leading zero.
			FuswapTime = unPacker.GetInt("fuswap_time", 0);
			SerialNo = unPacker.GetInt("serial_no", 0);
			// The space fallback lies outside the listed codes 0, 1, 2 and F, so it marks a flag
			// the reply did not carry.
			FuswapFlag = unPacker.GetChar("fuswap_flag", ' ');
			FuswapType = unPacker.GetChar("fuswap_type", ' ');
			// A missing amount reads as zero rather than raising an error.
			AskBalance = unPacker.GetDouble("ask_balance", 0);
			// A space here means no status was sent; it is not one of the codes 0 to 4.
			FuswapStatus = unPacker.GetChar("fuswap_status", ' ');
			// Only this variant reads position_str; a missing column yields an empty string, which
			// leaves nothing to pass on as the paging position for a follow-up query.
			PositionStr = unPacker.GetStr("position_str", "");
		}
		#endregion
	}
}
