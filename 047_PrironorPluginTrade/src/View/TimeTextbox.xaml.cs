/*
 * Edits a time of day in three text boxes, hourbox, minutebox and secondbox, all driven by the
 * UserTime dependency property. Hour, Minute and Second read their part of UserTime and write by
 * passing the difference to AddTime, which builds a new DateTime. Each change to UserTime runs
 * OnTimePropertyChanged, which raises PropertyChanged for the three parts and the bubbling
 * TimeUpdated event. Arrow keys and the mouse wheel step one part by one unit, Left and Right move
 * between boxes, and a click selects a box's text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// TimeTextBox.xaml 的交互逻辑
    /// </summary>
    public partial class TimeTextBox : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Registered under the name Time, with UserTime as its CLR wrapper.
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time", typeof(DateTime), typeof(TimeTextBox), new PropertyMetadata(OnTimePropertyChanged));
        /// <summary>
        /// Bubbles, so a parent element can handle TimeUpdated from any TimeTextBox inside it.
        /// </summary>
        public static readonly RoutedEvent TimeUpdatedEvent = EventManager.RegisterRoutedEvent("TimeUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<DateTime>), typeof(TimeTextBox));

        [Description("获取或设置当前时间(精确到秒且日期无效)")]
        public DateTime UserTime
        {
            get => (DateTime)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event RoutedPropertyChangedEventHandler<DateTime> TimeUpdated
        {
            add => AddHandler(TimeUpdatedEvent, value);
            remove => RemoveHandler(TimeUpdatedEvent, value);
        }

        /// <summary>
        /// Assigning each part its current value moves no time, since AddTime returns at once on a
        /// zero difference. Each setter still raises PropertyChanged, which refreshes bindings to
        /// Hour, Minute and Second before TimeUpdated is raised.
        /// </summary>
        private void TimeUpdate(DateTime newDateTime, DateTime oldDateTime)
        {
            Hour = newDateTime.Hour;
            Minute = newDateTime.Minute;
            Second = newDateTime.Second;
            RoutedPropertyChangedEventArgs<DateTime> args = new RoutedPropertyChangedEventArgs<DateTime>(oldDateTime, newDateTime, TimeUpdatedEvent);
            RaiseEvent(args);
        }

        static void OnTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null) return;
            var timeTextBox = d as TimeTextBox;
            if (timeTextBox == null) return;
            timeTextBox.TimeUpdate((DateTime)e.NewValue, (DateTime)e.OldValue);
        }

        public int Hour
        {
            get => UserTime.Hour;
            set
            {
                // Turns the wanted hour into a difference, so values outside 0-23 roll into other
                // days: with UserTime at 10:20, setting Hour to 25 adds 15 hours and gives 01:20
                // the next day.
                AddTime(value - UserTime.Hour, 0, 0);
                OnPropertyChanged("Hour");
            }
        }

        public int Minute
        {
            get => UserTime.Minute;
            set
            {
                AddTime(0, value - UserTime.Minute, 0);
                OnPropertyChanged("Minute");
            }
        }

        public int Second
        {
            get => UserTime.Second;
            set
            {
                AddTime(0, 0, value - UserTime.Second);
                OnPropertyChanged("Second");
            }
        }

        private void AddTime(int hour, int minute, int second)
        {
            if (hour == 0 && minute == 0 && second == 0) { return; }
            // Negative parts make a negative span, which is how Down and wheel-down step back.
            TimeSpan timeSpan = new TimeSpan(hour, minute, second);
            // Going back past the earliest date wraps the time within the first day.
            long ticks = UserTime.Ticks + timeSpan.Ticks;
            // Example: at ticks 0 (00:00:00 on the earliest date), stepping the hour down gives
            // -36,000,000,000 ticks. The remainder by 864,000,000,000 stays -36,000,000,000, and
            // adding one day leaves 828,000,000,000, which is 23:00:00.
            if (ticks < 0) { ticks = ticks % TimeSpan.TicksPerDay + TimeSpan.TicksPerDay; }
            UserTime = new DateTime(ticks, UserTime.Kind);
        }

        public TimeTextBox()
        {
            InitializeComponent();
            // handledEventsToo is true, so these handlers still run when the TextBox has already
            // marked a key or mouse event as handled.
            hourbox.AddHandler(KeyDownEvent, new KeyEventHandler(KeyEvent), true);
            minutebox.AddHandler(KeyDownEvent, new KeyEventHandler(KeyEvent), true);
            secondbox.AddHandler(KeyDownEvent, new KeyEventHandler(KeyEvent), true);
            hourbox.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(MouseWheelScroll), true);
            minutebox.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(MouseWheelScroll), true);
            secondbox.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(MouseWheelScroll), true);
            hourbox.AddHandler(MouseUpEvent, new MouseButtonEventHandler(MouseUp), true);
            minutebox.AddHandler(MouseUpEvent, new MouseButtonEventHandler(MouseUp), true);
            secondbox.AddHandler(MouseUpEvent, new MouseButtonEventHandler(MouseUp), true);
        }

        private void MouseWheelScroll(object sender, MouseWheelEventArgs e)
        {
            TextBox txtBox = (sender as TextBox);
            if (txtBox == null) { return; }

            // A zero Delta changes nothing, but the caret still moves to the end.
            if (e.Delta < 0)
            {
                UpDownEvent(sender as TextBox, -1);
            }
            else if (e.Delta > 0)
            {
                UpDownEvent(sender as TextBox, +1);
            }
            txtBox.SelectionStart = txtBox.Text.Length;
        }
        private void KeyEvent(object sender, KeyEventArgs e)
        {
            TextBox txtBox = (sender as TextBox);
            if (txtBox == null) { return; }
            // Up and Down step the part that belongs to the sending box, and Left and Right hand
            // focus to the neighbouring box. Other keys are left to normal text editing.
            switch (e.Key)
            {
                case Key.Up:
                    UpDownEvent(txtBox, +1);
                    break;
                case Key.Down:
                    UpDownEvent(txtBox, -1);
                    break;
                case Key.Left:
                    LeftRightEvent(txtBox, e.Key);
                    break;
                case Key.Right:
                    LeftRightEvent(txtBox, e.Key);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A sender that is not a TextBox gives null here, so this may only be attached to
        /// TextBoxes.
        /// </summary>
        private void SelectAllText(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            txt.SelectAll();
            txt.SelectionLength = txt.Text.Length;
        }

        private void MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt == null) { return; }
            // With all text selected after a click, typed input replaces the whole value.
            txt.SelectAll();
        }


        /// <summary>
        /// A box other than the three changes no time; the caret is then put at the end of the
        /// box's text.
        /// </summary>
        private void UpDownEvent(TextBox txtbox, int v)
        {
            if (txtbox == hourbox)
            {
                AddTime(v, 0, 0);
            }
            else if (txtbox == minutebox)
            {
                AddTime(0, v, 0);
            }
            else if (txtbox == secondbox)
            {
                AddTime(0, 0, v);
            }
            txtbox.SelectionStart = txtbox.Text.Length;
        }

        /// <summary>
        /// Left from hourbox and Right from secondbox return early, leaving focus and caret as they
        /// are.
        /// </summary>
        private void LeftRightEvent(TextBox txtbox, Key key)
        {
            switch (key)
            {
                case Key.Left:
                    if (txtbox == minutebox)
                    {
                        hourbox.Focus();
                    }
                    else if (txtbox == secondbox)
                    {
                        minutebox.Focus();
                    }
                    else
                    {
                        return;
                    }
                    break;
                case Key.Right:
                    if (txtbox == hourbox)
                    {
                        minutebox.Focus();
                    }
                    else if (txtbox == minutebox)
                    {
                        secondbox.Focus();
                    }
                    else
                    {
                        return;
                    }
                    break;
                default:
                    break;
            }
            // Reached only after focus has moved, and it puts the caret of the box just left at
            // its end.
            txtbox.SelectionStart = txtbox.Text.Length;
        }
    }
}
