/*
 * A log panel user control that keeps its entries in the LogListInfo collection and either appends
 * each new entry or puts it at the top, depending on PositiveSequence. WriteLog stamps each entry
 * with a per-instance counter. CopyContent later uses those numbers to put the selected entries
 * back into screen order before copying their text to the clipboard. The clear, select-all and
 * copy handlers all act on the LogList element declared in the XAML. LogInfo raises change
 * notifications for the entry's text and color.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;

namespace PELVORIO.Controls.UserControls
{
    /// <summary>
    /// UfcLogTextBoxUC.xaml 的交互逻辑
    /// </summary>
    public partial class UfcLogTextBoxUC : UserControl
    {
        public static readonly DependencyProperty HeadTitleProperty =
            DependencyProperty.Register("HeadTitle", typeof(string), typeof(UfcLogTextBoxUC), new PropertyMetadata(null));
        /// <summary>
        /// A reference-type default in metadata is one object shared by every instance that never
        /// sets the property, so the constructor assigns each control its own collection.
        /// </summary>
        public static readonly DependencyProperty LogListInfoProperty =
           DependencyProperty.Register("LogListInfo", typeof(ObservableCollection<LogInfo>), typeof(UfcLogTextBoxUC), new PropertyMetadata(new ObservableCollection<LogInfo>()));
        /// <summary>
        /// The property is registered as "Height" with type string, and its CLR wrapper hides the
        /// inherited FrameworkElement.Height. Code that holds a UfcLogTextBoxUC reference therefore
        /// reads this string, not the layout height.
        /// </summary>
        public static readonly DependencyProperty TextAreaHeightProperty =
          DependencyProperty.Register("Height", typeof(string), typeof(UfcLogTextBoxUC), new PropertyMetadata(null));
        /// <summary>
        /// True appends entries so the oldest is first. False inserts each entry at index 0 so the
        /// newest is first.
        /// </summary>
        public static readonly DependencyProperty PositiveSequenceProperty =
       DependencyProperty.Register("PositiveSequence", typeof(bool), typeof(UfcLogTextBoxUC), new PropertyMetadata(true));

        /// <summary>
        /// Holds only the most recently written entry and is overwritten on every WriteLog call.
        /// </summary>
        public static readonly DependencyProperty logInfoProperty =
      DependencyProperty.Register("logInfo", typeof(LogInfo), typeof(UfcLogTextBoxUC), new PropertyMetadata(null));

        public string HeadTitle
        {
            get { return (string)GetValue(HeadTitleProperty); }
            set { SetValue(HeadTitleProperty, value); }
        }

        public ObservableCollection<LogInfo> LogListInfo
        {
            get { return (ObservableCollection<LogInfo>)GetValue(LogListInfoProperty); }
            set { SetValue(LogListInfoProperty, value); }
        }
        public string Height
        {
            get { return (string)GetValue(TextAreaHeightProperty); }
            set { SetValue(TextAreaHeightProperty, value); }
        }

        public bool PositiveSequence
        {
            get { return (bool)GetValue(PositiveSequenceProperty); }
            set { SetValue(PositiveSequenceProperty, value); }
        }
        /// <summary>
        /// Per instance, so each control counts its own entries starting from zero; Num values
        /// order entries only within one control's lifetime.
        /// </summary>
        private int num;

        private LogInfo logInfo
        {
            get { return (LogInfo)GetValue(logInfoProperty); }
            set { SetValue(logInfoProperty, value); }
        }
        public UfcLogTextBoxUC()
        {
            InitializeComponent();
            LogListInfo = new ObservableCollection<LogInfo>();
            num = 0;
        }
        private void ClearLog_OnClick(object sender, RoutedEventArgs e)
        {
            ClearLogList();
        }
        public void ClearLogList()
        {
            LogListInfo.Clear();
        }

        /// <summary>
        /// 打印日志
        /// </summary>
        /// <param name="logText"></param>
        public void WriteLog(string logText)
        {
            // The counter is incremented before use, so the first entry gets Num 1.
            num++;
            // Each call parses the hex color and creates a new brush for its entry.
            logInfo = new LogInfo { Num = num, LogContent = logText, LogColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1CBBE6")) };
            // Example: with PositiveSequence false, writing A and then B leaves the list as [B
            // (Num 2), A (Num 1)].
            if (PositiveSequence)
            {
                LogListInfo.Add(logInfo);
            }
            else
            {
                LogListInfo.Insert(0, logInfo);
            }
        }
        /// <summary>
        /// Same as the overload above, but the caller supplies the brush.
        /// </summary>
        public void WriteLog(string logText, SolidColorBrush logColor)
        {
            num++;
            logInfo = new LogInfo { Num = num, LogContent = logText, LogColor = logColor };
            if (PositiveSequence)
            {
                LogListInfo.Add(logInfo);
            }
            else
            {
                LogListInfo.Insert(0, logInfo);
            }
        }


        /// <summary>
        /// 点击item选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textLog_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // If sender is not a FrameworkElement, Textlog is null and the resulting exception is
            // swallowed. Elements whose DataContext is not a LogInfo are ignored.
            try
            {
                var Textlog = sender as FrameworkElement;
                var selItem = Textlog.DataContext as LogInfo;
                if (selItem != null)
                {
                    LogList.SelectedItems.Add(selItem);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 全选按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAll_OnClick(object sender, RoutedEventArgs e)
        {
            LogList.SelectAll();
        }
        private void CopyCmdExecuted(object target, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            CopyContent();
        }

        private void Copy_OnClick(object sender, RoutedEventArgs e)
        {
            CopyContent();
        }
        /// <summary>
        /// The selection holds items in the order they were clicked, so sorting by Num restores
        /// on-screen order: ascending when appending, descending when newest is first. Example:
        /// entries 3, 1 and 2 selected with PositiveSequence false are copied as 3, 2, 1.
        /// </summary>
        private void CopyContent()
        {
            if (LogList.SelectedItems != null)
            {
                string logContent = string.Empty;
                System.Collections.Generic.List<LogInfo> selectLogList = new System.Collections.Generic.List<LogInfo>();
                foreach (var item in LogList.SelectedItems)
                {
                    if (item != null)
                    {
                        // A selected item that is not a LogInfo makes this cast throw.
                        LogInfo log = (LogInfo)item;
                        selectLogList.Add(log);
                    }
                }
                if (PositiveSequence)
                {
                    selectLogList.Sort((LogInfo x, LogInfo y) =>
                    {
                        return x.Num.CompareTo(y.Num);
                    });
                }
                else
                {
                    selectLogList.Sort((LogInfo x, LogInfo y) =>
                    {
                        return y.Num.CompareTo(x.Num);
                    });
                }
                foreach (var logInfo in selectLogList)
                {
                    if (logInfo != null)
                    {
                        LogInfo log = logInfo;
                        // Every line is prefixed with "\r\n", so the copied text starts with a
                        // line break. An empty selection copies an empty string.
                        logContent = logContent + "\r\n" + log.LogContent;
                    }
                }
                Clipboard.SetDataObject(logContent);
            }
        }

        private void OrderByLogInfoList(System.Collections.Generic.List<LogInfo> logInfoList)
        {
          
        }
        /// <summary>
        /// Returns a list only when gbList has at least two items. For null, empty or single-item
        /// input it returns null. Items that are not T are dropped.
        /// </summary>
        public System.Collections.Generic.List<T> ConvertIListToList<T>(System.Collections.IList gbList) where T : class
        {
            if (gbList != null && gbList.Count > 1)
            {
                System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
                for (int i = 0; i < gbList.Count; i++)
                {
                    var obj = gbList[i] as T;
                    if (obj != null)
                        list.Add(obj);
                }
                return list;
            }

            return null;
        }

    }

    /// <summary>
    /// One log row. LogContent and LogColor notify bindings when they change.
    /// </summary>
    public class LogInfo : HSUCF.WPF.Core.ObservableObject
    {
        private string logContent;

        private System.Windows.Media.SolidColorBrush logColor;

        /// <summary>
        /// Num raises no change notification. It is set once, when WriteLog creates the entry, and
        /// CopyContent sorts by it.
        /// </summary>
        public int Num { get; set; }

        public string LogContent
        {
            get
            {
                return logContent;
            }
            set
            {
                this.logContent = value;
                this.RaisePropertyChanged<string>(() => this.LogContent);
            }
        }

        public System.Windows.Media.SolidColorBrush LogColor
        {
            get
            {
                return logColor;
            }
            set
            {
                this.logColor = value;
                this.RaisePropertyChanged(() => this.LogColor);
            }
        }
    }
}
