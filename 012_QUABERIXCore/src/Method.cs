/*
 * HTTP verbs for a Request; HttpCaller sends the member name as method.
 */
namespace QUABERIX.Core
{
    /// <summary>
    /// 메서드
    /// </summary>
    public enum Method
    {
        Get,
        Post,
        Put,
        Patch,
        Delete,
        Head,
        Options,
        Connect,
        Trace,
    }
}
