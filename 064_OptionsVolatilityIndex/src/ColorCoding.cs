/*
 * Enumerates two colour-coding choices, ByLights and ByGradientY, with no behaviour attached.
 */
namespace OptionsVolatilityIndex
{
    public enum ColorCoding
    {
        ByLights,
        ByGradientY
    }
}
