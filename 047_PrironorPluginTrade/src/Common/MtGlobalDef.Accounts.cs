namespace Prironor.Plugin.Trade
{
    public static partial class MtGlobalDef
    {
        /// <summary>
        /// Login name of the root account, whose balance view lists the funds of every account.
        /// </summary>
        public const string ROOT_LOGIN_NAME = "root";
    }
}
