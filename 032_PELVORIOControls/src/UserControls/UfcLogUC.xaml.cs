/*
 * Shows a titled list of colored log lines that callers add through WriteLog and that the user can
 * empty through a clear-button handler. Each entry is a LogInfo holding its text and a brush.
 * Entries go in at the front of the LogList collection, so a view bound to it lists the newest
 * entry first. HeadTitle and TextAreaHeight are plain string properties for the XAML to bind.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PELVORIO.Controls.UserControls
{
    public partial class UfcLogUC : UserControl
    {

        public UfcLogUC()
        {
            InitializeComponent();
            // The registered default collection is a single object shared by every instance, so
            // each control stores its own collection as a local value; without this, two log
            // controls would show each other's entries.
            SetValue(LogListProperty, new ObservableCollection<LogInfo>());
        }

        #region 自定义依赖属性
        /// <summary>
        /// 标题
        /// </summary>
        public static readonly DependencyProperty HeadTitleProperty = DependencyProperty.Register("HeadTitle", typeof(string), typeof(UfcLogUC), new PropertyMetadata());
        public string HeadTitle
        {
            get
            {
                return (string)GetValue(HeadTitleProperty);
            }
            set
            {
                SetValue(HeadTitleProperty, value);
            }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public static readonly DependencyProperty LogListProperty = DependencyProperty.Register(
            "LogList", typeof(ObservableCollection<LogInfo>), typeof(UfcLogUC), new PropertyMetadata(new ObservableCollection<LogInfo>()));

        public ObservableCollection<LogInfo> LogList
        {
            get
            {
                return (ObservableCollection<LogInfo>)GetValue(LogListProperty);
            }
            set
            {
                SetValue(LogListProperty, value);
            }
        }

        /// <summary>
        /// 显示区域高度
        /// </summary>
        public static readonly DependencyProperty TextAreaHeightProperty = DependencyProperty.Register(
            "TextAreaHeight", typeof(string), typeof(UfcLogUC), new PropertyMetadata());

        public string TextAreaHeight
        {
            get
            {
                return (string)GetValue(TextAreaHeightProperty);
            }
            set
            {
                SetValue(TextAreaHeightProperty, value);
            }
        }
        #endregion

        private void ClearLog_OnClick(object sender, RoutedEventArgs e)
        {
            // Empties the collection in place, so any view bound to LogList is notified and
            // cleared without the property being reassigned.
            LogList.Clear();
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="logText"></param>
        public void WriteLog(string logText)
        {
            LogInfo log = new LogInfo()
            {

                LogContent = logText,
                LogColor = new SolidColorBrush(Colors.Black)
            };
            // Index 0 puts the newest entry on top: after writing "a" then "b", the list reads
            // "b", "a".
            LogList.Insert(0, log);
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="logText"></param>
        /// <param name="logColor"></param>
        public void WriteLog(string logText, SolidColorBrush logColor)
        {
            // Same as the overload above, but the caller picks the brush instead of the default
            // black.
            LogInfo log = new LogInfo()
            {

                LogContent = logText,
                LogColor = logColor
            };
            LogList.Insert(0, log);
        }
    }
}
