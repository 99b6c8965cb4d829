using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// 请求消息：功能号及打包参数
    /// </summary>
    public interface IApiReq
    {
        int RequestID { get; set; }
        string OpStation { get; set; }
        int FunctionID { get; }
        void InitParams(IT2Packer packer, IT2DataHandler t2 = null);
    }

    /// <summary>
    /// 应答消息：从解包器读取
    /// </summary>
    public interface IApiRsp
    {
        int RequestID { get; set; }
        int ErrorNo { get; set; }
        string ErrorInfo { get; set; }
        void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null);
    }

    /// <summary>
    /// 订阅请求的合并方式
    /// </summary>
    public enum ReqMergeType
    {
        Default,
        Merge,
        MergeAdd,
        MergeDel,
    }

    /// <summary>
    /// 消息中心(620001)订阅请求
    /// </summary>
    public interface IApiMcReq
    {
        int RequestID { get; set; }
        string OpStation { get; set; }
        int IssueType { get; }
        int FunctionID { get; }
        List<string> list { get; set; }
        string GetKey();
        void Merge(IApiMcReq req, ReqMergeType mod);
        void InitParams(IT2Packer packer, IT2DataHandler t2 = null);
    }

    /// <summary>
    /// 主题订阅
    /// </summary>
    public interface ISubscriber
    {
        string TopicName();
        void InitFilter(IMC2SubscribeParameter param);
    }

    /// <summary>
    /// 应答回调
    /// </summary>
    public delegate void OnT2ReceivedEventHandler(CommunicationHelper sender, IT2ESBMessage esbmsg);
}
