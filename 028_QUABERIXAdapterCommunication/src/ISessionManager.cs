using System.Collections;
using System.Collections.Generic;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// 会话管理器接口
    /// </summary>
    public interface ISessionManager
    {
        /// <summary>
        /// 当前会话状态
        /// </summary>
        /// <value>当前会话状态</value>
        SessionStatus Status { get; set; }

        /// <summary>
        /// 会话信令交互的心跳间隔，单位秒
        /// </summary>
        long HeartBeatInterval { get; set; }

        /// <summary>
        /// 登录后交互用户的Token
        /// </summary>
        string UserToken { get; set; }

        /// <summary>
        /// 会话登录和保活交互HTTP包头
        /// </summary>
        IDictionary<string, object> Header { get; set; }

        /// <summary>
        /// 会话登录和保活交互HTTP包体
        /// </summary>
        IDictionary<string, object> Params { get; set; }
        
        /// <summary>
        /// 会话失效事件
        /// </summary>
        event SessionEventHandler OnSessionInvalid;

        /// <summary>
        /// 发起会话登录
        /// </summary>
        /// <param name="message">登录响应信令 复用入参登记引用，返回响应消息体和包头内容.
        /// 登录时用于重定向的HTTP状态码：301-永久重定向（需修改客户端配置） 302-临时 重定向. 登录时重定向的URI.</param>
        /// <param name="timeout">超时时间.</param>
        /// <param name="startKeepAlive">登录后是否启动会话保活.</param>
        void Login( ref SessionMessage message, uint timeout = 10000, bool startKeepAlive = true);

        /// <summary>
        /// 发起会话退出
        /// </summary>
        /// <param name="message">退出会话响应信令, 当为NULL时不要求响应.</param>
        /// <param name="timeout">退出会话响应超时时间，超时时间. 退出时用于重定向的HTTP状态码：301-永久重定向（需修改客户端配置） 302-临时重定向 退出时重定向的URI. 为0时表示退登录后永不超时.</param>
        void Logout(SessionMessage message = null, uint timeout = 10000);
    }

    /// <summary>
    /// 当前会话状态
    /// </summary>
    public enum SessionStatus
    {
        /// <summary>
        /// NotLogin is pinned to zero, so default(SessionStatus), an unset field, or a status cast
        /// from 0 reads as not logged in rather than as any active state.
        /// </summary>
        NotLogin = 0,
        /// <summary>
        /// The members from here on get implicit values 1 to 5 in declaration order. Inserting or
        /// reordering a member renumbers those after it, so add new states at the end if values are
        /// stored, sent, or compared as integers.
        /// </summary>
        Loging,
        LogedIn,
        LogedOut,
        KickedOut,
        Invalid,
    }
 
    /// <summary>
    /// 会话事件回调函数
    /// </summary>
    /// <param name="sender">事件触发者.</param>
    /// <param name="args">事件参数.</param>
    public delegate void SessionEventHandler(object sender, SessionEventArgs args);
}
