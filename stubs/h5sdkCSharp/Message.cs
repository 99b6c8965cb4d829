// Stand-in for the H5 SDK's .NET wrapper (h5sdkCSharp): the H5 message (head, body, tagged fields, repeating
// groups), its items, records, groups, result sets and batches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace h5sdkCSharp
{
    public enum CH5PacketType
    {
        Request = 0,
        Answer = 1,
        Push = 2
    }

    /// <summary>One field of a record: one or more values of one tag.</summary>
    public class CH5IHsCommTagItem : IDisposable
    {
        internal readonly List<object> Values = new List<object>();
        internal int Shift;
        private int position;

        internal CH5IHsCommTagItem Copy()
        {
            var c = new CH5IHsCommTagItem { Shift = Shift };
            c.Values.AddRange(Values.Select(v => v is byte[] ? ((byte[])v).Clone() : v));
            return c;
        }

        public int GetCount() { return Values.Count; }
        public int GetShift() { return Shift; }
        public bool IsDouble() { return Values.Count > 0 && Values[0] is double; }
        public bool IsExist(int index = 0) { return index >= 0 && index < Values.Count; }

        /// <summary>1 integer, 2 double, 3 string, 4 raw, 0 none.</summary>
        public int GetValueType(int index = 0)
        {
            object v = Value(index);
            return v is long ? 1 : v is double ? 2 : v is string ? 3 : v is byte[] ? 4 : 0;
        }

        private object Value(int index)
        {
            return index >= 0 && index < Values.Count ? Values[index] : null;
        }

        private long Long(int index)
        {
            object v = Value(index);
            if (v is long) return (long)v;
            if (v is double) return (long)(double)v;
            long l;
            if (v is string && long.TryParse((string)v, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
            return 0;
        }

        public byte GetInt8(int index = 0) { return unchecked((byte)Long(index)); }
        public ushort GetInt16(int index = 0) { return unchecked((ushort)Long(index)); }
        public uint GetInt32(int index = 0) { return unchecked((uint)Long(index)); }
        public ulong GetInt64(int index = 0) { return unchecked((ulong)Long(index)); }

        public double GetDouble(int index = 0)
        {
            object v = Value(index);
            if (v is double) return (double)v;
            double d;
            if (v is string && double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            return Long(index);
        }

        public string GetString(int index = 0)
        {
            object v = Value(index);
            if (v == null) return "";
            if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
            if (v is double) return ((double)v).ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public byte[] GetRawData(int index = 0)
        {
            object v = Value(index);
            return v is byte[] ? (byte[])v : v == null ? new byte[0] : Encoding.UTF8.GetBytes(GetString(index));
        }

        public int GetRawDataLen(int index = 0) { return GetRawData(index).Length; }

        private void Put(object value, int index)
        {
            if (index < 0) index = 0;
            while (Values.Count <= index) Values.Add(null);
            Values[index] = value;
        }

        public void SetInt8(byte value, int index = 0) { Put((long)value, index); }
        public void SetInt16(ushort value, int index = 0) { Put((long)value, index); }
        public void SetInt32(uint value, int index = 0) { Put((long)unchecked((int)value), index); }
        public void SetInt64(ulong value, int index = 0) { Put(unchecked((long)value), index); }
        public void SetDouble(double value, int index = 0) { Put(value, index); }
        public void SetString(string value, int index = 0) { Put(value ?? "", index); }

        public void SetRawData(byte[] value, int length, int index = 0)
        {
            var data = new byte[Math.Min(length, value.Length)];
            Array.Copy(value, data, data.Length);
            Put(data, index);
        }

        public int First() { position = 0; return Values.Count > 0 ? 1 : 0; }
        public int Next() { position++; return position < Values.Count ? 1 : 0; }

        public void SetIPV4(string value) { SetString(value); }
        public void SetIPV6(string value) { SetString(value); }
        public void SetMac(string value) { SetString(value); }
        public string GetIPV4() { return GetString(); }
        public string GetIPV6() { return GetString(); }
        public string GetMac() { return GetString(); }

        public void Dispose()
        {
        }
    }

    /// <summary>A record: tagged fields and repeating groups, in the order they were added.</summary>
    public class CH5IRecord : IDisposable
    {
        internal readonly List<int> Order = new List<int>();
        internal readonly Dictionary<int, CH5IHsCommTagItem> Items = new Dictionary<int, CH5IHsCommTagItem>();
        internal readonly Dictionary<int, CH5IGroup> Groups = new Dictionary<int, CH5IGroup>();
        private int tour;

        internal CH5IRecord Copy()
        {
            var c = new CH5IRecord();
            c.Order.AddRange(Order);
            foreach (var kv in Items) c.Items[kv.Key] = kv.Value.Copy();
            foreach (var kv in Groups) c.Groups[kv.Key] = kv.Value.Copy();
            return c;
        }

        /// <summary>The field of the tag; an absent field is created empty, so that it can be set.</summary>
        public CH5IHsCommTagItem GetItem(int fieldTag)
        {
            CH5IHsCommTagItem item;
            if (!Items.TryGetValue(fieldTag, out item))
            {
                item = new CH5IHsCommTagItem();
                Items[fieldTag] = item;
                Order.Remove(fieldTag);
                Order.Add(fieldTag);
            }
            return item;
        }

        public CH5IGroup GetGroup(int groupTag)
        {
            CH5IGroup group;
            return Groups.TryGetValue(groupTag, out group) ? group : null;
        }

        public CH5IGroup SetGroup(int groupTag)
        {
            var group = new CH5IGroup();
            Groups[groupTag] = group;
            Items.Remove(groupTag);
            Order.Remove(groupTag);
            Order.Add(groupTag);
            return group;
        }

        public int GetShift(int fieldTag)
        {
            CH5IHsCommTagItem item;
            return Items.TryGetValue(fieldTag, out item) ? item.Shift : 0;
        }

        public void BeginTourEx() { tour = 0; }

        /// <summary>Next field or group of the tour: a field is returned; a group is handed over through group.</summary>
        public unsafe CH5IHsCommTagItem GetTagEx(ushort* tagID, bool* isGroup, CH5IGroup group)
        {
            *isGroup = false;
            while (tour < Order.Count)
            {
                int tag = Order[tour++];
                CH5IHsCommTagItem item;
                CH5IGroup g;
                if (Items.TryGetValue(tag, out item) && item.GetCount() > 0)
                {
                    *tagID = (ushort)tag;
                    return item;
                }
                if (Groups.TryGetValue(tag, out g))
                {
                    *tagID = (ushort)tag;
                    *isGroup = true;
                    group.Records = g.Records;
                    return null;
                }
            }
            *tagID = 0;
            return null;
        }

        public int RemoveTag(int fieldTag)
        {
            Items.Remove(fieldTag);
            if (!Groups.ContainsKey(fieldTag)) Order.Remove(fieldTag);
            return 0;
        }

        public void RemoveGroup(int groupTag)
        {
            Groups.Remove(groupTag);
            if (!Items.ContainsKey(groupTag)) Order.Remove(groupTag);
        }

        public bool IsDouble(int fieldTag) { return IsExistPure(fieldTag) && Items[fieldTag].IsDouble(); }

        /// <summary>True when the record, or any record of its groups, holds the field.</summary>
        public bool IsExist(int fieldTag)
        {
            return IsExistPure(fieldTag) || Groups.ContainsKey(fieldTag) || Groups.Values.Any(g => g.Records.Any(r => r.IsExist(fieldTag)));
        }

        public bool IsExistPure(int fieldTag)
        {
            CH5IHsCommTagItem item;
            return Items.TryGetValue(fieldTag, out item) && item.GetCount() > 0;
        }

        public bool IsExistSequence(int groupTag) { return Groups.ContainsKey(groupTag); }

        public int CopyFrom(CH5IRecord record)
        {
            if (record == null) return -1;
            var c = record.Copy();
            Order.Clear(); Order.AddRange(c.Order);
            Items.Clear(); foreach (var kv in c.Items) Items[kv.Key] = kv.Value;
            Groups.Clear(); foreach (var kv in c.Groups) Groups[kv.Key] = kv.Value;
            return 0;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A repeating group of records.</summary>
    public class CH5IGroup : IDisposable
    {
        internal List<CH5IRecord> Records = new List<CH5IRecord>();

        internal CH5IGroup Copy()
        {
            return new CH5IGroup { Records = Records.Select(r => r.Copy()).ToList() };
        }

        public int GetRecordCount() { return Records.Count; }

        public CH5IRecord GetRecord(int num)
        {
            return num >= 0 && num < Records.Count ? Records[num] : null;
        }

        public CH5IRecord AddRecord()
        {
            var r = new CH5IRecord();
            Records.Add(r);
            return r;
        }

        public int AddRecords(int count)
        {
            if (count < 0) return -1;
            for (int i = 0; i < count; i++) AddRecord();
            return 0;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A group read row by row.</summary>
    public class CH5IBizResultSet
    {
        private readonly CH5IGroup group;
        private int row;
        private int tour;

        internal CH5IBizResultSet(CH5IGroup group)
        {
            this.group = group;
        }

        private CH5IRecord Current { get { return group.GetRecord(row); } }

        public int IsEmpty() { return group.Records.Count == 0 ? 1 : 0; }
        public int IsEOF() { return row >= group.Records.Count ? 1 : 0; }
        public int GetLines() { return group.Records.Count; }

        public CH5IHsCommTagItem GetItem(int fieldTag)
        {
            var r = Current;
            return r == null ? new CH5IHsCommTagItem() : r.GetItem(fieldTag);
        }

        public int Next()
        {
            row++;
            tour = 0;
            return row < group.Records.Count ? 1 : 0;
        }

        public int IsExist(int fieldTag)
        {
            var r = Current;
            return r != null && r.IsExistPure(fieldTag) ? 1 : 0;
        }

        public void BeginTour() { tour = 0; }

        public unsafe CH5IHsCommTagItem GetPureTag(ushort* tagID)
        {
            var r = Current;
            while (r != null && tour < r.Order.Count)
            {
                int tag = r.Order[tour++];
                if (r.IsExistPure(tag))
                {
                    *tagID = (ushort)tag;
                    return r.Items[tag];
                }
            }
            *tagID = 0;
            return null;
        }
    }

    /// <summary>An H5 message: function, packet type, business id, head and body.</summary>
    public class CH5IHsCommMessage : IDisposable
    {
        internal int Function;
        internal int PacketType;
        internal int BizID;
        internal CH5IRecord Head = new CH5IRecord();
        internal CH5IRecord Body = new CH5IRecord();
        /// <summary>Messages packed into a batch message.</summary>
        internal readonly List<CH5IHsCommMessage> Batch = new List<CH5IHsCommMessage>();
        internal string LastError = "";

        public CH5IHsCommMessage()
        {
        }

        internal CH5IHsCommMessage(int bizId, int function, int packetType)
        {
            BizID = bizId;
            Function = function;
            PacketType = packetType;
        }

        public int GetFunction() { return Function; }
        public void SetFunction(uint value) { Function = (int)value; }
        public int GetPacketType() { return PacketType; }
        public void SetPacketType(uint value) { PacketType = (int)value; }
        public int GetBizID() { return BizID; }
        public void SetBizID(uint value) { BizID = (int)value; }

        public CH5IHsCommTagItem GetItem(int fieldTag) { return Body.GetItem(fieldTag); }

        public CH5IBizResultSet GetBizResultSet(int fieldTag)
        {
            var group = Body.GetGroup(fieldTag);
            return group == null ? null : new CH5IBizResultSet(group);
        }

        public int IsExist(int fieldTag) { return Body.IsExist(fieldTag) ? 1 : 0; }
        public int RemoveTag(int fieldTag) { return Body.RemoveTag(fieldTag); }
        public CH5IGroup SetGroup(int groupTag) { return Body.SetGroup(groupTag); }
        public CH5IGroup GetGroup(int groupTag) { return Body.GetGroup(groupTag); }
        public CH5IRecord GetHead() { return Head; }
        public CH5IRecord GetBody() { return Body; }

        public int AddTimeStamp(string timeStamp) { return Append(52, timeStamp); }
        public int AddTrack(string track) { return Append(23, track); }
        public int AddIntTrack(int track) { return Append(22, track.ToString(CultureInfo.InvariantCulture)); }

        private int Append(int tag, string value)
        {
            var item = Head.GetItem(tag);
            item.SetString(value, item.GetCount());
            return 0;
        }

        public CH5IHsCommMessage Clone()
        {
            var c = new CH5IHsCommMessage();
            c.CopyFrom(this);
            return c;
        }

        public CH5IHsCommMessage Duplicate() { return Clone(); }

        public int CopyFrom(CH5IHsCommMessage message)
        {
            if (message == null)
            {
                LastError = "no message to copy";
                return -1;
            }
            Function = message.Function;
            PacketType = message.PacketType;
            BizID = message.BizID;
            Head = message.Head.Copy();
            Body = message.Body.Copy();
            Batch.Clear();
            Batch.AddRange(message.Batch.Select(m => m.Clone()));
            return 0;
        }

        public void Clear()
        {
            Head = new CH5IRecord();
            Body = new CH5IRecord();
            Batch.Clear();
        }

        public string GetLastErrInfo() { return LastError; }

        public byte[] GetBuffer()
        {
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms, Encoding.UTF8))
            {
                w.Write(BizID); w.Write(Function); w.Write(PacketType);
                Write(w, Head);
                Write(w, Body);
                w.Flush();
                return ms.ToArray();
            }
        }

        public int SetBuffer(byte[] buffer, int length)
        {
            try
            {
                using (var r = new BinaryReader(new MemoryStream(buffer, 0, length), Encoding.UTF8))
                {
                    BizID = r.ReadInt32(); Function = r.ReadInt32(); PacketType = r.ReadInt32();
                    Head = Read(r);
                    Body = Read(r);
                }
                return 0;
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return -1;
            }
        }

        private static void Write(BinaryWriter w, CH5IRecord record)
        {
            w.Write(record.Order.Count);
            foreach (int tag in record.Order)
            {
                w.Write(tag);
                CH5IGroup g;
                if (record.Groups.TryGetValue(tag, out g))
                {
                    w.Write((byte)0);
                    w.Write(g.Records.Count);
                    foreach (var r in g.Records) Write(w, r);
                    continue;
                }
                var item = record.Items[tag];
                w.Write((byte)1);
                w.Write(item.Shift);
                w.Write(item.Values.Count);
                foreach (var v in item.Values)
                {
                    if (v is long) { w.Write((byte)1); w.Write((long)v); }
                    else if (v is double) { w.Write((byte)2); w.Write((double)v); }
                    else if (v is byte[]) { w.Write((byte)4); w.Write(((byte[])v).Length); w.Write((byte[])v); }
                    else { w.Write((byte)3); w.Write(Convert.ToString(v ?? "", CultureInfo.InvariantCulture)); }
                }
            }
        }

        private static CH5IRecord Read(BinaryReader r)
        {
            var record = new CH5IRecord();
            int n = r.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                int tag = r.ReadInt32();
                if (r.ReadByte() == 0)
                {
                    var g = record.SetGroup(tag);
                    int count = r.ReadInt32();
                    for (int j = 0; j < count; j++) g.Records.Add(Read(r));
                    continue;
                }
                var item = record.GetItem(tag);
                item.Shift = r.ReadInt32();
                int values = r.ReadInt32();
                for (int j = 0; j < values; j++)
                {
                    switch (r.ReadByte())
                    {
                        case 1: item.Values.Add(r.ReadInt64()); break;
                        case 2: item.Values.Add(r.ReadDouble()); break;
                        case 4: item.Values.Add(r.ReadBytes(r.ReadInt32())); break;
                        default: item.Values.Add(r.ReadString()); break;
                    }
                }
            }
            return record;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The answers of a batch request.</summary>
    public class CH5AnsBatch
    {
        private List<CH5IHsCommMessage> messages;

        internal CH5AnsBatch(List<CH5IHsCommMessage> messages)
        {
            this.messages = messages;
        }

        public int GetMessageCount() { return messages == null ? 0 : messages.Count; }

        public CH5IHsCommMessage GetMessage(int index)
        {
            return messages != null && index >= 0 && index < messages.Count ? messages[index] : null;
        }

        public void Release() { messages = null; }
    }
}
