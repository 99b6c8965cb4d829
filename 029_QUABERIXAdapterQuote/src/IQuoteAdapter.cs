namespace QUABERIX.Adapter.Quote
{
    using System;
    using System.Collections.Generic;
    using QUABERIX.Common.Models;

    /// <summary>
    /// 行情组件接口
    /// </summary>
    public interface IQuoteAdapter : IQuoteBase
    {
        /// <summary>
        /// 获取着组件运行状态
        /// </summary>
        QuoteAdapterStatus Status { get; }

        /// <summary>
        /// 获取配置对象管理器
        /// </summary>
        ConfigManager ConfigManager { get; }

        /// <summary>
        /// 获取服务器测速结果
        /// </summary>
        IList<ServerInfo> AllSevers { get; }

        /// <summary>
        /// 获取可用的服务器列表
        /// </summary>
        IList<ServerInfo> AliveServers { get; }

        /// <summary>
        /// 初始化行情适配器
        /// </summary>
        /// <param name="configFile">配置文件相对路径</param>
        void Init(string configFile);

        /// <summary>
        /// 初始化并连接行情适配器
        /// </summary>
        /// <param name="configFile">配置文件相对路径</param>
        /// <param name="timeout">同步超时的时间（自动选择服务器列表的）</param>
        void Connect(string configFile, int timeout = 10);

        /// <summary>
        /// 初始化并连接行情适配器
        /// </summary>
        /// <param name="config">配置对象</param>
        /// <param name="timeout">同步超时的时间（自动选择服务器列表的）</param>
        void Connect(AdapterConfig config, int timeout = 10);

        /// <summary>
        /// 测试服务器响应时间
        /// </summary>
        List<ServerInfo> ServerTest(Action<int, ServerInfo> callback = null);

        /// <summary>
        /// 初始化行情数据
        /// </summary>
        /// <param name="marketCodeList">初始化的市场品种列表</param>
        /// <param name="timeout">超时</param>
        void InitData(List<string> marketCodeList, int timeout = -1);

        /// <summary>
        /// 行情商品数据更新事件
        /// </summary>
        event OnQuoteDataInitializedEventHandler OnQuoteDataInitialized;

        /// <summary>
        /// 销毁组件
        /// </summary>
        void Dispose();
    }
}
