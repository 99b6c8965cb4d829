/*
 * Shows a categorized tree of script functions loaded from an XML description file, with a search
 * list and a text panel for the selected function's description. LoadFunctionFile reads the file
 * off the UI thread, then rebuilds FunctionCategories (the tree's data) and appends to
 * SearchDataSource. Choosing a search result finds the matching function model and walks the
 * tree's item containers to select it, expanding nodes as needed. Loading runs first when the
 * component content is initialized and again whenever FunctionFile changes after that. The help
 * button publishes the current file name through the event aggregator.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HSUCF.WPF.Core;
using System.Text;
using System.Windows.Documents;
using QUABERIX.Core;
using QUABERIX.Component.Quote;
using QUABERIX.Adapter.Quote;

namespace QUABERIX.Component.BackTesting
{
    public class QuaberixFunctionTree:ComponentBase 
    {
        /// <summary>
        /// Found by name in the template once content is initialized; stays null until then, and
        /// the search command does nothing while it is null.
        /// </summary>
        HsTreeView _functionTree;
        /// <summary>
        /// First RichTextBox in the visual tree; it receives the plain-text description of the
        /// function chosen through ItemSelectCommand.
        /// </summary>
        RichTextBox _functionContent;

        #region 参数
        /// <summary>
        /// Changing this property reloads the tree, but only after the template content exists;
        /// earlier values are picked up by the initialization handler instead.
        /// </summary>
        public static readonly DependencyProperty FunctionFileProperty =
            DependencyProperty.Register("FunctionFile", typeof(string), typeof(QuaberixFunctionTree), new PropertyMetadata(new PropertyChangedCallback(FunctionFilePropertyChanged)));

        /// <summary>
        /// 函数描述文件名 例如 QUABERIX.Core.CompileFuncSpec.xml
        /// </summary>
        public string FunctionFile
        {
            get { return (string)GetValue(FunctionFileProperty); }
            set { SetValue(FunctionFileProperty, value); }
        }
        private static void FunctionFilePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixFunctionTree func = d as QuaberixFunctionTree;
            // Skips changes made before initialization, such as values set in XAML, because the
            // initialization handler loads the file anyway.
            if (func == null || !func.IsComponentContentInitialized)
                return;

            func.LoadFunctionFile();
        }
        #endregion
        /// <summary>
        /// 双击项时，显示在下面的说明面板
        /// </summary>
        public ICommand ItemSelectCommand
        {
            get { return GetValue(() => ItemSelectCommand); }
            set { SetValue(() => ItemSelectCommand, value); }
        }
        /// <summary>
        /// 查找结果的数据源，每个元素为：函数名，首拼音之类的
        /// </summary>
        public ObservableCollection<TSearchData> SearchDataSource
        {
            get { return GetValue(() => SearchDataSource); }
            set { SetValue(() => SearchDataSource, value); }
        }
        /// <summary>
        /// 查找结果项被选中时，至树的对应项
        /// </summary>
        public ICommand SearchSelectedChangedCommand
        {
            get { return GetValue(() => SearchSelectedChangedCommand); }
            set { SetValue(() => SearchSelectedChangedCommand, value); }
        }

        /// <summary>
        /// 帮助按钮命令
        /// </summary>
        public ICommand HelpCommand
        {
            get { return GetValue(() => HelpCommand); }
            set { SetValue(() => HelpCommand, value); }
        }

        public ObservableCollection<StrategyFunctionCategoryModel> FunctionCategories
        {
            get { return GetValue(() => FunctionCategories); }
            set { SetValue(() => FunctionCategories, value); }
        }

        /// <summary>
        /// Makes WPF look up the default style keyed by this type, so the control's template
        /// supplies xFunctionTree and the RichTextBox.
        /// </summary>
        static QuaberixFunctionTree()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixFunctionTree), new FrameworkPropertyMetadata(typeof(QuaberixFunctionTree)));
        }

        /// <summary>
        /// Returns true when itemToSelect is a direct item of parentContainer, or is found
        /// synchronously under an expanded child. The first pass checks only direct children. The
        /// second pass expands each child that has items and searches inside it. Containers exist
        /// only for generated items, so a match whose container is not yet realized is not selected
        /// in the first pass.
        /// </summary>
        bool SelectionTreeViewItem(ItemsControl parentContainer, object itemToSelect)
        {
            foreach (var item in parentContainer.Items)
            {
                TreeViewItem container = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (item == itemToSelect && container != null)
                {
                    container.IsSelected = true;
                    container.BringIntoView();
                    container.Focus();
                    return true;
                }
            }
            //递归查找它的子节点
            foreach (var item in parentContainer.Items)
            {
                TreeViewItem currentContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (currentContainer != null && currentContainer.Items.Count > 0)
                {
                    // Remembers the child's expanded state so it can be restored when the item is
                    // not under it.
                    bool expanded = currentContainer.IsExpanded;
                    currentContainer.IsExpanded = true;
                    // Expanding a node generates its child containers later, so the search inside
                    // it is deferred to the generator's StatusChanged event. That outcome is not
                    // part of this call's return value, and the loop goes on to the next sibling.
                    if (currentContainer.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                    {
                        EventHandler eh = null;
                        eh = (sender, e) =>
                        {
                            if (currentContainer.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                            {
                                if (!this.SelectionTreeViewItem(currentContainer, itemToSelect))
                                {
                                    // The deferred search found nothing here, so the node that was
                                    // opened only to search is collapsed.
                                    currentContainer.IsExpanded = false;
                                }
                                // Unsubscribes after the single run that follows generation, so
                                // later status changes do not search again.
                                currentContainer.ItemContainerGenerator.StatusChanged -= eh;
                            }
                        };
                        currentContainer.ItemContainerGenerator.StatusChanged += eh;
                    }
                    else
                    {
                        if (!SelectionTreeViewItem(currentContainer, itemToSelect))
                        {
                            // Not found under this child, so its expanded state is put back to
                            // what it was before the search.
                            currentContainer.IsExpanded = expanded;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public QuaberixFunctionTree()
        {
            // Replaces the whole description panel with the function's Content, loaded as plain
            // text. The string is encoded to UTF-8 bytes because TextRange.Load reads from a
            // stream.
            ItemSelectCommand = new RelayCommand<object>((o) =>
                {
                    StrategyFunctionModel func = o as StrategyFunctionModel;
                    if (func == null)
                        return;

                    if (_functionContent == null || _functionContent.Document == null)
                        return;
                    TextRange textRange = new TextRange(_functionContent.Document.ContentStart, _functionContent.Document.ContentEnd);
                    using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(func.Content)))
                    {
                        textRange.Load(stream, DataFormats.Text);
                    }
                });
            // Sends a HelpCommandMessage carrying the current FunctionFile name to whichever
            // subscribers handle it.
            HelpCommand = new RelayCommand(() =>
                {
                    HelpCommandMessage msg = new HelpCommandMessage();
                    msg.FunctionFile = FunctionFile;
                    UcfContext.EventAggregator.Publish<HelpCommandMessage>(msg, false, null, new string[0]);
                });

            // Looks for a function with the search item's Name in each category's Functions list.
            // Only the first category that matches is used, and that function is then selected in
            // the tree.
            SearchSelectedChangedCommand = new RelayCommand<object>((o) =>
                {
                    TSearchData model = o as TSearchData;
                    if (model == null || _functionTree == null)
                        return;
                    if (FunctionCategories == null)
                        return;
                    foreach (StrategyFunctionCategoryModel cate in FunctionCategories)
                    {
                        StrategyFunctionModel func = GetStrategyFunctionModelByName(model.Name, cate.Functions);
                        if (func != null)
                        {
                            SelectionTreeViewItem(_functionTree, func);
                            break;
                        }
                    }
                });

            ComponentContentInitialized += (sender, e) =>
                {
                    // LoadFunctionFile is async void. It returns at its first await, so the
                    // lookups below run before the categories are filled.
                    LoadFunctionFile();

                    _functionTree = VisualTreeOper.FindFirstVisualChild<HsTreeView>(this, "xFunctionTree");
                    _functionContent = VisualTreeOper.GetVisualChild<RichTextBox>(this);
                    if (_functionContent != null && _functionContent.Document != null)
                    {
                        // Sets a very small line height on the description document, tightening
                        // line spacing in the loaded text.
                        _functionContent.Document.LineHeight = 0.1;
                    }
                };
            // Created in the constructor so LoadFunctionFile can clear and fill it without a null
            // check.
            FunctionCategories = new ObservableCollection<StrategyFunctionCategoryModel>();
        }

        /// <summary>
        /// Matches by exact, case-sensitive Name. Returns null for an empty name or a null or empty
        /// list. Otherwise it returns the first function at this level whose name is equal.
        /// </summary>
        StrategyFunctionModel GetStrategyFunctionModelByName(string name, ObservableCollection<StrategyFunctionModel> funcs)
        {
            if (string.IsNullOrEmpty(name) || funcs == null || funcs.Count <= 0)
                return null;
            foreach (StrategyFunctionModel func in funcs)
            {
                if (func.Name == name)
                    return func;
                GetStrategyFunctionModelByName(name, func.Functions);
            }
            return null;
        }

        /// <summary>
        /// Reads and deserializes the file on a worker thread. After the await, the collections are
        /// updated back on the calling thread, which is the UI thread for a WPF control. A null
        /// result leaves the current tree and search data unchanged.
        /// </summary>
        async void LoadFunctionFile()
        {
            // Copies the dependency property into a local here, because the worker thread must not
            // read it from the control.
            string functionFile = FunctionFile;
            var doc = await Task.Run(new Func<List<FlyApiDoc>>(() =>
                {
                    try
                    {
                        Assembly asm = Assembly.GetAssembly(typeof(QuaberixFunctionTree));
                        Stream stream = null;
                        // First looks for the file next to the assembly. For example, with
                        // FunctionFile QUABERIX.Core.CompileFuncSpec.xml it checks that name in
                        // the assembly's own folder.
                        string file = System.IO.Path.Combine(System.IO.Directory.GetParent(asm.Location).FullName,functionFile);
                        if(System.IO.File.Exists(file))
                        {
                            stream = System.IO.File.OpenRead(file);
                        }
                        else
                        {
                            // Fallback: uses the first embedded resource whose name contains
                            // FunctionFile, such as a namespace-prefixed resource name ending in
                            // it. If no resource name matches, the load gives up.
                            var res = asm.GetManifestResourceNames().Where(a => a.Contains(functionFile)).FirstOrDefault();
                            if(string.IsNullOrEmpty(res))
                                return null;
                            stream = asm.GetManifestResourceStream(res);
                        }
                        if (stream == null)
                            return null;
                        XmlSerializer ser = new XmlSerializer(typeof(List<FlyApiDoc>));
                        var obj = ser.Deserialize(stream);
                        return obj as List<FlyApiDoc>;
                    }
                    catch
                    {
                        return null;
                    }
                }));
            if (doc == null)
                return;

            // Existing categories are cleared before the rebuild. SearchDataSource is not cleared
            // here, so new search entries are added to the existing ones.
            FunctionCategories.Clear();
            // Categories with no Api entries are left out of the tree.
            foreach (FlyApiDoc d in doc.Where(a => a.Apis.Count > 0))
            {
                StrategyFunctionCategoryModel s = new StrategyFunctionCategoryModel(d.Category);
                foreach (Api a in d.Apis)
                {
                    s.Functions.Add(new StrategyFunctionModel(a.Name, a.Content));

                    // Created on first use so search entries can be added even when no source was
                    // bound.
                    if (SearchDataSource == null)
                        SearchDataSource = new ObservableCollection<TSearchData>();
                    SearchDataSource.Add(new TSearchData()
                    {
                        Name = a.Name,
                        PinYinSpelling = PinYin.GetFirstPinyin(a.Name)
                    });
                }
                FunctionCategories.Add(s);
            }
        }


        /// <summary>
        /// Matches the XML shape that XmlSerializer reads as List&lt;FlyApiDoc&gt;: one category
        /// name and its list of Api entries.
        /// </summary>
        [Serializable]
        public class FlyApiDoc
        {
            string _category;
            public string Category
            {
                get { return _category; }
                set { _category = value; }
            }
            List<Api> _apis;
            public List<Api> Apis
            {
                get { return _apis; }
                set { _apis = value; }
            }
            public FlyApiDoc()
            {
                // Starts Apis as an empty list, so a category element without entries has Count 0
                // and is filtered out by the loader.
                Apis = new List<Api>();
            }
        }

        [Serializable]
        public class Api
        {
            string _name;
            public string Name
            {
                get { return _name; }
                set
                {
                    _name = value;
                }
            }
            string _content;
            public string Content
            {
                get { return _content; }
                set
                {
                    _content = value;
                }
            }
        }
    }

    /// <summary>
    /// Bindable node for one category in the tree. Its Functions list starts empty and the loader
    /// fills it.
    /// </summary>
    public class StrategyFunctionCategoryModel : ViewModelBase
    {
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }
        public ObservableCollection<StrategyFunctionModel> Functions
        {
            get { return GetValue(() => Functions); }
            set { SetValue(() => Functions, value); }
        }
        public StrategyFunctionCategoryModel(string name)
        {
            Name = name;
            Functions = new ObservableCollection<StrategyFunctionModel>();
        }
    }

    /// <summary>
    /// Bindable tree node for one function. The constructor leaves Functions unset, and the name
    /// lookup treats a null list as having no match.
    /// </summary>
    public class StrategyFunctionModel : ViewModelBase
    {
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }
        public string Content
        {
            get { return GetValue(() => Content); }
            set { SetValue(() => Content, value); }
        }
        public ObservableCollection<StrategyFunctionModel> Functions
        {
            get { return GetValue(() => Functions); }
            set { SetValue(() => Functions, value); }
        }
        public StrategyFunctionModel(string name, string content)
        {
            Name = name;
            Content = content;
        }
    }

    /// <summary>
    /// Event-aggregator payload that tells help subscribers which function description file is in
    /// use.
    /// </summary>
    public class HelpCommandMessage
    {
        public string FunctionFile { get; set; }
    }
}
