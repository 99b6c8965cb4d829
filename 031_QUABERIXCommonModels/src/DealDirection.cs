namespace QUABERIX.Common.Models
{
	/// <summary>
	/// Here Sell is 0 and Buy is 1, the reverse of EntrustDirection; values must not be cast
	/// between the two.
	/// </summary>
	public enum DealDirection
	{
        /// <summary>
        /// 卖出
        /// </summary>
		Sell =0 ,

        /// <summary>
        /// 买入
        /// </summary>
        Buy = 1,

        /// <summary>
        /// 一致
        /// </summary>
        Tie = 2
	}
}
