namespace Quote.DataAccessCenter.CommonTypes.FutureOptionTypes
{
    /// <summary>
    /// An expiry of an option series as the expiry selectors list it.
    /// </summary>
    public class HSQCOptionExpiration
    {
        /// <summary>
        /// 到期日 yyyyMMdd
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        /// 到期月份的显示文字
        /// </summary>
        public string Month { get; set; }

        public bool IsChecked { get; set; }
    }
}
