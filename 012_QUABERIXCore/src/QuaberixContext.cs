/*
 * A process-wide static context holds shared client services and WPF value converters. The main
 * window and message box are set once by their first caller. The quote adapter and online config
 * manager are built on first access under a lock. The information adapter is made by reflection
 * from config. Python and the web-browser host get process setup here, and a string key/value
 * store is kept for global settings. The converters map bool and Visibility inputs to Visibility,
 * and each returns itself from ProvideValue so it can be written inline in XAML.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.WebBrowser;
using QUABERIX.Adapter.Communication.http;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Core.Common;
using Python.Runtime;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

namespace QUABERIX.Core
{
    /// <summary>
    /// IUV客户端上下文
    /// </summary>
    public class QuaberixContext
    {
        #region IUV全局事件定义

        /// <summary>
        /// 键盘预览事件
        /// </summary>
        public static event System.Windows.Input.KeyEventHandler PreviewKeyDown;
        /// <summary>
        /// 键盘预览事件处理函数
        /// </summary>
        public static void PreviewKeyDownHandler(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Has the KeyEventHandler signature, so it can be attached to a window's
            // PreviewKeyDown and rebroadcast to every static subscriber; with no subscribers
            // nothing happens.
            if (PreviewKeyDown != null)
            {
                PreviewKeyDown(sender, e);
            }
        }

        /// <summary>
        /// 用户注销事件
        /// </summary>
        public static event EventHandler UserLogout;
        /// <summary>
        /// 通知用户已注销
        /// </summary>
        public static void OnUserLogout(object sender)
        {
            // Raised with the caller's sender and EventArgs.Empty; without subscribers the
            // null-conditional makes it a no-op.
            UserLogout?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// 皮肤管理
        /// </summary>
        public static ThemeManager ThemeManager { get; } = new ThemeManager();

        #endregion

        #region 行为分析
        /// <summary>
        /// Created once at type initialization, so every caller shares the same manager instance.
        /// </summary>
        private static readonly BehaviorAnalysisManager _bahaviorAnalysisManager = new BehaviorAnalysisManager();
        /// <summary>
        /// 行为分析管理器
        /// </summary>
        public static BehaviorAnalysisManager BehaviorAnalysisManager { get { return QuaberixContext._bahaviorAnalysisManager; } }
        #endregion

        #region MainWindow
        private static Window _mainWindow;
        private static object _mainWindowLockFlag = new object();
        /// <summary>
        /// 客户端主窗口
        /// </summary>
        public static Window MainWidow
        {
            // Only SetMainWindow assigns this, so it stays null until that is called with a
            // non-null window.
            get { return _mainWindow; }
            private set { _mainWindow = value; }
        }
        /// <summary>
        /// 设置主窗体
        /// </summary>
        /// <param name="window"></param>
        public static void SetMainWindow(Window window)
        {
            //设置过程加锁，避免重复设置 
            lock (_mainWindowLockFlag)
            {
                // The first non-null window wins; later calls with another window are ignored
                // without error, while a null argument leaves the slot open for a later call.
                if (MainWidow == null)
                {
                    MainWidow = window;
                }
            }
        }
        #endregion

        #region MessageBox
        private static IQuaberixMessageBox _messageBox;
        private static object _messageBoxLockFlag = new object();

        /// <summary>
        /// 客户端提示框
        /// </summary>
        public static IQuaberixMessageBox MessageBox { get { return _messageBox; } private set { _messageBox = value; } }

        /// <summary>
        /// 设置客户端提示框
        /// </summary>
        /// <param name="message"></param>
        public static void SetMessageBox(IQuaberixMessageBox message)
        {
            //设置过程加锁，避免重复设置 
            lock (_messageBoxLockFlag)
            {
                // Same first-wins rule as the main window: once a message box is set, later calls
                // cannot replace it.
                if (MessageBox == null)
                {
                    MessageBox = message;
                }
            }
        }
        #endregion

        #region Python
        /// <summary>
        /// Python运行环境目录
        /// </summary>
        public static string PythonHome { get; private set; }

        /// <summary>
        /// 设置PythonHome环境, 并初始化Python环境
        /// </summary>
        /// <param name="pythonHome"></param>
        public static void SetPythonHome(string pythonHome)
        {
            // Null or empty is rejected before PATH or the Python engine is touched.
            if (string.IsNullOrEmpty(pythonHome))
            {
                throw new ArgumentNullException("pythonHome");
            }
            // pythonnet 3 loads the interpreter named by Runtime.PythonDLL (the versioned pythonXY.dll
            // in the home) and needs it before PythonHome is set.
            if (string.IsNullOrEmpty(Runtime.PythonDLL))
            {
                // Only fills PythonDLL when nothing set it earlier; Array.Find returns the first
                // file whose name is longer than "python3.dll" (11 characters), so a versioned
                // name such as "python311.dll" (13) is chosen over the stable-ABI one, and null
                // results when no such file exists.
                Runtime.PythonDLL = Array.Find(Directory.GetFiles(pythonHome, "python3*.dll"), f => Path.GetFileName(f).Length > "python3.dll".Length);
            }
            // The current PATH is read so the Python home can be put in front of it, letting the
            // interpreter's native DLLs be found first.
            string originEnv = System.Environment.GetEnvironmentVariable("PATH");
            //设置运行目录
            string newEnv = String.Format("{0}{1}{2}", pythonHome.TrimEnd(new char[] { ';', '\\' }), Path.PathSeparator,
                originEnv);
            // newEnv is the trimmed home, the platform path separator, then the old PATH, e.g.
            // "C:\Py\" becomes "C:\Py;" followed by the old value; PythonHome on this class is
            // only assigned inside this block.
            if (!originEnv.Contains(newEnv))
            {
                System.Environment.SetEnvironmentVariable("PATH", newEnv);
                // The engine's home must be set before Initialize below, because the interpreter
                // reads it when it starts.
                PythonEngine.PythonHome = pythonHome;
                PythonHome = pythonHome;
            }
            // Initialization happens once per process; later calls only redo the PATH and sys.path
            // steps.
            if (!PythonEngine.IsInitialized)
            {
                PythonEngine.Initialize();
#pragma warning disable CS0618 // 类型或成员已过时
                // Releases the GIL the initializing thread holds, so Py.GIL() from this or other
                // threads can acquire it; without this, other threads' GIL requests would block.
                PythonEngine.BeginAllowThreads();
#pragma warning restore CS0618 // 类型或成员已过时
            }

            //强制设置lib路径
            using (Py.GIL())
            {
                dynamic sys = Py.Import("sys");
                // sys.path is replaced, not extended, so only the libs folder, site-packages and
                // the SDK folder added below stay importable; the default search entries are dropped.
                sys.path = new PyList(new PyObject[] { new PyString(pythonHome + @"\libs") });
            }
            // Runs after sys.path was replaced, so the final search order is libs, then
            // site-packages, then the PythonSdk folder beside the executable.
            using (Py.GIL())
            {
                dynamic sys = Py.Import("sys");
                sys.path.append(pythonHome + @"\libs\site-packages");
                // The back-test engines' own Python SDKs ship beside the program, in PythonSdk.
                sys.path.append(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PythonSdk"));
            }
        }
        #endregion

        #region 预加载工具
        /// <summary>
        /// 加载文件或文件夹
        /// </summary>
        /// <param name="path">文件或者文件夹</param>
        public static void PreloadAssembly(string path)
        {
            // Loading runs on a background task, so the caller returns at once and gets neither a
            // completion signal nor any load error.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // The first file that fails to load ends the loop, the remaining files are
                // skipped, and the exception is discarded by the empty catch.
                try
                {
                    // An existing file path is loaded directly; any other path is treated as a
                    // directory whose files are all loaded.
                    if (File.Exists(path))
                    {
                        Assembly.LoadFile(path);
                    }
                    else
                    {
                        if (Directory.Exists(path))
                        {
                            // "*.*" takes every file in the top folder only, not just DLLs, and
                            // EnumerateFiles does not descend into subfolders.
                            foreach (var fileName in Directory.EnumerateFiles(path, "*.*"))
                            {
                                Assembly.LoadFile(fileName);
                            }
                        }
                    }
                }
                catch
                {
                }
            });
        }
        #endregion

        #region webBrowser

        /// <summary>
        /// Pairs InitWebBrowser with ShutdownWebBrowser so Start and Shutdown each run once per
        /// cycle; it is not locked.
        /// </summary>
        private static bool _isWebViewReady = false;
        /// <summary>
        /// 初始化网页加载器
        /// </summary>
        public static void InitWebBrowser()
        {
            // The flag is set before the host is configured and started, so a repeated call
            // returns here.
            if (_isWebViewReady) return;
            _isWebViewReady = true;
            // The host executable is expected beside the application, and the browser cache goes
            // in a fixed folder under the user's temp path.
            WebBrowserManager.HostApplicationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HSU.WPF.WebBrowser.HostProcess.exe");
            WebBrowserManager.SetCachePath(Path.Combine(Path.GetTempPath(), "HSU.WPF.WebBrowser.Cache"));
            WebBrowserManager.Start();
        }

        public static void ShutdownWebBrowser()
        {
            // Does nothing unless started; clearing the flag lets InitWebBrowser start the host
            // again afterwards.
            if (!_isWebViewReady) return;
            _isWebViewReady = false;
            WebBrowserManager.Shutdown();
        }
        #endregion

        #region Quote Service

        /// <summary>
        /// Stays null until QuoteAdapter is first read, which creates it.
        /// </summary>
        private static IQuoteAdapter QuoteAdapterInstance = null;
        private static object QuoteAdapterInstanceLocker = new object();
        /// <summary>
        /// 行情查询适配器
        /// </summary>
        public static IQuoteAdapter QuoteAdapter
        {
            get
            {
                // The lock makes concurrent first reads create a single adapter; later reads still
                // take the lock before returning the cached instance.
                lock (QuoteAdapterInstanceLocker)
                {
                    if (QuoteAdapterInstance == null)
                    {
                        QuoteAdapterInstance = new QUABERIX.Adapter.Quote.QuoteAdapter();
                    }
                }
                return QuoteAdapterInstance;
            }
        }

        #endregion

        #region 资讯

        /// <summary>
        /// 初始化资讯适配器
        /// </summary>
        /// <param name="config">资讯适配器配置</param>
        public static void InitInformationAdapter(InfoAdapterConfig config)
        {
            // Config names an assembly and class; if the class is missing, CreateInstance gets
            // null and throws, and if it does not implement IInformationAdapter the "as" gives
            // null and Initialize below fails. A second call replaces the earlier instance.
            InformationAdapterInstance = Activator.CreateInstance(Assembly.Load(config.InformationAdapter.Assembly).GetType(config.InformationAdapter.ClassName)) as IInformationAdapter;
            InformationAdapterInstance.Initialize(config.InformationAdapter.CustomData);
        }

        private static IInformationAdapter InformationAdapterInstance = null;
        /// <summary>
        /// 资讯适配器
        /// </summary>
        public static IInformationAdapter InformationAdapter
        {
            get
            {
                // Null until InitInformationAdapter has run.
                return InformationAdapterInstance;
            }
        }

        #endregion

        #region IUV客户端自身全局作用定义

        #region 配置

        private static QUABERIXConfigManager _config = null;
        private static object _configLockFlag = new object();

        /// <summary>
        /// Iuv在线配置数据信息
        /// </summary>
        public static QUABERIXConfigManager Config
        {
            get
            {
                // Same lazy, locked creation as QuoteAdapter: one manager, built on first read.
                lock (_configLockFlag)
                {
                    if (_config == null)
                    {
                        _config = new QUABERIXConfigManager();
                    }
                }
                return _config;
            }
        }

        /// <summary>
        /// 配置管理器
        /// </summary>
        public static ConfigurationManager ConfigurationManager { get { return _configurationManager; } }
        /// <summary>
        /// Built eagerly at type initialization, unlike Config, which waits for first access.
        /// </summary>
        private static readonly ConfigurationManager _configurationManager = new ConfigurationManager();

        #endregion

        #region 开放接口
        private static OpenApiConfig _openApiConfigInfo = null;
        /// <summary>
        /// 开放接口配置信息
        /// </summary>
        public static OpenApiConfig OpenApiConfigInfo
        {
            // A plain unlocked field; it is null until some caller assigns it.
            get { return _openApiConfigInfo; }
            set { _openApiConfigInfo = value; }
        }
        #endregion


        #region 全局变量
        private static object _paramLocker = new object();
        private static Dictionary<string, string> _globalParam = new Dictionary<string, string>();
        /// <summary>
        /// 设置全局变量
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetConfig(string key, string value)
        {
            // The indexer adds or overwrites, so setting a key twice keeps the last value; a null
            // key throws ArgumentNullException.
            _globalParam[key] = value;
        }

        /// <summary>
        /// 读取全局变量
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetConfig(string key)
        {
            // A missing key yields string.Empty, so callers cannot tell a missing key from one
            // stored as empty.
            if (_globalParam.ContainsKey(key))
            {
                return _globalParam[key];
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// OR logic: the first true bool or Visible value gives Visible.
    /// </summary>
    public class MutilOrBoolToVisibilityConverter : MarkupExtension, IMultiValueConverter
    {

        /// <summary>
        /// Fewer than two values throws; types other than bool and Visibility are skipped, e.g.
        /// [false, Visible] gives Visible from the second item and [false, Hidden] gives Collapsed.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length < 2)
                throw new ArgumentOutOfRangeException("values必须是2个以上");
            foreach (var item in values)
            {
                if (item.GetType() == typeof(bool))
                {
                    if ((bool)item)
                        return System.Windows.Visibility.Visible;
                }
                else if (item.GetType() == typeof(Visibility))
                {
                    if ((Visibility)item == System.Windows.Visibility.Visible)
                        return System.Windows.Visibility.Visible;
                }
            }
            // Collapsed when no bool was true and no Visibility was Visible.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// One-way only: binding back to the sources throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning itself lets XAML use the converter directly as a markup extension, with no
        /// resource declaration.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }


    }
    /// <summary>
    /// AND counterpart of the OR converter: every value must be a true bool or Visible to show the
    /// element.
    /// </summary>
    public class MutilAndBoolToVisibilityConverter : MarkupExtension, IMultiValueConverter
    {

        /// <summary>
        /// Any false bool, any non-Visible Visibility or any value of another type gives Collapsed,
        /// e.g. [true, Visible] is Visible but [true, "x"] and [true, Hidden] are Collapsed.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length < 2)
                throw new ArgumentOutOfRangeException("values必须是2个以上");

            foreach (var item in values)
            {
                if (item.GetType() == typeof(bool))
                {
                    if (!(bool)item)
                        return System.Windows.Visibility.Collapsed;
                }
                else if (item.GetType() == typeof(Visibility))
                {
                    if ((Visibility)item != System.Windows.Visibility.Visible)
                        return System.Windows.Visibility.Collapsed;

                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
            return Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }


    }

    /// <summary>
    /// Inverted OR that reads only bool values: any true hides the element.
    /// </summary>
    public class ReverseMutilOrBoolToVisibilityConverter : MarkupExtension, IMultiValueConverter
    {

        /// <summary>
        /// Visibility and other types are ignored here, so [false, Collapsed] gives Visible while
        /// [false, true] gives Collapsed.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length < 2)
                throw new ArgumentOutOfRangeException("values必须是2个以上");
            foreach (var item in values)
            {
                if (item.GetType() == typeof(bool) && (bool)item)
                    return System.Windows.Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }


    }

    /// <summary>
    /// Single-value inverse: false shows the element, true hides it.
    /// </summary>
    public class ReverseBoolToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a bool is treated like true and collapses the element.
            if (value.GetType() != typeof(bool))
                return System.Windows.Visibility.Collapsed;
            var newvalue = (bool)value;
            if (newvalue)
                return System.Windows.Visibility.Collapsed;
            else if (!newvalue)
                return System.Windows.Visibility.Visible;
            else
                return System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding back returns null, so this converter does not support two-way use.
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    /// <summary>
    /// 布尔转可见性
    /// </summary>
    public class BoolToVisibilityConverter : MarkupExtension, IValueConverter
    {

        /// <summary>
        /// Convert and ConvertBack share ConvertValue, which picks the direction from the value's
        /// runtime type.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ConvertValue(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ConvertValue(value);
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// A bool maps to Visible or Collapsed; a Visibility maps back to a bool that is true only
        /// for Visible, so Hidden and Collapsed both give false; other types give null.
        /// </summary>
        private object ConvertValue(object value)
        {
            if (value.GetType() == typeof(bool))
            {
                return (bool)value == true ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (value.GetType() == typeof(Visibility))
            {
                return (Visibility)value == Visibility.Visible;
            }
            else
            {
                return null;
            }
        }


    }

    /// <summary>
    /// Uses Hidden instead of Collapsed, so a hidden element keeps its layout space.
    /// </summary>
    public class BoolToVisibilityHiddenConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-bool input leaves the element visible, the opposite of the reverse converter's
            // default.
            if (value.GetType() != typeof(bool))
                return System.Windows.Visibility.Visible;
            if ((bool)value == true)
                return System.Windows.Visibility.Visible;
            else
                return System.Windows.Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
