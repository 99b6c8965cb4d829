using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Impl
{
    /// <summary>
    /// 可发送的请求
    /// </summary>
    public interface IRequestExec
    {
        int Execute(CommunicationHelper comm);
    }
}
