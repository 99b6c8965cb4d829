namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Property names raised in change notices; each equals the property it names.
    /// </summary>
    public static class KLineConstHelper
    {
        public const string Value_IsAccChecked = "IsAccChecked";
        public const string Value_SvrConfig = "SvrConfig";
        public const string Value_InputAccount = "InputAccount";
        public const string Value_AccPwd = "AccPwd";
    }
}
