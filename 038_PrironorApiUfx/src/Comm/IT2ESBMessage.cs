using System;
using alnonex.t2sdk;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// T2 业务消息
    /// </summary>
    public interface IT2ESBMessage : IDisposable
    {
        CT2BizMessage BizMsg { get; }
        int PacketID { get; set; }
        int FunctionID { get; set; }
        int IssueType { get; set; }
        int ReturnCode { get; set; }
        int ErrorNo { get; set; }
        string ErrorInfo { get; set; }
        int SystemNo { get; set; }
        int SubSystemNo { get; set; }
        int BranchNo { get; set; }
        int CompanyNo { get; set; }
        int SenderID { get; set; }
        void SetBuffer(byte[] messageBuffer);
        byte[] GetBuffer();
        void SetKeyInfo(byte[] messageBuffer);
        byte[] GetKeyInfo();
        void SetContent(byte[] messageBuffer);
        byte[] GetContent();
        void ReSet();
    }
}
