namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// UFX服务器配置参数名（与服务器配置的参数名一致）
    /// </summary>
    public static class ConstDefine
    {
        public const string UFX_SERVER_SERVERKEY = "ServerKey";
        public const string UFX_SERVER_NAME = "Name";
        public const string UFX_SERVER_IP = "IP";
        public const string UFX_SERVER_LICENSE_FILE = "LicenseFile";
    }
}
