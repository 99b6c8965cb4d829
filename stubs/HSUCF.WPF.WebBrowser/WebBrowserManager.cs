// Stands in for the HSUCF host framework (HSUCF.WPF.WebBrowser): process-wide browser set-up.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace HSUCF.WPF.WebBrowser
{
    public static partial class WebBrowserManager
    {
        private static readonly List<CefWebBrowser> Browsers = new List<CefWebBrowser>();

        /// <summary>Browser host executable; unused while the browsers run in-process.</summary>
        public static string HostApplicationPath { get; set; }

        public static string CachePath { get; private set; }

        public static bool IsStarted { get; private set; }

        public static void SetCachePath(string path)
        {
            CachePath = path;
            if (!string.IsNullOrEmpty(path)) Directory.CreateDirectory(path);
        }

        public static void Start()
        {
            IsStarted = true;
        }

        /// <summary>Closes every browser still open.</summary>
        public static void Shutdown()
        {
            List<CefWebBrowser> open;
            lock (Browsers) open = Browsers.ToList();
            foreach (CefWebBrowser browser in open) browser.Dispose();
            IsStarted = false;
        }

        internal static void Register(CefWebBrowser browser)
        {
            lock (Browsers) Browsers.Add(browser);
        }

        internal static void Unregister(CefWebBrowser browser)
        {
            lock (Browsers) Browsers.Remove(browser);
        }
    }
}
