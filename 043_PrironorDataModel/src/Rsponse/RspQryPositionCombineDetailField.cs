using Prironor.DataModel;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 持仓组合明细返回
    ///</summary>
    public class RspQryPositionCombineDetailField
    {
		/// <summary>
		/// 投资者账户编码
		///</summary>
		private string m_AccountID;
		
		/// <summary>
		/// 组合持仓编号
		///</summary>
		private string m_CombPositionID;
		
		/// <summary>
		/// 交易所代码
		///</summary>
		private string m_ExchangeID;
		
		/// <summary>
		/// 合约代码
		///</summary>
		private string m_InstrumentID;
		
		/// <summary>
		/// 合约代码1
		///</summary>
		private string m_InstrumentID1;
		
		/// <summary>
		/// 合约代码1名称
		///</summary>
		private string m_InstrumentID1Name;
		
		/// <summary>
		/// 合约代码2
		///</summary>
		private string m_InstrumentID2;
		
		/// <summary>
		/// 合约代码2名称
		///</summary>
		private string m_InstrumentID2Name;
		
		/// <summary>
		/// 合约代码3
		///</summary>
		private string m_InstrumentID3;
		
		/// <summary>
		/// 合约代码4
		///</summary>
		private string m_InstrumentID4;
		
		/// <summary>
		/// 组合策略类型
		///</summary>
		private string m_CombStrategyID;
		
		/// <summary>
		/// 投机套保标志
		///</summary>
		private char m_HedgeType;
		
		/// <summary>
		/// 保值类型2
		///</summary>
		private char m_SecondHedgeType;
		
		/// <summary>
		/// 买卖方向
		///</summary>
		private char m_Direction;
		
		/// <summary>
		/// 上日持仓
		///</summary>
		private double m_YdPositionVolume;
		
		/// <summary>
		/// 可用持仓
		///</summary>
		private double m_AvailablePositionVolume;
		
		/// <summary>
		/// 组合总数量
		///</summary>
		private double m_TotalCombVolume;
		
		/// <summary>
		/// 拆分总持仓
		///</summary>
		private double m_TotalSplitVolume;
		
		/// <summary>
		/// 持仓保证金
		///</summary>
		private double m_PositionMargin;
		
		/// <summary>
		/// 建仓日期
		///</summary>
		private int m_OpenDate;

		/// <summary>
		/// 请求标识
		///</summary>
		private int m_RequestID;

		/// <summary>	
		/// 错误识代码
		///</summary>
		private int m_ErrorNo;

		/// <summary>
		/// 错误信息
		/// </summary>
		private string m_ErrorInfo;

		/// <summary>
		/// 投资者账户编码
		///</summary>
		public string AccountID
		{
		    get { return m_AccountID; }
		    set { m_AccountID=value; }
		}
		
		/// <summary>
		/// 组合持仓编号
		///</summary>
		public string CombPositionID
		{
		    get { return m_CombPositionID; }
		    set { m_CombPositionID=value; }
		}
		
		/// <summary>
		/// 交易所代码
		///</summary>
		public string ExchangeID
		{
		    get { return m_ExchangeID; }
		    set { m_ExchangeID=value; }
		}
		
		/// <summary>
		/// 合约代码
		///</summary>
		public string InstrumentID
		{
		    get { return m_InstrumentID; }
		    set { m_InstrumentID=value; }
		}
		
		/// <summary>
		/// 合约代码1
		///</summary>
		public string InstrumentID1
		{
		    get { return m_InstrumentID1; }
		    set { m_InstrumentID1=value; }
		}
		
		/// <summary>
		/// 合约代码1名称
		///</summary>
		public string InstrumentID1Name
		{
		    get { return m_InstrumentID1Name; }
		    set { m_InstrumentID1Name=value; }
		}
		
		/// <summary>
		/// 合约代码2
		///</summary>
		public string InstrumentID2
		{
		    get { return m_InstrumentID2; }
		    set { m_InstrumentID2=value; }
		}
		
		/// <summary>
		/// 合约代码2名称
		///</summary>
		public string InstrumentID2Name
		{
		    get { return m_InstrumentID2Name; }
		    set { m_InstrumentID2Name=value; }
		}
		
		/// <summary>
		/// 合约代码3
		///</summary>
		public string InstrumentID3
		{
		    get { return m_InstrumentID3; }
		    set { m_InstrumentID3=value; }
		}
		
		/// <summary>
		/// 合约代码4
		///</summary>
		public string InstrumentID4
		{
		    get { return m_InstrumentID4; }
		    set { m_InstrumentID4=value; }
		}
		
		/// <summary>
		/// 组合策略类型
		///</summary>
		public string CombStrategyID
		{
		    get { return m_CombStrategyID; }
		    set { m_CombStrategyID=value; }
		}
		
		/// <summary>
		/// 投机套保标志
		///</summary>
		public char HedgeType
		{
		    get { return m_HedgeType; }
		    set { m_HedgeType=value; }
		}
		
		/// <summary>
		/// 保值类型2
		///</summary>
		public char SecondHedgeType
		{
		    get { return m_SecondHedgeType; }
		    set { m_SecondHedgeType=value; }
		}
		
		/// <summary>
		/// 买卖方向
		///</summary>
		public char Direction
		{
		    get { return m_Direction; }
		    set { m_Direction=value; }
		}
		
		/// <summary>
		/// 上日持仓
		///</summary>
		public double YdPositionVolume
		{
		    get { return m_YdPositionVolume; }
		    set { m_YdPositionVolume=value; }
		}
		
		/// <summary>
		/// 可用持仓
		///</summary>
		public double AvailablePositionVolume
		{
		    get { return m_AvailablePositionVolume; }
		    set { m_AvailablePositionVolume=value; }
		}
		
		/// <summary>
		/// 组合总数量
		///</summary>
		public double TotalCombVolume
		{
		    get { return m_TotalCombVolume; }
		    set { m_TotalCombVolume=value; }
		}
		
		/// <summary>
		/// 拆分总持仓
		///</summary>
		public double TotalSplitVolume
		{
		    get { return m_TotalSplitVolume; }
		    set { m_TotalSplitVolume=value; }
		}
		
		/// <summary>
		/// 持仓保证金
		///</summary>
		public double PositionMargin
		{
		    get { return m_PositionMargin; }
		    set { m_PositionMargin=value; }
		}
		
		/// <summary>
		/// 建仓日期
		///</summary>
		public int OpenDate
		{
		    get { return m_OpenDate; }
		    set { m_OpenDate=value; }
		}

		/// <summary>
		/// 请求标识
		///</summary>
		public int RequestID
		{
		    get { return m_RequestID; }
		    set { m_RequestID=value; }
		}

		/// <summary>	
		/// 错误识代码
		///</summary>
		public int ErrorNo
		{
		    get { return m_ErrorNo; }
		    set { m_ErrorNo=value; }
		}

		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo
		{
		    get { return m_ErrorInfo; }
		    set { m_ErrorInfo=value; }
		}

    }
}
