/*
 * Wraps a native CH5SessionOptions object behind ISessionOptions. Heartbeat, reconnect and server
 * address settings pass straight through to that object's getters and setters, while user name,
 * password, device, token and auth id values live only in auto-properties on this wrapper.
 * SetServerIp and SetServerPort turn a nonzero native status into an H5SessionException, but the
 * getters return whatever the native object gives. Dispose releases only the wrapped native
 * object; the stored strings are left as they are.
 */
using h5sdkCSharp;
using System;

namespace Alnonex.H5.SDK
{
    internal class SessionOptions:ISessionOptions
    {
        private CH5SessionOptions _mgrSessionOptions;
        /// <summary>
        /// Stores the native options object without checks, so a null argument is not caught here
        /// and surfaces at the first property or method call.
        /// </summary>
        internal SessionOptions(CH5SessionOptions mgrSessionOptions)
        {
            _mgrSessionOptions = mgrSessionOptions; 
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            _mgrSessionOptions.Dispose();
        }

        /// <summary>
        /// Gives internal callers the same native instance this wrapper reads and writes, so a
        /// change made through either path is seen by both.
        /// </summary>
        internal CH5SessionOptions MgrSessionOptions
        {
            get { return _mgrSessionOptions; }
        }
	   
        /// <summary>
        /// 超时时间
        /// </summary>
        /// <returns>超时时间(单位：秒)</returns>
	    public int HeartbeatTimeout
	    {
	        get { return _mgrSessionOptions.GetHeartbeatTimeout(); }
            set { _mgrSessionOptions.SetHeartbeatTimeout(value); }
    	}

	    /// <summary>
	    /// 连接间隔
	    /// </summary>
	    /// <returns>连接间隔(单位：秒)</returns>
	    public int ReconnInterval
	    {
	        get { return _mgrSessionOptions.GetReconnintvl(); }
	        set { _mgrSessionOptions.SetReconnintvl(value); }
	    }
	    
	    /// <summary>
	    /// 重试次数
	    /// </summary>
	    /// <returns>最大重试次数</returns>
	    public int ReconnRetries
	    {
            get { return _mgrSessionOptions.GetReconnretries(); }
	        set { _mgrSessionOptions.SetReconnretries(value); }
	    }

        /// <summary>
        /// 服务器IP集合个数
        /// </summary>
        public int ServerCount
        {
            // There is no setter; the count is whatever the native object reports.
            get { return _mgrSessionOptions.GetServerCount(); }
        }
	    

	    /// <summary>
	    /// 用户名
	    /// </summary>
	    public String UserName { get; set; }

	    /// <summary>
	    /// 密码
	    /// </summary>
	    public String Password { get; set; }

        /// <summary>
        /// 设备号
        /// </summary>
        public string Imei { get; set; }

        /// <summary>
        /// 用户token
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 用户授权id
        /// </summary>
        public string AuthId { get; set; }

        /// <summary>
        /// Like the other string properties above, these are plain stored values and are not
        /// forwarded to the native options object.
        /// </summary>
        public string DefaultUserToken { get; set; }

        public string DefaultAuthId { get; set; }

        /// <summary>
        /// 设置行情服务器IP
        /// </summary>
        /// <param name="index">服务器IP地址索引</param>
        /// <param name="ip">IP地址，IPv4</param>
        /// 
        public void SetServerIp(string ip, int index = 0)
        {
            // A native result of 0 means success. Any other value is passed into the exception as
            // the error code, with an empty message.
            int rst = _mgrSessionOptions.SetServerIp(ip, index);
            if (rst != 0)
            {
                throw new H5SessionException(rst, "");
            }
        }
        
        /// <summary>
        /// 设置行情服务器端口
        /// </summary>
        /// <param name="index">服务器端口索引</param>
        /// <param name="port">端口号</param>
        public void SetServerPort(UInt16 port, int index = 0)
        {
            // Uses the same status rule as SetServerIp: nonzero means failure and throws.
            int rst = _mgrSessionOptions.SetServerPort(port, index);

            if (rst != 0)
            {
                throw new H5SessionException(rst, "");
            }
        }

        /// <summary>
        /// 获取行情服务器IP
        /// </summary>
        /// <param name="index">服务器IP地址索引</param>
        public string GetServerIp(int index = 0)
        {
            // Returns the native value unchanged; unlike the setters, no status is checked here.
            return _mgrSessionOptions.GetServerIp(index);
        } 

        /// <summary>
        /// 获取行情服务器端口
        /// </summary>
        /// <param name="index">服务器端口索引</param>
        public UInt16 GetServerPort(int index = 0)
        {
            return _mgrSessionOptions.GetServerPort(index);
        }
	}
}
