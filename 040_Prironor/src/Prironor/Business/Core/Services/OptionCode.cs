using Prironor.DataModel.Hq.Rsponse;


namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 期权行情
    /// </summary>
    public class OptionCode
    {
        /// <summary>
        /// 认购
        /// </summary>
        public RspQryHQSnapshot UpCode;

        /// <summary>
        /// 认沽
        /// </summary>
        public RspQryHQSnapshot DownCode;
    }



}
