/*
 * Hosts a WPF component that lists the QFormula indicator formulas of the strategy engine named in
 * StrategyEngine, shows the picked formula as text and opens an editor dialog on it. Formulas load
 * when the control's content is initialized and again whenever StrategyEngine changes. The engine
 * manager's index XML is fetched off the UI thread, parsed by a lazily created QFormulaEngine, and
 * copied into Formulas and into SearchDataSource, which also carries a pinyin initial spelling for
 * search. A pick from the list or the search sets the current formula, which the editor reads. Any
 * FormulaChanged raised by the engine serializes the whole index and sends it back through the
 * manager.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Core;
using QUABERIX.Component.Quote;
using QUABERIX.Adapter.Quote;
using QUABERIX.Engine.BackTesting;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using QFormula;

namespace QUABERIX.Component.BackTesting
{
    public class QuaberixFormulaTree : ComponentBase
    {
        /// <summary>
        /// Created on the first load that gets non-empty index XML and reused afterwards, so its
        /// FormulaChanged handler is attached once. It stays null until then, which OnEdit checks.
        /// </summary>
        private QFormulaEngine qf;
        /// <summary>
        /// Found by name in the visual tree once content is initialized. OnSearchSelectedChanged
        /// passes it to SelectListBoxItem to select a search hit.
        /// </summary>
        private HsListBox _listBox;
        private RichTextBox _richTextBox;
        /// <summary>
        /// Last formula picked through OnItemSelect. It is reset to null whenever the list is
        /// rebuilt, because the old model objects are discarded, and the editor then opens with no
        /// name.
        /// </summary>
        private QFormulaModel _currentQFormula;

        static QuaberixFormulaTree()
        {
            // The metadata's callback makes every change of StrategyEngine reload the list. The
            // default value is the empty string.
            StrategyEngineProperty = DependencyProperty.Register("StrategyEngine", typeof(string), typeof(QuaberixFormulaTree), new PropertyMetadata(String.Empty, StrategyEnginePropertyChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixFormulaTree), new FrameworkPropertyMetadata(typeof(QuaberixFormulaTree)));
        }

        public static DependencyProperty StrategyEngineProperty;

        private static void StrategyEnginePropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            QuaberixFormulaTree tree = depObj as QuaberixFormulaTree;
            if (tree == null)
            {
                return;
            }
            tree.LoadFormulas();
        }

        public string StrategyEngine
        {
            get { return ((string)(base.GetValue(StrategyEngineProperty))); }
            set { base.SetValue(StrategyEngineProperty, (object)value); }
        }

        public QuaberixFormulaTree()
        {
            ItemSelectCommand = new RelayCommand<object>(OnItemSelect);
            EditCommand = new RelayCommand(OnEdit);
            base.ComponentContentInitialized += OnComponentContentInitialized;
            Formulas = new ObservableCollection<QFormulaModel>();
            SearchSelectedChangedCommand = new RelayCommand<object>(OnSearchSelectedChanged);
        }

        private void OnComponentContentInitialized(object sender, RoutedEventArgs e)
        {
            // LoadFormulas is async void, so it returns at its first await, and the two lookups
            // below run before any formulas arrive.
            LoadFormulas();
            _listBox = VisualTreeOper.FindFirstVisualChild<HsListBox>(this, "FormularListBox");
            _richTextBox = VisualTreeOper.GetVisualChild<RichTextBox>(this);
            if (_richTextBox != null && _richTextBox.Document != null)
            {
                _richTextBox.Document.LineHeight = 0.1;
            }
        }

        private async void LoadFormulas()
        {
            var engine = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetEngine(StrategyEngine);
            // Only engines that advertise the QFormula ability flag get formulas. For others the
            // list keeps whatever it held.
            if (engine.ExtraAbility.HasFlag(QUABERIX.Engine.BackTesting.StrategyEngineAbility.QFormula))
            {
                var manager = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetManager(StrategyEngine);
                if (manager != null)
                {
                    try
                    {
                        // A null or empty string from this fetch leaves the list and the search
                        // data unchanged.
                        string xml = await Task.Run(() => manager.GetQformulaIndex());
                        if (!string.IsNullOrEmpty(xml))
                        {
                            if (qf == null)
                            {
                                qf = new QFormulaEngine();
                                qf.FormulaChanged += Qf_FormulaChanged;
                                // The function config is looked up beside the assembly that
                                // defines QFormulaApi. If the file is missing, the method returns
                                // with qf already created and subscribed but with no functions
                                // loaded, and the list is not refreshed. On a later load qf is no
                                // longer null, so this block is skipped.
                                var path = Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(QFormulaApi)).Location), "QFormulaFunctionConfig.xml");
                                if (!File.Exists(path))
                                    return;
                                qf.InitFormulaFunctionFromFile(path);
                            }

                            // The index is fetched a second time, and this second result is the
                            // one the engine parses.
                            xml = await Task.Run(() => manager.GetQformulaIndex());
                            qf.InitFormulaIndexFromXml(xml);
                            _currentQFormula = null;
                            Formulas.Clear();
                            
                            foreach (var ii in qf.GetAllFormulaIndex())
                            {
                                // Each entry's Description becomes both Content and Description of
                                // the model, through the QFormulaModel constructor.
                                Formulas.Add(new QFormulaModel(ii.Name, ii.Description));
                            }

                            // SearchDataSource is created only when the first formula is added.
                            // With an empty index it stays null if it was null, or is emptied if
                            // it already existed.
                            if (SearchDataSource != null)
                                SearchDataSource.Clear();

                            foreach (var formula in Formulas)
                            {
                                if (SearchDataSource == null)
                                    SearchDataSource = new ObservableCollection<TSearchData>();
                                SearchDataSource.Add(new TSearchData { Name = formula.Name, PinYinSpelling = PinYin.GetFirstPinyin(formula.Name) });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in fetching or parsing is logged and swallowed here. Because
                        // the method is async void, nothing would reach a caller anyway.
                        UcfContext.LogException(ex, "收到terminal返回的指标配置xml文件串出错");
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the entire index root, not only the changed formula, and pushes it to the
        /// manager of the current StrategyEngine. Any error, including a null manager, is only
        /// logged.
        /// </summary>
        private void Qf_FormulaChanged(object sender, EventArgs e)
        {
            try
            {
                var xml = XmlSerializerHelper.Serialize(qf.GetFormulaIndexRoot());
                var manager = QUABERIX.Engine.BackTesting.StrategyEngineManager.GetManager(StrategyEngine);
                manager.UpdateQformulaIndex(xml);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "指标发布出错");
            }
        }

        public ICommand ItemSelectCommand
        {
            get { return GetValue(() => ItemSelectCommand); }
            set { SetValue(() => ItemSelectCommand, value); }
        }

        private void OnItemSelect(object state)
        {
            QFormulaModel qfmodel = state as QFormulaModel;
            if (qfmodel == null)
                return;
            // The selection is recorded even when there is no rich text box to show it in.
            _currentQFormula = qfmodel;

            if (_richTextBox == null || _richTextBox.Document == null)
                return;

            var textRange = new TextRange(_richTextBox.Document.ContentStart, _richTextBox.Document.ContentEnd);

            // Replaces the whole document with the plain-text line Name:=Content, encoded as UTF-8
            // and loaded as DataFormats.Text. For example, name MA with content X gives MA:=X.
            byte[] bt = Encoding.UTF8.GetBytes(qfmodel.Name + ":=" + qfmodel.Content);
            using (MemoryStream ms = new MemoryStream(bt))
            {
                textRange.Load(ms, DataFormats.Text);
            }
        }

        public ICommand SearchSelectedChangedCommand
        {
            get { return GetValue(() => SearchSelectedChangedCommand); }
            set { SetValue(() => SearchSelectedChangedCommand, value); }
        }

        private void OnSearchSelectedChanged(object obj)
        {
            TSearchData search = obj as TSearchData;
            if (search == null)
                return;
            // Maps a search hit back to the first formula whose Name matches exactly. A later
            // formula with the same name can't be reached this way.
            QFormulaModel dataContext = Formulas.FirstOrDefault(p => p.Name == search.Name);
            if (dataContext == null)
                return;

            SelectListBoxItem(_listBox, dataContext);
        }

        public ObservableCollection<QFormulaModel> Formulas
        {
            get { return GetValue(() => Formulas); }
            set { SetValue(() => Formulas, value); }
        }

        public ObservableCollection<TSearchData> SearchDataSource
        {
            get { return GetValue(() => SearchDataSource); }
            set { SetValue(() => SearchDataSource, value); }
        }

        public ICommand EditCommand
        {
            get { return GetValue(() => EditCommand); }
            set { SetValue(() => EditCommand, value); }
        }

        /// <summary>
        /// Matches by reference, so item must be the same model instance that list.Items holds.
        /// ContainerFromItem returns null for items whose container has not been generated, such as
        /// virtualized rows off screen. Those items are skipped, and the method then returns false.
        /// </summary>
        bool SelectListBoxItem(ItemsControl list, object item)
        {
            foreach (var itm in list.Items)
            {
                ListBoxItem currentlbi = list.ItemContainerGenerator.ContainerFromItem(itm) as ListBoxItem;
                if (itm == item && currentlbi != null)
                {
                    currentlbi.IsSelected = true;
                    currentlbi.BringIntoView();
                    currentlbi.Focus();
                    return true;
                }
            }
            return false;
        }

        private void OnEdit()
        {
            // With no formula selected the editor opens with a null name. qf is null if no
            // QFormula engine has been loaded yet, and then there is nothing to edit.
            if (qf == null)
                return;
            // ShowDialog blocks until the editor closes. The list is then rebuilt from qf's
            // in-memory index rather than fetched again from the manager.
            var formulaTool = new FormulaTool(qf, _currentQFormula?.Name) { Owner = Window.GetWindow(this) };
            formulaTool.ShowDialog();

            _currentQFormula = null;
            Formulas.Clear();
            foreach (var ii in qf.GetAllFormulaIndex())
            {
                Formulas.Add(new QFormulaModel(ii.Name, ii.Description));
            }
        }
    }



    /// <summary>
    /// Bindable model for one formula. Content and Description both start as the constructor's
    /// content argument, and OnItemSelect displays Content.
    /// </summary>
    public class QFormulaModel : ViewModelBase
    {
        public QFormulaModel(string name, string content)
        {
            Name = name;
            Content = content;
            Description = content;
        }
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }
        public string Description
        {
            get { return GetValue(() => Description); }
            set { SetValue(() => Description, value); }
        }

        public string Content
        {
            get { return GetValue(() => Content); }
            set { SetValue(() => Content, value); }
        }
    }
}
