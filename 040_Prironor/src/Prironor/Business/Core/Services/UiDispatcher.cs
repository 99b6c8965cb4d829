using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// The WPF application's dispatcher, reached only from here, so that the services also run
    /// in a process that has no WPF application (there the work runs on the calling thread).
    /// </summary>
    internal static class UiDispatcher
    {
        private static Dispatcher Get()
        {
            try
            {
                return ApplicationDispatcher();
            }
            catch (Exception)
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dispatcher ApplicationDispatcher()
        {
            return Application.Current?.Dispatcher;
        }

        public static void Invoke(Action action)
        {
            Dispatcher dispatcher = Get();
            if (dispatcher != null)
            {
                dispatcher.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <param name="runWithoutUi">false: nothing is done when there is no WPF application.</param>
        public static void BeginInvoke(Action action, bool runWithoutUi = true)
        {
            Dispatcher dispatcher = Get();
            if (dispatcher != null)
            {
                dispatcher.BeginInvoke(action);
            }
            else if (runWithoutUi)
            {
                action();
            }
        }
    }
}
