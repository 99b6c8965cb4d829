using System.ComponentModel;

namespace QUABERIX.Common.Models
{
	/// <summary>
	/// 债券交易方式
	/// </summary>
    public enum BondTradeType
	{
		/// <summary>
		/// 匹配成交
		/// </summary>
		[Description("匹配成交")]
		BOND_PPCJ=1, 

		/// <summary>
		/// 协商成交
		/// </summary>
		[Description("协商成交")]
		BOND_XSCJ=2 ,

		/// <summary>
		/// 点击成交
		/// </summary>
		[Description("点击成交")]
		BOND_DJCJ=3, 

		/// <summary>
		/// 询价成交
		/// </summary>
		[Description("询价成交")]
		BOND_XJCJ=4, 

		/// <summary>
		/// 竞买成交
		/// </summary>
		[Description("竞买成交")]
		BOND_JMCJ=5,

		/// <summary>
		/// 意向申报
		/// </summary>
		[Description("意向申报")]
		BOND_YXSB= 6 ,

		/// <summary>
		/// 匹配成交大额
		/// </summary>
		[Description("匹配成交大额")]
		BOND_PPDE= 7 ,

		/// <summary>
		/// 质押式匹配成交-沪市债券
		/// </summary>
		[Description("质押式匹配成交")]
		BOND_ZYSPPCJ = 8,
		[Description("质押式回购实还交易")]
		质押式回购实还交易 = 9,
		[Description("科创板基础设施公募REIT份额实还交易")]
		科创板基础设施公募REIT份额实还交易 = 10,
		[Description("质押券申报")]
		质押券申报 = 11

	}
}
