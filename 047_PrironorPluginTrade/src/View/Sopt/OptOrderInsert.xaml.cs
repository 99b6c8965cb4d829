/*
 * Order entry view with close-today support switched off on oiStandard.
 */
namespace Prironor.Plugin.Trade.View.Sopt
{
    public class OptOrderInsert : OrderInsert
    {
        public OptOrderInsert()
        {
            oiStandard.SupportCloseToday = false;
        }
    }
}
