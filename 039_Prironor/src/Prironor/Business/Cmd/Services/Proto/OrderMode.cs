/*
 * Protobuf enum for order mode, with Percent as 0 and Volume as 1, keeping their original proto
 * names.
 */
namespace Prironor.Business.Cmd.Services.Proto
{
    public enum OrderMode
    {
        [Google.Protobuf.Reflection.OriginalNameAttribute("Percent")]
        Percent,
        [Google.Protobuf.Reflection.OriginalNameAttribute("Volume")]
        Volume
    }
}
