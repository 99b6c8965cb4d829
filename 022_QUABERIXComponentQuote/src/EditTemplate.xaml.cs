/*
 * A dialog that either asks for a name in new, save-as or rename mode, or shows a message whose OK
 * button counts down and closes the window on its own. The constructors pick the mode and set up
 * the controls to match. In the naming modes, OK trims the text and rejects it if empty. It then
 * passes the original name and the new name to the caller's check function; any text that function
 * returns is shown as an error, otherwise TemplateName is set and DialogResult becomes true. In
 * message mode, a one-second timer updates the button caption and closes the window when the count
 * reaches zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using QUABERIX.Common.Keys;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// EditTemplate.xaml 的交互逻辑
    /// </summary>
    public partial class EditTemplate : HsWindow
    {
        /// <summary>
        /// 编辑模式
        /// </summary>
        public EditTemplateMode EditMode { get; private set; }
        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName { get; set; }
        /// <summary>
        /// 覆盖消息
        /// </summary>
        public string OverCountMsg { get; set; }

        /// <summary>
        /// 覆盖提示框剩余时间
        /// </summary>
        private int _overCountSeconds = 5;

        /// <summary>
        /// 覆盖提示计时器
        /// </summary>
        private DispatcherTimer _overCountTimer;

        /// <summary>
        /// Holds the original name only in Rename mode and stays empty otherwise; it is always
        /// passed as the first argument to the check function.
        /// </summary>
        private string _checkedName = string.Empty;

        /// <summary>
        /// 名称类型
        /// </summary>
        private string _nameType;

        /// <summary>
        /// 检查名称有效性的方法
        /// </summary>
        private Func<string, string, string> _checkNameFunc = null;

        /// <summary>
        /// 编辑
        /// </summary>
        public EditTemplate(EditTemplateMode mode, Func<string, string, string> checkNameFunc, string name = "", string titleName = "模板名称", string watermark = "请输入模板名称", string overCountmsg = "")
        {
            InitializeComponent();
            // The function gets (original name, new name) and returns error text, or null or empty
            // when the name is accepted.
            this._checkNameFunc = checkNameFunc;
            this.Txt_TemplateName.Watermark = watermark;
            _nameType = titleName;
            // The title label doubles as the input caption, and _nameType reuses the same text in
            // the empty-name error.
            Txt_IntpuTitle.Text = titleName + "：";
            this.EditMode = mode;
            OverCountMsg = overCountmsg;
            switch (EditMode)
            {
                case EditTemplateMode.New:
                    NewMode(name);
                    break;
                case EditTemplateMode.SaveAs:
                    SaveAsMode();
                    break;
                case EditTemplateMode.Rename:
                    RenameMode(name);
                    break;
                case EditTemplateMode.OverCountMsg:
                    OverCountMode();
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// 仅提示
        /// </summary>
        public EditTemplate(string overCountmsg)
        {
            // This message-only constructor supplies no check function, which fits because the
            // naming branch of Btn_Sure_Click is never reached in this mode.
            InitializeComponent();
            this.EditMode = EditTemplateMode.OverCountMsg;
            OverCountMsg = overCountmsg;
            OverCountMode();
        }

        /// <summary>
        /// 覆盖模式
        /// </summary>
        private void OverCountMode()
        {
            base.Title = "提示";
            // When no message was given, a fixed overwrite question is shown instead.
            Txt_IntpuTitle.Text = string.IsNullOrEmpty(this.OverCountMsg) ? "该合约,品种已存在，是否覆盖？ " : this.OverCountMsg;
            Btn_Cancel.Visibility = System.Windows.Visibility.Hidden;
            Txt_TemplateName.Visibility = System.Windows.Visibility.Hidden;
            PART_InputPanel.Margin = new Thickness(4, 0, 0, 0);
            // The button is widened so the countdown suffix fits, starting at "(5)" from
            // _overCountSeconds.
            Btn_Sure.Width = 62;
            Btn_Sure.Content = string.Format("确定({0})", _overCountSeconds);
            this._overCountTimer = new DispatcherTimer();
            this._overCountTimer.Interval = TimeSpan.FromSeconds(1);
            this._overCountTimer.Tick += _overCountTimer_Tick;
            this._overCountTimer.Start();
        }
        /// <summary>
        /// 新建模式
        /// </summary>
        private void NewMode(string name)
        {
            base.Title = "新建模板";
            // The given name is prefilled and selected, so typing replaces it outright.
            Txt_TemplateName.Text = name;
            Txt_TemplateName.KeyDown += Txt_TemplateName_KeyDown;
            Txt_TemplateName.Focus();
            Txt_TemplateName.SelectAll();
        }

        /// <summary>
        /// 模板另存为模式
        /// </summary>
        private void SaveAsMode()
        {
            base.Title = "另存模板";
            // Save-as always starts from an empty box, so there is nothing to select.
            Txt_TemplateName.Text = string.Empty;
            Txt_TemplateName.KeyDown +=Txt_TemplateName_KeyDown;
            Txt_TemplateName.Focus();
        }

        /// <summary>
        /// 模板重命名模式
        /// </summary>
        private void RenameMode(string name)
        {
            base.Title = "模板重命名";
            // Keeping the original name lets the check function tell an unchanged name from a
            // clash with another one.
            _checkedName = name;
            Txt_TemplateName.Text = name;
            Txt_TemplateName.KeyDown += Txt_TemplateName_KeyDown;
            Txt_TemplateName.Focus();
            Txt_TemplateName.SelectAll();
        }

        /// <summary>
        /// 覆盖计时器触发事件
        /// </summary>
        private void _overCountTimer_Tick(object sender, EventArgs e)
        {
            // Counts 5, 4, 3, 2, 1, 0 over five ticks, so the window closes about five seconds
            // after it opens.
            _overCountSeconds--;
            Btn_Sure.Content = string.Format("确定({0})", _overCountSeconds);
            if (_overCountSeconds == 0)
            {
                // The sender is the timer that raised Tick, so stopping it here also keeps later
                // ticks from pushing the count below zero.
                DispatcherTimer Timer = sender as DispatcherTimer;
                Timer.Stop();
                base.Close();
            }
        }

        /// <summary>
        /// 文本框输入事件
        /// </summary>
        private void Txt_TemplateName_KeyDown(object sender, KeyEventArgs e)
        {
            // The text is read as it stands when the key goes down, and only the message is shown;
            // the key press is not marked handled.
            if (Txt_TemplateName.Text.Length>=20)
            {
                PART_ErrorInfo.Visibility = System.Windows.Visibility.Visible;
                PART_ErrorInfo.Text = "已超过20个字符，请修改";
                return;

            }
        }

        /// <summary>
        /// 确认按键
        /// </summary>
        private void Btn_Sure_Click(object sender, RoutedEventArgs e)
        {
            switch (EditMode)
            {
                case EditTemplateMode.New:
                case EditTemplateMode.SaveAs:
                case EditTemplateMode.Rename:
                    // Trimming makes whitespace-only input, such as "   ", count as empty.
                    var newName = Txt_TemplateName.Text.Trim();
                    if (string.IsNullOrEmpty(newName))
                    {
                        PART_ErrorInfo.Visibility = System.Windows.Visibility.Visible;
                        PART_ErrorInfo.Text = "请输入" + _nameType;
                        return;
                    }
                    // A non-empty result keeps the dialog open, with the error shown and the text
                    // reselected for editing.
                    var checkedResult = this._checkNameFunc(_checkedName, newName);
                    if (!string.IsNullOrEmpty(checkedResult))
                    {
                        PART_ErrorInfo.Visibility = Visibility.Visible;
                        PART_ErrorInfo.Text = checkedResult;
                        Txt_TemplateName.Focus();
                        Txt_TemplateName.SelectAll();
                        return;
                    }
                    else
                    {
                        TemplateName = newName;
                        // Setting DialogResult to true makes ShowDialog report acceptance, and the
                        // caller then reads TemplateName.
                        this.DialogResult = true;
                    }
                    break;
                case EditTemplateMode.OverCountMsg:
                    // Stopping the timer first keeps a pending tick from acting on a window that
                    // is already closing.
                    this._overCountTimer.Stop();
                    if (_overCountSeconds > 0)
                    {
                        base.Close();
                    }
                    break;
                default:
                    break;
            }
            base.Close();
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false.
        /// </summary>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
    }
}
