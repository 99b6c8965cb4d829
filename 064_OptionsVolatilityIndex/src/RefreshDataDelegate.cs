/*
 * Callback type whose integer argument selects which kind of data the receiver should refresh.
 */
namespace OptionsVolatilityIndex
{
    public delegate void RefreshDataDelegate(int type);
}
