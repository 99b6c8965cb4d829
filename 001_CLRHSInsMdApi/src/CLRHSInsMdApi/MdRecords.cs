namespace CLRHSInsMdApi
{
    /// <summary>
    /// Error code and message of a reply; ErrorID 0 means success.
    /// </summary>
    public class TALBERIAInsRspInfoField
    {
        public int ErrorID { get; set; }

        public string ErrorMsg { get; set; }
    }

    /// <summary>
    /// Login request of the market data session.
    /// </summary>
    public class TALBERIAInsReqOperLoginField
    {
        public string BrokerID { get; set; }

        public string OperatorID { get; set; }

        public string Password { get; set; }

        public string UserApplicationInfo { get; set; }
    }

    /// <summary>
    /// Login reply: who logged in, the trading day and the session the front assigned.
    /// </summary>
    public class TALBERIAInsRspOperLoginField
    {
        public string BrokerID { get; set; }

        public int BranchID { get; set; }

        public string OperatorID { get; set; }

        public string UserName { get; set; }

        public int TradingDay { get; set; }

        public int PreTradingDay { get; set; }

        public sbyte BillConfirmFlag { get; set; }

        public int FrontID { get; set; }

        public int SessionID { get; set; }

        public string MaxOrderRef { get; set; }

        public string UserApplicationInfo { get; set; }

        public string RiskLevel { get; set; }

        public string LastMacAddress { get; set; }

        public string LastIPAddress { get; set; }

        public int LastLoginTime { get; set; }

        public sbyte PasswordRiskType { get; set; }
    }

    /// <summary>
    /// Logout reply; it carries no fields, its presence tells the logout went through.
    /// </summary>
    public class TALBERIAInsRspOperLogoutField
    {
    }

    /// <summary>
    /// Account query reply.
    /// </summary>
    public class TALBERIAInsRspQryAccountField
    {
        public int BranchID { get; set; }

        public string AccountID { get; set; }

        public string UserName { get; set; }

        public sbyte AssetProperty { get; set; }
    }

    /// <summary>
    /// One instrument to subscribe to or unsubscribe from.
    /// </summary>
    public class TALBERIAInsReqDepthMarketDataField
    {
        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }
    }

    /// <summary>
    /// Start-up settings handed to Init: configuration and licence files, and the communication
    /// security settings.
    /// </summary>
    public class TALBERIAInsConfigField
    {
        public string ConfigPath { get; set; }

        public string LicenseFile { get; set; }

        public string LicenseNo { get; set; }

        public string SafeLevel { get; set; }

        public string CommPwd { get; set; }

        public string SslVersion { get; set; }

        public string CertFile { get; set; }

        public string CertPwd { get; set; }
    }
}
