/*
 * Holds the fields of one T2 reply record as properties and fills them from an IT2UnPacker in
 * Parser. Each private field backs exactly one public property, and every getter and setter is
 * marked NoInlining. Parser reads every property except RequestID from the unpacker, using GetInt,
 * GetStr, GetChar or GetDouble with a zero, empty-string or space fallback argument. RequestID
 * changes only through its own setter. Until Parser runs, the fields keep their language defaults:
 * 0 for int, null for string, '\0' for char and 0.0 for double.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// api调用通常都要传需求id，用于唯一标识一个api异步调用，然后输出都带着，
	/// 第三方就用这个需求id去是实现按需求去发送操作。它的设计为自动产生，工
	/// 作就是一定要保证重启后不能重复
	/// 返回消息结构体，成员变量的名称一律采用首字母大写方式
	/// 该类型对象由Api通用模块产生并维护释放
	/// 在Api的回调函数中可以引用这些对象，但是不能缓存对象的引用，在函数调
	/// 用完成后会由上层维护器释放
	/// 如果需要异步使用这些对象，请手动进行拷贝
	/// name=Rsp6411002
	/// WorkType=2
	/// - RequestID
	/// - ErrorNo
	/// - ErrorInfo
	/// - DirectNo
	/// - EntrustNo
	/// - BatchNo
	/// - ExchangeType
	/// - FutuCode
	/// - EntrustBs
	/// - FuturesDirection
	/// - HedgeType
	/// - EntrustAmount
	/// - FutuEntrustPrice
	/// - PtEntrustProp
	/// - EntrustStatus
	/// - EntrustTime
	/// - EntrustType
	/// - TradeUnit
	/// - WeaveType
	/// - ArbitCode
	/// - SecondCode
	/// - TimeCondition
	/// - VolumeCondition
	/// - FexMinVolume
	/// - SessionNo
	/// - CombiNo
	/// - EntrustRefenrence
	/// - EntrustOccasion
	/// </summary>
	public class Rsp6411002 : IApiRsp
	{
		/// <summary>
		/// 请求序号
		/// type=int64
		/// </summary>
		private int requestId;

		/// <summary>
		/// Parser never assigns this property, so it holds whatever a caller stored through the
		/// setter, or 0 on a new instance. It is the only property whose value does not come from
		/// the unpacked reply.
		/// </summary>
		public int RequestID
		{
			// NoInlining keeps this accessor a real method call even in optimized builds. Every
			// accessor in the class carries the same attribute, and removing it from one affects
			// only that accessor.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestId = value;
			}
		}

		/// <summary>
		/// 错误号
		/// type=int32
		/// </summary>
		private int errorNo;

		/// <summary>
		/// Parser assigns ErrorNo and ErrorInfo first and the order fields after them. No
		/// assignment reads another property, so each value depends only on what the unpacker
		/// returns for its key.
		/// </summary>
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errorNo = value;
			}
		}

		/// <summary>
		/// 错误信息
		/// type=string
		/// </summary>
		private string errorInfo;

		/// <summary>
		/// This is null on a new instance. After Parser it holds what GetStr returns, with an empty
		/// string as the fallback argument, so readers should handle both null and empty depending
		/// on whether Parser has run.
		/// </summary>
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errorInfo = value;
			}
		}

		/// <summary>
		/// 委托通道
		/// type=int64
		/// </summary>
		private int directNo;

		public int DirectNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return directNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				directNo = value;
			}
		}

		/// <summary>
		/// 委托序号
		/// type=int64
		/// </summary>
		private int entrustNo;

		/// <summary>
		/// Parser reads this with GetInt and a 0 fallback argument, which is the same value a new
		/// instance holds before Parser runs.
		/// </summary>
		public int EntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustNo = value;
			}
		}

		/// <summary>
		/// 委托批号
		/// type=int64
		/// </summary>
		private int batchNo;

		public int BatchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return batchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				batchNo = value;
			}
		}

		/// <summary>
		/// 市场
		/// type=string
		/// </summary>
		private string exchangeType;

		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				exchangeType = value;
			}
		}

		/// <summary>
		/// 期货代码
		/// type=string
		/// </summary>
		private string futuCode;

		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuCode = value;
			}
		}

		/// <summary>
		/// 委托方向
		/// type=char
		/// </summary>
		private char entrustBs;

		/// <summary>
		/// Char fields start as '\0' on a new instance, while Parser passes a space as their
		/// fallback argument. A check for an unset char value therefore has to allow for both '\0'
		/// and ' '.
		/// </summary>
		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustBs = value;
			}
		}

		/// <summary>
		/// 期货方向
		/// type=char
		/// </summary>
		private char futuresDirection;

		public char FuturesDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuresDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuresDirection = value;
			}
		}

		/// <summary>
		/// 投机保值
		/// type=char
		/// </summary>
		private char hedgeType;

		public char HedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return hedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				hedgeType = value;
			}
		}

		/// <summary>
		/// 委托数量
		/// type=int64
		/// </summary>
		private int entrustAmount;

		public int EntrustAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustAmount = value;
			}
		}

		/// <summary>
		/// 委托价格
		/// type=double
		/// </summary>
		private double futuEntrustPrice;

		/// <summary>
		/// This is the only double in the class. Parser reads it with GetDouble and a 0d fallback
		/// argument, while the integer fields go through GetInt.
		/// </summary>
		public double FutuEntrustPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuEntrustPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuEntrustPrice = value;
			}
		}

		/// <summary>
		/// 委托属性
		/// type=string
		/// </summary>
		private string ptEntrustProp;

		public string PtEntrustProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ptEntrustProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ptEntrustProp = value;
			}
		}

		/// <summary>
		/// 委托状态
		/// type=char
		/// </summary>
		private char entrustStatus;

		public char EntrustStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustStatus = value;
			}
		}

		/// <summary>
		/// 委托时间
		/// type=int32
		/// </summary>
		private int entrustTime;

		public int EntrustTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustTime = value;
			}
		}

		/// <summary>
		/// 委托类型
		/// type=char
		/// </summary>
		private char entrustType;

		public char EntrustType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustType = value;
			}
		}

		/// <summary>
		/// 交易单元
		/// type=string
		/// </summary>
		private string tradeUnit;

		public string TradeUnit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tradeUnit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				tradeUnit = value;
			}
		}

		/// <summary>
		/// 委托引用
		/// type=string
		/// </summary>
		private string entrustRefenrence;

		/// <summary>
		/// The backing field and the property share this spelling, and Parser assigns the property
		/// by this name. Renaming it means changing the field, the property and the Parser line
		/// together.
		/// </summary>
		public string EntrustRefenrence
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustRefenrence;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustRefenrence = value;
			}
		}

		/// <summary>
		/// 套利类型
		/// type=char
		/// </summary>
		private char weaveType;

		public char WeaveType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return weaveType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				weaveType = value;
			}
		}

		/// <summary>
		/// 套利组合代码
		/// type=string
		/// </summary>
		private string arbitCode;

		public string ArbitCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return arbitCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				arbitCode = value;
			}
		}

		/// <summary>
		/// 第二代码
		/// type=string
		/// </summary>
		private string secondCode;

		public string SecondCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return secondCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				secondCode = value;
			}
		}

		/// <summary>
		/// 时间类型
		/// type=char
		/// </summary>
		private char timeCondition;

		public char TimeCondition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return timeCondition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				timeCondition = value;
			}
		}

		/// <summary>
		/// 成交量类
		/// type=char
		/// </summary>
		private char volumeCondition;

		public char VolumeCondition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return volumeCondition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				volumeCondition = value;
			}
		}

		/// <summary>
		/// 最小成交量
		/// type=int64
		/// </summary>
		private int fexMinVolume;

		public int FexMinVolume
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fexMinVolume;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fexMinVolume = value;
			}
		}

		/// <summary>
		/// 会员
		/// type=int32
		/// </summary>
		private int sessionNo;

		public int SessionNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sessionNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				sessionNo = value;
			}
		}

		/// <summary>
		/// 组合序号
		/// type=string
		/// </summary>
		private string combiNo;

		/// <summary>
		/// Despite the name, this is a string property, read in Parser with GetStr and an
		/// empty-string fallback rather than with GetInt.
		/// </summary>
		public string CombiNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return combiNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				combiNo = value;
			}
		}

		/// <summary>
		/// 委托场合
		/// type=string
		/// </summary>
		private string entrustOccasion;

		public string EntrustOccasion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustOccasion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustOccasion = value;
			}
		}

		/// <summary>
		/// 解析T2返回的数据包
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Each line passes the unpacker a key obtained from the lookup call with a numeric
			// argument, plus a typed fallback value. The result is written through the public
			// setter rather than the backing field. Every property except RequestID is overwritten
			// on each call, so reusing an instance for a second reply replaces all earlier values.
			ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			DirectNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2186), 0);
			EntrustNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0);
			BatchNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1492), 0);
			ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
			FutuCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), "");
			// This is the first of the char reads. Each one uses GetChar with a space fallback, so
			// the char properties never receive '\0' from this method through the fallback
			// argument.
			EntrustBs = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), ' ');
			FuturesDirection = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2568), ' ');
			HedgeType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2606), ' ');
			EntrustAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1460), 0);
			// FutuEntrustPrice is the one read in Parser that goes through GetDouble. Its 0d
			// fallback matches the field's initial value on a new instance.
			FutuEntrustPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3060), 0d);
			PtEntrustProp = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2362), "");
			EntrustStatus = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1230), ' ');
			EntrustTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2768), 0);
			EntrustType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1542), ' ');
			TradeUnit = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2106), "");
			WeaveType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3332), ' ');
			ArbitCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3356), "");
			SecondCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3386), "");
			TimeCondition = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2702), ' ');
			VolumeCondition = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2666), ' ');
			FexMinVolume = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3166), 0);
			SessionNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2252), 0);
			CombiNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2320), "");
			// The Parser order differs from the property declaration order. Match each line to its
			// property by the setter name, not by position.
			EntrustRefenrence = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2208), "");
			// This is the last read. Once it returns, every property but RequestID reflects the
			// current reply.
			EntrustOccasion = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10824), "");
		}
	}
}
