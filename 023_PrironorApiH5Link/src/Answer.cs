using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alnonex.H5.SDK;
using Prironor.DataModel.Hq;

namespace Prironor.Api.H5Link
{
    /// <summary>
    /// 响应对象的处理工具类：按消息头里的会话ID把应答交给登记的委托，推送交给订阅时设置的推送委托。
    /// 应答体按字段名解析到 Prironor.DataModel.Hq 的 Rsp+功能号 模型（字段名即H5协议字段名，重复组为 List）。
    /// </summary>
    public class Answer
    {
        /// <summary> 3001快照推送 </summary>
        public Action<Rsp3001, bool> respon3001;
        /// <summary> 3003多分时推送 </summary>
        public Action<Rsp3003, bool> respon3003;
        /// <summary> 3004推送 </summary>
        public Action<Rsp3004, bool> respon3004;
        /// <summary> 3005推送 </summary>
        public Action<Rsp3005, bool> respon3005;
        /// <summary> 3006推送 </summary>
        public Action<Rsp3006, bool> respon3006;

        private readonly ConcurrentDictionary<string, ResponseCallback> actions = new ConcurrentDictionary<string, ResponseCallback>();

        /// <summary> 模型字段名与协议名不同的字段 </summary>
        private static readonly Dictionary<string, int> aliases = new Dictionary<string, int>
        {
            { "candle_period", H5TagDef.H5SDK_TAG_CANDLE_PEROID },
            { "up_px", H5TagDef.H5SDK_TAG_UP_PRICE },
            { "down_px", H5TagDef.H5SDK_TAG_DOWN_PRICE },
            { "hq_px", H5TagDef.H5SDK_TAG_HQ_PRICE },
            { "search_direction", H5TagDef.H5SDK_TAG_DIRECTION },
            { "tot_buy_amount", H5TagDef.H5SDK_TAG_TOTAL_BUY_AMOUNT },
            { "tot_sell_amount", H5TagDef.H5SDK_TAG_TOTAL_SELL_AMOUNT },
            { "w52_high_px", H5TagDef.H5SDK_TAG_WEEK52_HIGH_PX },
            { "w52_low_px", H5TagDef.H5SDK_TAG_WEEK52_LOW_PX },
            { "srv_name", H5TagDef.H5SDK_TAG_SERVER_NAME }
        };

        private static Dictionary<string, int> tags;

        /// <summary>
        /// 登记会话ID的应答委托，ID已被占用时返回false
        /// </summary>
        public bool AddAction(string actionId, ResponseCallback rsp)
        {
            return actions.TryAdd(actionId, rsp);
        }

        /// <summary>
        /// 分发一条收到的消息：带已登记会话ID的应答交给其委托（之后移除），3001/3003~3006推送交给推送委托
        /// </summary>
        public void dealList(IHsCommMessage message)
        {
            int function = (int)message.FunctionID;
            string actionId = message.GetHead().GetItem(H5TagDef.H5PROTO_TAG_USER_KEY).GetString(0);
            ResponseCallback rsp;
            if (!string.IsNullOrEmpty(actionId) && actions.TryRemove(actionId, out rsp))
            {
                rsp(Parse(function, message), true);
                return;
            }
            switch (function)
            {
                case 3001:
                    respon3001?.Invoke(Parse(function, message) as Rsp3001, true);
                    break;
                case 3003:
                    respon3003?.Invoke(Parse(function, message) as Rsp3003, true);
                    break;
                case 3004:
                    respon3004?.Invoke(Parse(function, message) as Rsp3004, true);
                    break;
                case 3005:
                    respon3005?.Invoke(Parse(function, message) as Rsp3005, true);
                    break;
                case 3006:
                    respon3006?.Invoke(Parse(function, message) as Rsp3006, true);
                    break;
            }
        }

        /// <summary>
        /// 把消息体解析为该功能号的应答模型，没有模型的功能号返回null
        /// </summary>
        public static object Parse(int function, IHsCommMessage message)
        {
            Type type = typeof(Rsp1001).Assembly.GetType("Prironor.DataModel.Hq.Rsp" + function);
            if (type == null)
                return null;
            object model = Activator.CreateInstance(type);
            Fill(model, message.GetBody());
            return model;
        }

        private static int Tag(string name)
        {
            if (tags == null)
            {
                var map = new Dictionary<string, int>();
                foreach (FieldInfo f in typeof(H5TagDef).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    foreach (string prefix in new[] { "H5PROTO_TAG_", "H5SDK_TAG_", "HSSDK_TAG_" })
                    {
                        if (f.Name.StartsWith(prefix, StringComparison.Ordinal))
                        {
                            string key = f.Name.Substring(prefix.Length).ToLowerInvariant();
                            if (!map.ContainsKey(key))
                                map[key] = (int)f.GetValue(null);
                        }
                    }
                }
                tags = map;
            }
            int tag;
            return aliases.TryGetValue(name, out tag) || tags.TryGetValue(name, out tag) ? tag : -1;
        }

        private static void Fill(object model, IRecord record)
        {
            foreach (FieldInfo field in model.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                int tag = Tag(field.Name);
                if (tag < 0)
                    continue;
                Type type = field.FieldType;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    IGroup group = record.GetGroup(tag);
                    if (group == null)
                        continue;
                    IList list = (IList)field.GetValue(model) ?? (IList)Activator.CreateInstance(type);
                    Type itemType = type.GetGenericArguments()[0];
                    for (int i = 0; i < group.RecordCount; i++)
                    {
                        object item = Activator.CreateInstance(itemType);
                        Fill(item, group.GetRecord(i));
                        list.Add(item);
                    }
                    field.SetValue(model, list);
                }
                else if (record.IsExistPure(tag))
                {
                    IHsCommTagItem item = record.GetItem(tag);
                    object value = Read(item, type);
                    if (value != null)
                        field.SetValue(model, value);
                }
            }
        }

        private static object Read(IHsCommTagItem item, Type type)
        {
            if (type == typeof(string)) return item.GetString(0);
            if (type == typeof(int)) return (int)item.GetInt32(0);
            if (type == typeof(uint)) return item.GetInt32(0);
            if (type == typeof(long)) return (long)item.GetInt64(0);
            if (type == typeof(ulong)) return item.GetInt64(0);
            if (type == typeof(short)) return (short)item.GetInt16(0);
            if (type == typeof(ushort)) return item.GetInt16(0);
            if (type == typeof(byte)) return item.GetInt8(0);
            if (type == typeof(sbyte)) return (sbyte)item.GetInt8(0);
            if (type == typeof(double)) return item.GetDouble(0);
            if (type == typeof(float)) return (float)item.GetDouble(0);
            return null;
        }
    }
}
