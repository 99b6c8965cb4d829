/*
 * Wraps a CT2Configinterface object and exposes its settings as typed properties, each reading and
 * writing one fixed section and key pair through four private helpers. The constructor creates the
 * wrapped object and immediately writes a full set of defaults, so a new instance is already
 * populated before any setter, Load or Save call. Once Dispose or the finalizer has nulled
 * mgrConfig, the helpers quietly become no-ops: setters do nothing, string getters return null,
 * integer getters return their fallback of 0, Save does nothing, and only Load throws. ErrorLog is
 * the one property kept in a local field rather than in the wrapped configuration.
 */
using System;
using alnonex.t2sdk;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 恒生配置管理类
    /// </summary>
    public class T2Configuration : IDisposable
    {
        /// <summary>
        /// Every config-backed property, Save and Load go through this object; it is public and may
        /// be replaced or nulled from outside, which is why each helper null-checks it on every
        /// call.
        /// </summary>
        public CT2Configinterface mgrConfig;
        /// <summary>
        /// Backing store for ErrorLog only; it is never written to or read from mgrConfig, so Save
        /// does not persist it and Load does not change it.
        /// </summary>
        private char _errorLog;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T2Configuration() : base()
        {
            // The wrapped object must exist before InitClient runs, because every default below is
            // written through it via the property setters.
            mgrConfig = new CT2Configinterface();
            // Runs on every construction, so a later Load or property assignment is what replaces
            // these values.
            InitClient();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~T2Configuration()
        {
            // Dispose leaves mgrConfig null, so when both run, the null-conditional call here
            // skips a second Dispose on the wrapped object.
            mgrConfig?.Dispose();
            mgrConfig = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitClient()
        {
            // Each assignment goes through a property setter into SetString or SetInt, landing in
            // the matching section and key of mgrConfig; ProxyPort is the only config-backed
            // property not assigned here.
            LoginName = "";
            LicenseNo = "";
            LicenseDir = "";
            // LicenseFile gets a non-empty default while LicenseNo and LicenseDir stay empty
            // strings.
            LicenseFile = "license.dat";
            Servers = string.Empty;
            // Both socket buffer sizes start at 1024 and the send queue at 10000; these are
            // written as plain integers with no range check in this class.
            InitRecvBufSize = 1024;
            InitSendBufSize = 1024;
            SendQueueSize = 10000;
            Lang = 2052;
            // SupportMulti and AutoReconnect are int-typed flags; 1 is written here, and any other
            // integer would be stored unchanged.
            SupportMulti = 1;
            AutoReconnect = 1;
            // These three uint defaults are cast to int inside their setters; all of 5000, 3000
            // and 10000 fit, so they are stored and read back unchanged.
            AutoReconnectInterval = 5000;
            AutoReconnectTimeout = 3000;
            SendTimeout = 10000;
            UpdateServer = "";
            UpdateSafeLevel = "none";
            ProxyType = "";
            ProxyServer = "";
            ProxyUsername = "";
            ProxyPassword = "";
            SafeLevel = "none";
            ClientId = "";
            CommPwd = "";
            CertFile = "";
            CertPwd = "";
            // The setter targets the logger section's client_name key, although the property
            // itself is spelled ClienName.
            ClienName = "UfxApi";
            UpdateTopic = "CommUpd";
            UpdateFilterDir = "";
            UpdateScanDir = "";
            UpdateSaveDir = "curdir";
            // Unlike the other assignments this touches only the local field, not mgrConfig.
            ErrorLog = '\0';
        }

        /// <summary>
        /// 恒生登录帐户
        /// </summary>
        public string LoginName
        {
            // Reads the sdk section's login_name key; the empty-string fallback is passed to the
            // wrapped GetString, but when mgrConfig is null the result is null instead.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("sdk", "login_name", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("sdk", "login_name", value); }
        }

        /// <summary>
        /// 恒生许可证书号
        /// </summary>
        public string LicenseNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("sdk", "license_no", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("sdk", "license_no", value); }
        }

        /// <summary>
        /// 恒生许可证目录
        /// </summary>
        public string LicenseDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("sdk", "license_dir", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("sdk", "license_dir", value); }
        }

        /// <summary>
        /// 恒生许可证路径
        /// </summary>
        public string LicenseFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("sdk", "license_file", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("sdk", "license_file", value); }
        }

        /// <summary>
        /// 恒生许可证服务器列表
        /// </summary>
        public string Servers
        {
            // Servers shares the sdk section with the login and license keys; the default set by
            // InitClient is string.Empty.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("sdk", "servers", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("sdk", "servers", value); }
        }

        /// <summary>
        /// Socket 初始接收缓冲大小
        /// </summary>
        public int InitRecvBufSize
        {
            // Falls back to 0 both when the wrapped GetInt uses its default and when mgrConfig is
            // null, because GetInt adds ?? Default.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetInt("sdk", "init_recv_buf_size", 0); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("sdk", "init_recv_buf_size", value); }
        }

        /// <summary>
        /// Socket 初始发送缓冲大小
        /// </summary>
        public int InitSendBufSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetInt("sdk", "init_send_buf_size", 0); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("sdk", "init_send_buf_size", value); }
        }

        /// <summary>
        /// 发送队列大小
        /// </summary>
        public int SendQueueSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetInt("sdk", "send_queue_size", 0); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("sdk", "send_queue_size", value); }
        }

        /// <summary>
        /// 客户端代码页
        /// </summary>
        public int Lang
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetInt("sdk", "lang", 0); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("sdk", "lang", value); }
        }

        /// <summary>
        /// 是否启用多线程支持
        /// </summary>
        public int SupportMulti
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetInt("sdk", "support_multi", 0); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("sdk", "support_multi", value); }
        }

        /// <summary>
        /// 是否自动重连 
        /// </summary>
        public int AutoReconnect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetInt("comm", "auto_reconnect", 0); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("comm", "auto_reconnect", value); }
        }

        /// <summary>
        /// 自动重连时间间隔
        /// </summary>
        public uint AutoReconnectInterval
        {
            // The stored int is cast back to uint, so a stored negative number reads as a large
            // value; for example -1 comes back as 4294967295.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (uint)GetInt("comm", "auto_reconnect_interval", 0); }
            // The uint is stored as int; in an unchecked context 3000000000 becomes -1294967296,
            // and the getter's cast turns it back into 3000000000, so values round-trip through
            // the int key.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("comm", "auto_reconnect_interval", (int)value); }
        }

        /// <summary>
        /// 自动重连超时时间
        /// </summary>
        public uint AutoReconnectTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (uint)GetInt("comm", "auto_reconnect_timeout", 0); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("comm", "auto_reconnect_timeout", (int)value); }
        }

        /// <summary>
        /// 接发报文超时时间
        /// </summary>
        public uint SendTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (uint)GetInt("comm", "send_timeout", 0); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("comm", "send_timeout", (int)value); }
        }

        /// <summary>
        /// 更新中心列表
        /// </summary>
        public string UpdateServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("comm", "update_server", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("comm", "update_server", value); }
        }

        /// <summary>
        /// 更新使用的安全级别
        /// </summary>
        public string UpdateSafeLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("comm", "update_safe_level", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("comm", "update_safe_level", value); }
        }

        /// <summary>
        /// 代理类型（none,socks4,socks5,http）
        /// </summary>
        public string ProxyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("proxy", "proxy_type", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("proxy", "proxy_type", value); }
        }

        /// <summary>
        /// 代理服务器
        /// </summary>
        public string ProxyServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("proxy", "proxy_server", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("proxy", "proxy_server", value); }
        }

        /// <summary>
        /// 代理服务器端口
        /// </summary>
        public int ProxyPort
        {
            // Because InitClient never assigns this key, its value after construction is whatever
            // mgrConfig holds, or whatever the wrapped GetInt returns with a fallback of 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetInt("proxy", "proxy_port", 0); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetInt("proxy", "proxy_port", value); }
        }

        /// <summary>
        /// 代理服务器登录帐户
        /// </summary>
        public string ProxyUsername
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("proxy", "proxy_username", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("proxy", "proxy_username", value); }
        }

        /// <summary>
        /// 代理服务器登录密码
        /// </summary>
        public string ProxyPassword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("proxy", "proxy_password", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("proxy", "proxy_password", value); }
        }

        /// <summary>
        /// login 使用的安全等级
        /// </summary>
        public string SafeLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("safe", "safe_level", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("safe", "safe_level", value); }
        }

        /// <summary>
        /// 客户端ID
        /// </summary>
        public string ClientId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("safe", "client_id", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("safe", "client_id", value); }
        }

        /// <summary>
        /// 通讯密钥
        /// </summary>
        public string CommPwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("safe", "comm_pwd", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("safe", "comm_pwd", value); }
        }

        /// <summary>
        /// 客户端证书路径
        /// </summary>
        public string CertFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("safe", "cert_file", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("safe", "cert_file", value); }
        }

        /// <summary>
        /// 客户端证书密码
        /// </summary>
        public string CertPwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("safe", "cert_pwd", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("safe", "cert_pwd", value); }
        }

        /// <summary>
        /// 客户端名称
        /// </summary>
        public string ClienName
        {
            // Uses the logger section, separate from the sdk, comm, proxy, safe and infoport
            // sections used by the other properties.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("logger", "client_name", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("logger", "client_name", value); }
        }

        /// <summary>
        /// 远程信息更新主题
        /// </summary>
        public string UpdateTopic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("infoport", "update_topic", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("infoport", "update_topic", value); }
        }

        /// <summary>
        /// 远程信息更新过滤目录
        /// </summary>
        public string UpdateFilterDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("infoport", "update_filter_dir", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("infoport", "update_filter_dir", value); }
        }

        /// <summary>
        /// 远程信息更新扫描目录
        /// </summary>
        public string UpdateScanDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("infoport", "update_scan_dir", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("infoport", "update_scan_dir", value); }
        }

        /// <summary>
        /// 远程信息更新文件保存目录
        /// </summary>
        public string UpdateSaveDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetString("infoport", "update_save_dir", ""); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetString("infoport", "update_save_dir", value); }
        }
        
        /// <summary>
        /// 错误日志
        /// </summary>
        public char ErrorLog
        {
            // Plain field access with no null handling needed, so it keeps working after Dispose.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _errorLog; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _errorLog = value; }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Nulling the field after disposal turns every later helper call into a no-op and
            // makes Load throw rather than touch a disposed object.
            mgrConfig?.Dispose();
            mgrConfig = null;
        }

        /// <summary>
        /// 设置Config参数(字符串)
        /// </summary>
        /// <param name="sessionName">会话名</param>
        /// <param name="keyName">键名</param>
        /// <param name="value">参数值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetString(string sessionName, string keyName, string value)
        {
            // When mgrConfig is null the value is silently dropped; no error reaches the property
            // setter.
            mgrConfig?.SetString(sessionName, keyName, value);
        }

        /// <summary>
        /// 设置Config参数(32整数)
        /// </summary>
        /// <param name="sessionName">会话名</param>
        /// <param name="keyName">键名</param>
        /// <param name="value">参数值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetInt(string sessionName, string keyName, int value)
        {
            // Same silent no-op as SetString when mgrConfig is null; the uint-backed setters
            // arrive here already cast to int.
            mgrConfig?.SetInt(sessionName, keyName, value);
        }

        /// <summary>
        /// 读取Config参数(字符串)
        /// </summary>
        /// <param name="sessionName">会话名</param>
        /// <param name="keyName">键名</param>
        /// <param name="Default">默认值</param>
        /// <returns>参数值</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetString(string sessionName, string keyName, string Default)
        {
            // The null-conditional makes the result null, not Default, when mgrConfig is null, so
            // string properties can return null after Dispose.
            return mgrConfig?.GetString(sessionName, keyName, Default);
        }

        /// <summary>
        /// 读取Config参数(32整数)
        /// </summary>
        /// <param name="sessionName">会话名</param>
        /// <param name="keyName">键名</param>
        /// <param name="Default">默认值</param>
        /// <returns>参数值</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetInt(string sessionName, string keyName, int Default)
        {
            // ?. yields int? here, and ?? Default turns a null mgrConfig back into the caller's
            // fallback, so the integer getters never see null.
            return mgrConfig?.GetInt(sessionName, keyName, Default) ?? Default;
        }

        /// <summary>
        /// 保存配置信息到文件
        /// </summary>
        /// <param name="configFile">文件名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(string configFile)
        {
            // Writes whatever values mgrConfig currently holds, including the InitClient defaults;
            // ErrorLog is not part of it, and nothing happens when mgrConfig is null.
            mgrConfig?.Save(configFile);
        }

        /// <summary>
        /// 从文件中读取配置信息
        /// </summary>
        /// <param name="configFile">文件名</param>
        /// <returns>成功与否</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Load(string configFile)
        {
            // Unlike every other member, Load refuses to run on a null mgrConfig and raises a
            // general Exception instead of doing nothing.
            if (mgrConfig == null)
            {
                throw new Exception("请先建立连接");
            }
            // The int result of the wrapped Load is returned unchanged; this class does not
            // interpret it.
            return mgrConfig.Load(configFile);
        }
    }
}
