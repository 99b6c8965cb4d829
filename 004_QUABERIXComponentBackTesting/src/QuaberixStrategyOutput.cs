/*
 * Shows the strategy log for one group. It subscribes to the shared event aggregator when
 * constructed. Once its content is initialized, it finds its SimpleOutputView in the visual tree.
 * Log messages from any thread are moved onto the UI thread and filtered by group. A Clear message
 * empties the view, and any other non-empty message is appended and makes the view visible. Jump
 * requests raised by the view are passed on to JumpCommand.
 */
using QUABERIX.Core;
using QUABERIX.Tool.CodeEditor;
using System;
using System.Windows;
using System.Windows.Input;


namespace QUABERIX.Component.BackTesting
{
    public class QuaberixStrategyOutput : ComponentBase, HSUCF.WPF.Core.IHandle<StrategyLogMessage>
    {
        public static readonly DependencyProperty IsDebugProperty = DependencyProperty.Register(nameof(IsDebug), typeof(bool), typeof(QuaberixStrategyOutput), new PropertyMetadata(default(bool)));
        public bool IsDebug
        {
            get { return (bool)GetValue(IsDebugProperty); }
            set { SetValue(IsDebugProperty, value); }
        }

        /// <summary>
        /// Unlike IsDebug, this defaults to true.
        /// </summary>
        public static readonly DependencyProperty ShowErrorListProperty = DependencyProperty.Register(nameof(ShowErrorList), typeof(bool), typeof(QuaberixStrategyOutput), new PropertyMetadata(true));

        public bool ShowErrorList
        {
            get { return (bool)GetValue(ShowErrorListProperty); }
            set { SetValue(ShowErrorListProperty, value); }
        }

        public SimpleOutputView OutputView
        {
            get { return GetValue(() => OutputView); }
            set { SetValue(() => OutputView, value); }
        }

        public static readonly DependencyProperty JumpCommandProperty = DependencyProperty.Register(nameof(JumpCommand), typeof(ICommand), typeof(QuaberixStrategyOutput));

        public ICommand JumpCommand
        {
            get { return (ICommand)GetValue(JumpCommandProperty); }
            set { SetValue(JumpCommandProperty, value); }
        }

        static QuaberixStrategyOutput()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixStrategyOutput), new FrameworkPropertyMetadata(typeof(QuaberixStrategyOutput)));
        }

        public QuaberixStrategyOutput()
        {
            HSUCF.WPF.Core.UcfContext.EventAggregator.Subscribe(this);
            this.ComponentContentInitialized += QuaberixStrategyOutput_ComponentContentInitialized;
        }

        private void QuaberixStrategyOutput_ComponentContentInitialized(object sender, RoutedEventArgs e)
        {

            // The null check keeps a repeated initialization from attaching JumpEvent a second
            // time.
            if (this.OutputView == null)
            {
                this.OutputView = VisualTreeOper.GetVisualChild<SimpleOutputView>(this);
                this.OutputView.JumpEvent += (a, c) =>
                {
                    // The view's reported LineNumber becomes the command parameter.
                    this.JumpCommand.Execute(c.LineNumber);
                };
            }
        }

        public void MsgHandle(StrategyLogMessage value, string srcHandleID = null)
        {
            // Messages raised off the UI thread are queued to the Dispatcher with BeginInvoke, so
            // the sender is not blocked. The call then re-enters this method on the UI thread.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.MsgHandle(value, srcHandleID);
                }));
        
                return;
            }
            // Null messages are ignored, and so are messages whose GroupId differs from this
            // control's GroupID.
            if (value == null || value.GroupId != this.GroupID) return;
            // Clear is checked before the text check, so a Clear message needs no text.
            if (value.Type == LogMessageType.Clear)
            {
                ClearLog();
                return ;
            }
            // Messages that arrive before the view is found are dropped, not buffered.
            if (string.IsNullOrEmpty(value.Message) || OutputView == null) return;
            AppendLog(value.Message);
           
        }
        public void ClearLog()
        {
            // Does nothing when no view was found.
            OutputView?.ClearOutput();
        }
        public void AppendLog(string log)
        {
            if (OutputView == null) return;
            OutputView.AppendOutputText(log);
            // Appending forces the output panel visible, even if it was hidden before.
            OutputView.IsOutputViewVisible = true;
        }
    }
}
