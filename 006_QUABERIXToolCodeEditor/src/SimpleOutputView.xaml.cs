/*
 * Code-behind for the editor's status panel, which shows output text, an error list, a call stack,
 * watches and locals. The control is its own DataContext, so the XAML binds straight to these
 * properties. Only one child view is shown at a time. CurrentStatusView records which one, and the
 * Is...Visible properties read and switch it. Output goes to the OutputView text editor, which
 * gets a TruncateLongLines generator and scrolls to the end on every change. The error list's
 * commands copy the selected item's text or raise JumpEvent with its start line. WatchObject rows
 * build their children lazily through a factory.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace QUABERIX.Tool.CodeEditor
{
    public partial class SimpleOutputView : IOutputView
    {
        /// <summary>
        /// TextMaxLength defaults to 100000 and TextEllipsis to "...". Both are read only once, in
        /// OnApplyTemplate, so changing them later does not reach the generator already added.
        /// </summary>
        public static readonly DependencyProperty TextMaxLengthProperty = DependencyProperty.RegisterAttached(
            "TextMaxLength", typeof(int), typeof(SimpleOutputView), new PropertyMetadata(100000));

        public static readonly DependencyProperty TextEllipsisProperty = DependencyProperty.RegisterAttached(
            "TextEllipsis", typeof(string), typeof(SimpleOutputView), new PropertyMetadata("..."));
        public static readonly DependencyProperty DisplayDebugButtonProperty = DependencyProperty.Register(
            "DisplayDebugButton", typeof(bool), typeof(SimpleOutputView), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowErrorListProperty = DependencyProperty.Register(
            "ShowErrorList", typeof(bool), typeof(SimpleOutputView), new PropertyMetadata(true));

        public SimpleOutputView()
        {
            InitializeComponent();
            // Only WatchList starts as an empty collection. ErrorList, CallStackList and LocalList
            // stay null until assigned.
            WatchList = new ObservableCollection<WatchObject>();
            DataContext = this;
        }

        public int TextMaxLength
        {
            get { return (int)GetValue(TextMaxLengthProperty); }
            set { SetValue(TextMaxLengthProperty, value); }
        }

        public string TextEllipsis
        {
            get { return (string)GetValue(TextEllipsisProperty); }
            set { SetValue(TextEllipsisProperty, value); }
        }

        public override bool DisplayDebugButton
        {
            get { return (bool)GetValue(DisplayDebugButtonProperty); }
            set { SetValue(DisplayDebugButtonProperty, value); }
        }

        public override bool ShowErrorList
        {
            get { return (bool)GetValue(ShowErrorListProperty); }
            set { SetValue(ShowErrorListProperty, value); }
        }

        private ErrorListItem _selectedErrorListItem;

        public override ErrorListItem SelectedErrorListItem
        {
            get { return _selectedErrorListItem; }
            set { SetProperty(ref _selectedErrorListItem, value); }
        }
        private IEnumerable<ErrorListItem> _errorList;

        public override IEnumerable<ErrorListItem> ErrorList
        {
            get { return _errorList; }
            set { SetProperty(ref _errorList, value); }
        }
        private ObservableCollection<string> _callStackList;

        public override ObservableCollection<string> CallStackList
        {
            get { return _callStackList; }
            set { SetProperty(ref _callStackList, value); }
        }

        private ObservableCollection<WatchObject> _watchList;

        public override ObservableCollection<WatchObject> WatchList
        {
            get { return _watchList; }
            set { SetProperty(ref _watchList, value); }
        }

        private ObservableCollection<KeyValuePair<string, string>> _localList;

        public override ObservableCollection<KeyValuePair<string, string>> LocalList
        {
            get { return _localList; }
            set { SetProperty(ref _localList, value); }
        }

        private object _currentStatusView;

        /// <summary>
        /// Holds one of the named child views. The private setter means only the Is...Visible
        /// setters change it.
        /// </summary>
        public object CurrentStatusView
        {
            get { return _currentStatusView; }
            private set { SetProperty(ref _currentStatusView, value); }
        }

        /// <summary>
        /// Each Is...Visible getter compares CurrentStatusView by reference with one element, so at
        /// most one of them is true. Setting one to false is ignored, so to hide a view, set
        /// another to true.
        /// </summary>
        public override bool IsErrorListViewVisible
        {
            get { return CurrentStatusView == ErrorListView; }
            set
            {
                if (value)
                {
                    CurrentStatusView = ErrorListView;
                }
            }
        }

        public override bool IsOutputViewVisible
        {
            get { return CurrentStatusView == OutputView; }
            set
            {
                if (value)
                {
                    CurrentStatusView = OutputView;
                }
            }
        }

        public override bool IsCallStackViewVisible
        {
            get { return CurrentStatusView == CallStackView; }
            set
            {
                if (value)
                {
                    CurrentStatusView = CallStackView;
                }
            }
        }

        public override bool IsWatchViewVisible
        {
            get { return CurrentStatusView == WatchView; }
            set
            {
                if (value)
                {
                    CurrentStatusView = WatchView;
                }
            }
        }

        public override bool IsLocalViewVisible
        {
            get { return CurrentStatusView == LocalView; }
            set
            {
                if (value)
                {
                    CurrentStatusView = LocalView;
                }
            }
        }

        public override void AppendOutputText(string text)
        {
            OutputView.AppendText(text);
        }

        /// <summary>
        /// Error text goes to the same OutputView as normal output, so both share one stream and
        /// ClearOutput removes both.
        /// </summary>
        public override void AppendErrorText(string text)
        {
            OutputView.AppendText(text);
        }

        public override void ClearOutput()
        {
            OutputView.Clear();
        }

        public override void ClearError()
        {
            // Sets an empty sequence rather than null, so bindings see an empty list.
            ErrorList = Enumerable.Empty<ErrorListItem>();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The generator is built with the TextMaxLength and TextEllipsis values current at
            // this moment.
            OutputView.TextArea.TextView.ElementGenerators.Add(new TruncateLongLines(TextMaxLength, TextEllipsis));
            // Keeps the newest output in view after every append or clear.
            OutputView.TextChanged += (c, e) => OutputView.ScrollToEnd();
        }

        private void WatchView_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
        }
        /// <summary>
        /// Opens a modal detail window for the watch row whose button was clicked. It returns
        /// silently if the sender is not a Button or the row's DataContext is not a WatchObject.
        /// </summary>
        private void Locals_Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn == null)
            {
                return;
            }
            var data = btn.DataContext as WatchObject;
            if (data == null)
            {
                return;
            }

            // Setting Owner ties the dialog to the window that contains this panel, so it stays
            // above that window.
            var detail = new WatchDetailWindow()
            { 
                Owner = Window.GetWindow(this) 
            };
            detail.SetWatchObject(data);
            detail.ShowDialog();
        }

        private void ErrorList_CopyClick(object sender, RoutedEventArgs e)
        {
            var item = SelectedErrorListItem;
            if (item == null)
            {
                return;
            }
            // For example, an item with Description "Missing ;", StartLine 12 and StartColumn 5 is
            // copied as "[Missing ;]Line:12 Column:5".
            System.Windows.Forms.Clipboard.SetText(string.Format("[{0}]Line:{1} Column:{2}", item.Description, item.StartLine, item.StartColumn));
        }

        #region Jump Event
        public event EventHandler<JumpEventArgs> JumpEvent;

        #endregion

        /// <summary>
        /// Only StartLine is passed on; the column is dropped. The null-conditional invoke makes a
        /// click with no subscribers a no-op.
        /// </summary>
        private void ErrorList_JumpClick(object sender, RoutedEventArgs e)
        {
            var item = SelectedErrorListItem;
            if (item == null)
            {
                return;
            }
            JumpEvent?.Invoke(this, new JumpEventArgs() { LineNumber = item.StartLine });
        }
    }

    public class JumpEventArgs: EventArgs
    {
        public int LineNumber { get; set; }
    }

    /// <summary>
    /// A row in the watch or locals view. Its properties are stored through ViewModelBase's
    /// expression-keyed GetValue/SetValue.
    /// </summary>
    public class WatchObject : ViewModelBase
    {
        /// <summary>
        /// Must be assigned, and Expandable set, before Children.Value is first read, because the
        /// Lazy caches its first result.
        /// </summary>
        public Func<IEnumerable<WatchObject>> ChildrenFactory;

        public WatchObject()
        {
            // The Lazy runs this check once. If Expandable is false or no factory is set at first
            // access, the empty result is kept, and later changes have no effect unless Children
            // is replaced.
            Children = new Lazy<IEnumerable<WatchObject>>(() =>
            {
                if (Expandable == false || ChildrenFactory == null)
                {
                    return Enumerable.Empty<WatchObject>();
                }
                else
                {
                    // The factory's result is cached as given. If it is a deferred query, each
                    // enumeration still runs it again.
                    return ChildrenFactory();
                }
            });
        }

        public string Key
        {
            get { return GetValue(() => Key); }
            set { SetValue(() => Key, value); }
        }

        public string Value
        {
            get { return GetValue(() => Value); }
            set { SetValue(() => Value, value); }
        }

        public string Type
        {
            get { return GetValue(() => Type); }
            set { SetValue(() => Type, value); }
        }

        public bool Expandable
        {
            get { return GetValue(() => Expandable); }
            set { SetValue(() => Expandable, value); }
        }

        public Lazy<IEnumerable<WatchObject>> Children { get; set; }
    }
}
