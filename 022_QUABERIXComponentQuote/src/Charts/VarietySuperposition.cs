using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using HSUCF.WPF.Controls;
using ModulusFE;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The products overlaid on a chart's main product (品种叠加), kept per main product and chart
    /// kind (K-line or intraday) in Config\Quote\VarietySuperposition.xml.
    /// </summary>
    public class VarietyObject
    {
        private readonly string filePath;
        private VarietySuperpositionIndexRoot root;

        public VarietyObject()
            : this(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Quote", "VarietySuperposition.xml"))
        {
        }

        public VarietyObject(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>The open overlay window of the chart, if any.</summary>
        public VarietySuperpositionWindow VarietySuperpositionWindow { get; set; }

        /// <summary>Whether the lists are for a K-line chart (else an intraday chart).</summary>
        public bool IsKline { get; private set; }

        /// <summary>Loads the saved lists (once) for the chart kind.</summary>
        public void InitVarietyInfo(QuoteCode quoteCode, bool isKline)
        {
            IsKline = isKline;
            if (root != null)
            {
                return;
            }
            root = new VarietySuperpositionIndexRoot { Index = new VarietyIndexs { Items = new List<VarietyIndex>() } };
            try
            {
                if (File.Exists(filePath))
                {
                    using (var stream = File.OpenRead(filePath))
                    {
                        var loaded = new XmlSerializer(typeof(VarietySuperpositionIndexRoot)).Deserialize(stream) as VarietySuperpositionIndexRoot;
                        if (loaded?.Index?.Items != null)
                        {
                            root = loaded;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "VarietyObject.InitVarietyInfo");
            }
        }

        /// <summary>The products overlaid on quoteCode (empty list when none).</summary>
        public List<VarietyInfo> GetVarietyInfo(QuoteCode quoteCode)
        {
            var index = Find(quoteCode, false);
            if (index?.VarietyItems == null)
            {
                return new List<VarietyInfo>();
            }
            return index.VarietyItems.Select(v => new VarietyInfo(v.VarietyName, v.VarietyCode, v.MarketCode)).ToList();
        }

        /// <summary>Name of the chart series of an overlaid product (code, name, exchange).</summary>
        public string GetVarietyInfoKey(params string[] parts)
        {
            return string.Join("_", parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        /// <summary>Sets the overlays of quoteCode to the given list.</summary>
        public void SuperpositionVariety(QuoteCode quoteCode, List<VarietyInfo> varietyInfos, bool isKline)
        {
            IsKline = isKline;
            var index = Find(quoteCode, true);
            index.VarietyItems = (varietyInfos ?? new List<VarietyInfo>()).Select(ToItem).ToList();
            Save();
        }

        /// <summary>Adds one overlay to quoteCode (a product already overlaid is not added again).</summary>
        public void SuperpositionVariety(QuoteCode quoteCode, VarietyInfo varietyInfo, bool isKline)
        {
            IsKline = isKline;
            var index = Find(quoteCode, true);
            if (!index.VarietyItems.Any(v => v.VarietyCode == varietyInfo.ProdCode && v.MarketCode == varietyInfo.MarketCode))
            {
                index.VarietyItems.Add(ToItem(varietyInfo));
                Save();
            }
        }

        /// <summary>Removes one overlay from quoteCode.</summary>
        public void UnSuperpositionVariety(QuoteCode quoteCode, VarietyInfo varietyInfo, bool isKline)
        {
            IsKline = isKline;
            var index = Find(quoteCode, false);
            if (index?.VarietyItems != null && index.VarietyItems.RemoveAll(v => v.VarietyCode == varietyInfo.ProdCode && v.MarketCode == varietyInfo.MarketCode) > 0)
            {
                Save();
            }
        }

        private static VarietyItem ToItem(VarietyInfo v) => new VarietyItem { VarietyCode = v.ProdCode, MarketCode = v.MarketCode, VarietyName = v.Name };

        private VarietyIndex Find(QuoteCode quoteCode, bool create)
        {
            if (root == null)
            {
                InitVarietyInfo(quoteCode, IsKline);
            }
            string isKline = IsKline.ToString();
            var index = root.Index.Items.FirstOrDefault(i => i.ProdCode == quoteCode?.ProdCode && i.MarketCode == quoteCode?.MarketCode && i.IsKline == isKline);
            if (index == null && create)
            {
                index = new VarietyIndex { ProdCode = quoteCode?.ProdCode, MarketCode = quoteCode?.MarketCode, IsKline = isKline, VarietyItems = new List<VarietyItem>() };
                root.Index.Items.Add(index);
            }
            if (index != null && index.VarietyItems == null && create)
            {
                index.VarietyItems = new List<VarietyItem>();
            }
            return index;
        }

        private void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                using (var stream = File.Create(filePath))
                {
                    new XmlSerializer(typeof(VarietySuperpositionIndexRoot)).Serialize(stream, root);
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "VarietyObject.Save");
            }
        }
    }

    /// <summary>
    /// The overlay list chosen in VarietySuperpositionWindow.
    /// </summary>
    public class VarietySuperpositionChangedEventArgs : EventArgs
    {
        public VarietySuperpositionChangedEventArgs(List<VarietyInfo> varietySuperpositionList)
        {
            VarietySuperpositionList = varietySuperpositionList;
        }

        public List<VarietyInfo> VarietySuperpositionList { get; }
    }

    /// <summary>
    /// 品种叠加 window: lists the products overlaid on the chart's product; codes typed in
    /// (code.market) are added, unticked ones removed, and OK reports the new list.
    /// </summary>
    public class VarietySuperpositionWindow : HsWindow
    {
        private readonly ObservableCollection<CheckBox> items = new ObservableCollection<CheckBox>();
        private readonly TextBox codeBox = new TextBox { MinWidth = 160, Margin = new Thickness(0, 0, 6, 0) };
        private VarietyInfo mainVariety;

        public VarietySuperpositionWindow()
        {
            Title = "品种叠加";
            Width = 320;
            Height = 360;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var add = new Button { Content = "添加", Padding = new Thickness(8, 2, 8, 2) };
            add.Click += (s, e) => AddTypedCode();
            var ok = new Button { Content = "确定", Padding = new Thickness(8, 2, 8, 2), IsDefault = true };
            ok.Click += (s, e) => Confirm();
            var top = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(add, Dock.Right);
            top.Children.Add(add);
            top.Children.Add(codeBox);
            var bottom = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
            bottom.Children.Add(ok);
            var root = new DockPanel();
            DockPanel.SetDock(top, Dock.Top);
            DockPanel.SetDock(bottom, Dock.Bottom);
            root.Children.Add(top);
            root.Children.Add(bottom);
            root.Children.Add(new ListBox { ItemsSource = items, Margin = new Thickness(8, 0, 8, 0) });
            Content = root;
        }

        public event EventHandler<VarietySuperpositionChangedEventArgs> VarietySuperpositionChanged;

        /// <summary>Shows the products overlaid (ticked) on mainVariety.</summary>
        public void InitVarietySuperpositionList(List<VarietyInfo> superposed, VarietyInfo mainVariety)
        {
            this.mainVariety = mainVariety;
            items.Clear();
            foreach (var v in superposed ?? new List<VarietyInfo>())
            {
                items.Add(new CheckBox { Content = string.IsNullOrEmpty(v.Name) ? v.ProdCode : v.Name, Tag = v, IsChecked = true });
            }
        }

        private void AddTypedCode()
        {
            string text = codeBox.Text?.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            int dot = text.IndexOf('.');
            string prodCode = dot < 0 ? text : text.Substring(0, dot);
            string marketCode = dot < 0 ? mainVariety?.MarketCode : text.Substring(dot + 1);
            if (mainVariety != null && prodCode == mainVariety.ProdCode && marketCode == mainVariety.MarketCode)
            {
                return;
            }
            if (!items.Any(c => ((VarietyInfo)c.Tag).ProdCode == prodCode && ((VarietyInfo)c.Tag).MarketCode == marketCode))
            {
                items.Add(new CheckBox { Content = prodCode, Tag = new VarietyInfo(prodCode, prodCode, marketCode), IsChecked = true });
            }
            codeBox.Clear();
        }

        private void Confirm()
        {
            var list = items.Where(c => c.IsChecked == true).Select(c => (VarietyInfo)c.Tag).ToList();
            VarietySuperpositionChanged?.Invoke(this, new VarietySuperpositionChangedEventArgs(list));
            Close();
        }
    }
}
