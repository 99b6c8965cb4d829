/*
 * Holds one API reply as plain properties and fills them from a T2 unpacker. Parser reads each
 * field by its wire name, passing a fallback of 0, an empty string or a space, and assigns it
 * through the matching property. Every property is a simple get/set pair over its backing field,
 * so values can also be set directly. Parser leaves RequestID untouched.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;


namespace Prironor.Api.Ufx.Response
{
	public class Rsp6411003 : IApiRsp
	{
		/// <summary>
		/// Not assigned by Parser; it stays 0 unless set through RequestID.
		/// </summary>
		private int _requestID;

		private int _errorNo;

		private string _errorInfo;

		private int _entrustNo;

		private string _entrustReference;

		private int _sessionNo;

		private string _exchangeType;

		private string _futuCode;

		private int _withdrawAmount;

		private char _entrustStatus;

		private int _entrustTime;

		private string _confirmId;

		private string _entrustOccasion;

		public int RequestID
		{
			get
			{
				return _requestID;
			}
			set
			{
				_requestID = value;
			}
		}

		public int ErrorNo
		{
			get
			{
				return _errorNo;
			}
			set
			{
				_errorNo = value;
			}
		}

		public string ErrorInfo
		{
			get
			{
				return _errorInfo;
			}
			set
			{
				_errorInfo = value;
			}
		}

		public int EntrustNo
		{
			get
			{
				return _entrustNo;
			}
			set
			{
				_entrustNo = value;
			}
		}

		public string EntrustReference
		{
			get
			{
				return _entrustReference;
			}
			set
			{
				_entrustReference = value;
			}
		}

		public int SessionNo
		{
			get
			{
				return _sessionNo;
			}
			set
			{
				_sessionNo = value;
			}
		}

		public string ExchangeType
		{
			get
			{
				return _exchangeType;
			}
			set
			{
				_exchangeType = value;
			}
		}

		public string FutuCode
		{
			get
			{
				return _futuCode;
			}
			set
			{
				_futuCode = value;
			}
		}

		public int WithdrawAmount
		{
			get
			{
				return _withdrawAmount;
			}
			set
			{
				_withdrawAmount = value;
			}
		}

		public char EntrustStatus
		{
			get
			{
				return _entrustStatus;
			}
			set
			{
				_entrustStatus = value;
			}
		}

		public int EntrustTime
		{
			get
			{
				return _entrustTime;
			}
			set
			{
				_entrustTime = value;
			}
		}

		public string ConfirmId
		{
			get
			{
				return _confirmId;
			}
			set
			{
				_confirmId = value;
			}
		}

		public string EntrustOccasion
		{
			get
			{
				return _entrustOccasion;
			}
			set
			{
				_entrustOccasion = value;
			}
		}

		/// <summary>
		/// Each call overwrites every property it reads, in the fixed order below, with values
		/// taken from unPacker.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Names such as error_no must match the packet's field names exactly; the second
			// argument is the fallback handed to the unpacker.
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			EntrustNo = unPacker.GetInt("entrust_no", 0);
			EntrustReference = unPacker.GetStr("entrust_reference", "");
			SessionNo = unPacker.GetInt("session_no", 0);
			ExchangeType = unPacker.GetStr("exchange_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
			// The status is a single character, and a space is the fallback passed when reading
			// it.
			EntrustStatus = unPacker.GetChar("entrust_status", ' ');
			EntrustTime = unPacker.GetInt("entrust_time", 0);
		}
	}
}
