/*
 * Loads a web page into the window by posting login values as a URL-encoded form to an address
 * read from application settings. It also adds an extension method that sets the Silent property
 * on a WPF WebBrowser's underlying ActiveX object through reflection. Init must be called after
 * construction before the frame shows anything. Any exception inside Init is swallowed, and the
 * frame keeps its previous content.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// MonitoriCenterView.xaml 的交互逻辑
    /// </summary>
    public partial class MonitoriCenterView : HsWindow
    {
        public MonitoriCenterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化登录信息
        /// </summary>
        /// <param name="strID">登录ID</param>
        /// <param name="CfmmcKey">解密Key</param>
        /// <param name="keyid">登录keyID</param>
        /// <param name="comid">公司ID</param>
        public void Init(string strID, string CfmmcKey, string keyid, string comid)
        {
            try
            {
                var pairs = new List<KeyValuePair<string, string>>();
                pairs.Add(new KeyValuePair<string, string>("ComID", comid));
                pairs.Add(new KeyValuePair<string, string>("IndvTrueID", strID));
                pairs.Add(new KeyValuePair<string, string>("KeyId", keyid));
                pairs.Add(new KeyValuePair<string, string>("CfmmcKey", CfmmcKey));
                pairs.Add(new KeyValuePair<string, string>("source", "superman"));
                pairs.Add(new KeyValuePair<string, string>("mode", "superman"));
                pairs.Add(new KeyValuePair<string, string>("is_eval", "false"));

                string postUrl = null;
                // Each caller value is percent-escaped, and null becomes empty, so a value
                // containing & or = cannot split into extra fields; for example "a&b" is sent as
                // "a%26b". The last three fields are fixed.
                string postString = "IndvTrueID=" + Uri.EscapeDataString(strID ?? string.Empty)
                    + "&KeyId=" + Uri.EscapeDataString(keyid ?? string.Empty)
                    + "&ComID=" + Uri.EscapeDataString(comid ?? string.Empty)
                    + "&CfmmcKey=" + Uri.EscapeDataString(CfmmcKey ?? string.Empty)
                    + "&source=superman"
                    + "&mode=superman"
                    + "&is_eval=false";
                // Sent as an extra request header so the server reads the body as form fields.
                string contentType = "Content-Type: application/x-www-form-urlencoded\r\n";
                //转化为字节型
                byte[] postData = Encoding.UTF8.GetBytes(postString);
                Encoding.UTF8.GetBytes(contentType);
                // The address comes from the CfmmcMonitorCenterUrl app setting; if it is missing,
                // new Uri(null) throws, and the catch below absorbs the exception.
                frame1.Navigate(new Uri(System.Configuration.ConfigurationManager.AppSettings["CfmmcMonitorCenterUrl"]), postUrl, postData, contentType);
            }
            catch (Exception)
            {
            }
        }


    }
    public static class WebBrowserExtensions
    {
        /// <summary>
        /// Finds the private _axIWebBrowser2 field by reflection and returns silently if the field
        /// does not exist or holds no object, so calling it is harmless when there is nothing to
        /// set.
        /// </summary>
        public static void SuppressScriptErrors(this System.Windows.Controls.WebBrowser webBrowser, bool hide)
        {
            System.Reflection.FieldInfo fi = typeof(System.Windows.Controls.WebBrowser).GetField("_axIWebBrowser2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (fi == null)
            {
                return;
            }

            object activeXInstance = fi.GetValue(webBrowser);
            if (activeXInstance == null)
            {
                return;
            }

            // Sets Silent through late binding because the ActiveX object has no compile-time type
            // here; true suppresses script error dialogs.
            activeXInstance.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.SetProperty, null, activeXInstance, new object[] { hide });
        }
    }
}
