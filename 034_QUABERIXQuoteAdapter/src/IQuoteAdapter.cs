using QUABERIX.QuoteCommon;
using System;
using System.Collections.Generic;

namespace QUABERIX.QuoteAdapter
{
    /// <summary>
    /// 定义行情通讯接口
    /// </summary>
    public interface IQuoteAdapter : IQuoteBase
    {
        /// <summary>
        /// 获取所有可用服务器列表
        /// </summary>
        IList<ServerInfo> AllSevers { get; }

        /// <summary>
        /// 返回测试通过的可用服务器
        /// </summary>
        IList<ServerInfo> AliveServers { get; }

        /// <summary>
        /// 初始化
        /// </summary>
        void Init(string configFile, int timeout = 10);

        /// <summary>
        /// 测试所有可以用服务器延时一般用于界面设置服务器，需要显示每个服务器的延时
        /// </summary>
        /// <param name="callback"></param>
        /// <returns></returns>
        List<ServerInfo> ServerTest(Action<int, ServerInfo> callback = null);

        /// <summary>
        /// 初始化市场数据
        /// </summary>
        /// <param name="marketCodeList"></param>
        /// <param name="timeout"></param>
        void InitData(List<string> marketCodeList, int timeout = -1);

        /// <summary>
        /// 所有市场初始化完成
        /// </summary>
        event OnQuoteDataInitializedEventHandler OnQuoteDataInitialized;
    }
}
