/*
 * Renders properties of an arbitrary object as a set of labelled text boxes inside panelCtrl.
 * Setting TextSource triggers PropertyValueChanged, which calls SetItemSource to rebuild the
 * panel. LabelItemModel.GetPrimaryKey supplies, for the source's type, each property paired with
 * an attribute carrying its label, default text and optional color. HeadTitle, ItemHeight and
 * ItemWidth are string properties for the XAML to bind.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using HSUCF.WPF.Controls;
using PELVORIO.Controls.Model;
using PELVORIO.Framework.HttpUtils;
using PELVORIO.Framework.Utils;


namespace PELVORIO.Controls.UserControls
{
    /// <summary>
    /// UfcTabelLabelUC.xaml 的交互逻辑
    /// </summary>
    public partial class UfcTabelLabelUC : UserControl
    {
        public static readonly DependencyProperty HeadTitleProperty = DependencyProperty.Register("HeadTitle", typeof(string), typeof(UfcTabelLabelUC), new PropertyMetadata());
        public string HeadTitle {
            get {
                return (string) GetValue(HeadTitleProperty);

            }
            set {
                SetValue(HeadTitleProperty, value);
            }
        }
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(string), typeof(UfcTabelLabelUC), new PropertyMetadata());
        public string ItemHeight
        {
            get
            {
                return (string)GetValue(ItemHeightProperty);
            }
            set
            {
                SetValue(ItemHeightProperty, value);
            }
        }
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(string), typeof(UfcTabelLabelUC), new PropertyMetadata());
        public string ItemWidth
        {
            get
            {
                return (string)GetValue(ItemWidthProperty);
            }
            set
            {
                SetValue(ItemWidthProperty, value);
            }
        }

        /// <summary>
        /// The callback runs only when the stored value changes, so changing properties on the
        /// object already assigned does not rebuild the panel; assigning a new object does.
        /// </summary>
        public static readonly DependencyProperty TextSourceProperty = DependencyProperty.Register(
            "TextSource", typeof(object), typeof(UfcTabelLabelUC), new FrameworkPropertyMetadata(null,FrameworkPropertyMetadataOptions.AffectsRender,PropertyValueChanged));

       
        public object TextSource
        {
            get { return GetValue(TextSourceProperty); }
            set { SetValue(TextSourceProperty, value); }
        }

        public UfcTabelLabelUC()
        {
            InitializeComponent();
        }

        private static void PropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UfcTabelLabelUC labelUc = d as UfcTabelLabelUC;
            if (labelUc == null) return;
            labelUc.SetItemSource(e.NewValue);
        }

        private void SetItemSource(object source)
        {
            // Clearing before the null check means setting TextSource to null leaves the panel
            // empty instead of showing stale boxes.
            this.panelCtrl.Children.Clear();
            if (source == null) return;
            List<LabelItemModel> modelList = LabelItemModel.GetPrimaryKey(source.GetType());
            foreach (var model in modelList)
            {
                var labelTb = new HsTextBox();
                // FindResource throws if the style key cannot be resolved from this control
                // upward, so the resource must be defined in scope.
                labelTb.Style = (Style) FindResource("STATabelLabelItem");
                labelTb.LabelContent = model.LabelItemKeyAtt.Label;
                object value = model.Property.GetValue(source, null);
                string strSource = value == null ? null : value.ToString();
                // A null value or text such as "  " falls back to the attribute's DefContent; any
                // other value is shown through its ToString, so 0 shows as "0".
                if (string.IsNullOrWhiteSpace(strSource))
                    labelTb.Text = model.LabelItemKeyAtt.DefContent;
                else
                {
                    labelTb.Text = strSource;
                }
                if (model.LabelItemKeyAtt.ContentColor!=null)
                    labelTb.Foreground = model.LabelItemKeyAtt.ContentColor;
                this.panelCtrl.Children.Add(labelTb);
            }
        }
    }
}
