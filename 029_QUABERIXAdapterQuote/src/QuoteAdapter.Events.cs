using System.Net.Sockets;
using HSUCF.Log;
using QUABERIX.Common.Models;
using Newtonsoft.Json;
using QUABERIX.Common.Models.Quote;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace QUABERIX.Adapter.Quote
{
    public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
    {
        /// <summary>
        /// Like every event in this class, this field-like event stays null until a handler
        /// subscribes. Any code that raises it should copy it to a local and check for null first,
        /// or it throws NullReferenceException. Handlers run in order on the raising thread, so a
        /// slow handler delays the rest, and one that throws stops the handlers after it.
        /// </summary>
        public event OnMarketInitializedEventHandler OnMarketInitialized;

        #region 事件集合

        /// <summary>
        /// 在行情发布时引发。
        /// </summary>
        public event OnQuotePublishedEventHandler OnPublished;

        /// <summary>
        /// 在盘前盘后发布的时候引发。
        /// </summary>
        public event OnPrePostQuotePublishedEventHandler OnPrePostQuotePublished;

        /// <summary>
        /// 在期权指数发布时引发。
        /// </summary>
        public event OnOptionIndexPublishedEventHandler OnOptionIndexPublished;

        /// <summary>
        /// 发布银行间固息现券基本信息时引发。
        /// </summary>
        public event OnBankHQCBTProductStaticsPublishedEventHandler OnBankHQCBTProductStaticsPublished;

        /// <summary>
        /// 发布银行间固息现券快照行情时引发。
        /// </summary>
        public event OnBankHQPublishedEventHandler OnBankHQPublished;

        /// <summary>
        /// 发布银行间固息现券DepthofBook行情时引发。
        /// </summary>
        public event OnBankHQCBTDepthofBookPublishedEventHandler OnBankHQCBTDepthofBookPublished;

        /// <summary>
        /// 发布银行间固息现券做市刊登申报信息时引发。
        /// </summary>
        public event OnBankHQCBTNewMarketMakingPublishedEventHandler OnBankHQCBTNewMarketMakingPublished;

        /// <summary>
        /// 行情会话状态已变更。
        /// </summary>
        public event OnSessionStatusChangedEventHandler OnSessionStatusChanged;

        /// <summary>
        /// 行情服务器状态已变更。
        /// </summary>
        public event OnServerStatusChangedEventHandler OnServerStatusChanged;

        /// <summary>
        /// 收到 Level 2 快照行情登录退出事件时引发。
        /// </summary>
        public event OnL2LoginOutEventHandler OnL2LoginOut;

        /// <summary>
        /// 收到 Level 2 成交时引发。
        /// </summary>
        public event OnL2TranscationPublishEventHandler OnL2TranscationPublish;

        /// <summary>
        /// 收到 Level 1 成交时引发。
        /// </summary>
        public event OnL1TranscationPublishEventHandler OnL1TranscationPublish;

        /// <summary>
        /// 收到 Level 2 委托时引发。
        /// </summary>
        public event OnL2OrderPublishEventHandler OnL2OrderPublish;

        /// <summary>
        /// 收到 Level 1 委托时引发。
        /// </summary>
        public event OnL1OrderPublishEventHandler OnL1OrderPublish;

        /// <summary>
        /// 收到通知消息时引发。
        /// </summary>
        public event OnNoticePublishedEventHandler OnNoticePublished;

        /// <summary>
        /// 收到行情连接的订阅服务器返回的订阅结果行情时引发。
        /// </summary>
        public event OnReceiveSubscribeResultEventHandler OnReceiveSubscribeResult;

        /// <summary>
        /// 行情会话的鉴权状态发生改变。
        /// </summary>
        public event OnUserAuthChangedEventHandler OnUserAuthChanged;

        /// <summary>
        /// 行情会话收到清算报价信息服务_21057交易所试点_资金债行情revcv
        /// </summary>
        public event OnBondQDBJPublishedEventHandler OnBondQDBJPublished;
        /// <summary>
        /// 行情会话收到清算报价信息服务_21035贷款转让交易_revqdbj信息发布
        /// </summary>
        public event OnBondQDBJPublishedEventHandler OnGSQDBJPublished;

        #endregion
    }
}
