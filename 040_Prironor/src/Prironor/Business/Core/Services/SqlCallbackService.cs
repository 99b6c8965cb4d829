/*
 * Acts as the ISqlCallback target, passing step price lookups, market snapshot updates and load
 * requests straight to the PublicDataService singleton. One shared instance is created lazily on
 * the first GetInstance call. AddSelfHQ has an empty body, and SetCusCodeInfo returns false
 * without using its arguments.
 */
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.Persistence.Database.SqlLite;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 计算库回调服务
    /// </summary>
    public class SqlCallbackService : ISqlCallback
    {
        /// <summary>
        /// 单例
        /// </summary>
        private static SqlCallbackService _instance;

        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        public static SqlCallbackService GetInstance()
        {
            // The instance is created on first use rather than at type load, and every later call
            // returns that same object.
            if (_instance == null)
            {
                _instance = new SqlCallbackService();
            }

            return _instance;
        }

        /// <summary>
        /// 添加自选
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <param name="bLocal"></param>
        public void AddSelfHQ(string code, string exchange, bool bLocal = false)
        {
            
        }

        /// <summary>
		/// 获取交易所的“合约乘数”，为1表示的“合约单位”
		/// </summary>
		/// <param name="code"></param>
		/// <param name="exchangetype"></param>
		/// <returns></returns>
		public double GetStepPrice(string code, string exchangetype)
        {
            return PublicDataService.GetInstance().GetStepPrice(code, exchangetype);
        }

        public void Load(int requestid, int comboid, int changeflag)
        {
            // Delegates to the Scaler object held by PublicDataService and passes the three
            // integers unchanged.
            PublicDataService.GetInstance().Scaler.Load(requestid, comboid, changeflag);
        }

        public void SetMarket(string Mic, RspQryHQSnapshot e, int index = -1 )
        {
            // index defaults to -1 when omitted and is forwarded unchanged along with Mic and the
            // snapshot.
            PublicDataService.GetInstance().SetMarket(Mic, e, index);
        }

        /// <summary>
		/// 设置自定义组合合约信息
		/// </summary>
        public bool SetCusCodeInfo(CustomArbitrage cus, bool Replace = false, bool IsFromDB = false)
		{
			return false;
		}

    }
}
