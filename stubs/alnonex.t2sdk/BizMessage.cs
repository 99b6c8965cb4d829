// Stand-in for the alnonex.t2sdk library: the business message that travels on a T2 connection.
using System;
using System.IO;
using System.Text;

namespace alnonex.t2sdk
{
    /// <summary>Packet types of a business message.</summary>
    public enum BizMessagePacketType
    {
        BIZ_MESSAGE_REQUEST = 0,
        BIZ_MESSAGE_ANSWER = 1,
    }

    /// <summary>Routing information (sender or target) of a message.</summary>
    public class CT2RouteInfo
    {
    }

    /// <summary>Extra answer data handed to OnReceivedBizEx.</summary>
    public class CT2RespondData
    {
    }

    /// <summary>A business message: header numbers, key info and content bodies.</summary>
    public class CT2BizMessage : IDisposable
    {
        private int packetType, packetId, function, issueType, returnCode, errorNo;
        private int systemNo, subSystemNo, branchNo, companyId, senderId;
        private string errorInfo = "";
        private byte[] keyInfo;
        private byte[] content;
        private CT2RouteInfo sendInfo = new CT2RouteInfo();
        private CT2RouteInfo targetInfo = new CT2RouteInfo();
        private readonly NativeBuffer buffNative = new NativeBuffer();
        private readonly NativeBuffer keyNative = new NativeBuffer();
        private readonly NativeBuffer contentNative = new NativeBuffer();

        public int GetPacketType() { return packetType; }
        public void SetPacketType(int v) { packetType = v; }
        public int GetPacketId() { return packetId; }
        public void SetPacketId(int v) { packetId = v; }
        public int GetFunction() { return function; }
        public void SetFunction(int v) { function = v; }
        public int GetIssueType() { return issueType; }
        public void SetIssueType(int v) { issueType = v; }
        public int GetReturnCode() { return returnCode; }
        public void SetReturnCode(int v) { returnCode = v; }
        public int GetErrorNo() { return errorNo; }
        public void SetErrorNo(int v) { errorNo = v; }
        public string GetErrorInfo() { return errorInfo; }
        public void SetErrorInfo(string v) { errorInfo = v ?? ""; }
        public int GetSystemNo() { return systemNo; }
        public void SetSystemNo(int v) { systemNo = v; }
        public int GetSubSystemNo() { return subSystemNo; }
        public void SetSubSystemNo(int v) { subSystemNo = v; }
        public int GetBranchNo() { return branchNo; }
        public void SetBranchNo(int v) { branchNo = v; }
        public int GetCompanyID() { return companyId; }
        public void SetCompanyID(int v) { companyId = v; }
        public int GetSenderId() { return senderId; }
        public void SetSenderId(int v) { senderId = v; }
        public void SetSendInfo(CT2RouteInfo info) { sendInfo = info ?? new CT2RouteInfo(); }
        public void SetTargetInfo(CT2RouteInfo info) { targetInfo = info ?? new CT2RouteInfo(); }

        /// <summary>Managed bodies, for the connection and the server.</summary>
        internal byte[] KeyInfo { get { return keyInfo; } set { keyInfo = value; } }
        internal byte[] Content { get { return content; } set { content = value; } }

        public unsafe void SetKeyInfo(byte* data, int len) { keyInfo = NativeBuffer.Copy(data, len); }
        public unsafe void* GetKeyInfo(int* len) { *len = keyInfo?.Length ?? 0; return keyNative.Set(keyInfo); }
        public unsafe void SetContent(byte* data, int len) { content = NativeBuffer.Copy(data, len); }
        public unsafe void* GetContent(int* len) { *len = content?.Length ?? 0; return contentNative.Set(content); }

        /// <summary>The whole message as one buffer.</summary>
        public unsafe void* GetBuff(int* len)
        {
            byte[] b = ToBytes();
            *len = b.Length;
            return buffNative.Set(b);
        }

        /// <summary>Loads the whole message from a buffer made by GetBuff; 0 when it was read.</summary>
        public unsafe int SetBuff(byte* data, int len)
        {
            return FromBytes(NativeBuffer.Copy(data, len)) ? 0 : -1;
        }

        /// <summary>Turns a request into its answer: same function, packet and sender, answer type.</summary>
        public int ChangeReq2AnsMessage()
        {
            packetType = (int)BizMessagePacketType.BIZ_MESSAGE_ANSWER;
            return 0;
        }

        public void ReSet()
        {
            packetType = packetId = function = issueType = returnCode = errorNo = senderId = 0;
            systemNo = subSystemNo = branchNo = companyId = 0;
            errorInfo = "";
            keyInfo = null;
            content = null;
        }

        internal byte[] ToBytes()
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms, Encoding.UTF8);
            foreach (int v in new[] { packetType, packetId, function, issueType, returnCode, errorNo, systemNo, subSystemNo, branchNo, companyId, senderId })
            {
                w.Write(v);
            }
            w.Write(errorInfo ?? "");
            WriteBytes(w, keyInfo);
            WriteBytes(w, content);
            w.Flush();
            return ms.ToArray();
        }

        internal bool FromBytes(byte[] b)
        {
            try
            {
                var r = new BinaryReader(new MemoryStream(b), Encoding.UTF8);
                packetType = r.ReadInt32(); packetId = r.ReadInt32(); function = r.ReadInt32(); issueType = r.ReadInt32();
                returnCode = r.ReadInt32(); errorNo = r.ReadInt32(); systemNo = r.ReadInt32(); subSystemNo = r.ReadInt32();
                branchNo = r.ReadInt32(); companyId = r.ReadInt32(); senderId = r.ReadInt32();
                errorInfo = r.ReadString();
                keyInfo = ReadBytes(r);
                content = ReadBytes(r);
                return true;
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }

        private static void WriteBytes(BinaryWriter w, byte[] b)
        {
            w.Write(b == null ? -1 : b.Length);
            if (b != null) w.Write(b);
        }

        private static byte[] ReadBytes(BinaryReader r)
        {
            int n = r.ReadInt32();
            return n < 0 ? null : r.ReadBytes(n);
        }

        public void Dispose()
        {
            buffNative.Free();
            keyNative.Free();
            contentNative.Free();
        }
    }
}
