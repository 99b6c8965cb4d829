// Stand-in for the alnonex.t2sdk library: frames exchanged between a connection and the T2 server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace alnonex.t2sdk
{
    /// <summary>
    /// A frame is a 4 byte length, a kind byte and a payload. Kinds: a business message (with its send handle),
    /// a topic subscribe and its acknowledgement, a cancel, and a published topic message.
    /// </summary>
    internal static class T2Wire
    {
        public const byte Biz = 1;
        public const byte Subscribe = 2;
        public const byte SubscribeAck = 3;
        public const byte Cancel = 4;
        public const byte Publish = 5;

        public static void Send(Stream s, object writeLock, byte kind, Action<BinaryWriter> body)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms, Encoding.UTF8);
            w.Write(kind);
            body(w);
            w.Flush();
            byte[] payload = ms.ToArray();
            lock (writeLock)
            {
                s.Write(BitConverter.GetBytes(payload.Length), 0, 4);
                s.Write(payload, 0, payload.Length);
                s.Flush();
            }
        }

        /// <summary>Reads one frame; null at the end of the stream.</summary>
        public static BinaryReader Read(Stream s, out byte kind)
        {
            kind = 0;
            byte[] head = ReadExactly(s, 4);
            if (head == null) return null;
            byte[] payload = ReadExactly(s, BitConverter.ToInt32(head, 0));
            if (payload == null || payload.Length == 0) return null;
            kind = payload[0];
            return new BinaryReader(new MemoryStream(payload, 1, payload.Length - 1), Encoding.UTF8);
        }

        private static byte[] ReadExactly(Stream s, int n)
        {
            var b = new byte[n];
            int got = 0;
            while (got < n)
            {
                int k = s.Read(b, got, n - got);
                if (k <= 0) return null;
                got += k;
            }
            return b;
        }

        public static void WriteBytes(BinaryWriter w, byte[] b)
        {
            w.Write(b?.Length ?? 0);
            if (b != null) w.Write(b);
        }

        public static byte[] ReadBytes(BinaryReader r)
        {
            return r.ReadBytes(r.ReadInt32());
        }

        public static void WritePairs(BinaryWriter w, List<KeyValuePair<string, string>> pairs)
        {
            w.Write(pairs.Count);
            foreach (var p in pairs)
            {
                w.Write(p.Key ?? "");
                w.Write(p.Value ?? "");
            }
        }

        public static List<KeyValuePair<string, string>> ReadPairs(BinaryReader r)
        {
            int n = r.ReadInt32();
            var list = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < n; i++) list.Add(new KeyValuePair<string, string>(r.ReadString(), r.ReadString()));
            return list;
        }
    }
}
