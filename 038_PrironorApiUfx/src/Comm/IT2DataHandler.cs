using System;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>T2连接关闭</summary>
    public delegate void OnCloseEventHandler(object sender, EventArgs e);

    /// <summary>T2连接注册成功</summary>
    public delegate void OnRegisterEventHandler(object sender, EventArgs e);

    /// <summary>收到应答或推送</summary>
    public delegate void OnReceivedEventHandler(object sender, IT2ESBMessage esbmsg);

    /// <summary>消息处理完毕后回收</summary>
    public delegate void OnReceivedExceptionHandler(object sender, IT2ESBMessage esbmsg);

    /// <summary>心跳</summary>
    public delegate void OnHeartCallEventHandler(object sender);

    /// <summary>订阅主题推送</summary>
    public delegate void OnReceivedPubMsgEventHandler(int subscribeID, byte[] data, SubscribeRecvData recvData);

    /// <summary>订阅心跳</summary>
    public delegate void OnRecvTickMsgEventHandler(int subscribeID, string msg);

    /// <summary>
    /// T2 API连接管理
    /// </summary>
    public interface IT2DataHandler
    {
        event OnCloseEventHandler OnClose;
        event OnRegisterEventHandler OnRegister;
        event OnHeartCallEventHandler OnHeartCalled;
        Action<object, IT2ESBMessage> OnPublish { get; set; }
        bool IsConnected { get; }
        int ConnectStatus { get; }
        string RealAddress { get; }
        string SelfAddress { get; }
        string SelfMac { get; }
        void Init(T2Configuration config, string saveFile = "");
        void Connect(uint timeout = 10000);
        void ReConnect(uint timeout = 10000);
        void Disconnect();
        void SyncSend(ref IT2ESBMessage esbmsg, uint timeout = 10000);
        void AsyncSend(IT2ESBMessage esbmsg, OnReceivedEventHandler callback);
        IMC2Subscriber GetSubscriber(string name, int iTimeOut, int iInitRecvQLen, int iStepRecvQLen);
        string GetErrorMsg(int ErrorCode);
        string GetMCLastError();
        IT2ESBMessage GetT2Esbmsg(int functionNo = 0, int systemNo = -1, int subSystemNo = -1, int branchNo = -1, int companyNo = -1);
        void ReleaseT2Esbmsg(IT2ESBMessage esbmsg);
        IT2Packer GetT2Packer();
        IT2Packer GetT2Packer(int packerVersion);
        void ReleaseT2Packer(IT2Packer packer);
        IT2UnPacker GetT2UnPacker();
        IT2UnPacker GetT2UnPacker(int packerVersion);
        IT2UnPacker GetT2UnPacker(byte[] buffer);
        void ReleaseT2UnPacker(IT2UnPacker unpacker);
    }
}
