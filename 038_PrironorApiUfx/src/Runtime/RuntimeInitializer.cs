namespace Prironor.Api.Ufx.Runtime
{
    /// <summary>
    /// 运行时初始化
    /// </summary>
    internal static class RuntimeInitializer
    {
        internal static void Initialize()
        {
            sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }
    }
}
