// Stands in for the HSUCF host framework (HSUCF.WPF.WebBrowser): the browser control, here on WPF's own WebBrowser.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.WebBrowser.Handler;

namespace HSUCF.WPF.WebBrowser
{
    public partial class CefLoadEndEventArgs : EventArgs
    {
        public CefLoadEndEventArgs(string url, int httpStatusCode)
        {
            Url = url;
            HttpStatusCode = httpStatusCode;
        }

        public string Url { get; }

        public int HttpStatusCode { get; }
    }

    public partial class CefLoadErrorEventArgs : EventArgs
    {
        public CefLoadErrorEventArgs(string failedUrl, int errorCode, string errorText)
        {
            FailedUrl = failedUrl;
            ErrorCode = errorCode;
            ErrorText = errorText;
        }

        public string FailedUrl { get; }

        public int ErrorCode { get; }

        public string ErrorText { get; }
    }

    public partial class CefWebBrowser : ContentControl, IDisposable
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(string), typeof(CefWebBrowser),
            new PropertyMetadata(null, (d, e) => ((CefWebBrowser)d).TitleChanged?.Invoke(d, e)));

        public static readonly DependencyProperty IsBrowserInitializedProperty = DependencyProperty.Register(
            nameof(IsBrowserInitialized), typeof(bool), typeof(CefWebBrowser),
            new PropertyMetadata(false, (d, e) => ((CefWebBrowser)d).IsBrowserInitializedChanged?.Invoke(d, e)));

        private System.Windows.Controls.WebBrowser _view = new System.Windows.Controls.WebBrowser();

        public CefWebBrowser()
        {
            Content = _view;
            WebBrowserManager.Register(this);
            _view.Loaded += (s, e) => IsBrowserInitialized = true;
            _view.Navigated += (s, e) => Address = e.Uri?.ToString();
            _view.LoadCompleted += (s, e) =>
            {
                Title = DocumentTitle() ?? e.Uri?.ToString();
                FrameLoadEnd?.Invoke(this, new CefLoadEndEventArgs(e.Uri?.ToString(), 200));
            };
        }

        /// <summary>Page loaded first.</summary>
        public string StartUrl { get; set; }

        /// <summary>Address shown; setting it loads that page.</summary>
        public string Address
        {
            get { return _address; }
            set
            {
                if (_address == value) return;
                _address = value;
                if (value != null && _view.Source?.ToString() != value) Load(value);
            }
        }

        private string _address;

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            private set { SetValue(TitleProperty, value); }
        }

        public bool IsBrowserInitialized
        {
            get { return (bool)GetValue(IsBrowserInitializedProperty); }
            private set { SetValue(IsBrowserInitializedProperty, value); }
        }

        /// <summary>true: an error answer of the server is not shown as a page.</summary>
        public bool IgnoreServerErrorPage { get; set; }

        public event DependencyPropertyChangedEventHandler TitleChanged;

        public event DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;

        public event EventHandler<CefLoadEndEventArgs> FrameLoadEnd;

        public event EventHandler<CefLoadErrorEventArgs> LoadError;

        /// <summary>
        /// Raised before a page opens a new window; Handled keeps it from opening. The in-process
        /// engine of this build opens pop-ups itself and does not raise it.
        /// </summary>
        public event EventHandler<BeforePopupEventArgs> BeforePopupEvent;

        public void Load(string url)
        {
            if (string.IsNullOrEmpty(url) || _view == null) return;
            _address = url;
            try
            {
                _view.Navigate(new Uri(url, UriKind.RelativeOrAbsolute));
            }
            catch (Exception ex) when (ex is UriFormatException || ex is InvalidOperationException || ex is System.Runtime.InteropServices.COMException)
            {
                LoadError?.Invoke(this, new CefLoadErrorEventArgs(url, ex.HResult, ex.Message));
            }
        }

        public void Reload()
        {
            _view?.Refresh();
        }

        /// <summary>Runs the script in the loaded page without waiting for its result.</summary>
        public void ExecuteJavaScriptAsync(string script)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    _view?.InvokeScript("eval", script);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    LoadError?.Invoke(this, new CefLoadErrorEventArgs(Address, ex.HResult, ex.Message));
                }
            }));
        }

        /// <summary>Cookies the browser sends to the current address.</summary>
        public IList<CefCookie> GetCookies()
        {
            Uri uri = CurrentUri();
            if (uri == null) return new List<CefCookie>();
            string all;
            try
            {
                all = Application.GetCookie(uri);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return new List<CefCookie>();
            }
            return all.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .Select(p => new CefCookie { Name = p[0].Trim(), Value = p.Length > 1 ? p[1].Trim() : string.Empty, Domain = uri.Host, Path = "/" })
                .ToList();
        }

        public void SetCookie(CefCookie cookie)
        {
            if (cookie == null) return;
            Uri uri = !string.IsNullOrEmpty(cookie.Domain)
                ? new Uri((cookie.Secure ? "https://" : "http://") + cookie.Domain.TrimStart('.') + (cookie.Path ?? "/"))
                : CurrentUri();
            if (uri == null) return;
            string text = cookie.Name + "=" + cookie.Value + "; path=" + (cookie.Path ?? "/");
            if (!string.IsNullOrEmpty(cookie.Domain)) text += "; domain=" + cookie.Domain;
            if (cookie.Expires.HasValue) text += "; expires=" + cookie.Expires.Value.ToUniversalTime().ToString("R");
            if (cookie.Secure) text += "; secure";
            if (cookie.HttpOnly) text += "; httponly";
            Application.SetCookie(uri, text);
        }

        public void DeleteCookie(string name)
        {
            CefCookie cookie = GetCookies().FirstOrDefault(c => c.Name == name);
            if (cookie == null) return;
            cookie.Expires = DateTime.UtcNow.AddYears(-1);
            SetCookie(cookie);
        }

        public void DeleteAllCookies()
        {
            foreach (CefCookie cookie in GetCookies()) DeleteCookie(cookie.Name);
        }

        public void Dispose()
        {
            if (_view == null) return;
            WebBrowserManager.Unregister(this);
            Content = null;
            _view.Dispose();
            _view = null;
        }

        private Uri CurrentUri()
        {
            Uri uri;
            return Uri.TryCreate(Address ?? StartUrl, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) ? uri : null;
        }

        private string DocumentTitle()
        {
            object document = _view?.Document;
            return document?.GetType().InvokeMember("title", BindingFlags.GetProperty, null, document, null) as string;
        }
    }
}
