using System.Collections.Generic;
using System.Threading.Tasks;
using QUABERIX.Common.Models;
using QUABERIX.Engine.QFormula;
using QUABERIX.Common.Controls;
namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 期权预留控件，数据格式模拟数据
    /// </summary>
    public class EmptyQuoteTBoardDataProvider : IQuoteTBoardDataProvider
    {
        #region GetData

        /// <summary>
        /// Never assigned, so TotalRecordCount is always 0 and the view treats the board as empty.
        /// </summary>
        private readonly int _totalCount;
        /// <summary>
        /// 数据总共量
        /// </summary>
        public int TotalRecordCount
        {
            get
            {
                return _totalCount;
            }
        }
        /// <summary>
        /// 开始查询，此处只需要返回少于30条记录数,view里根据viewport过滤更新
        /// </summary>
        /// <param name="start">开始的位置</param>
        /// <param name="count"> 需要获取的记录数</param>
        /// <returns></returns>
        public async Task<List<TQuotationModel>> GetData(int start, int count)
        {
            // Always returns a new empty list whatever start and count are, so callers never
            // receive null.
            List<TQuotationModel> list = new List<TQuotationModel>();
            return list;
        }


        /// <summary>
        /// 此处可以调用初始化，  设置 到期月份 ，  如果判断到 有加载新的 月份 则此时需要 做view的更新
        /// </summary>
        /// <param name="exerciseMonth">选中的合约月份</param>
        /// <returns></returns>
        public async Task SetData(List<string> exerciseMonth)
        {

        }

        #endregion

        /// <summary>
        /// 拿取所有选中的合约月份
        /// </summary>
        /// <returns></returns>
        public List<string> GetExpireMonth()
        {
            // A new empty list on each call, so changes a caller makes to it are never kept.
            List<string> lis = new List<string>();
            return lis;
        }
        /// <summary>
        /// 清空 已选 合约月份和任何已加载 的 代码 数据
        /// </summary>
        /// <returns></returns>
        public async Task ClearAll()
        {
           
        }
    }
}
