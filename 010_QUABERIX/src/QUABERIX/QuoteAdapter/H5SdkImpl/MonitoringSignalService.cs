/*
 * Sends subscribe and unsubscribe requests for monitoring signals over an SDK session, and passes
 * received signals to event subscribers. OpenSession must run first because it fetches and stores
 * the session; until then both request methods return without doing anything. Each request builds
 * one message and adds one record per signal under a group, using the item numbers that
 * ParseMonitoringSignal reads. It then sets the subscribe type and sends the message
 * asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Alnonex.H5.SDK;
using QUABERIX.Common.Models;
using QUABERIX.Adapter.Quote;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    public class MonitoringSignalService : IMonitoringSignal
    {
        private SdkQuoteAdapter sdkAdapter;
        /// <summary>
        /// Null until OpenSession assigns it, and it stays null if the adapter finds no session.
        /// </summary>
        private ISession session;

        public MonitoringSignalService(SdkQuoteAdapter sdkAdapter)
        {
            this.sdkAdapter = sdkAdapter;
        }
        /// <summary>
        /// 订阅行情信号
        /// </summary>
        /// <param name="MonitoringFields">信号列表</param>
        /// <param name="subType">订阅类型</param>
        public void SubscribeSignalByCode(List<MonitoringSignal> MonitoringFields, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            if (session == null) return;
            // The request differs from the unsubscribe request only in its second argument: 12008
            // here, 12009 there. The record layout is identical.
            IHsCommMessage message = session.CreateMessage(3, 12008, 0);
            // A null list still sends a message, with no group and only the subscribe type.
            if (MonitoringFields != null)
            {
                IGroup group = message.SetGroup(20030);
                foreach (MonitoringSignal signal in MonitoringFields)
                {
                    IRecord record = group.AddRecord();
                    record.GetItem(48).SetString(signal.ProdCode, 0);
                    record.GetItem(167).SetString(signal.MarketCode, 0);
                    // A negative StareField or Direction makes the unsigned conversion throw
                    // OverflowException before anything is sent.
                    record.GetItem(55187).SetInt32(Convert.ToUInt32(signal.StareField), 0);
                    record.GetItem(55188).SetInt16(Convert.ToUInt16(signal.Direction), 0);
                    // Only the magnitude is sent, so a StareValue of -150 goes out as 150.
                    record.GetItem(55189).SetInt64(Convert.ToUInt64(Math.Abs(signal.StareValue)), 0);
                    record.GetItem(55190).SetString(signal.StareUserData, 0);
                }
            }
            // The subscribe type is written as an unsigned integer; it defaults to Add when the
            // caller omits it.
            message.GetItem(13).SetInt32(Convert.ToUInt32(subType), 0);
            session.AsyncSend(message);
        }
        /// <summary>
        /// 退订行情信号
        /// </summary>
        /// <param name="MonitoringFields">信号列表</param>
        /// <param name="subType">订阅类型</param>
        public void UnSubscribeSignalByCode(List<MonitoringSignal> MonitoringFields, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            if (session == null) return;
            IHsCommMessage message = session.CreateMessage(3, 12009, 0);
            if (MonitoringFields != null)
            {
                IGroup group = message.SetGroup(20030);
                foreach (MonitoringSignal signal in MonitoringFields)
                {
                    IRecord record = group.AddRecord();
                    record.GetItem(48).SetString(signal.ProdCode, 0);
                    record.GetItem(167).SetString(signal.MarketCode, 0);
                    record.GetItem(55187).SetInt32(Convert.ToUInt32(signal.StareField), 0);
                    record.GetItem(55188).SetInt16(Convert.ToUInt16(signal.Direction), 0);
                    record.GetItem(55189).SetInt64(Convert.ToUInt64(Math.Abs(signal.StareValue)), 0);
                    record.GetItem(55190).SetString(signal.StareUserData, 0);
                }
            }
            message.GetItem(13).SetInt32(Convert.ToUInt32(subType), 0);
            session.AsyncSend(message);
        }
        internal void OpenSession()
        {
            session = sdkAdapter.GetSessionByCode(LookupStrings.StringTable.GetString(2596));
            // A session that exists but is not logged on throws, though the field has already been
            // assigned. A null session passes silently and leaves the request methods inactive.
            if (session != null && !session.Logon)
            {
                throw new H5SessionException(0, LookupStrings.StringTable.GetString(2626));
            }
        }
        #region 行情信号

        public event OnMonitoringSignalPublishedEventHandler OnMonitoringSignalPublished;

        internal void RaiseOnMonitoringSignalPublished(MonitoringSignal signal)
        {
            // Nothing is raised when there are no subscribers or the signal is null.
            if (OnMonitoringSignalPublished == null) return;
            if (signal == null) return;

            // Each handler is started separately with BeginInvoke and no callback. Handlers
            // therefore run concurrently, and this method neither waits for them nor sees their
            // results.
            foreach (OnMonitoringSignalPublishedEventHandler handler in (OnMonitoringSignalPublished as Delegate).GetInvocationList())
            {
                handler.BeginInvoke(
                    this,
                    signal,
                    null,
                    null);
            }
        }
        #endregion
    }
}
