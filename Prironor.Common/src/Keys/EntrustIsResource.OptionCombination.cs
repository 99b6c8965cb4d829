namespace Prironor.Common.Keys
{
    /// <summary>
    /// Texts of the option combination order screens, passed through ResourceUtility.LoadString.
    /// </summary>
    public static partial class EntrustIsResource
    {
        public const string TRADERECONFIRM = "委托确认";
        public const string SH = "上交所";
        public const string SZ = "深交所";
    }
}
