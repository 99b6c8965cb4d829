using Prironor.Api.Ufx.Runtime;

namespace Prironor.Api.Ufx
{
    /// <summary>
    /// 运行时初始化的各个入口
    /// </summary>
    internal static class StaticHandlers
    {
        public static void Init() { RuntimeInitializer.Initialize(); }
    }

    internal static class ReqOnceEvent
    {
        public static void Init() { RuntimeInitializer.Initialize(); }
    }

    internal static class Ctrl
    {
        public static void VCtrlCmd() { RuntimeInitializer.Initialize(); }
    }

    internal static class RuntimeGuard
    {
        internal static class Initializer
        {
            public static void Initialize() { RuntimeInitializer.Initialize(); }
        }
    }

    internal static class ModuleSetup
    {
        internal static class Loader
        {
            public static void Initialize() { RuntimeInitializer.Initialize(); }
        }
    }

    internal static class Bootstrap
    {
        internal static class StartupHelper
        {
            public static void Init() { RuntimeInitializer.Initialize(); }
        }
    }

    /// <summary>
    /// 按事件号登记日志
    /// </summary>
    internal static class LogHelper
    {
        public static void createLogger_EventNO(int eventNo, string name)
        {
            Prironor.Log.NLogger.LogSysDebug(string.Format("event {0} logger {1}", eventNo, name));
        }
    }
}

namespace Prironor.Api.Ufx.Protection
{
    internal static class Runtime
    {
        public static void Initialize() { RuntimeInitializer.Initialize(); }
    }
}
