// Stand-in for the alnonex.t2sdk library: the T2 packer and unpacker (fields, rows, datasets).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace alnonex.t2sdk
{
    /// <summary>One column of a dataset: name, type letter, width and scale.</summary>
    internal class T2Column
    {
        public string Name;
        public sbyte Type;
        public int Width;
        public int Scale;
    }

    /// <summary>One named dataset (table) of a package.</summary>
    internal class T2Dataset
    {
        public string Name = "";
        public int ReturnCode;
        public List<T2Column> Columns = new List<T2Column>();
        public List<object[]> Rows = new List<object[]>();

        public int FindCol(string name)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                if (string.Equals(Columns[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }
    }

    /// <summary>Binary layout of a package: a 20 byte header, then each dataset with its columns and rows.</summary>
    internal static class T2PackFormat
    {
        private static readonly byte[] Magic = { (byte)'T', (byte)'2', (byte)'P', (byte)'K' };

        public static byte[] Write(List<T2Dataset> sets, int version)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms, Encoding.UTF8);
            w.Write(Magic);
            w.Write(version);
            w.Write(sets.Count);
            w.Write(0L);
            foreach (var ds in sets)
            {
                w.Write(ds.Name ?? "");
                w.Write(ds.ReturnCode);
                w.Write(ds.Columns.Count);
                foreach (var c in ds.Columns)
                {
                    w.Write(c.Name ?? "");
                    w.Write(c.Type);
                    w.Write(c.Width);
                    w.Write(c.Scale);
                }
                w.Write(ds.Rows.Count);
                foreach (var row in ds.Rows)
                {
                    for (int i = 0; i < ds.Columns.Count; i++)
                    {
                        WriteCell(w, ds.Columns[i].Type, i < row.Length ? row[i] : null);
                    }
                }
            }
            w.Flush();
            return ms.ToArray();
        }

        public static List<T2Dataset> Read(byte[] data, out int version)
        {
            version = 0;
            if (data == null || data.Length < 20) return null;
            for (int i = 0; i < 4; i++)
            {
                if (data[i] != Magic[i]) return null;
            }
            try
            {
                var r = new BinaryReader(new MemoryStream(data), Encoding.UTF8);
                r.ReadBytes(4);
                version = r.ReadInt32();
                int count = r.ReadInt32();
                r.ReadInt64();
                var sets = new List<T2Dataset>();
                for (int d = 0; d < count; d++)
                {
                    var ds = new T2Dataset { Name = r.ReadString(), ReturnCode = r.ReadInt32() };
                    int cols = r.ReadInt32();
                    for (int i = 0; i < cols; i++)
                    {
                        ds.Columns.Add(new T2Column { Name = r.ReadString(), Type = r.ReadSByte(), Width = r.ReadInt32(), Scale = r.ReadInt32() });
                    }
                    int rows = r.ReadInt32();
                    for (int n = 0; n < rows; n++)
                    {
                        var row = new object[cols];
                        for (int i = 0; i < cols; i++) row[i] = ReadCell(r, ds.Columns[i].Type);
                        ds.Rows.Add(row);
                    }
                    sets.Add(ds);
                }
                return sets;
            }
            catch (EndOfStreamException)
            {
                return null;
            }
        }

        private static void WriteCell(BinaryWriter w, sbyte type, object v)
        {
            w.Write(v != null);
            if (v == null) return;
            switch ((char)type)
            {
                case 'I': case 'L': w.Write((int)v); break;
                case 'C': w.Write((sbyte)v); break;
                case 'F': case 'D': w.Write((double)v); break;
                case 'R': var b = (byte[])v; w.Write(b.Length); w.Write(b); break;
                default: w.Write((string)v); break;
            }
        }

        private static object ReadCell(BinaryReader r, sbyte type)
        {
            if (!r.ReadBoolean()) return null;
            switch ((char)type)
            {
                case 'I': case 'L': return r.ReadInt32();
                case 'C': return r.ReadSByte();
                case 'F': case 'D': return r.ReadDouble();
                case 'R': return r.ReadBytes(r.ReadInt32());
                default: return r.ReadString();
            }
        }

        /// <summary>Stores a value in the form its column type keeps.</summary>
        public static object Convert(object v, sbyte type)
        {
            if (v == null) return null;
            switch ((char)type)
            {
                case 'I': case 'L': return ToInt(v);
                case 'C': return ToChar(v);
                case 'F': case 'D': return ToDouble(v);
                case 'R': return v is byte[] b ? b : Encoding.UTF8.GetBytes(ToStr(v));
                default: return ToStr(v);
            }
        }

        public static string ToStr(object v)
        {
            switch (v)
            {
                case null: return "";
                case string s: return s;
                case sbyte c: return c == 0 ? "" : ((char)(byte)c).ToString();
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case byte[] b: return Encoding.UTF8.GetString(b);
                default: return System.Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        public static int ToInt(object v)
        {
            switch (v)
            {
                case int i: return i;
                case double d: return (int)d;
                case sbyte c: return c >= '0' && c <= '9' ? c - '0' : c;
                default:
                    string s = ToStr(v);
                    if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n)) return n;
                    return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double f) ? (int)f : 0;
            }
        }

        public static double ToDouble(object v)
        {
            switch (v)
            {
                case double d: return d;
                case int i: return i;
                default:
                    return double.TryParse(ToStr(v), NumberStyles.Float, CultureInfo.InvariantCulture, out double f) ? f : 0;
            }
        }

        public static sbyte ToChar(object v)
        {
            if (v is sbyte c) return c;
            string s = ToStr(v);
            return s.Length == 0 ? (sbyte)0 : (sbyte)s[0];
        }
    }

    /// <summary>Unmanaged copy of a byte array, for the pointer-returning calls.</summary>
    internal class NativeBuffer
    {
        private IntPtr ptr;
        public int Length { get; private set; }

        public unsafe void* Set(byte[] data)
        {
            Free();
            if (data == null || data.Length == 0) return null;
            ptr = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, ptr, data.Length);
            Length = data.Length;
            return ptr.ToPointer();
        }

        public void Free()
        {
            if (ptr != IntPtr.Zero) Marshal.FreeHGlobal(ptr);
            ptr = IntPtr.Zero;
            Length = 0;
        }

        ~NativeBuffer() { Free(); }

        public static unsafe byte[] Copy(void* p, int len)
        {
            if (p == null || len <= 0) return new byte[0];
            var b = new byte[len];
            Marshal.Copy(new IntPtr(p), b, 0, len);
            return b;
        }
    }

    /// <summary>
    /// Packer: fields first, then values in field order row after row; NewDataset appends another table.
    /// </summary>
    public class CT2Packer : IDisposable
    {
        private readonly int version;
        private List<T2Dataset> sets = new List<T2Dataset>();
        private List<object> pending = new List<object>();
        private byte[] packed;

        public CT2Packer(int version)
        {
            this.version = version;
        }

        private T2Dataset Current => sets.Count == 0 ? null : sets[sets.Count - 1];

        public void BeginPack()
        {
            BeginPackEx("");
        }

        public void BeginPackEx(string datasetName)
        {
            sets = new List<T2Dataset> { new T2Dataset { Name = datasetName ?? "" } };
            pending = new List<object>();
            packed = null;
        }

        public int NewDataset(string datasetName, int returnCode)
        {
            FlushRow();
            sets.Add(new T2Dataset { Name = datasetName ?? "", ReturnCode = returnCode });
            return sets.Count - 1;
        }

        public int AddField(string name, sbyte type, int width, int scale)
        {
            var ds = Current;
            if (ds == null || string.IsNullOrEmpty(name)) return -1;
            if (ds.Rows.Count > 0 || pending.Count > 0) return -2;
            ds.Columns.Add(new T2Column { Name = name, Type = type, Width = width, Scale = scale });
            return 0;
        }

        private int AddValue(object v)
        {
            var ds = Current;
            if (ds == null || ds.Columns.Count == 0) return -3;
            pending.Add(TrimTo(T2PackFormat.Convert(v, ds.Columns[pending.Count].Type), ds.Columns[pending.Count]));
            if (pending.Count == ds.Columns.Count) FlushRow();
            return 0;
        }

        private static object TrimTo(object v, T2Column col)
        {
            if (v is string s && col.Width > 0 && s.Length > col.Width) return s.Substring(0, col.Width);
            if (v is double d && (char)col.Type == 'F' && col.Scale >= 0 && col.Scale < 16) return Math.Round(d, col.Scale);
            return v;
        }

        private void FlushRow()
        {
            var ds = Current;
            if (ds == null || pending.Count == 0) return;
            var row = new object[ds.Columns.Count];
            pending.CopyTo(row);
            ds.Rows.Add(row);
            pending.Clear();
        }

        public int AddStr(string value) { return AddValue(value); }
        public int AddInt(int value) { return AddValue(value); }
        public int AddDouble(double value) { return AddValue(value); }
        public int AddChar(sbyte value) { return AddValue(value); }
        public int AddRawEx(byte[] value) { return AddValue(value); }

        public void EndPack()
        {
            FlushRow();
            packed = T2PackFormat.Write(sets, version);
        }

        public unsafe void SetBuffer(byte* buffer, int length, int totalLength)
        {
            // The packer keeps its own growing memory; a caller's buffer only hints the size.
        }

        public byte[] GetPackBufEx() { return packed; }
        public int GetPackLen() { return packed?.Length ?? 0; }
        public int GetPackBufSize() { return packed?.Length ?? 0; }
        public int GetVersion() { return version; }

        public void Dispose()
        {
            sets.Clear();
            packed = null;
        }
    }

    /// <summary>Unpacker: a cursor over the rows of the current dataset.</summary>
    public class CT2UnPacker : IDisposable
    {
        private byte[] data;
        private List<T2Dataset> sets;
        private int version;
        private int current;
        private int row;
        private bool wasNull;
        private readonly NativeBuffer native = new NativeBuffer();

        public CT2UnPacker(byte[] buffer)
        {
            if (Open(buffer) != 0) throw new ArgumentException("not a T2 package");
        }

        public unsafe CT2UnPacker(void* buffer, uint length)
            : this(NativeBuffer.Copy(buffer, (int)length))
        {
        }

        /// <summary>Opens a package; an absent buffer opens as one empty dataset.</summary>
        public int Open(byte[] buffer)
        {
            List<T2Dataset> read;
            int ver = 2;
            if (buffer == null || buffer.Length == 0)
            {
                read = new List<T2Dataset> { new T2Dataset() };
                buffer = T2PackFormat.Write(read, ver);
            }
            else
            {
                read = T2PackFormat.Read(buffer, out ver);
                if (read == null) return -1;
                if (read.Count == 0) read.Add(new T2Dataset());
            }
            data = buffer;
            sets = read;
            version = ver;
            current = 0;
            row = 0;
            return 0;
        }

        private T2Dataset Ds => sets[current];

        private object Cell(int col)
        {
            wasNull = true;
            if (col < 0 || col >= Ds.Columns.Count || row < 0 || row >= Ds.Rows.Count) return null;
            object v = Ds.Rows[row][col];
            wasNull = v == null;
            return v;
        }

        public int GetColCount() { return Ds.Columns.Count; }
        public uint GetRowCount() { return (uint)Ds.Rows.Count; }
        public int GetDatasetCount() { return sets.Count; }
        public string GetDatasetName() { return Ds.Name; }
        public int GetVersion() { return version; }
        public uint GetPackLen() { return (uint)data.Length; }
        public unsafe void* GetPackBuf() { return native.Set(data); }
        public int WasNull() { return wasNull ? 1 : 0; }
        public int IsEOF() { return row >= Ds.Rows.Count ? 1 : 0; }
        public int IsEmpty() { return Ds.Rows.Count == 0 ? 1 : 0; }

        public void First() { row = 0; }
        public void Last() { row = Math.Max(0, Ds.Rows.Count - 1); }
        /// <summary>Rows are numbered from 1.</summary>
        public void Go(int nRow) { row = nRow - 1; }
        public void Next() { if (row < Ds.Rows.Count) row++; }

        public int SetCurrentDataset(string name)
        {
            for (int i = 0; i < sets.Count; i++)
            {
                if (string.Equals(sets[i].Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    current = i;
                    row = 0;
                    return 1;
                }
            }
            return 0;
        }

        public int SetCurrentDatasetByIndex(int index)
        {
            if (index < 0 || index >= sets.Count) return 0;
            current = index;
            row = 0;
            return 1;
        }

        public int FindColIndex(string name) { return Ds.FindCol(name); }
        public string GetColName(int col) { return col >= 0 && col < Ds.Columns.Count ? Ds.Columns[col].Name : null; }
        public sbyte GetColType(int col) { return col >= 0 && col < Ds.Columns.Count ? Ds.Columns[col].Type : (sbyte)0; }
        public int GetColWidth(int col) { return col >= 0 && col < Ds.Columns.Count ? Ds.Columns[col].Width : 0; }
        public int GetColScale(int col) { return col >= 0 && col < Ds.Columns.Count ? Ds.Columns[col].Scale : 0; }

        public int GetIntByIndex(int col) { var v = Cell(col); return v == null ? 0 : T2PackFormat.ToInt(v); }
        public sbyte GetCharByIndex(int col) { var v = Cell(col); return v == null ? (sbyte)0 : T2PackFormat.ToChar(v); }
        public string GetStrByIndex(int col) { var v = Cell(col); return v == null ? "" : T2PackFormat.ToStr(v); }
        public double GetDoubleByIndex(int col) { var v = Cell(col); return v == null ? 0 : T2PackFormat.ToDouble(v); }
        public byte[] GetRawByIndexEx(int col) { var v = Cell(col); return v == null ? null : (byte[])T2PackFormat.Convert(v, (sbyte)'R'); }

        public void Dispose()
        {
            native.Free();
        }
    }
}
