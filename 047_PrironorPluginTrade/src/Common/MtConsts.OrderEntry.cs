namespace Prironor.Plugin.Trade
{
    public static partial class MtConsts
    {
        /// <summary>
        /// The local command version of the new mail layout, whose order tab is taller.
        /// </summary>
        public const string Layout_NewXhMail = "NewXhMail";
    }
}
