namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// HTTP请求方法(名称即方法的文本)
    /// </summary>
    public enum MethodType
    {
        GET,
        POST
    }
}
