using System;
using System.Linq;

namespace Prironor.DataModel.Common {

    /// <summary>
    /// 站点配置
    /// </summary>
    public class StationConfig {

        /// <summary>
        /// 数据安全级别
        /// </summary>
        public string SafeLevel { get; set; }
        /// <summary>
        /// ClientID
        /// </summary>
        public String ClientId { get; set; }
        /// <summary>
        /// 通讯密码
        /// </summary>
        public string CommPwd { get; set; }

        /// <summary>
        /// 语言
        /// </summary>
        public string Lang { get; set; }
        /// <summary>
        /// 自动重连
        /// </summary>
        public string AutoReconnect { get; set; }
        /// <summary>
        /// 重连间隔时间
        /// </summary>
        public string AutoReconnectInterval { get; set; }
        /// <summary>
        /// 连接超时时间
        /// </summary>
        public string AutoReconnectTimeout { get; set; }
        /// <summary>
        /// 数据备份
        /// </summary>
        public string RecordMsg { get; set; }
        /// <summary>
        /// 备份大小
        /// </summary>
        public string RecordMsgSize { get; set; }
        /// <summary>
        /// 初始接受缓存大小
        /// </summary>
        public string InitRecvBufSize { get; set; }
        /// <summary>
        /// 初始发送缓存大小
        /// </summary>
        public string InitSendBufSize { get; set; }
        /// <summary>
        /// 发送队列大小
        /// </summary>
        public string SendQueueSize { get; set; }
        /// <summary>
        /// 站地址
        /// </summary>
        public string Ip { get; set; }
        /// <summary>
        /// 站点端口
        /// </summary>
        public string Port { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
    }

    /// <summary>
    /// 服务器配置类
    /// </summary>
    public class ServerConfig {
        /// <summary>
        /// 服务器key
        /// </summary>
        public string ServerKey {
            get { return GetParams("ServerKey"); }
            set { AddParams("ServerKey", value); }
        }
        /// <summary>
        /// 服务器用户名
        /// </summary>
        public string Name {
            get { return GetParams("Name"); }
            set { AddParams("Name", value); }
        }
        /// <summary>
        /// 券商代码
        /// </summary>
        public string BrokerID {
            get { return GetParams("BrokerID"); }
            set { AddParams("BrokerID", value); }
        }
        /// <summary>
        /// AppID
        /// </summary>
        public string AppID {
            get { return GetParams("AppID"); }
            set { AddParams("AppID", value); }
        }
        /// <summary>
        /// 产品授权编码
        /// </summary>
        public string AuthCode {
            get { return GetParams("AuthCode"); }
            set { AddParams("AuthCode", value); }
        }
        /// <summary>
        /// 量化服务器IP
        /// </summary>
        public string IP {
            get { return GetParams("IP"); }
            set { AddParams("IP", value); }
        }
        /// <summary>
        /// 行情服务器Key
        /// </summary>
        public string QuoteKey {
            // No setter exists, so this value only arrives through AddParams or Params with the
            // key "QuoteKey".
            get { return GetParams("QuoteKey"); }
        }
        /// <summary>
        /// 扩展行情Key
        /// </summary>
        public string ExtQuoteKey {
            // Like QuoteKey, this is filled only through AddParams or Params.
            get { return GetParams("ExtQuoteKey"); }
        }
        /// <summary>
        /// 配置文件路径
        /// </summary>
        public string ConfigPath {
            get { return GetParams("ConfigPath"); }
            set { AddParams("ConfigPath", value); }
        }
        /// <summary>
        /// License文件路径
        /// </summary>
        public string LicenseFile {
            get { return GetParams("LicenseFile"); }
            set { AddParams("LicenseFile", value); }
        }
        /// <summary>
        /// License编码
        /// </summary>
        public string LicenseNo {
            get { return GetParams("LicenseNo"); }
            set { AddParams("LicenseNo", value); }
        }

        /// <summary>
        /// 接入方式
        /// </summary>
        public RegisterType RegisterType {
            // The getter casts the first character of the stored text, and the setter stores the
            // enum value as that character.
            get { return this.GetRegisterType(); }
            set { AddParams("RegisterType", ((char)value).ToString()); }
        }
        /// <summary>
        /// 系统类型
        /// </summary>
        public SystemType SysType {
            // The getter casts the first character of the stored text, and the setter stores the
            // enum value as that character.
            get { return this.GetSystemType(); }
            set { AddParams("SysType", ((char)value).ToString()); }
        }
        /// <summary>
        /// 是否为交易端计算
        /// </summary>
        public bool TradeCalc {
            // The setter stores bool.ToString(), which is "True" or "False". The getter compares
            // that text case-sensitively with Utility.CURRACCT_YES.
            get { return this.GetTradeCalc(); }
            set { AddParams("TradeCalc", value.ToString()); }
        }

        /// <summary>
        /// 系统功能
        /// </summary>
        public SysAction SysAction {
            // The getter parses the stored text as an integer and yields 0 when parsing fails,
            // and the setter stores the enum's integer value as text.
            get { return this.GetSysAction(); }
            set { AddParams("SysAction", ((int)value).ToString()); }
        }

        private readonly System.Collections.Generic.Dictionary<string, string> paramDict;
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version {
            get { return GetParams("Version"); }
            set { AddParams("Version", value); }
        }
        /// <summary>
        /// 可用资金占比
        /// </summary>
        public string ProfitInAvailable {
            get { return GetParams("ProfitInAvailable"); }
            set { AddParams("ProfitInAvailable", value); }
        }

        /// <summary>
        /// 柜台模式
        /// </summary>
        public bool TellerMode {
            // The setter stores bool.ToString(), which is "True" or "False". The getter compares
            // that text with Utility.CURRACCT_YES, ignoring case.
            get { return this.GetTellerMode(); }
            set { AddParams("TellerMode", value.ToString()); }
        }
        /// <summary>
        /// 普通用户名
        /// </summary>
        public string User {
            get { return GetParams("User"); }
            set { AddParams("User", value); }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password {
            get { return GetParams("Password"); }
            set { AddParams("Password", value); }
        }
        /// <summary>
        /// 券商内部服务器代码
        /// </summary>
        public string CodeServer {
            get { return GetParams("CodeServer"); }
            set { AddParams("CodeServer", value); }
        }

        /// <summary>
        /// 服务器参数
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Params {
            // This returns the live dictionary, so writes made through it skip the blank-key check
            // in AddParams and show up in every typed property.
            get { return paramDict; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ServerConfig() {
            // The dictionary must be created before any property is assigned, because every setter
            // writes into it; swapping these two lines would make the SysAction assignment fail.
            this.paramDict = new System.Collections.Generic.Dictionary<string, string>();
            // This seeds a "SysAction" entry, so a new instance never starts with an empty
            // parameter list.
            this.SysAction = SysAction.Default;
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddParams(string key, string value) {
            // Null, empty or whitespace-only keys are silently ignored. Any other key overwrites
            // an existing entry, and a null value is stored as given.
            if (string.IsNullOrWhiteSpace(key))
                return;
            this.Params[key] = value;
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetParams(string key) {
            // A blank key returns string.Empty, but a missing key returns null, because
            // TryGetValue writes default(string) into value on a miss. Callers must handle both.
            var value = string.Empty;
            if (string.IsNullOrWhiteSpace(key))
                return value;
            Params.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// 获取拷贝类
        /// </summary>
        /// <returns></returns>
        public ServerConfig GetCopy() {
            // The new instance already holds the constructor's SysAction entry. The loop then
            // overwrites it with this instance's value whenever that key is present here.
            var cfg = new ServerConfig();
            // Only the key/value pairs are copied, so later changes to either dictionary do not
            // affect the other.
            foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair in this.Params)
                cfg.AddParams(keyValuePair.Key, keyValuePair.Value);

            return cfg;
        }
    }

    /// <summary>
    /// 升级服务器配置类
    /// </summary>
    public class UpdateServerConfig {
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string ServerAddr;
        /// <summary>
        /// 虚拟目录
        /// </summary>
        public string VirtualPath;
    }

    /// <summary>
    /// 本地命令配置
    /// </summary>
    public class LocalCmdConfig {
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LocalCmdConfig() {
            // "all" is the default version until a caller overrides it.
            this.Version = "all";
        }
    }

    /// <summary>
    /// 服务器配置扩展类
    /// </summary>
    public static class ServerConfigEx {
        /// <summary>
        /// 委托方式
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public static char GetEntrustType(this ServerConfig cfg) {
            // A missing or whitespace-only value defaults to '7'. Otherwise only the first
            // character is used; for example, "12" gives '1'.
            var obj = cfg.GetParams("EntrustTypeDefault");
            if (string.IsNullOrWhiteSpace(obj))
                return '7';

            return obj.FirstOrDefault();
        }

        /// <summary>
        /// 获取char参数
        /// </summary>
        /// <param name="cfg"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static char GetCharParam(this ServerConfig cfg, string key) {
            var obj = cfg.GetParams(key);
            // A missing or whitespace-only value gives '\0'. Leading spaces are not trimmed, so "
            // 3" gives ' ' rather than '3'.
            if (string.IsNullOrWhiteSpace(obj))
                return default(char);

            return obj.FirstOrDefault();
        }

        /// <summary>
        /// 系统类型
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public static SystemType GetSystemType(this ServerConfig cfg) {
            // The enum value is the character code of the first stored character. If the parameter
            // is absent, this cast is (SystemType)0.
            return (SystemType)GetCharParam(cfg, "SysType");
        }

        /// <summary>
        /// 是否为交易端计算
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public static bool GetTradeCalc(this ServerConfig cfg) {
            // This is an exact, case-sensitive comparison, unlike GetTellerMode. A missing key
            // (null) never matches.
            if (cfg.GetParams("TradeCalc") == Utility.CURRACCT_YES)
                return true;

            return false;
        }

        /// <summary>
        /// 柜台模式
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public static bool GetTellerMode(this ServerConfig cfg) {
            // This compares ignoring case, so "true" and "TRUE" count the same. A missing key
            // (null) does not match a non-null constant.
            if (string.Compare(cfg.GetParams("TellerMode"), Utility.CURRACCT_YES, true) == 0)
                return true;

            return false;
        }
        /// <summary>
        /// 获取业务类型
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public static BusiType GetBusinType(this ServerConfig cfg) {
            return ExTool.SystemType2BusiType(cfg.GetSystemType());
        }

        /// <summary>
        /// 判断当前系统功能
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public static SysAction GetSysAction(this ServerConfig cfg) {
            // Text that does not parse as an integer, such as an enum name, a missing value or an
            // overflow like "2147483648", becomes SysAction 0.
            return (SysAction)GetIntParam(cfg, "SysAction");
        }

        /// <summary>
        /// 获取整数参数
        /// </summary>
        /// <param name="cfg"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetIntParam(this ServerConfig cfg, string key) {
            var num = 0;
            // On failure TryParse sets num to 0, so the initial value is never what gets returned
            // in that case.
            int.TryParse(cfg.GetParams(key), out num);
            return num;
        }

        /// <summary>
        /// 接口模式
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public static ApiType GetApiType(this ServerConfig cfg) {
            // The enum value is the character code of the first stored character, or 0 if the
            // parameter is missing or blank.
            return (ApiType)GetCharParam(cfg, "ApiType");
        }

        /// <summary>
        /// 接入模式
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public static RegisterType GetRegisterType(this ServerConfig cfg) {
            // The enum value is the character code of the first stored character, or 0 if the
            // parameter is missing or blank.
            return (RegisterType)GetCharParam(cfg, "RegisterType");
        }
    }
}
