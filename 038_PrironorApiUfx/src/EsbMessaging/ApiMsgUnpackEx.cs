/*
 * Defines the callback signature for handlers that receive IT2ESBMessage objects.
 */
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;

namespace EsbMessaging
{
    /// <summary>
    /// Internal, so only code in this assembly can use this delegate type.
    /// </summary>
    internal delegate void EsbMessageHandler(object sender, IT2ESBMessage esbmsg);
}
