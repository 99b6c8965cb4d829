/*
 * Lets the user choose and order the quote board columns for one market category using two select
 * panels: one lists the columns in use, the other the remaining columns of the default set.
 * Deleting a column in either panel raises an event, and this window answers it by appending that
 * column to the other panel, so columns move back and forth. Restore rebuilds both panels from the
 * default layout. Save writes the selected panel's order back to the config singleton. Close asks
 * to save only when the order or set of columns differs from the stored layout.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Component.Quote.Common.Model;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace QUABERIX.Component.Quote.QuoteBoard
{
    /// <summary>
    /// QuaberixQuoteBoardHeaderEditor.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteBoardHeaderEditor : HsWindow
    {
        /// <summary>
        /// 商品分类
        /// </summary>
        private readonly MarketCategoryType _categoryType;

        /// <summary>
        /// Full default field list for the category; both the unselected panel and the save
        /// fallback are derived from it.
        /// </summary>
        private QuaberixQuoteBoardLayout _srcLayout;
        /// <summary>
        /// Layout loaded from config when the window opened; Close compares the panel against it to
        /// detect changes.
        /// </summary>
        private QuaberixQuoteBoardLayout _selectedFiledLayout;
        private QuaberixQuoteBoardLayout _unSelectedFiledLayout;

        public QuaberixQuoteBoardHeaderEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Use this constructor for a working editor, because the parameterless one only builds the
        /// XAML and leaves all three layouts null.
        /// </summary>
        public QuaberixQuoteBoardHeaderEditor(MarketCategoryType categoryType)
            : this()
        {
            _categoryType = categoryType;

            // The layouts must be loaded before the panels are built from them.
            InitializeField();

            SelectedHeader.BuildHeaderCollection(_selectedFiledLayout);
            SelectedHeader.DeleteHeaderEvent += SelectedHeaderDeleteEventCallBack;

            UnSelectedHeader.BuildHeaderCollection(_unSelectedFiledLayout);
            UnSelectedHeader.DeleteHeaderEvent += UnSelectedHeaderDeleteEventCallBack;
        }

        /// <summary>
        /// Removing a column from the unselected list means adding it to the selected list, at its
        /// end.
        /// </summary>
        private void UnSelectedHeaderDeleteEventCallBack(object sender, DeleteHeaderArgs e)
        {
            SelectedHeader.AddHeaderFieldParam(e.HeaderItem);
        }

        /// <summary>
        /// Removing a column from the selected list hands it to the unselected list, at its end.
        /// </summary>
        private void SelectedHeaderDeleteEventCallBack(object sender, DeleteHeaderArgs e)
        {
            UnSelectedHeader.AddHeaderFieldParam(e.HeaderItem);
        }

        public void InitializeField()
        {
            _selectedFiledLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(_categoryType);
            // The default layout is looked up under a category value built from the "_Default"
            // prefix plus the category, not under the category itself.
            _srcLayout = ComponentFieldsConfigOper.Instance.GetDefaultQuoteBoardLayout((MarketCategoryType)string.Format("_Default{0}", _categoryType));
            _unSelectedFiledLayout = new QuaberixQuoteBoardLayout();
            _unSelectedFiledLayout.Category = _categoryType;
            var fields = new List<QuaberixQuoteBoardLayoutField>(_srcLayout.Fields);
            // Any default field whose ID is already in the selected layout is dropped; for
            // example, defaults A,B,C with B selected leave A,C unselected.
            fields.RemoveAll(_ => _selectedFiledLayout.Fields.Any(f => f.ID == _.ID));
            _unSelectedFiledLayout.Fields = fields;
        }

        /// <summary>
        /// Resets only the two panels to the category's default layout; nothing reaches config
        /// until Save or a confirmed Close.
        /// </summary>
        private void RestoreBtnClickCallback(object sender, RoutedEventArgs e)
        {
            var selectedFiledLayout = ComponentFieldsConfigOper.Instance.GetDefaultQuoteBoardLayout(_categoryType);
            var fields = new List<QuaberixQuoteBoardLayoutField>(_srcLayout.Fields);
            fields.RemoveAll(_ => selectedFiledLayout.Fields.Any(f => f.ID == _.ID));
            QuaberixQuoteBoardLayout unSelectedFiledLayout = new QuaberixQuoteBoardLayout { Category = _categoryType, Fields = fields };
            SelectedHeader.BuildHeaderCollection(selectedFiledLayout);
            UnSelectedHeader.BuildHeaderCollection(unSelectedFiledLayout);
        }

        private void SaveBtnClickCallback(object sender, RoutedEventArgs e)
        {
            UpdateHeaderFieldsConfig();

            DialogResult = true;
        }

        private void CloseBtnClickCallback(object sender, RoutedEventArgs e)
        {
            bool hasChanged = false;
            if (_selectedFiledLayout.Fields.Count != SelectedHeader.HeaderCollection.Count)
            {
                hasChanged = true;
            }
            else
            {
                for (int i = 0; i < SelectedHeader.HeaderCollection.Count; ++i)
                {
                    // Order counts: with stored A,B and panel B,A, B is found at index 1 while
                    // expected at 0, so the layout is treated as changed.
                    var index = _selectedFiledLayout.Fields.FindIndex(_ => _.ID == SelectedHeader.HeaderCollection[i].Key);
                    if (-1 == index || index != i)
                    {
                        hasChanged = true;
                        break;
                    }
                }
            }

            // Declining the prompt, or having no change, still closes the window without saving.
            if (hasChanged && (MessageBoxResult.OK == HsMessageBox.Show(this, "对当前选择的信息列设置做了修改，要保存设置么？", "舒适提醒", MessageBoxButton.OKCancel)))
            {
                UpdateHeaderFieldsConfig();
                this.DialogResult = true;
            }
            this.Close();
        }

        /// <summary>
        /// Rebuilds the layout in the panel's order, reusing the stored field object when the ID
        /// was already selected and otherwise taking it from the default list; IDs found in neither
        /// list are left out.
        /// </summary>
        private void UpdateHeaderFieldsConfig()
        {
            var cfg = new QuaberixQuoteBoardLayout();
            cfg.Category = _selectedFiledLayout.Category;

            foreach (var item in SelectedHeader.HeaderCollection)
            {
                var field = _selectedFiledLayout.Fields.FirstOrDefault(_ => _.ID == item.Key);
                if (null != field)
                {
                    cfg.Fields.Add(field);
                }
                else
                {
                    field = _srcLayout.Fields.FirstOrDefault(_ => _.ID == item.Key);
                    if (null != field)
                    {
                        cfg.Fields.Add(field);
                    }
                }
            }

            ComponentFieldsConfigOper.Instance.SetQuoteBoardLayout(cfg);
        }
    }
}
