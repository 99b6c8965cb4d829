/*
 * A search box built around the cmbContent combo. It raises the bubbling SearchButtonClick routed
 * event when the icon button is clicked, when Return is pressed, or when the icon area is pressed
 * while the drop-down is open. For the button and key paths, CheckEnterRate can throttle searches:
 * a search that comes too soon disables the control and shows a message, and a System.Timers.Timer
 * later sets IsEnabled on uc_search back to true through the dispatcher. Before the event is
 * raised, RefreshItems moves the typed text to the front of a five-item history and copies it into
 * Text, which is the value that listeners read.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using HSUCF.WPF.Controls;
using System.Timers;
namespace PELVORIO.Controls.UserControls
{
    /// <summary>
    /// UfcSearcherUC.xaml 的交互逻辑
    /// </summary>
    public partial class UfcSearcherUC : UserControl
    {
        /// <summary>
        /// Caps the history at five entries. RefreshItems drops whatever is pushed to index 5.
        /// </summary>
        private const int MAX_COUNT = 5;


        public static readonly DependencyProperty WatermarkProperty =
          DependencyProperty.Register("Watermark", typeof(string), typeof(UfcSearcherUC), new PropertyMetadata(null));

        public static readonly DependencyProperty IsControlEnterRateProperty =
            DependencyProperty.Register("IsControlEnterRate", typeof(bool), typeof(UfcSearcherUC), new PropertyMetadata(false));

        /// <summary>
        /// With the NaN default, the computed interval is NaN and span.TotalSeconds &lt; NaN is
        /// always false, so nothing is throttled until a number is set.
        /// </summary>
        public static readonly DependencyProperty TimeIntervalProperty =
            DependencyProperty.Register("TimeInterval", typeof(double), typeof(UfcSearcherUC), new PropertyMetadata((double)double.NaN));

        /// <summary>
        /// Used as the divisor of TimeInterval. Because the division is done in double, EnterRate 0
        /// with a positive TimeInterval gives +Infinity, which rejects every search after the
        /// first.
        /// </summary>
        public static readonly DependencyProperty EnterRateProperty =
            DependencyProperty.Register("EnterRate", typeof(int), typeof(UfcSearcherUC), new PropertyMetadata(1));
        public static readonly DependencyProperty CornerRadiusProperty =
         DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(UfcSearcherUC), new PropertyMetadata(new CornerRadius(3.0, 3.0, 3.0, 3.0)));

        public static readonly DependencyProperty TextProperty =
     DependencyProperty.Register("Text", typeof(string), typeof(UfcSearcherUC), new PropertyMetadata(""));


        public static readonly DependencyProperty LabelContentProperty =
DependencyProperty.Register("LabelContent", typeof(string), typeof(UfcSearcherUC), new PropertyMetadata(string.Empty));
        public event RoutedEventHandler SearchButtonClick
        {
            add { AddHandler(SearchButtonClickRoutedEvent, value); }
            remove { RemoveHandler(SearchButtonClickRoutedEvent, value); }
        }

        public static readonly RoutedEvent SearchButtonClickRoutedEvent =
            EventManager.RegisterRoutedEvent("SearchButtonClick", RoutingStrategy.Bubble,
                typeof(EventHandler<RoutedEventArgs>), typeof(UfcSearcherUC));


        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }
        public bool IsControlEnterRate
        {
            get { return (bool)GetValue(IsControlEnterRateProperty); }
            set { SetValue(IsControlEnterRateProperty, value); }
        }
        public double TimeInterval
        {
            get { return (double)GetValue(TimeIntervalProperty); }
            set { SetValue(TimeIntervalProperty, value); }
        }

        public int EnterRate
        {
            get { return (int)GetValue(EnterRateProperty); }
            set { SetValue(EnterRateProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string LabelContent
        {
            get { return (string)GetValue(LabelContentProperty); }
            set { SetValue(LabelContentProperty, value); }
        }

        /// <summary>
        /// Bound as the combo's items source, with the newest search first.
        /// </summary>
        ObservableCollection<Content> Records { get; set; }
        public UfcSearcherUC()
        {
            InitializeComponent();
            Records = new ObservableCollection<Content>();
            cmbContent.ItemsSource = Records;
        }
        /// <summary>
        /// A rejected search disables this whole control and shows a modal message. Otherwise the
        /// Click args are re-raised with their RoutedEvent changed to SearchButtonClick.
        /// </summary>
        private void HsIconButton_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckEnterRate())
            {
                IsEnabled = false;
                ShowMessageBox("搜索过于频繁请等待！");
                return;
            }
            IsEnabled = true;
            RefreshItems();
            e.RoutedEvent = SearchButtonClickRoutedEvent;
            RaiseEvent(e);
        }

        /// <summary>
        /// Only Return triggers a search. It uses the same throttle as the button, but raises fresh
        /// args with this control as the source.
        /// </summary>
        private void HsTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (!CheckEnterRate())
                {
                    IsEnabled = false;
                    ShowMessageBox("搜索过于频繁请等待！");
                    return;
                }
                IsEnabled = true;
          
                RefreshItems();
                RoutedEventArgs args = new RoutedEventArgs(SearchButtonClickRoutedEvent, this);
                RaiseEvent(args);
            }

        }
        /// <summary>
        /// Blank text changes nothing here, but the callers still raise the event, so listeners see
        /// the previous Text. Example: from history [a,b,c,d,e], searching "f" inserts to get six
        /// items and RemoveAt(5) drops e, leaving [f,a,b,c,d]. Searching "c" instead moves it to
        /// the front, giving [c,a,b,d,e].
        /// </summary>
        private void RefreshItems()
        {
           
            var content = cmbContent.InnerText;
            if (string.IsNullOrWhiteSpace(content)) return;
            var obj = Records.FirstOrDefault(x => x.Text == content);
            if (obj != null)
                Records.Remove(obj);

            Records.Insert(0, new Content { Text = content });
            if (Records.Count > MAX_COUNT)
                Records.RemoveAt(MAX_COUNT);
            // Text is updated only after the history, and before callers raise SearchButtonClick.
            Text = content;
            Watermark = cmbContent.Watermark;
        }

        /// <summary>
        /// Never holds more than one timestamp: the time of the last attempt, whether accepted or
        /// rejected.
        /// </summary>
        private List<DateTime> _timeList = new System.Collections.Generic.List<DateTime>();
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why its handler
        /// goes through the dispatcher.
        /// </summary>
        private Timer Timers_Timer = new Timer();
        /// <summary>
        /// 检查是否超过搜索频率
        /// </summary>
        /// <returns></returns>
        private bool CheckEnterRate()
        {
            if (IsControlEnterRate)
            {
                // Gives the minimum number of seconds between searches. Example: TimeInterval 10
                // and EnterRate 2 give 5 s. A second search 2 s later has span 2 < 5, so the timer
                // is set to (5 - 2) * 1000 = 3000 ms and the search is rejected.
                double time = TimeInterval / EnterRate;
                if (_timeList.Count == 0)
                {
                    _timeList.Add(DateTime.Now);
                }
                else
                {
                    var span = DateTime.Now - _timeList.FirstOrDefault();
                    // The stamp is replaced before the check, so a rejected attempt also restarts
                    // the waiting window.
                    _timeList.Clear();
                    _timeList.Add(DateTime.Now);
                    if (span.TotalSeconds < time)
                    {
                        Timers_Timer.Interval = (time - span.TotalSeconds) * 1000;
                        Timers_Timer.Enabled = true;
                        // The handler is attached again on each rejected attempt. The handler only
                        // disables the timer and sets IsEnabled, so running it more than once per
                        // tick has the same effect.
                        Timers_Timer.Elapsed+=Timers_Timer_Elapsed;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Return is marked handled in the preview phase, so it never reaches the dialog's normal
        /// key handling. ShowDialog blocks until the box is closed.
        /// </summary>
        private void ShowMessageBox(string str)
        {
            HsMessageBox tips = new HsMessageBox();
            tips.Message = str;
            tips.Title = "提示";
            tips.PreviewKeyDown += new KeyEventHandler(delegate(object s, KeyEventArgs arg)
            {

                if (arg.Key == Key.Return)
                {
                  
                    arg.Handled = true;
                }
            });
            tips.ShowDialog();
        }
        private void Timers_Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer repeats by default, so it is disabled here to make each wait fire only
            // once.
            Timers_Timer.Enabled = false;
     
    
            // IsEnabled belongs to the UI thread, so the change is marshalled there from the timer
            // thread.
            this.uc_search.Dispatcher.Invoke(new Action(() =>
             {
                 this.uc_search.IsEnabled = true;
             }), null);
        }

        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

            if (sender is IInputElement)
            {
                Point point = e.MouseDevice.GetPosition(sender as IInputElement);
                // A hit means the point is within searchIcon's width of cmbContent's right edge
                // and within the icon's height from the top, measured relative to sender. Example:
                // with a 200-wide combo and a 24-wide icon, any X of 176 or more counts.
                bool condition2 = ((this.cmbContent.ActualWidth - point.X) <= this.searchIcon.ActualWidth) && ((point.Y >= 0.0) && (point.Y <= this.searchIcon.ActualHeight));
                if (condition2)
                {
                    // This path runs a search only while the drop-down is open, and it skips
                    // CheckEnterRate.
                    if (cmbContent.IsDropDownOpen == true)
                    {
                        cmbContent.IsDropDownOpen = false;                    
                        RefreshItems();
                    
                        RoutedEventArgs args = new RoutedEventArgs(SearchButtonClickRoutedEvent, this);
                        RaiseEvent(args);
                    }
                }
            }
        }

    }

    /// <summary>
    /// One history entry. Text raises a change notification so the combo's display updates.
    /// </summary>
    public class Content : HSUCF.WPF.Core.ObservableObject
    {
        private string text;

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                this.text = value;
                this.RaisePropertyChanged(() => Text);
            }
        }
    }
}
