/*
 * Dialog for choosing which quote-board columns are shown for one business type, and in what
 * order. Two header panels hold the selected and unselected columns. Removing an item from one
 * panel adds it to the other through the paired DeleteHeaderEvent handlers. The field lists come
 * from QuaberixQuoteBoardHelper at construction. Save writes the selected panel's order back
 * through the helper, and close offers to save when that order differs from the one loaded.
 */
namespace QUABERIX.Component.Quote.QuoteBoard {
    using HSUCF.WPF.Controls;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls.Primitives;

    public partial class QuaberixEditQuoteBoardHeader : HsWindow {

        private int _bizType;

        /// <summary>
        /// Full field catalogue, used when saving to turn panel keys back into field parameters.
        /// </summary>
        private List<QuoteBoardFieldParam> _allBoardFields;

        /// <summary>
        /// Selected columns as loaded at construction. closeBtn_Click compares the panel against
        /// this list, and restoring defaults does not change it.
        /// </summary>
        private List<QuoteBoardFieldParam> _defaultSelectedBoardFields;


        private List<QuoteBoardFieldParam> _defaultUnSelectedBoardFields;


        public QuaberixEditQuoteBoardHeader() {
            this.InitializeComponent();
        }

        /// <summary>
        /// 按业务类型初始化两边的表头面板
        /// </summary>
        /// <param name="bizType"></param>
        public QuaberixEditQuoteBoardHeader(int bizType)
            : this() {
            this._bizType = bizType;
            // The lists must be loaded before the panels are built from them.
            GetHeaderFields(bizType);
            this.SelectedHeader.BuildHeaderCollection(this._defaultSelectedBoardFields);
            this.SelectedHeader.DeleteHeaderEvent += new EventHandler<DeleteHeaderArgs>(this.SelectedHeader_DeleteHeaderEvent);
            this.UnSelectedHeader.BuildHeaderCollection(this._defaultUnSelectedBoardFields);
            this.UnSelectedHeader.DeleteHeaderEvent += new EventHandler<DeleteHeaderArgs>(this.UnSelectedHeader_DeleteHeaderEvent);
        }

        /// <summary>
        /// 将未选择表头的表头项移动到已选择表头面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnSelectedHeader_DeleteHeaderEvent(object sender, DeleteHeaderArgs e) {
            this.SelectedHeader.AddHeaderFieldParam(e.HeaderItem);
        }

        /// <summary>
        /// 将已选表头的表头项移动到未选择表头面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedHeader_DeleteHeaderEvent(object sender, DeleteHeaderArgs e) {
            this.UnSelectedHeader.AddHeaderFieldParam(e.HeaderItem);
        }


        public void GetHeaderFields(int bizType) {
            // The tuple items are the selected, unselected and all fields, in that order.
            Tuple<List<QuoteBoardFieldParam>, List<QuoteBoardFieldParam>, List<QuoteBoardFieldParam>> tuple = QuaberixQuoteBoardHelper.GetBoardFileParam(bizType);
            this._defaultSelectedBoardFields = tuple.Item1;
            this._defaultUnSelectedBoardFields = tuple.Item2;
            this._allBoardFields = tuple.Item3;
        }

        /// <summary>
        /// 恢复默认按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void recoveBtn_Click(object sender, RoutedEventArgs e) {
            // Only the panels are rebuilt. The stored lists keep their constructor values, so a
            // later close still compares against those.
            Tuple<List<QuoteBoardFieldParam>, List<QuoteBoardFieldParam>> tuple = QuaberixQuoteBoardHelper.GetDefaultAndUnSelectedBoardFileParam(this._bizType);
            this.SelectedHeader.BuildHeaderCollection(tuple.Item1);
            this.UnSelectedHeader.BuildHeaderCollection(tuple.Item2);
        }

        /// <summary>
        /// 保存按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveBtn_Click(object sender, RoutedEventArgs e) {
            this.SetNewHeaderFieldsParams();
            // Setting DialogResult also closes a window that was opened with ShowDialog.
            base.DialogResult = true;
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closeBtn_Click(object sender, RoutedEventArgs e) {
            bool isEdit = false;
            // Edits are detected by count, then by position. With a loaded list of A, B, C and a
            // panel of A, C, B, C is found at index 2 while sitting at 1, so the board counts as
            // edited. A key missing from the loaded list also counts as an edit.
            if (this._defaultSelectedBoardFields.Count != this.SelectedHeader.HeaderCollection.Count) {
                isEdit = true;
            } else {
                for (int i = 0; i < this.SelectedHeader.HeaderCollection.Count; i++) {
                    int index = this._defaultSelectedBoardFields.FindIndex(a => a.PropertyName == this.SelectedHeader.HeaderCollection[i].Key);
                    if (-1 == index || index != i) {
                        isEdit = true;
                        break;
                    }
                }
            }
            if (isEdit) {
                MessageBoxResult result = HsMessageBox.Show(this, "报价盘列头已经被修改,是否保存? ", "提示", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK) {
                    this.SetNewHeaderFieldsParams();
                    base.DialogResult = true;
                }
            }
            // Reached on every path, so declining to save still closes the dialog without saving.
            base.Close();
        }


        /// <summary>
        /// 设置两边新的表头项
        /// </summary>
        private void SetNewHeaderFieldsParams() {
            List<QuoteBoardFieldParam> list = new List<QuoteBoardFieldParam>();
            QuoteBoardCustomFieldParam quoteBoardFieldParam = new QuoteBoardCustomFieldParam {
                BizType = _bizType,
                IsIndividual = false
            };
            // Panel order is kept, and keys with no matching field in the catalogue are dropped
            // from the saved schema.
            foreach (HeaderModel newItem in SelectedHeader.HeaderCollection) {
                if (_allBoardFields.Exists(a => a.PropertyName == newItem.Key)) {
                    list.Add(_allBoardFields.Find(a => a.PropertyName == newItem.Key));
                }
            }
            quoteBoardFieldParam.QuoteBoardFields = list;
            QuaberixQuoteBoardHelper.SaveSelfDefinedQuoteTableSchema(quoteBoardFieldParam);
        }
    }
}
