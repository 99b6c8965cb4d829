/*
 * Drives a picker of correlation-analysis templates: a list box of system and user templates, an
 * overflow list of the templates scrolled out of view, and a right-click menu to rename or delete
 * user templates. When the content is initialized the control finds its named parts, fills
 * Templates with copies of the system templates followed by the templates held by
 * CorrelationTemplateManager.Instance, and restores the last used selection. New, save-as, rename
 * and delete go through that manager. After initialization, Templates changes only in the handlers
 * for the manager's added and removed events, and renames happen in place. A selection change runs
 * CalculateCommand and saves the chosen name in the manager's public config, and Dispose detaches
 * every handler attached in the constructor and on initialization.
 */
using QUABERIX.Common.Config;
using QUABERIX.Core;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    [TemplatePart(Name = "Part_Templates", Type = typeof(ListBox))]
    [TemplatePart(Name = "Part_BtnMoreTemplates", Type = typeof(ToggleButton))]
    public class QuaberixQuoteCorrelationParameter : ComponentBase, IDisposable
    {
        /// <summary>
        /// Found by name in OnComponentContentInitialized and null until then.
        /// </summary>
        private ListBox templatesListBox;
        private ToggleButton btnMoreTemplates;
        /// <summary>
        /// Scroll viewer inside the list box's own template; its horizontal offset and viewport
        /// width decide which templates go into MoreTemplates.
        /// </summary>
        private ScrollViewer innerSrollViewer;

        public static readonly DependencyProperty TemplatesProperty = DependencyProperty.Register("Templates", typeof(ObservableCollection<CorrelationAnalyzeTemplate>), typeof(QuaberixQuoteCorrelationParameter), new PropertyMetadata(null));
        /// <summary>
        /// Templates currently outside the visible range of the list, rebuilt on each scroll while
        /// the more-templates button is visible.
        /// </summary>
        public static readonly DependencyProperty MoreTemplatesProperty = DependencyProperty.Register("MoreTemplates", typeof(ObservableCollection<CorrelationAnalyzeTemplate>), typeof(QuaberixQuoteCorrelationParameter), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to an empty template, and the validate callback rejects null, so setting null
        /// makes WPF throw an ArgumentException instead of storing it.
        /// </summary>
        public static readonly DependencyProperty SelectedTemplateProperty = DependencyProperty.Register("SelectedTemplate", typeof(CorrelationAnalyzeTemplate), typeof(QuaberixQuoteCorrelationParameter), new PropertyMetadata(new CorrelationAnalyzeTemplate()), SelectedTemplateValidateValueCallback);
        /// <summary>
        /// Supplied from outside; it is executed with the newly selected template as its parameter.
        /// </summary>
        public static readonly DependencyProperty CalculateCommandProperty = DependencyProperty.Register("CalculateCommand", typeof(ICommand), typeof(QuaberixQuoteCorrelationParameter), new PropertyMetadata(null));
        public ObservableCollection<CorrelationAnalyzeTemplate> Templates
        {
            get { return (ObservableCollection<CorrelationAnalyzeTemplate>)GetValue(TemplatesProperty); }
            set { SetValue(TemplatesProperty, value); }
        }
        public ObservableCollection<CorrelationAnalyzeTemplate> MoreTemplates
        {
            get { return (ObservableCollection<CorrelationAnalyzeTemplate>)GetValue(MoreTemplatesProperty); }
            set { SetValue(MoreTemplatesProperty, value); }
        }
        public CorrelationAnalyzeTemplate SelectedTemplate
        {
            get { return (CorrelationAnalyzeTemplate)GetValue(SelectedTemplateProperty); }
            set { SetValue(SelectedTemplateProperty, value); }
        }
        public ICommand CalculateCommand
        {
            get { return (ICommand)GetValue(CalculateCommandProperty); }
            set { SetValue(CalculateCommandProperty, value); }
        }

        /// <summary>
        /// Set on every selection change to the inverse of the selected template's IsSystem flag.
        /// </summary>
        public bool IsCustomTemplate
        {
            get { return GetValue(() => IsCustomTemplate); }
            set { SetValue(() => IsCustomTemplate, value); }
        }
        public bool IsContextMenuOpen
        {
            get { return GetValue(() => IsContextMenuOpen); }
            set { SetValue(() => IsContextMenuOpen, value); }
        }

        /// <summary>
        /// Copied from the right-clicked item's ActualWidth so the menu matches the row it was
        /// opened on.
        /// </summary>
        public double ContextMenuWidth
        {
            get { return GetValue(() => ContextMenuWidth); }
            set { SetValue(() => ContextMenuWidth, value); }
        }
        /// <summary>
        /// The right-clicked item; the delete and edit commands act on its DataContext.
        /// </summary>
        public ListBoxItem ContextMenuPlacementTarget
        {
            get { return GetValue(() => ContextMenuPlacementTarget); }
            set { SetValue(() => ContextMenuPlacementTarget, value); }
        }

        /// <summary>
        /// Kept at the control's ActualWidth minus 116 by the size handler.
        /// </summary>
        public double ListBoxMaxWidth
        {
            get { return GetValue(() => ListBoxMaxWidth); }
            set { SetValue(() => ListBoxMaxWidth, value); }
        }


        public ICommand SaveTemplateCommand { get; set; }
        public ICommand EditTemplateCommand { get; set; }
        public ICommand DeleteTemplateCommand { get; set; }
        public ICommand SaveAsCommand { get; set; }
        public ICommand NewTemplateCommand { get; set; }
        static QuaberixQuoteCorrelationParameter()
        {
            // Makes the control pick up the default style keyed to its own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteCorrelationParameter), new FrameworkPropertyMetadata(typeof(QuaberixQuoteCorrelationParameter)));
        }

        public QuaberixQuoteCorrelationParameter()
        {
            this.Templates = new ObservableCollection<CorrelationAnalyzeTemplate>();
            this.MoreTemplates = new ObservableCollection<CorrelationAnalyzeTemplate>();
            // These handlers on the singleton keep this control reachable from the manager until
            // Dispose removes them.
            CorrelationTemplateManager.Instance.OnTemplateAdded += OnTemplateAdd;
            CorrelationTemplateManager.Instance.OnTemplateUpdated += OnTemplateUpdated;
            CorrelationTemplateManager.Instance.OnTemplateRenamed += OnTemplateRenamed;
            CorrelationTemplateManager.Instance.OnTemplateRemoved += OnTemplateRemoved;
            // The context-menu commands open dialogs or confirmations and never change Templates
            // directly.
            this.SaveAsCommand = new HSUCF.WPF.Core.RelayCommand(this.SaveAs);
            this.NewTemplateCommand = new HSUCF.WPF.Core.RelayCommand(this.NewTemplate);
            this.DeleteTemplateCommand = new HSUCF.WPF.Core.RelayCommand(this.DeleteContextMenuTemplate);
            this.EditTemplateCommand = new HSUCF.WPF.Core.RelayCommand(this.EditContextMenuTemplate);
        }

        private static bool SelectedTemplateValidateValueCallback(object a)
        {
            if (a == null)
                return false;
            return true;
        }

        /// <summary>
        /// Pushes a new series type into the manager's public config and saves it only when it
        /// differs from the stored one.
        /// </summary>
        private static void SeriesTypeChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            var param = a as QuaberixQuoteCorrelationParameter;
            if (param == null || param.SelectedTemplate == null)
                return;
            SeriesTypeEnum newCurveType = (SeriesTypeEnum)b.NewValue;
            if (CorrelationTemplateManager.Instance.PublicConfig.SeriesType != newCurveType)
            {
                CorrelationTemplateManager.Instance.PublicConfig.SeriesType = newCurveType;
                CorrelationTemplateManager.Instance.UpdatePublicConfig(CorrelationTemplateManager.Instance.PublicConfig);
            }
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Both parts must exist in the template; later code dereferences them without
            // checking.
            this.templatesListBox = VisualTreeOper.FindFirstVisualChild<HSUCF.WPF.Controls.HsListBox>(this, "Part_Templates");
            this.btnMoreTemplates = VisualTreeOper.FindFirstVisualChild<ToggleButton>(this, "Part_BtnMoreTemplates");
            // Assumes the list box's visual tree starts with a child whose first child is a
            // ScrollViewer; another list box template makes this cast fail.
            innerSrollViewer = (ScrollViewer)VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(this.templatesListBox, 0), 0);
            this.templatesListBox.SelectionChanged += this.TemplatesListBox_SelectionChanged;
            this.templatesListBox.PreviewMouseUp += TemplatesListBox_PreviewMouseUp;
            innerSrollViewer.ScrollChanged += InnerSrollViewer_ScrollChanged;
            this.SizeChanged += QuaberixQuoteCorrelationParameter_SizeChanged;
            // System templates are copied with IsSystem set and with new lists, so the config's
            // own variety lists are not shared, though the variety objects are.
            ComponentFieldsConfigOper.Instance.AnalyzeSystemConfig.CorrelationAnalyzeTemplates
                .ForEach(t =>
                {
                    Templates.Add(new CorrelationAnalyzeTemplate()
                    {
                        IsSystem = true,
                        Name = t.Name,
                        RowVarieties = new List<CorrelationVariety>(t.RowVarieties),
                        ColumnVarieties = new List<CorrelationVariety>(t.ColumnVarieties)
                    });
                });
            // User templates are added by reference after the system ones, so system templates
            // always come first in the list.
            CorrelationTemplateManager.Instance.Templates
                .ForEach(t =>
                {
                    Templates.Add(t);
                });
            // If the stored last name is absent, for example after that template was deleted, the
            // first template is selected; with no templates at all SelectedTemplate would be set
            // to null and rejected.
            CorrelationAnalyzeTemplate initTemplate = Templates.FirstOrDefault(a => a.Name == CorrelationTemplateManager.Instance.PublicConfig.LastTemplateName);
            this.SelectedTemplate = initTemplate == null ? Templates.FirstOrDefault() : initTemplate;
            // Computes ListBoxMaxWidth once now, passing null because the handler does not read
            // its arguments.
            QuaberixQuoteCorrelationParameter_SizeChanged(this, null);
        }

        /// <summary>
        /// Walks up the visual parents from the element under the mouse until a ListBoxItem is
        /// found, returning null when it reaches the list box itself or runs out of parents.
        /// </summary>
        private object HitTest(ListBox visual, Point mousePosition)
        {
            System.Windows.UIElement element = visual.InputHitTest(mousePosition) as System.Windows.UIElement;
            while (element != null)
            {
                if (element == visual)
                    return null;
                // Compares the exact type, so a subclass of ListBoxItem would not match.
                if (element.GetType() == typeof(ListBoxItem))
                    return element;
                visual.ItemContainerGenerator.ItemFromContainer(element);
                element = (System.Windows.UIElement)VisualTreeHelper.GetParent(element);
            }
            return null;
        }

        private void SaveAs()
        {
            // Copies the selected template's settings and variety lists but leaves the name to the
            // dialog.
            CorrelationAnalyzeTemplate copy = new CorrelationAnalyzeTemplate()
            {
                Period = this.SelectedTemplate.Period,
                DateType = this.SelectedTemplate.DateType,
                RowIndex = this.SelectedTemplate.RowIndex,
                ColumnIndex = this.SelectedTemplate.ColumnIndex,
                StartDate = this.SelectedTemplate.StartDate,
                EndDate = this.SelectedTemplate.EndDate,
                RowVarieties = new List<CorrelationVariety>(this.SelectedTemplate.RowVarieties),
                ColumnVarieties = new List<CorrelationVariety>(this.SelectedTemplate.ColumnVarieties)
            };
            EditTemplate editTemplate = new EditTemplate(EditTemplateMode.SaveAs, (a, b) => EditTemplateCheckCommand(a, b), "", "相关分析模板", "相关分析模板不能为空,请输入模板名称", "") { Owner = Window.GetWindow(this) };
            bool? result = editTemplate.ShowDialog();
            if (result.HasValue && result.Value)
            {
                copy.Name = editTemplate.TemplateName;
                CorrelationTemplateManager.Instance.AddTemplate(copy);
                // Selects the last entry of Templates, which is where OnTemplateAdd appends a
                // template with a new name.
                this.SelectedTemplate = this.Templates.LastOrDefault();
            }
            // Recorded whether or not the dialog was confirmed, under the name of whatever
            // template is selected afterwards.
            RecordListBehavior(SelectedTemplate?.Name, "另存为");
        }

        private void NewTemplate()
        {
            string newTemplateName = "模板";
            // Proposes the first free name among the base name with suffixes 1 to 19; for example,
            // with suffixes 1 and 2 taken it offers suffix 3, and if all 19 are taken it offers
            // suffix 19 anyway.
            for (int i = 1; i < 20; i++)
            {
                newTemplateName = $"模板{i}";
                if (Templates.FirstOrDefault(a => a.Name == newTemplateName) == null)
                {
                    break;
                }
            }
            // The new template has default settings apart from the name the dialog returns.
            CorrelationAnalyzeTemplate copy = new CorrelationAnalyzeTemplate();
            EditTemplate editTemplate = new EditTemplate(EditTemplateMode.New, (a, b) => EditTemplateCheckCommand(a, b), newTemplateName, "相关分析模板", "相关分析模板不能为空,请输入模板名称", "") { Owner = Window.GetWindow(this) };
            bool? result = editTemplate.ShowDialog();
            if (result.HasValue && result.Value)
            {
                copy.Name = editTemplate.TemplateName;
                CorrelationTemplateManager.Instance.AddTemplate(copy);
                this.SelectedTemplate = this.Templates.LastOrDefault();
            }
            RecordListBehavior(SelectedTemplate?.Name, "新建");
        }

        /// <summary>
        /// Validates a dialog entry, with a as the current name and b as the proposed name,
        /// returning a message to show or string.Empty when none of the checks fail.
        /// </summary>
        private string EditTemplateCheckCommand(string a, string b)
        {
            string newName = b;
            // The limit of 20 counts system and user templates together and applies only when
            // there is no current name.
            if (string.IsNullOrEmpty(a) && Templates.Count >= 20)
            {
                return "相关分析最多支持20个模板，删除后再进行新增操作。";
            }
            // The length check uses the trimmed name, while the duplicate check below compares the
            // name as entered.
            if (newName.Trim().Length > 20)
            {
                return "模板名称最多支持20个中英文字符，请修改模板名称。";
            }
            if (Templates.FirstOrDefault(t => t.Name.Equals(newName)) != null)
            {
                // Keeping the current name during a rename is not treated as a duplicate.
                if (newName.Equals(a))
                    return string.Empty;
                return "模板名称重复，请修改模板名称。";
            }
            return string.Empty;
        }

        private void EditTemplate(CorrelationAnalyzeTemplate template)
        {
            EditTemplate editTemplate = new EditTemplate(EditTemplateMode.Rename, (a, b) => EditTemplateCheckCommand(a, b), template.Name, "相关分析模板", "相关分析模板不能为空,请输入模板名称", "") { Owner = Window.GetWindow(this) };
            bool? result = editTemplate.ShowDialog();
            if (result.HasValue && result.Value)
            {
                // The manager takes the new name first; the list entry changes through
                // OnTemplateRenamed.
                CorrelationTemplateManager.Instance.RenameTemplate(editTemplate.TemplateName, template.Name);
            }
            RecordListBehavior(template.Name, "重命名");
        }

        private void DeleteTemplate(CorrelationAnalyzeTemplate template)
        {
            if (template != null)
            {
                // Recorded before the confirmation, so a cancelled deletion is recorded as well.
                RecordListBehavior(template.Name, "删除");
                if (QuaberixMessageBox.Show(Window.GetWindow(this), $"确定删除【{template.Name}】模板？", System.Windows.Visibility.Visible) == true)
                {
                    // Moves the selection before removal so it never points at a deleted template:
                    // deleting index 3 selects index 2, deleting index 0 selects index 1, and a
                    // lone template leaves the selection as it is.
                    if (template == this.SelectedTemplate)
                    {
                        int index = this.Templates.IndexOf(template);
                        if (index > 0)
                            this.SelectedTemplate = this.Templates[index - 1];
                        else if (index == 0 && this.Templates.Count > 1)
                            this.SelectedTemplate = this.Templates[1];
                    }
                    // The entry leaves Templates through OnTemplateRemoved.
                    CorrelationTemplateManager.Instance.RemoveTemplate(template.Name);
                }
            }
        }

        private void RecordListBehavior(string template_name, string behavior)
        {
            // Nothing is recorded without a template name.
            if (string.IsNullOrEmpty(template_name))
            {
                return;
            }
            // The variety fields describe SelectedTemplate, which may differ from the template
            // named in template_name, as in a rename of an unselected item.
            QUABERIX.Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("相关分析.模板管理",
                        new KeyValuePair<string, object>("add_01135", (template_name ?? "")),
                        new KeyValuePair<string, object>("add_01136", (behavior ?? "")),
                        new KeyValuePair<string, object>("add_01081", (GetRowVarities() ?? "")),
                        new KeyValuePair<string, object>("add_01082", (GetColumnVarities() ?? ""))
                        );
        }

        private string GetRowVarities()
        {
            if (SelectedTemplate == null || SelectedTemplate.RowVarieties == null || SelectedTemplate.RowVarieties.Count <= 0)
                return string.Empty;
            // Joins the varieties as product@market pairs separated by pipes; two varieties A on
            // market X and B on market Y give "A@X|B@Y".
            IEnumerable<string> ret = SelectedTemplate.RowVarieties.Select(p => p.ProdCode + "@" + p.MarketCode);
            return string.Join("|", ret) ?? "";
        }

        private string GetColumnVarities()
        {
            if (SelectedTemplate == null || SelectedTemplate.ColumnVarieties == null || SelectedTemplate.ColumnVarieties.Count <= 0)
                return string.Empty;
            IEnumerable<string> ret = SelectedTemplate.ColumnVarieties.Select(p => p.ProdCode + "@" + p.MarketCode);
            return string.Join("|", ret) ?? "";
        }

        private void TemplatesListBox_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only right-button releases open the menu; other buttons are left to the list box.
            if (e.ChangedButton == MouseButton.Right)
            {
                var listbox = (ListBox)sender;
                object tmp = HitTest(listbox, e.GetPosition(listbox));
                if (tmp == null)
                {
                    return;
                }
                ListBoxItem item = (ListBoxItem)tmp;
                // System templates get no context menu, so they cannot be renamed or deleted from
                // here.
                if ((item.DataContext as CorrelationAnalyzeTemplate).IsSystem)
                    return;
                this.ContextMenuWidth = item.ActualWidth;
                this.ContextMenuPlacementTarget = item;
                this.IsContextMenuOpen = true;
            }
        }

        private void TemplatesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads SelectedTemplate instead of the event arguments, relying on it already holding
            // the new selection.
            this.IsCustomTemplate = !this.SelectedTemplate.IsSystem;
            int index = this.Templates.IndexOf(this.SelectedTemplate);
            // A selection that is not in Templates, such as the default empty template, stops here
            // without calculating.
            if (index < 0)
                return;
            // Scrolls the chosen item into view and closes the more-templates toggle, so a pick
            // from the overflow list becomes visible.
            this.templatesListBox.ScrollIntoView(this.templatesListBox.Items[index]);
            this.btnMoreTemplates.IsChecked = false;
            this.CalculateCommand?.Execute(this.SelectedTemplate);
            // Saves the config only when the name actually changed, avoiding a write on every
            // reselection.
            if (CorrelationTemplateManager.Instance.PublicConfig.LastTemplateName != this.SelectedTemplate.Name)
            {
                CorrelationTemplateManager.Instance.PublicConfig.LastTemplateName = this.SelectedTemplate.Name;
                CorrelationTemplateManager.Instance.UpdatePublicConfig(CorrelationTemplateManager.Instance.PublicConfig);
            }
        }

        private void QuaberixQuoteCorrelationParameter_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // With an ActualWidth of 500 the list box gets a maximum width of 384.
            this.ListBoxMaxWidth = this.ActualWidth - 116;
        }

        private void InnerSrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The overflow list is only rebuilt while the more-templates button is shown.
            if ((System.Windows.Visibility)this.btnMoreTemplates.Visibility == System.Windows.Visibility.Visible)
            {
                // Offset and viewport width are parsed as whole numbers and used as item counts
                // below.
                int OffSet = int.Parse(innerSrollViewer.HorizontalOffset.ToString());
                int ViewportWidth = int.Parse(innerSrollViewer.ViewportWidth.ToString());
                this.MoreTemplates.Clear();

                // Takes every template outside the visible window: with an offset of 2 and a
                // viewport of 3, items 2 to 4 are visible and all others go to MoreTemplates.
                foreach (var item in this.Templates.Except(this.Templates.Skip(OffSet).Take(ViewportWidth)))
                {
                    this.MoreTemplates.Add(item);
                }
            }
        }

        /// <summary>
        /// Templates are matched by name, so the removed template need not be the same instance as
        /// the list entry.
        /// </summary>
        private void OnTemplateRemoved(CorrelationAnalyzeTemplate template)
        {
            CorrelationAnalyzeTemplate removeTemplate = this.Templates.Where(t => t.Name.Equals(template.Name)).FirstOrDefault();
            if (removeTemplate != null)
            {
                this.Templates.Remove(removeTemplate);
            }
        }

        /// <summary>
        /// Renames in place, keeping the entry's position and the selection.
        /// </summary>
        private void OnTemplateRenamed(string oldName, string newName)
        {
            CorrelationAnalyzeTemplate renameTemplate = this.Templates.Where(x => x.Name == oldName).FirstOrDefault();
            if (renameTemplate != null)
            {
                renameTemplate.Name = newName;
            }
        }

        private void OnTemplateUpdated(CorrelationAnalyzeTemplate template)
        {
            CorrelationAnalyzeTemplate updateTemplate = this.Templates.Where(x => x.Name == template.Name).FirstOrDefault();
            if (updateTemplate != null)
            {
                updateTemplate = template;
            }
        }

        /// <summary>
        /// Adds only when no template has that name, which keeps names unique in the list and
        /// guards against a repeated event.
        /// </summary>
        private void OnTemplateAdd(CorrelationAnalyzeTemplate template)
        {
            CorrelationAnalyzeTemplate removeTemplate = this.Templates.Where(x => x.Name == template.Name).FirstOrDefault();
            if (removeTemplate == null)
            {
                this.Templates.Add(template);
            }
        }

        private void OnPublicConfigUpdate(CorrelationPublicConfig t)
        {
        }

        /// <summary>
        /// Detaches the manager handlers and the part handlers; the part handlers are skipped when
        /// initialization never ran.
        /// </summary>
        public void Dispose()
        {
            CorrelationTemplateManager.Instance.OnTemplateAdded -= OnTemplateAdd;
            CorrelationTemplateManager.Instance.OnTemplateUpdated -= OnTemplateUpdated;
            CorrelationTemplateManager.Instance.OnTemplateRenamed -= OnTemplateRenamed;
            CorrelationTemplateManager.Instance.OnTemplateRemoved -= OnTemplateRemoved;
            if (this.templatesListBox != null)
            {
                this.templatesListBox.SelectionChanged -= TemplatesListBox_SelectionChanged;
                this.templatesListBox.PreviewMouseUp -= TemplatesListBox_PreviewMouseUp;
            }
            if (innerSrollViewer != null)
            {
                innerSrollViewer.ScrollChanged -= InnerSrollViewer_ScrollChanged;
            }
            this.SizeChanged -= QuaberixQuoteCorrelationParameter_SizeChanged;
        }

        private void DeleteContextMenuTemplate()
        {
            // Closes the menu before asking for confirmation, then deletes the template bound to
            // the right-clicked item.
            if (this.ContextMenuPlacementTarget != null)
            {
                this.IsContextMenuOpen = false;
                DeleteTemplate((CorrelationAnalyzeTemplate)this.ContextMenuPlacementTarget.DataContext);
            }
        }

        private void EditContextMenuTemplate()
        {
            // Closes the menu first and opens the rename dialog for the template bound to the
            // right-clicked item.
            if (this.ContextMenuPlacementTarget != null)
            {
                this.IsContextMenuOpen = false;
                EditTemplate((CorrelationAnalyzeTemplate)this.ContextMenuPlacementTarget.DataContext);
            }
        }
    }
}
