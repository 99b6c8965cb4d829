/*
 * Keeps callbacks keyed by generated IDs and wraps a native subscribe-parameter object.
 * DelegateContainer draws IDs from one counter shared by both ID methods and guarded by idLock. It
 * stores delegates in a Hashtable guarded by callbackLock, and the string IDs from GetDelegateID
 * match the string keys that the callback methods take. A callback is registered under an ID and
 * later fetched by that ID, and by default the fetch also removes it. MC2SubscribeParameter keeps
 * a copy of each settable property in a local field and also forwards the value to the wrapped
 * CT2SubscribeParamInterface, which MC2Subscriber.Subscribe reads through Suber.
 */
using System;
using System.Collections;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 回调委托容器
    /// </summary>
    public class DelegateContainer : IDisposable
    {
        /// <summary>
        /// Maps string delegate IDs to Delegate values; every read and write happens inside a lock
        /// on callbackLock.
        /// </summary>
        private Hashtable callbackTable;
        private object callbackLock;
        /// <summary>
        /// Shared by GetDelegateID and GetDlgID, so the two draw from one sequence; it starts at
        /// 10000 and is only changed under idLock.
        /// </summary>
        private int currentID;
        private object idLock;
        /// <summary>
        /// Point at which the ID counter wraps, 32767 unless changed through MaxDelegateID.
        /// </summary>
        private int maxDelegateID;

        /// <summary>
        /// 最大委托ID，取值需不小于1024
        /// </summary>
        public int MaxDelegateID
        {
            get
            {
                return maxDelegateID;
            }
            set
            {
                // Values below 1024, or equal to int.MaxValue, are ignored without any error, so
                // the previous limit stays in place.
                if (value >= 1024 && value < int.MaxValue)
                {
                    maxDelegateID = value;
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DelegateContainer()
        {
            maxDelegateID = 32767;
            currentID = 10000;
            callbackTable = new Hashtable(10);
            callbackLock = new object();
            idLock = new object();
        }

        /// <summary>
        /// 销毁对象
        /// </summary>
        public void Dispose()
        {
            if (callbackTable != null)
            {
                callbackTable.Clear();
                callbackTable = null;
            }
            if (callbackLock != null)
            {
                callbackLock = null;
            }
            if (idLock != null)
            {
                idLock = null;
            }
        }

        /// <summary>
        /// 获取字符串形式的委托ID
        /// </summary>
        /// <returns>委托ID</returns>
        public string GetDelegateID()
        {
            string id;
            lock (idLock)
            {
                // Wraps back to 10000 on reaching the limit. With the default 32767 the IDs run
                // from 10001 to 32767, and the call after 32767 returns 10001 again.
                if (currentID == MaxDelegateID)
                {
                    currentID = 10000;
                }
                currentID++;
                id = currentID.ToString();
            }
            return id;
        }

        /// <summary>
        /// 获取整数形式的委托ID
        /// </summary>
        /// <returns>委托ID</returns>
        public int GetDlgID()
        {
            int id = 0;
            lock (idLock)
            {
                // Unlike GetDelegateID, this wraps to 0, so the next integer ID after the limit is
                // 1. Because the counter is shared, the string IDs that follow also continue from
                // that low value.
                if (currentID == MaxDelegateID)
                {
                    currentID = 0;
                }
                currentID++;
                id = currentID;
            }
            return id;
        }

        /// <summary>
        /// 登记回调委托，已存在时替换
        /// </summary>
        /// <param name="delegateID">委托ID</param>
        /// <param name="callback">回调委托</param>
        public void AddOnReceivedCallbackHandler(string delegateID, Delegate callback)
        {
            lock (callbackLock)
            {
                // Null or empty IDs and null callbacks are dropped without any error.
                if (!string.IsNullOrEmpty(delegateID) && callback != null)
                {
                    // Add is used only for new keys because Hashtable.Add throws on a duplicate
                    // key; an existing key has its callback overwritten through the indexer
                    // instead.
                    if (!callbackTable.Contains(delegateID))
                    {
                        callbackTable.Add(delegateID, callback);
                        return;
                    }
                    callbackTable[delegateID] = callback;
                }
            }
        }

        /// <summary>
        /// 获取回调委托
        /// </summary>
        /// <param name="delegateID">委托ID</param>
        /// <param name="isEnd">是否在获取后移除</param>
        /// <returns>回调委托，不存在时返回null</returns>
        public Delegate GetOnReceivedCallbackHandler(string delegateID, bool isEnd = true)
        {
            lock (callbackLock)
            {
                // Contains and the optional Remove run inside one lock, so with isEnd true only
                // one caller can obtain a given callback. A null delegateID makes
                // Hashtable.Contains throw ArgumentNullException.
                if (callbackTable.Contains(delegateID))
                {
                    Delegate callback = callbackTable[delegateID] as Delegate;
                    // With the default isEnd=true the entry is one-shot: a second lookup for the
                    // same ID returns null.
                    if (isEnd)
                    {
                        callbackTable.Remove(delegateID);
                    }
                    return callback;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// 主推订阅参数
    /// </summary>
    public class MC2SubscribeParameter : IMC2SubscribeParameter, IDisposable
    {
        /// <summary>
        /// 主题订阅类
        /// </summary>
        internal alnonex.mcapi.CT2SubscribeParamInterface suberInterface;

        /// <summary>
        /// 主题名称
        /// </summary>
        public string topicName;
        /// <summary>
        /// 主题订阅类属性
        /// </summary>
        public alnonex.mcapi.CT2SubscribeParamInterface Suber
        {
            // Exposes the wrapped native object so the subscriber can pass it to SubscribeTopicEx.
            get { return suberInterface; }
        }
        /// <summary>
        /// 主题名称属性
        /// </summary>
        public string TopicName
        {
            get
            {
                return topicName;
            }
            set
            {
                // These setters store the value locally for the getter and also push it to the
                // native object; their getters return the local copy, not a value read back from
                // the native object.
                this.topicName = value;
                suberInterface.SetTopicName(value);
            }
        }

        private bool fromNow;
        /// <summary>
        /// 是否新数据属性
        /// </summary>
        public bool FromNow
        {
            get
            {
                return fromNow;
            }
            set
            {
                fromNow = value;
                suberInterface.SetFromNow(value);
            }
        }

        private bool replace;
        /// <summary>
        ///是否替换属性
        /// </summary>
        public bool Replace
        {
            get
            {
                return replace;
            }
            set
            {
                replace = value;
                suberInterface.SetReplace(value);
            }
        }
        /// <summary>
        /// 订阅次数限制属性
        /// </summary>
        public int SendInterval
        {
            get
            {
                return sendInterval;
            }
            set
            {
                this.sendInterval = value;
                suberInterface.SetSendInterval(value);
            }
        }

        /// <summary>
        ///订阅过滤域个数属性
        /// </summary>
        public int FilterCount
        {
            get
            {
                // Unlike the other properties, this count is read live from the native object, so
                // it reflects every SetFilter call.
                return suberInterface.GetFilterCount();
            }
        }
        private int sendInterval;


        private byte[] appendData;
        /// <summary>
        /// 回传字段属性
        /// </summary>
        public byte[] AppendData
        {
            get
            {
                return appendData;
            }
            set
            {
                appendData = value;
                // The array is kept by reference, and the getter returns that same instance.
                suberInterface.SetAppDataEx(value);
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public MC2SubscribeParameter()
        {

            suberInterface = new alnonex.mcapi.CT2SubscribeParamInterface();

        }
        /// <summary>
        /// 重载构造函数，订阅类对象指针是非线程安全的，使用时请加锁
        /// </summary>
        /// <param name="sub">订阅类对象指针</param>
        public MC2SubscribeParameter(alnonex.mcapi.CT2SubscribeParamInterface sub)
        {
            // The given object is wrapped as it is. The local fields behind TopicName, FromNow,
            // Replace, SendInterval and AppendData start at their defaults and do not reflect any
            // settings already made on sub.
            suberInterface = sub;
        }

        /// <summary>
        /// 销毁对象
        /// </summary>
        public void Dispose()
        {
            if (suberInterface != null)
            {
                // Once this runs, the wrapper must not be used again, because its properties and
                // methods all go through suberInterface.
                suberInterface.Dispose();
                suberInterface = null;
            }
        }
        /// <summary>
        /// 设置订阅过滤域
        /// </summary>
        /// <param name="filterName">过滤域名称</param>
        /// <param name="filterValue">过滤域值</param>
        public void SetFilter(string filterName, string filterValue)
        {
            suberInterface.SetFilter(filterName, filterValue);
        }
        /// <summary>
        /// 根据过滤的下标索引获得过滤域变量名
        /// </summary>
        /// <param name="index">下标索引</param>
        /// <returns>过滤域变量名</returns>
        public string GetFilterName(int index)
        {
            return suberInterface.GetFilterNameByIndex(index);
        }

        /// <summary>
        /// 根据下标索引获得过滤域变量值
        /// </summary>
        /// <param name="index">下标索引</param>
        /// <returns>过滤域变量值</returns>
        public string GetFilterValue(int index)
        {
            return suberInterface.GetFilterValueByIndex(index);
        }

        /// <summary>
        /// 根据过滤域变量名获得过滤域变量值
        /// </summary>
        /// <param name="fieldName">过滤域变量名</param>
        /// <returns>过滤域变量值</returns>
        public string GetFilterValue(string fieldName)
        {
            return suberInterface.GetFilterValue(fieldName);
        }
        /// <summary>
        /// 设置回传字段
        /// </summary>
        /// <param name="fieldName">字段名</param>
        public void SetReturnField(string fieldName)
        {
            suberInterface.SetReturnFiled(fieldName);
        }
    }
}
