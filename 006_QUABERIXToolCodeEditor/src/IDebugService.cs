using System;
using System.Collections.Generic;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 调试器服务
    /// </summary>
    public abstract class IDebugService: AbstractCodeEditorPlugin
    {
        /// <summary>
        /// 启动调试
        /// </summary>
        /// <param name="filePath"></param>
        public abstract void Attach(string filePath);

        /// <summary>
        /// 启动调试
        /// </summary>
        /// <param name="params"></param>
        public abstract void Attach(Dictionary<string, string> @params);

        /// <summary>
        /// 退出调试
        /// </summary>
        public abstract void Detach();

        /// <summary>
        /// 停止调试
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// 中断调试
        /// </summary>
        public abstract void Break();

        /// <summary>
        /// 进入调试
        /// </summary>
        public abstract void Continue();

        /// <summary>
        /// 单步进入
        /// </summary>
        public abstract void StepInto();

        /// <summary>
        /// 单步执行
        /// </summary>
        public abstract void StepOver();

        /// <summary>
        /// 单步跳出
        /// </summary>
        public abstract void StepOut();

        /// <summary>
        /// 设置断点 
        /// </summary>
        public abstract void SetBreakpoints();

        /// <summary>
        /// 验证断点.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public abstract bool CanSetBreakpoints(string source, int line);

        /// <summary>
        /// Defaults to false; implementations update these flags and raise DebugStatusChanged when
        /// they change.
        /// </summary>
        public virtual bool Attached { get; set; } = false;

        public virtual bool Breaked { get; set; } = false;
        /// <summary>
        /// 调试器状态变更通知.
        /// </summary>
        public abstract event EventHandler DebugStatusChanged;
    }
}
