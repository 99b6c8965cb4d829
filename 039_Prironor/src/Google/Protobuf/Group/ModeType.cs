/*
 * Protobuf enum with two modes, Ratio as 0 and Weight as 1, under their original proto names.
 */
namespace Google.Protobuf.Group
{
    public enum ModeType
    {
        [Google.Protobuf.Reflection.OriginalNameAttribute("RATIO")]
        Ratio,
        [Google.Protobuf.Reflection.OriginalNameAttribute("WEIGHT")]
        Weight
    }
}
