// Stand-in for the alnonex.t2sdk library: the message-centre (topic subscription) interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using alnonex.t2sdk;

namespace alnonex.mcapi
{
    /// <summary>What a pushed topic message carries besides its body.</summary>
    public unsafe struct tagSubscribeRecvData
    {
        public string szTopicName;
        public void* lpFilterData;
        public int iFilterDataLen;
        public void* lpAppData;
        public int iAppDataLen;
    }

    /// <summary>Callbacks of a subscriber; the caller derives from it.</summary>
    public abstract class CT2SubCallbackInterface
    {
        public virtual unsafe void OnReceived(CT2SubscribeInterface lpSub, int subscribeIndex, void* lpData, int nLength, tagSubscribeRecvData lpRecvData) { }
        public virtual void OnRecvTickMsg(CT2SubscribeInterface lpSub, int subscribeIndex, string TickMsgInfo) { }
    }

    /// <summary>A filter used when cancelling by topic; cancelling by topic drops every subscription of the topic.</summary>
    public class CT2FilterInterface
    {
    }

    /// <summary>Parameters of one topic subscription.</summary>
    public class CT2SubscribeParamInterface : IDisposable
    {
        internal string TopicName = "";
        internal bool FromNow;
        internal bool Replace;
        internal int SendInterval;
        internal byte[] AppData;
        internal readonly List<KeyValuePair<string, string>> Filters = new List<KeyValuePair<string, string>>();
        internal readonly List<string> ReturnFields = new List<string>();

        public void SetTopicName(string name) { TopicName = name ?? ""; }
        public void SetFromNow(bool value) { FromNow = value; }
        public void SetReplace(bool value) { Replace = value; }
        public void SetSendInterval(int value) { SendInterval = value; }
        public void SetAppDataEx(byte[] data) { AppData = data; }
        public int GetFilterCount() { return Filters.Count; }

        public void SetFilter(string name, string value)
        {
            Filters.RemoveAll(f => f.Key == name);
            Filters.Add(new KeyValuePair<string, string>(name, value));
        }

        public string GetFilterNameByIndex(int index) { return index >= 0 && index < Filters.Count ? Filters[index].Key : null; }
        public string GetFilterValueByIndex(int index) { return index >= 0 && index < Filters.Count ? Filters[index].Value : null; }
        public string GetFilterValue(string name) { return Filters.FirstOrDefault(f => f.Key == name).Value; }
        public void SetReturnFiled(string name) { ReturnFields.Add(name); }

        public void Dispose()
        {
        }
    }

    /// <summary>A subscriber on one connection; pushed messages for its subscriptions reach its callback.</summary>
    public class CT2SubscribeInterface : IDisposable
    {
        private readonly CT2Connection connection;
        private readonly CT2SubCallbackInterface callback;
        private readonly Dictionary<int, string> topics = new Dictionary<int, string>();

        public string Name { get; }

        internal CT2SubscribeInterface(CT2Connection connection, CT2SubCallbackInterface callback, string name)
        {
            this.connection = connection;
            this.callback = callback;
            Name = name;
        }

        /// <summary>Subscribes a topic; returns the subscription index (above 0) or a negative code.</summary>
        public int SubscribeTopicEx(CT2SubscribeParamInterface param, int timeout, out CT2UnPacker back, CT2Packer bizPack)
        {
            back = null;
            int index = connection.Subscribe(this, param, timeout);
            if (index > 0)
            {
                lock (topics) topics[index] = param.TopicName;
            }
            return index;
        }

        public int CancelSubscribeTopic(int index)
        {
            lock (topics) topics.Remove(index);
            return connection.Unsubscribe(index);
        }

        public int CancelSubscribeTopicEx(string topicName, CT2FilterInterface filter)
        {
            List<int> indexes;
            lock (topics) indexes = topics.Where(t => t.Value == topicName).Select(t => t.Key).ToList();
            foreach (int i in indexes) CancelSubscribeTopic(i);
            return 0;
        }

        internal unsafe void Deliver(int index, string topic, byte[] filter, byte[] app, byte[] data)
        {
            // Arrays are pinned with one spare byte so that empty parts still have an address.
            byte[] f = new byte[filter.Length + 1], a = new byte[app.Length + 1], d = new byte[data.Length + 1];
            filter.CopyTo(f, 0);
            app.CopyTo(a, 0);
            data.CopyTo(d, 0);
            fixed (byte* pf = f, pa = a, pd = d)
            {
                var recv = new tagSubscribeRecvData
                {
                    szTopicName = topic,
                    lpFilterData = pf,
                    iFilterDataLen = filter.Length,
                    lpAppData = pa,
                    iAppDataLen = app.Length,
                };
                callback?.OnReceived(this, index, pd, data.Length, recv);
            }
        }

        public void Dispose()
        {
            List<int> indexes;
            lock (topics) indexes = topics.Keys.ToList();
            foreach (int i in indexes) CancelSubscribeTopic(i);
        }
    }
}
