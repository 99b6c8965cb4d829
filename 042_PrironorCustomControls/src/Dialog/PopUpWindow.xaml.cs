/*
 * Shows a window that closes itself after a countdown. A one-second DispatcherTimer writes the
 * remaining seconds into lblSecond and decrements _n from 30. The window closes when the count
 * reaches zero, or on the first tick after On_Click sets the every flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;

namespace Prironor.CustomControls.Dialog
{
    /// <summary>
    /// PopUpWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PopUpWindow : HsWindow
    {
        /// <summary>
        /// Set by On_Click and checked only on the next tick, so the close comes up to one second
        /// after the click.
        /// </summary>
        bool every = false;
        int _n;
        private System.Windows.Threading.DispatcherTimer dispatcherTimer1 = new System.Windows.Threading.DispatcherTimer();
        public PopUpWindow()
        {
            // The labels read 30 down to 1 on ticks 1 to 30, and tick 31 sees _n at 0 and closes,
            // about 31 seconds after construction.
            _n = 30;
            InitializeComponent();
            lblSecond.Content = ResourceUtility.LoadString("Txt029");
            this.dispatcherTimer1.Tick += new EventHandler(disptime_tick);
            this.dispatcherTimer1.Interval = new TimeSpan(0, 0, 0,1);
            this.dispatcherTimer1.Start();
        }
        public void On_Click(Object sender, EventArgs e)
        {
            every = true;
        }

        private void disptime_tick(object o, EventArgs sender)
        {
            if (_n == 0 || every)
            {
                // Stopping first keeps the timer from ticking again and calling Close on an
                // already closed window.
                this.dispatcherTimer1.Stop();
                this.Close();
                return;
            }
            else
            {
                if (lblSecond.Dispatcher.CheckAccess())
                {
                    Action(_n);
                     
                }
                else
                {
                    // The queued lambda reads the field _n when it runs, which is after the
                    // decrement below.
                    lblSecond.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                                                                                        new Action(() =>
                                                                                        {
                                                                                            Action(_n);
                                                                                        }));

                } 
            }

            _n--;

        }

        private void Action(int n)
        {
            // For n = 5 the label reads the resource text, a space, "5" and " S".
            lblSecond.Content = ResourceUtility.LoadString("Txt029") + " "+n.ToString()+" S";
        }
    }
}
