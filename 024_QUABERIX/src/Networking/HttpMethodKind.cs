namespace Networking
{
    /// <summary>
    /// HTTP method of a RequestBuilder; RequestSender sends the name upper-cased as the request's verb.
    /// </summary>
    internal enum HttpMethodKind
    {
        Get,
        Post,
    }
}
