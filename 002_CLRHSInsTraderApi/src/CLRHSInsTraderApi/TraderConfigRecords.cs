using System.Runtime.InteropServices;

namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Extra start-up block handed to Init as raw bytes by the Kingdom (SKS) builds: the
    /// authentication centre, the account, its password and the keyboard code. Fixed-width ANSI
    /// fields, as wide as the matching fields of the other records.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class TALBERIAInsGMConfigField
    {
        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string SksServer { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = 19)]
        public string SksUser { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string SksPassword { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string SksPin { get; set; }
    }

    /// <summary>
    /// Extra start-up block handed to Init as raw bytes by the UFT 4.0 build: operator, password,
    /// terminal authentication, exchange and session.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class TALBERIAInsUFT4ConfigField
    {
        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = 19)]
        public string OperatorID { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string Password { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string AppID { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string AuthCode { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string ExchangeID { get; set; }

        public int SessionID { get; set; }
    }
}
