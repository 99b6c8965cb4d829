// Stands in for the HSUCF host framework (HSUCF.WPF.WebBrowser): pop-up and cookie records.
using System;

namespace HSUCF.WPF.WebBrowser.Handler
{
    public partial class BeforePopupEventArgs : EventArgs
    {
        public BeforePopupEventArgs(string targetUrl)
        {
            TargetUrl = targetUrl;
        }

        public string TargetUrl { get; }

        /// <summary>Set by a handler that takes care of the pop-up itself.</summary>
        public bool Handled { get; set; }
    }

    public partial class CefCookie
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Domain { get; set; }

        public string Path { get; set; }

        public bool Secure { get; set; }

        public bool HttpOnly { get; set; }

        public DateTime Creation { get; set; }

        public DateTime? Expires { get; set; }
    }
}
