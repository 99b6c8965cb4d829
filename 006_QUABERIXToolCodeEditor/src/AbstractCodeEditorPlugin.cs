namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// Common base for every editor service; Initialize runs on start with the owning editor and
    /// UnInitialize on exit.
    /// </summary>
    public abstract class AbstractCodeEditorPlugin : ICodeEditorPlugin
    {
        /// <summary>
        /// 插件基本信息
        /// </summary>
        public virtual PluginInfo PluginInfo { get; set; }

        /// <summary>
        /// 插件启动时调用
        /// </summary>
        /// <param name="owner"></param>
        public abstract void Initialize(CodeEditor owner);

        /// <summary>
        /// 插件接口是否支持指定语言
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public abstract bool Supportlanguage(string language);

        /// <summary>
        /// 插件退出时调用
        /// </summary>
        public abstract void UnInitialize();

        /// <summary>
        /// Plugins start disabled until something sets this to true.
        /// </summary>
        public virtual bool IsEnabled { get; set; } = false;

    }
}
