/*
 * Provides a settings and debug toolbar for a CodeEditor. It loads per-user view preferences from
 * an XML file beside the executing assembly and applies them to the editor when Owner is set. It
 * also builds a drop-down menu on the settings button whose handlers change the editor and write
 * the preferences back. When the owner raises LanuageInitialized, it looks up an IDebugService,
 * shows or hides the debug panel, mirrors the service's break state into Breaked and binds IsLock
 * two-way to the editor's read-only flag. The single _config object is the state shared by
 * loading, applying, the menu handlers and saving.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Core;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 表示一个代码编辑器的工具栏
    /// </summary>
    [TemplatePart(Name = "PART_btnSetting", Type = typeof(HsIconButton))]
    [TemplatePart(Name = "PART_DebugPanel", Type = typeof(StackPanel))]
    public class QuaberixCodeEditorToolbar : ComponentBase
    {
        #region 字段

        #region 模板

        /// <summary>
        /// Both template parts are resolved in OnComponentContentInitialized. Until then they are
        /// null, so menu building and AddDebugPanel depend on that step having run first.
        /// </summary>
        private StackPanel _debugPannel;
        private HsIconButton _button;
        #endregion

        #region 调试用

        /// <summary>
        /// 小字体大小
        /// </summary>
        private int _fsSmall;
        /// <summary>
        /// 中字体大小
        /// </summary>
        private int _fsMiddle;
        /// <summary>
        /// 大字体大小
        /// </summary>
        private int _fsLarge;

        #endregion


        /// <summary>
        /// User preferences shared by OwnerChanged, the menu builders and every settings handler.
        /// Each handler mutates it and then saves it through SerializerUserConfig.
        /// </summary>
        CodeEditorToolSetConfig _config;
        string _userConfigPath;
        #region IDebugService相关
        private IDebugService _service;
        #endregion

        #endregion

        #region 构造

        static QuaberixCodeEditorToolbar()
        {
            // Points the default style key at this type, so the theme style and its template (with
            // PART_btnSetting and PART_DebugPanel) are picked up for the toolbar.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixCodeEditorToolbar), new FrameworkPropertyMetadata(typeof(QuaberixCodeEditorToolbar)));
        }

        /// <summary>
        /// 初始化 QuaberixCodeEditorToolbar 类的新实例
        /// </summary>
        public QuaberixCodeEditorToolbar() : base()
        {
            // Built-in point sizes for the three size choices. AddViewSetting can replace any of
            // them from the "CodeEditor.FontSize" context config.
            _fsSmall = 12;
            _fsMiddle = 13;
            _fsLarge = 14;
            // Gives each instance its own collection, so toolbars never share the dependency
            // property's default value.
            ItemsSource = new ObservableCollection<CodeEditorToolbarItem>();
            var dir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The preferences file sits in the same directory as the assembly that contains this
            // class.
            _userConfigPath = System.IO.Path.Combine(dir, "CodeEditor.User.Config.xml");
            // The configuration is loaded here, before Owner can be assigned, because OwnerChanged
            // reads _config as soon as an owner arrives.
            DeserializeUserConfig();
        }
        #endregion

        #region 属性和依赖属性

        /// <summary>
        /// 获取或设置一个值，表示代码工具栏的子项集合
        /// </summary>
        public ObservableCollection<CodeEditorToolbarItem> ItemsSource
        {
            get { return (ObservableCollection<CodeEditorToolbarItem>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// 获取或设置一个值，表示工具栏所属的代码编辑器
        /// </summary>
        public CodeEditor Owner
        {
            get { return (CodeEditor)GetValue(OwnerProperty); }
            set { SetValue(OwnerProperty, value); }
        }
        /// <summary>
        /// 标识 ItemsSource property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(ObservableCollection<CodeEditorToolbarItem>),
            typeof(QuaberixCodeEditorToolbar), new PropertyMetadata(null));

        /// <summary>
        /// 标识 Owner property.
        /// </summary>
        public static readonly DependencyProperty OwnerProperty =
            DependencyProperty.Register("Owner", typeof(CodeEditor),
            typeof(QuaberixCodeEditorToolbar), new PropertyMetadata(null, OwnerChanged));

        /// <summary>
        /// 当 Owner property 发生变化时调用，用来订阅 Owner 的语言初始化事件并应用用户配置
        /// </summary>
        private static void OwnerChanged(DependencyObject c, DependencyPropertyChangedEventArgs e)
        {
            QuaberixCodeEditorToolbar toolbar = c as QuaberixCodeEditorToolbar;
            if (toolbar == null)
            {
                return;
            }

            // Unhooks the previous editor first, so replacing the owner leaves no stale
            // LanuageInitialized subscription pointing at this toolbar.
            CodeEditor editor = e.OldValue as CodeEditor;
            if (editor != null)
            {
                editor.LanuageInitialized -= toolbar.CodeFileLoaded;
            }

            if (toolbar.Owner == null)
            {
                return;
            }
            toolbar.Owner.LanuageInitialized += toolbar.CodeFileLoaded;
            // Applies the saved size by name, compared case-insensitively. An unrecognised name
            // such as "huge" matches no case and leaves the editor's size as it was. At this point
            // the sizes are still the 12/13/14 defaults unless AddViewSetting has already run.
            switch (toolbar._config.FontSize.ToLower())
            {
                case "small":
                    toolbar.Owner.FontSize = toolbar._fsSmall;
                    break;
                case "middle":
                    toolbar.Owner.FontSize = toolbar._fsMiddle;
                    break;
                case "large":
                    toolbar.Owner.FontSize = toolbar._fsLarge;
                    break;
            }
            toolbar.Owner.FontFamily = new FontFamily(toolbar._config.FontFamily);
            toolbar.Owner.TextEditor.ShowLineNumbers = toolbar._config.ShowLineNumber;
            // When the text area has exactly four left margins, the margin at index 2 is moved to
            // index 0. OnChangeLineNumberView repeats this same step after toggling line numbers.
            if (toolbar.Owner.TextEditor.TextArea.LeftMargins.Count == 4)
            {
                toolbar.Owner.TextEditor.TextArea.LeftMargins.Move(2, 0);
            }
            toolbar.Owner.TextEditor.WordWrap = toolbar._config.AutoWarp;
            toolbar.Owner.TextEditor.Options.ShowLeadingSpaces = toolbar._config.ShowSpace;
        }

        /// <summary>
        /// Runs each time the owner reports that its language is initialised. It rebuilds the debug
        /// wiring for the current owner.
        /// </summary>
        private void CodeFileLoaded(object sender, EventArgs e)
        {
            AddDebugPanel();
        }

        #region Debug Business

        /// <summary>
        /// 获取或设置一个值，指示调试命令
        /// </summary>
        public ICommand DebugCommand
        {
            get { return (ICommand)GetValue(DebugCommandProperty); }
            set { SetValue(DebugCommandProperty, value); }
        }

        /// <summary>
        /// 获取或设置一个值，表示是否显示调试按钮
        /// </summary>
        public bool DisplayDebugButton
        {
            get { return (bool)GetValue(DisplayDebugButtonProperty); }
            set { SetValue(DisplayDebugButtonProperty, value); }
        }

        /// <summary>
        /// 标识 IsDebugPanelEnabled property
        /// </summary>
        public static readonly DependencyProperty IsDebugPanelEnabledProperty =
            DependencyProperty.Register("IsDebugPanelEnabled", typeof(bool), typeof(QuaberixCodeEditorToolbar), new PropertyMetadata(true));

        /// <summary>
        /// 获取或设置一个值，指示调试命令按钮是否可用
        /// </summary>
        public bool IsDebugPanelEnabled
        {
            get { return (bool)GetValue(IsDebugPanelEnabledProperty); }
            set { SetValue(IsDebugPanelEnabledProperty, value); }
        }

        /// <summary>
        /// 标识 Debug command property.
        /// </summary>
        public static readonly DependencyProperty DebugCommandProperty =
            DependencyProperty.Register("DebugCommand", typeof(ICommand),
            typeof(QuaberixCodeEditorToolbar), new PropertyMetadata(null));

        /// <summary>
        /// 标识 DisplayDebugButton property
        /// </summary>
        public static readonly DependencyProperty DisplayDebugButtonProperty =
            DependencyProperty.Register("DisplayDebugButton", typeof(bool), typeof(QuaberixCodeEditorToolbar));


        /// <summary>
        /// 获取或设置一个值，指示是否处于断点状态
        /// </summary>
        public bool Breaked
        {
            get { return (bool)GetValue(BreakedProperty); }
            set
            {
                // Writes directly on the UI thread. From any other thread, such as a debug service
                // raising its status event, the write is posted to the dispatcher. In that case a
                // read made right after the set can still return the old value.
                if (Dispatcher.CheckAccess())
                {
                    SetValue(BreakedProperty, value);
                }
                else
                {
                    Dispatcher.BeginInvoke(new Action(() => { SetValue(BreakedProperty, value); }));
                }
            }
        }

        /// <summary>
        /// 标识 Breaked property
        /// </summary>
        public static readonly DependencyProperty BreakedProperty =
            DependencyProperty.Register("Breaked", typeof(bool),
            typeof(QuaberixCodeEditorToolbar), new PropertyMetadata(false));

        #endregion

        #region Lock Business
        /// <summary>
        /// 标识 IsLock property
        /// </summary>
        public static readonly DependencyProperty IsLockProperty =
            DependencyProperty.Register("IsLock", typeof(bool), typeof(QuaberixCodeEditorToolbar), new PropertyMetadata(true));

        /// <summary>
        /// 获取或设置一个值，指示代码编辑器是否只读
        /// </summary>
        public bool IsLock
        {
            get { return (bool)GetValue(IsLockProperty); }
            set { SetValue(IsLockProperty, value); }
        }
        /// <summary>
        /// 标识SupportUserLock property
        /// </summary>
        public static readonly DependencyProperty SupportUserLockProperty =
            DependencyProperty.Register("SupportUserLock", typeof(bool), typeof(QuaberixCodeEditorToolbar), new PropertyMetadata(false));

        /// <summary>
        /// 获取或设置是否提供用户锁
        /// </summary>
        public bool SupportUserLock
        {
            get { return (bool)GetValue(SupportUserLockProperty); }
            set { SetValue(SupportUserLockProperty, value); }
        }

        /// <summary>
        /// 标识显示锁按钮 property
        /// </summary>
        public static readonly DependencyProperty IsShowLockProperty =
            DependencyProperty.Register("IsShowLock", typeof(bool), typeof(QuaberixCodeEditorToolbar), new PropertyMetadata(false));

        /// <summary>
        /// 获取或设置一个值，指示是否显示只读按钮
        /// </summary>
        public bool IsShowLock
        {
            get { return (bool)GetValue(IsShowLockProperty); }
            set { SetValue(IsShowLockProperty, value); }
        }

        #endregion

        /// <summary>
        /// 标识 SupportDebugProperty property
        /// </summary>
        public static readonly DependencyProperty SupportDebugProperty =
            DependencyProperty.Register("SupportDebug", typeof(bool), typeof(QuaberixCodeEditorToolbar), new PropertyMetadata(true));

        /// <summary>
        /// 获取或设置是否支持调试
        /// </summary>
        public bool SupportDebug
        {
            get { return (bool)GetValue(SupportDebugProperty); }
            set { SetValue(SupportDebugProperty, value); }
        }

        #endregion

        #region 私有方法
        #region UI
        /// <summary>
        /// 添加视图设置子项
        /// </summary>
        private void AddViewSetting()
        {
            // The saved size name is captured first, so the menu check marks and the final font
            // size reflect the stored preference.
            string fontSize = _config.FontSize;
            var configValue = QuaberixContext.GetConfig("CodeEditor.FontSize");
            if (!string.IsNullOrEmpty(configValue))
            {
                // The context value must split into exactly three comma-separated parts, for
                // example "11,13,16" giving small=11, middle=13 and large=16. With any other
                // count, none of the values are used. Inside a valid triple, an entry that fails
                // to parse keeps its current value, so "11,x,16" gives 11, 13 and 16.
                var collection = configValue.Split(',');
                if (collection != null && collection.Length == 3)
                {
                    int size = 0;
                    if (int.TryParse(collection[0], out size))
                    {
                        _fsSmall = size;
                    }
                    if (int.TryParse(collection[1], out size))
                    {
                        _fsMiddle = size;
                    }
                    if (int.TryParse(collection[2], out size))
                    {
                        _fsLarge = size;
                    }
                }
            }
            // Builds the size submenu. Only the item matching the saved name starts checked, and
            // the three items share the "FontSize" group name.
            MenuItem fsItem = new MenuItem() { Header = "字体大小" };

            MenuItem item = new MenuItem() { Header = "小号" };
            if (fontSize.ToLower() == "small")
            {
                item.IsChecked = true;
            }
            MenuItemExtension.SetGroupName(item, "FontSize");
            item.Click += OnSetFontSizeToSmall;
            fsItem.Items.Add(item);

            item = new MenuItem() { Header = "中号" };
            if (fontSize.ToLower() == "middle")
            {
                item.IsChecked = true;
            }
            MenuItemExtension.SetGroupName(item, "FontSize");
            item.Click += OnSetFontSizeToMiddle;
            fsItem.Items.Add(item);

            item = new MenuItem() { Header = "大号" };
            if (fontSize.ToLower() == "large")
            {
                item.IsChecked = true;
            }
            MenuItemExtension.SetGroupName(item, "FontSize");
            item.Click += OnSetFontSizeToLarge;
            fsItem.Items.Add(item);

            _button.ContextMenu.Items.Add(fsItem);

            #region Debug
            // Reapplies the saved size to the owner. OwnerChanged may have applied the sizes
            // before the context values above replaced them.
            if (Owner != null)
            {
                switch (fontSize.ToLower())
                {
                    case "small":
                        Owner.FontSize = _fsSmall;
                        break;
                    case "middle":
                        Owner.FontSize = _fsMiddle;
                        break;
                    case "large":
                        Owner.FontSize = _fsLarge;
                        break;
                }
            }
            #endregion
        }

        /// <summary>
        /// 添加显示行号按钮
        /// </summary>
        private void AddShowLineNumberSetting()
        {
            // Each of the three toggle items starts with the check state of its saved flag. Its
            // handler flips that state itself on every click.
            MenuItem item = new MenuItem() { Header = "显示行号", IsChecked = _config.ShowLineNumber };
            item.Click += OnChangeLineNumberView;
            _button.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// 添加续行按钮
        /// </summary>
        private void AddAutoWrapButton()
        {
            MenuItem item = new MenuItem() { Header = "续行输入", IsChecked = _config.AutoWarp };
            item.Click += OnChangeWrap;
            _button.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// 添加空格显示切换按钮
        /// </summary>
        private void AddTrancelateSpace()
        {
            MenuItem item = new MenuItem() { Header = "显示空格", IsChecked = _config.ShowSpace };
            item.Click += OnChangeShowSpace;
            _button.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// 添加修改字体类型设置
        /// </summary>
        private void AddFontSetting()
        {
            // Builds the font family submenu. An item starts checked only when the saved family
            // string matches its header exactly, so an unlisted saved family leaves all four
            // unchecked.
            MenuItem fsItem = new MenuItem() { Header = "字体" };

            MenuItem item = new MenuItem() { Header = "微软雅黑", IsChecked = _config.FontFamily == "微软雅黑" };
            MenuItemExtension.SetGroupName(item, "FontFamiliy");
            item.Click += OnChangeFontToYaHei;
            fsItem.Items.Add(item);

            item = new MenuItem() { Header = "新宋体", IsChecked = _config.FontFamily == "新宋体" };
            MenuItemExtension.SetGroupName(item, "FontFamiliy");
            item.Click += OnChangeFontToNSimSun;
            fsItem.Items.Add(item);

            item = new MenuItem() { Header = "Consolas", IsChecked = _config.FontFamily == "Consolas" };
            MenuItemExtension.SetGroupName(item, "FontFamiliy");
            item.Click += OnChangeFontToConsolas;
            fsItem.Items.Add(item);

            item = new MenuItem() { Header = "Courier New", IsChecked = _config.FontFamily == "Courier New" };
            MenuItemExtension.SetGroupName(item, "FontFamiliy");
            item.Click += OnChangeFontToCourierNew;
            fsItem.Items.Add(item);

            _button.ContextMenu.Items.Add(fsItem);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Loaded += (s, e) => { };
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // Resolves the template parts by name from the visual tree, then attaches the context
            // menu to the settings button.
            _debugPannel = VisualTreeOper.FindFirstVisualChild<StackPanel>(this, "PART_DebugPanel");
            _button = VisualTreeOper.FindFirstVisualChild<HsIconButton>(this, "PART_btnSetting");
            // A plain click on the settings button opens the context menu, through
            // OnSettingButtonClick.
            _button.Click += OnSettingButtonClick;
            _button.ContextMenu = new HsContextMenu()
            {
                Placement = PlacementMode.Bottom,
                PlacementTarget = _button,
                IsPolygonVisible = Visibility.Collapsed,
                VerticalOffset = 10,
                BorderThickness = new Thickness(1, 2, 1, 2),
            };
            // The call order fixes the menu order: size submenu, font submenu, space toggle, line
            // number toggle, wrap toggle. These calls must come after _button is assigned, because
            // each of them adds to _button.ContextMenu.
            AddViewSetting();//视图设置
            AddFontSetting();//字体
            AddTrancelateSpace();//空格
            AddShowLineNumberSetting();//行号
            AddAutoWrapButton();//自动换行
        }

        private void AddDebugPanel()
        {
            // Detaches from any previously found service before looking again. This keeps repeated
            // language initialisations from stacking handlers on the same service.
            if (_service != null)
            {
                _service.DebugStatusChanged -= OnDebugStatusChanged;
            }
            if (Owner == null)
            {
                return;
            }
            // Only the first IDebugService the owner offers is used. If there is none, or
            // SupportDebug is false, the panel is collapsed and no status events are received.
            _service = Owner.GetServices<IDebugService>().FirstOrDefault();
            if (_service != null && SupportDebug)
            {
                _debugPannel.Visibility = Visibility.Visible;
                _service.DebugStatusChanged += OnDebugStatusChanged;
            }
            else
            {
                _debugPannel.Visibility = Visibility.Collapsed;
            }
            // Replaces any earlier IsLock binding with a two-way link to the text editor's
            // IsReadOnly. Setting IsLock changes editing, and the editor's own read-only changes
            // show up in IsLock.
            Binding binding = new Binding()
            {
                Source = Owner.TextEditor,
                Path = new PropertyPath("IsReadOnly"),
                Converter = null,
                Mode = BindingMode.TwoWay,
            };
            this.SetBinding(IsLockProperty, binding);
        }

        /// <summary>
        /// Copies the service's break state through the thread-aware Breaked setter. It then posts
        /// a request that makes WPF re-evaluate CanExecute, so command-bound buttons refresh their
        /// enabled state.
        /// </summary>
        private void OnDebugStatusChanged(object sender, EventArgs e)
        {
            //服务的状态发生改变时，同步自己的状态
            Breaked = _service.Breaked;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                CommandManager.InvalidateRequerySuggested();
            }));
        }

        #endregion

        #region Debug
        /// <summary>
        /// Each debug bar handler forwards to the current _service and does nothing when
        /// AddDebugPanel found no debug service.
        /// </summary>
        private void OnBreakBarClick(object sender, RoutedEventArgs e)
        {
            _service?.Break();
        }
        private void OnContinueBarClick(object sender, RoutedEventArgs e)
        {
            _service?.Continue();
        }

        private void OnDeattachBarClick(object sender, RoutedEventArgs e)
        {
            _service?.Detach();
        }

        private void OnStepOverBarClick(object sender, RoutedEventArgs e)
        {
            _service?.StepOver();
        }

        private void OnStepIntoBarClick(object sender, RoutedEventArgs e)
        {
            _service?.StepInto();
        }

        private void OnStepOutBarClick(object sender, RoutedEventArgs e)
        {
            _service?.StepOut();
        }
        #endregion

        #region 配置
        private void DeserializeUserConfig()
        {
            // An empty path or absent file gives a default configuration. In that case the open
            // below throws, and the catch also ends with a default.
            if (string.IsNullOrEmpty(_userConfigPath) || !File.Exists(_userConfigPath))
            {
                _config = new CodeEditorToolSetConfig();
            }
            try
            {
                XmlSerializer se = new XmlSerializer(typeof(CodeEditorToolSetConfig));
                using (var fs = File.OpenRead(_userConfigPath))
                using (var reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    _config = se.Deserialize(reader) as CodeEditorToolSetConfig;
                }
            }
            catch
            {
                // Any read or deserialize failure falls back to a fresh default object. The file
                // is left untouched until the next setting change saves over it.
                _config = new CodeEditorToolSetConfig();
            }
        }

        private void SerializerUserConfig()
        {
            try
            {
                XmlSerializer se = new XmlSerializer(typeof(CodeEditorToolSetConfig));
                using (var ms = new MemoryStream())
                {
                    // Serialises into memory first, then writes the text out as UTF-8 in one call.
                    // Errors are swallowed, so a failed save keeps the in-memory change but leaves
                    // the file's old content.
                    se.Serialize(ms, _config);
                    ms.Position = 0;
                    using (StreamReader sr = new StreamReader(ms))
                    {
                        File.WriteAllText(_userConfigPath, sr.ReadToEnd(), Encoding.UTF8);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #endregion

        #region 事件
        #region 视图设置
        void OnSetFontSizeToSmall(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            // MenuItem does not toggle by itself here, so IsChecked still holds the pre-click
            // state. Clicking the size already chosen returns without changing or saving anything.
            // The handler sets only the clicked item's check mark.
            if (item.IsChecked)
            {
                return;
            }
            item.IsChecked = true;
            Owner.FontSize = _fsSmall;
            // Pins the text area's context menu at 12 points, so it does not grow or shrink with
            // the editor's size choice.
            Owner.TextEditor.TextArea.ContextMenu.FontSize = 12;
            _config.FontSize = "small";
            SerializerUserConfig();
        }

        void OnSetFontSizeToMiddle(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.IsChecked)
            {
                return;
            }
            item.IsChecked = true;
            Owner.FontSize = _fsMiddle;
            Owner.TextEditor.TextArea.ContextMenu.FontSize = 12;
            _config.FontSize = "middle";
            SerializerUserConfig();
        }

        void OnSetFontSizeToLarge(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.IsChecked)
            {
                return;
            }
            item.IsChecked = true;
            Owner.FontSize = _fsLarge;
            Owner.TextEditor.TextArea.ContextMenu.FontSize = 12;
            _config.FontSize = "large";
            SerializerUserConfig();
        }

        void OnChangeLineNumberView(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            // Toggle handlers flip the check mark themselves, apply the new state to the editor,
            // store it in _config and save the file at once.
            item.IsChecked = !item.IsChecked;
            Owner.TextEditor.ShowLineNumbers = item.IsChecked;

            // Repeats the margin reorder from OwnerChanged after ShowLineNumbers changes the
            // margin collection.
            if (Owner.TextEditor.TextArea.LeftMargins.Count == 4)
            {
                Owner.TextEditor.TextArea.LeftMargins.Move(2, 0);
            }
            _config.ShowLineNumber = item.IsChecked;
            SerializerUserConfig();
        }

        void OnChangeWrap(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            item.IsChecked = !item.IsChecked;
            Owner.TextEditor.WordWrap = item.IsChecked;
            _config.AutoWarp = item.IsChecked;
            SerializerUserConfig();
        }

        void OnChangeShowSpace(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            item.IsChecked = !item.IsChecked;
            Owner.TextEditor.Options.ShowLeadingSpaces = item.IsChecked;
            _config.ShowSpace = item.IsChecked;
            SerializerUserConfig();
        }

        void OnChangeFontToYaHei(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.IsChecked)
            {
                return;
            }
            item.IsChecked = true;
            // Font handlers set the editor family and save the choice. Each of the four sets the
            // text area's context menu to the same fixed family, whatever the editor font is.
            Owner.FontFamily = new FontFamily("微软雅黑");
            Owner.TextEditor.TextArea.ContextMenu.FontFamily = new FontFamily("微软雅黑");
            _config.FontFamily = "微软雅黑";
            SerializerUserConfig();
        }

        void OnChangeFontToNSimSun(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.IsChecked)
            {
                return;
            }
            item.IsChecked = true;
            Owner.FontFamily = new FontFamily("新宋体");
            Owner.TextEditor.TextArea.ContextMenu.FontFamily = new FontFamily("微软雅黑");
            _config.FontFamily = "新宋体";
            SerializerUserConfig();
        }

        void OnChangeFontToConsolas(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.IsChecked)
            {
                return;
            }
            item.IsChecked = true;
            Owner.FontFamily = new FontFamily("Consolas");
            Owner.TextEditor.TextArea.ContextMenu.FontFamily = new FontFamily("微软雅黑");
            _config.FontFamily = "Consolas";
            SerializerUserConfig();
        }

        void OnChangeFontToCourierNew(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.IsChecked)
            {
                return;
            }
            item.IsChecked = true;
            Owner.FontFamily = new FontFamily("Courier New");
            Owner.TextEditor.TextArea.ContextMenu.FontFamily = new FontFamily("微软雅黑");
            _config.FontFamily = "Courier New";
            SerializerUserConfig();
        }
        #endregion

        void OnSettingButtonClick(object sender, RoutedEventArgs e)
        {
            // Opens the menu that OnComponentContentInitialized placed below the button.
            _button.ContextMenu.IsOpen = true;
        }
        #endregion
    }
}
