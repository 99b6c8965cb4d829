/*
 * A user control for entering a time in three text boxes, where only the hour, minute and second
 * of the value are exposed. The UserTime dependency property holds the value. Every change to it
 * runs OnValueChanged and then OnTimeUpdated, which raise PropertyChanged for Hour, Minute and
 * Second and raise the bubbling TimeUpdated routed event. Writes to those fields, arrow keys and
 * the mouse wheel are all turned into offsets that UpdateDateTime adds to UserTime, so overflow
 * carries into the higher fields. Left and Right keys move focus across the boxes.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System;
using System.Windows.Input;

namespace Prironor.CustomControls
{
	/// <summary>
	/// TimeTextBox.xaml 的交互逻辑
	/// </summary>
	public partial class TimeTextBox : UserControl, INotifyPropertyChanged
	{
        /// <summary>
        /// 包装器可直接绑定的依赖属性
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("UserTime", typeof(DateTime), 
            typeof(TimeTextBox),new PropertyMetadata(new PropertyChangedCallback(OnValueChanged)));

        /// <summary>
        /// 获取或设置当前时间(精确到秒且日期无效)
        /// </summary>
        [Description("获取或设置当前时间(精确到秒且日期无效)")]
        public DateTime UserTime
        {
            get
            {
                // The metadata gives no default, so the value starts as default(DateTime),
                // midnight of 0001-01-01, and Hour, Minute and Second read 0 until a time is set.
                return (DateTime)GetValue(TimeProperty);
            }
            set
            {
                // Setting a value equal to the current one raises no change callback. A different
                // value runs OnValueChanged, which refreshes the fields and raises TimeUpdated.
                SetValue(TimeProperty, value);
            }
        }

        /// <summary>
        /// 属性改变时触发
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 当属性值改变时触发
        /// </summary>
        /// <param name="prop">当前属性名</param>
        private void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)//非空则激发事件
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        /// <summary>
        /// 当用户输入时间改变后触发的路由事件
        /// </summary>
        public static readonly RoutedEvent TimeUpdatedEvent = EventManager.RegisterRoutedEvent("TimeUpdated", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<DateTime>), typeof(TimeTextBox));

        /// <summary>
        /// 当用户输入时间改变后触发的事件
        /// </summary>
        public event RoutedPropertyChangedEventHandler<DateTime> TimeUpdated
        {
            add
            {
                AddHandler(TimeUpdatedEvent, value);
            }
            remove
            {
                RemoveHandler(TimeUpdatedEvent, value);
            }
        }

        /// <summary>
        /// 激发TimeUpdatedEvent以及更新内部的时分秒变量
        /// </summary>
        /// <param name="newValue"></param>
        /// <param name="oldValue"></param>
        private void OnTimeUpdated(DateTime newValue, DateTime oldValue)
        {
            // Assigning the current hour back through the Hour setter gives a zero offset, so
            // UpdateDateTime returns at once and only PropertyChanged("Hour") is raised. For
            // example, going from 09:15:00 to 10:15:00, Hour gets 10 and 10 - 10 = 0. This is how
            // listeners of the three fields learn of each new UserTime.
            Hour = newValue.Hour;
            Minute = newValue.Minute;
            Second = newValue.Second;
            RoutedPropertyChangedEventArgs<DateTime> timeupdated = 
                new RoutedPropertyChangedEventArgs<DateTime>(oldValue, newValue, TimeUpdatedEvent);
            // The event is raised after the fields are refreshed and bubbles up through ancestor
            // elements, carrying both the old and the new time.
            RaiseEvent(timeupdated);
        }

        /// <summary>
        /// 当TimeProperty改变后响应
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
                return;
            // The callback is static, so the instance is recovered from d, and anything that is
            // not a TimeTextBox is ignored.
            TimeTextBox TTB = d as TimeTextBox;
            if (TTB == null)
                return;
            TTB.OnTimeUpdated((DateTime)e.NewValue, (DateTime)e.OldValue);
        }
        #region 属性

        /// <summary>
        /// 获取或设置当前时间
        /// </summary>
        public int Hour
        {
            get
            {
                return UserTime.Hour;
            }
            set
            {
                // The setter turns an absolute hour into an offset from the current one, so values
                // outside 0–23 roll the date. For example, at 10:30:00 setting 25 adds 15 hours,
                // giving 01:30:00 on the next day, and Hour then reads 1.
                UpdateDateTime(value - UserTime.Hour,0,0);
                OnPropertyChanged("Hour");
            }
        }

        /// <summary>
        /// 获取或设置当前时间
        /// </summary>
        public int Minute
        {
            get
            {
                return UserTime.Minute;
            }
            set
            {
                // This uses the same offset scheme as Hour: at 08:50:00, setting 70 adds 20
                // minutes and gives 09:10:00, so the hour carries.
                UpdateDateTime(0, value - UserTime.Minute, 0);
                OnPropertyChanged("Minute");
            }
        }

        /// <summary>
        /// 获取或设置当前时间
        /// </summary>
        public int Second
        {
            get
            {
                return UserTime.Second;
            }
            set
            {
                // Negative values borrow from the higher fields as well: at 08:00:05, setting -10
                // subtracts 15 seconds, giving 07:59:50.
                UpdateDateTime(0, 0, value - UserTime.Second);
                OnPropertyChanged("Second");
            }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        /// <param name="hours">时</param>
        /// <param name="minutes">分</param>
        /// <param name="seconds">秒</param>
        private void UpdateDateTime(int hours, int minutes, int seconds)
        {
            // A zero offset skips the write entirely, so when OnTimeUpdated echoes the current
            // values back through the field setters, UserTime is not assigned again.
            if (hours==0&&minutes==0&&seconds==0)
            {
                return;
            }
            // TimeSpan normalises its components, so an offset of (0, 0, 90) means 1 minute 30
            // seconds.
            TimeSpan ts = new TimeSpan(hours, minutes, seconds);
            long ticks = UserTime.Ticks + ts.Ticks;
            // For example, from the initial 00:00:00 of the first day, one second back gives
            // -10,000,000 ticks. The remainder stays -10,000,000, and adding 864,000,000,000
            // yields 863,990,000,000, which is 23:59:59 of that same day.
            if (ticks < 0)
            {
                // Going back past the earliest date wraps the time within the first day.
                ticks = ticks % TimeSpan.TicksPerDay + TimeSpan.TicksPerDay;
            }
            // Kind is carried over so only the ticks change. A sum above DateTime.MaxValue.Ticks
            // is passed on unwrapped, and the constructor rejects it with
            // ArgumentOutOfRangeException.
            UserTime = new DateTime(ticks, UserTime.Kind);
        }
        #endregion

        public TimeTextBox()
        {
            InitializeComponent();
            // Passing true for handledEventsToo makes these handlers run even when the TextBox's
            // own handling has already marked the key, wheel or mouse-up event as handled.
            this.hourbox.AddHandler(TextBox.KeyDownEvent, new KeyEventHandler(TextBox_KeyDown), true);
            this.minutebox.AddHandler(TextBox.KeyDownEvent, new KeyEventHandler(TextBox_KeyDown), true);
            this.secondbox.AddHandler(TextBox.KeyDownEvent, new KeyEventHandler(TextBox_KeyDown), true);
            this.hourbox.AddHandler(TextBox.MouseWheelEvent, new MouseWheelEventHandler(textBox_MouseWheel), true);
            this.minutebox.AddHandler(TextBox.MouseWheelEvent, new MouseWheelEventHandler(textBox_MouseWheel), true);
            this.secondbox.AddHandler(TextBox.MouseWheelEvent, new MouseWheelEventHandler(textBox_MouseWheel), true);
            this.hourbox.AddHandler(TextBox.MouseUpEvent, new MouseButtonEventHandler(textbox_MouseUp), true);
            this.minutebox.AddHandler(TextBox.MouseUpEvent, new MouseButtonEventHandler(textbox_MouseUp), true);
            this.secondbox.AddHandler(TextBox.MouseUpEvent, new MouseButtonEventHandler(textbox_MouseUp), true);
        }

        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox==null)
            {
                return;
            }
            // Only the sign of Delta counts: a single event moves the field by one unit however
            // large the delta is, and a zero delta changes nothing.
            if (e.Delta<0)
            {
                ProcessMouseWheelOrArrow(sender as TextBox, -1);
            }
            else if (e.Delta > 0)
            {
                ProcessMouseWheelOrArrow(sender as TextBox, 1);
            }
            textbox.SelectionStart = textbox.Text.Length;
        }

        /// <summary>
        /// 按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox==null)
            {
                return;
            }
            // Up and Down step the focused field by one unit with carry, Left and Right move focus
            // between the three boxes, and other keys are ignored here.
            switch (e.Key)
            {
                case Key.Up:
                    ProcessMouseWheelOrArrow(textbox, 1);
                    break;
                case Key.Down:
                    ProcessMouseWheelOrArrow(textbox, -1);
                    break;
                case Key.Left:
                    ProcessNavigation(textbox, e.Key);
                    break;
                case Key.Right:
                    ProcessNavigation(textbox, e.Key);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 捕捉获取焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textbox_GetFocus(object sender, RoutedEventArgs e)
        {
            // Precondition: sender must be a TextBox, since the result of the as-cast is used
            // without a null test.
            TextBox tb = sender as TextBox;
            tb.SelectAll();
            tb.SelectionLength = tb.Text.Length;
        }

        /// <summary>
        /// 鼠标抬起时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textbox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }
            // Because every mouse-up selects all, a click anywhere in a box highlights its whole
            // value, so typing replaces it.
            tb.SelectAll();
        }

        /// <summary>
        /// 上下键及滚动消息响应
        /// </summary>
        /// <param name="c"></param>
        private void ProcessMouseWheelOrArrow(TextBox c, int delta)
        {
            // The box is matched by reference to pick the field. The step goes through
            // UpdateDateTime, so 59 seconds plus one rolls to the next minute, and hour 0 minus
            // one becomes 23, wrapping the date as needed.
            if (c == this.hourbox)
            {
                UpdateDateTime(delta,0,0);
            }
            else if (c == this.minutebox)
            {
                UpdateDateTime(0,delta,0);
            }
            else if (c == this.secondbox)
            {
                UpdateDateTime(0,0,delta);
            }
            // A sender that is none of the three boxes changes no time but still has its caret
            // moved to the end.
            c.SelectionStart = c.Text.Length;
        }

        /// <summary>
        /// 左右键响应
        /// </summary>
        /// <param name="c"></param>
        /// <param name="k"></param>
        private void ProcessNavigation(TextBox c,Key k)
        {
            switch (k)
            {
                // Left from the hour box and Right from the second box return early, so focus and
                // caret stay where they are at the edges.
                case Key.Left:
                    if (c == this.minutebox)
                    {
                        this.hourbox.Focus();
                    }
                    else if (c == this.secondbox)
                    {
                        this.minutebox.Focus();
                    }
                    else
                    {
                        return;
                    }
                    break;
                case Key.Right:
                    if (c == this.hourbox)
                    {
                        this.minutebox.Focus();
                    }
                    else if (c == this.minutebox)
                    {
                        this.secondbox.Focus();
                    }
                    else
                    {
                        return;
                    }
                    break;
                default:
                    break;
            }
            // The caret is set on the box being left, not on the one that has just received focus.
            c.SelectionStart = c.Text.Length;
        }
    }
}
