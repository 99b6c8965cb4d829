namespace Prironor.DataModel.Common
{
    public static class Utility
    {
        /// <summary>
        /// Text a yes/no server parameter holds when set: the form bool.ToString() writes.
        /// </summary>
        public const string CURRACCT_YES = "True";
    }
}
