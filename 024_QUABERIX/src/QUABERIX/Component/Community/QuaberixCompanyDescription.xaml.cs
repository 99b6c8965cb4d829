/*
 * Shows facts about a listed company as label and value rows in a list box. SetData builds a
 * product.market key, GetCompanyDescription downloads a page for that key and deserializes a JSON
 * fragment cut from it into a CompanyDescription, and SetData then maps the fields to Chinese
 * labels in a fixed order. A failed download or parse gives an empty description instead of an
 * exception, and any exception while building the rows is shown in a message box.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using HSUCF.WPF.Controls;
using QUABERIX.Component.Quote;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace QUABERIX.Component.Community
{
    /// <summary>
    ///     QuaberixCompanyDescription.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixCompanyDescription : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuaberixCompanyDescription()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitData(string product, string market)
        {
            // Errors while building the rows are shown to the user instead of being thrown to the
            // caller.
            try
            {
                SetData(product, market);
            }
            catch (Exception ex)
            {
                HsMessageBox.ShowException("出错了，等会再试下吧", ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetData(string productCode, string market)
        {
            var list = new List<KeyValuePair<string, string>>();
            // The key joins code and market with a dot, so "600000" and "SH" give "600000.SH". The
            // key is used in the URL and is also the marker searched for in the response.
            var description = GetCompanyDescription(string.Format("{0}.{1}", productCode, market));
            // With no description, the method returns early and the list box keeps the rows it
            // showed before.
            if (description == null) return;
            list.Add(new KeyValuePair<string, string>("证券简称", description.secu_abbr));
            list.Add(new KeyValuePair<string, string>("代码", productCode));
            list.Add(new KeyValuePair<string, string>("中文全称", description.chi_name));
            list.Add(new KeyValuePair<string, string>("英文全称", description.eng_name));
            list.Add(new KeyValuePair<string, string>("状态", description.state));
            list.Add(new KeyValuePair<string, string>("联系电话", description.tel));
            list.Add(new KeyValuePair<string, string>("电子邮箱", description.email));
            list.Add(new KeyValuePair<string, string>("注册地址", description.reg_addr));
            list.Add(new KeyValuePair<string, string>("招股书签署日期", description.prospectus_date));
            list.Add(new KeyValuePair<string, string>("法人", ""));
            list.Add(new KeyValuePair<string, string>("法定代表人", description.legal_repr));
            list.Add(new KeyValuePair<string, string>("董事长", description.general_manager));
            list.Add(new KeyValuePair<string, string>("所属行业", description.indurstry));
            list.Add(new KeyValuePair<string, string>("交易所", description.exchange_name));
            list.Add(new KeyValuePair<string, string>("经营范围", description.main_business.Trim()));
            list.Add(new KeyValuePair<string, string>("主营业务", description.major_business));
            list.Add(new KeyValuePair<string, string>("简介", description.brief_intro.TrimStart()));
            ListBox.ItemsSource = list;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private CompanyDescription GetCompanyDescription(string stockCode)
        {
            try
            {
                var url = string.Format(@"http://stockpage.10jqka.com.cn/HQ_v4.html#hs_{0}", stockCode);
                var response = F10Helper.DownloadString(url);

                // Takes the text from three characters after the first match of the key up to six
                // characters before the end of the response. For example, a 9-character key found
                // at index 100 in a 200-character response gives start 112 and length 200 - 6 -
                // 112 = 82.
                var cc = response.Substring(response.IndexOf(stockCode) + stockCode.Length + 3, response.Length - 6 - (response.IndexOf(stockCode) + 3 + stockCode.Length));

                return JsonConvert.DeserializeObject<CompanyDescription>(cc);
            }
            catch (Exception )
            {
                // A download, search or parse failure returns an object with default field values,
                // so SetData still builds rows from it.
                return new CompanyDescription();
            }
        }
    }
}
