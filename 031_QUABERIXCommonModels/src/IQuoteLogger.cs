using System;

using HSUCF.Log;

namespace QUABERIX.Common.Models
{
    #region 接口
    /// <summary>
    /// 行情日志接口类
    /// </summary>
    public interface IQuoteLogger
    {
        /// <summary>
        /// 设置用户
        /// 必须先设置用户名，使用HSLogFactory.CreateLogger(username)创建channel
        /// </summary>
        /// <param name="userName">用户名称</param>
        void SetUserName(string userName);

        /// <summary>
        /// 设置日志目录
        /// </summary>
        /// <param name="dir">日志目录</param>
        void SetLogDir(string dir);

        /// <summary>
        /// 写入Debug日志
        /// </summary>
        /// <param name="msg">日志消息</param>
        /// <param name="location">日志发生位置</param>
        void LogDebug(string msg, string location = null);

        /// <summary>
        /// 写入Info日志
        /// </summary>
        /// <param name="msg">日志消息</param>
        /// <param name="location">日志发生位置</param>
        void LogInfo(string msg, string location = null);

        /// <summary>
        /// 写入Warning日志
        /// </summary>
        /// <param name="msg">日志消息</param>
        /// <param name="location">日志发生位置</param>
        void LogWarn(string msg, string location = null);

        /// <summary>
        /// 写入Error日志
        /// </summary>
        /// <param name="msg">日志消息</param>
        /// <param name="location">日志发生位置</param>
        void LogError(string msg, string location = null);

        /// <summary>
        /// 写入Exception日志
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="location">日志发生位置</param>
        void LogException(Exception ex, string location = null, HSLogLevel level = HSLogLevel.ERROR);

        /// <summary>
        /// 写入自定义类型日志
        /// </summary>
        /// <param name="level">日志级别</param>
        /// <param name="msg">日志消息</param>
        void WriteLog(HSLogLevel level, string msg);

        /// <summary>
        /// 写入自定义类型日志
        /// </summary>
        /// <param name="level">日志级别</param>
        /// <param name="location">日志发生位置</param>
        /// <param name="msg">日志消息</param>
        void WriteLog(HSLogLevel level, string location, string msg);

        /// <summary>
        /// 写入异常日志
        /// </summary>
        /// <param name="ex">异常信息</param>
        /// <param name="location">日志发生位置</param>
        /// <param name="format">格式化</param>
        void LogException(Exception ex, string location, HSLogFormat format);

        /// <summary>
        /// 设置IO日志等级
        /// </summary>
        /// <param name="level">日志等级</param>
        void SetIoLogLevel(HSLogLevel level);

        /// <summary>
        /// 设置IO日志等级
        /// </summary>
        /// <param name="level">日志等级</param>
        /// <param name="saveToFile">是否保存到日志文件</param>
        void SetIoLogLevel(HSLogLevel level, bool saveToFile);

        /// <summary>
        /// 释放日志
        /// </summary>
        void Dispose();
    }
    #endregion 
}
