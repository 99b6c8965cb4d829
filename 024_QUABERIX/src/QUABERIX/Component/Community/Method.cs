/*
 * Lists HTTP verbs; each member's name is sent verbatim as the request method.
 */
namespace QUABERIX.Component.Community
{
    /// <summary>
    ///     HTTP请求方式
    /// </summary>
    internal enum Method
    {
        GET,

        POST,

        PUT,

        DELETE,

        HEAD,

        OPTIONS,

        PATCH,

        MERGE,
    }
}
