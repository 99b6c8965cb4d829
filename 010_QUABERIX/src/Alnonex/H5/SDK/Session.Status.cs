namespace Alnonex.H5.SDK
{
    /// <summary> 会话状态 </summary>
    public enum SESSION_STATUS
    {
        /// <summary> 未启动 </summary>
        SS_OFFLINE,
        /// <summary> 已启动，正在连接或登录 </summary>
        SS_CONNECTING,
        /// <summary> 已连接并登录 </summary>
        SS_ONLINE,
        /// <summary> 启动后连接已断开 </summary>
        SS_CONNECTLOST
    }

    internal partial class Session
    {
        /// <summary> 会话状态：由是否启动、连接与登录得出 </summary>
        public SESSION_STATUS Status
        {
            get
            {
                if (Connected && Logon)
                    return SESSION_STATUS.SS_ONLINE;
                if (!IsStartFlag)
                    return SESSION_STATUS.SS_OFFLINE;
                return Connected || IsBusy ? SESSION_STATUS.SS_CONNECTING : SESSION_STATUS.SS_CONNECTLOST;
            }
        }
    }
}
