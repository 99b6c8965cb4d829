using System;
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 服务器信息
    /// </summary>
    public class ServerInfo
    {
        /// <summary>
        /// The constructor sets nothing, so Exchanges, ExchangesDic and BackupConnects start as
        /// null and callers must create them before adding to them. Exchanges and ExchangesDic are
        /// filled separately, and nothing here keeps the list and the dictionary in step, so a
        /// market may sit in one and not the other. IsAlive, IsConnected and IsLoginOrConnected are
        /// likewise independent flags that nothing here derives from Status. SrvTime and SrvDate
        /// are raw Int64 values with no shown link to DateTime.
        /// </summary>
        public ServerInfo()
        {            
        }
        #region 属性
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// ip
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// 端口
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// 对端ip
        /// </summary>
        public string PeerIP { get; set; }
        /// <summary>
        /// 对端端口
        /// </summary>
        public int PeerPort { get; set; }
        /// <summary>
        /// url
        /// </summary>
        public string URL { get; set; }
        /// <summary>
        /// 服务器类型
        /// </summary>
        public string ServerType { get; set; }
        /// <summary>
        /// 行情等级
        /// </summary>
        public QuoteLevel QuoteLevel { get; set; }
        /// <summary>
        /// 服务器时间
        /// </summary>
        public Int64 SrvTime { get; set; }
        /// <summary>
        /// 服务器日期
        /// </summary>
        public Int64 SrvDate { get; set; }
        /// <summary>
        /// 是否活动
        /// </summary>
        public bool IsAlive { get; set; }

        /// <summary>
        /// 是否连接
        /// </summary>
        public bool IsConnected { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// 延迟
        /// </summary>
        public long Delay { get; set; }
        /// <summary>
        /// 负载
        /// </summary>
        public double Load { get; set; }
        /// <summary>
        /// 市场列表
        /// </summary>
        public List<MarketInfo> Exchanges { get; set; }
        /// <summary>
        /// 市场字典
        /// </summary>
        public Dictionary<string, MarketInfo> ExchangesDic { get; set; }
        /// <summary>
        /// 会话状态
        /// </summary>
        public SessionStatus Status { get; set; }
        /// <summary>
        /// 是否登陆或者连接
        /// </summary>
        public bool IsLoginOrConnected { get; set; }
        /// <summary>
        /// 备用连接
        /// </summary>
        public List<BackupConnect> BackupConnects { get; set; }
        #endregion 属性
    }
}
