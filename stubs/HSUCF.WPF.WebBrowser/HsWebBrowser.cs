// Stands in for the HSUCF host framework (HSUCF.WPF.WebBrowser): the browser element placed in XAML.
using System;
using System.Windows.Controls;

namespace HSUCF.WPF.WebBrowser
{
    public partial class HsWebBrowser : ContentControl, IDisposable
    {
        public HsWebBrowser()
        {
            Content = Browser;
        }

        public CefWebBrowser Browser { get; } = new CefWebBrowser();

        /// <summary>Page loaded first; setting it loads the page.</summary>
        public string StartUrl
        {
            get { return Browser.StartUrl; }
            set
            {
                Browser.StartUrl = value;
                Browser.Load(value);
            }
        }

        public void Dispose()
        {
            Browser.Dispose();
        }
    }
}
