namespace CommonDataInterfaceCenter
{
    public class CommonBaseTypes
    {
        /// <summary>
        /// The price a strategy window fills in, in the order of its price type list.
        /// </summary>
        public enum CPRefreashMarketInfoFlag
        {
            /// <summary>对手价</summary>
            FANGZHAN = 0,
            /// <summary>最新价</summary>
            XINJIA = 1,
            /// <summary>挂单价</summary>
            SHOUWEIJIA = 2
        }

        /// <summary>
        /// Which accounts the login window asks for.
        /// </summary>
        public static class LoginOptionType
        {
            public const int Option_Only = 2;
        }
    }

    /// <summary>
    /// A line of the delta hedge log.
    /// </summary>
    public class LogModel
    {
        public string LogTime { get; set; }

        public string LogContent { get; set; }

        /// <summary>
        /// The hedge stops after this line.
        /// </summary>
        public bool NeedStop { get; set; }
    }
}
