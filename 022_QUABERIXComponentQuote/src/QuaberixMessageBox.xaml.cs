/*
 * Shows a modal message box with configurable button captions and an optional cancel button,
 * through static helpers that set the owner and block until the box closes. The Show overloads
 * return WPF's nullable DialogResult. The ShowDialog overloads return MessageBoxResult instead,
 * which the button handlers set alongside DialogResult. The overloads without caption arguments
 * take both captions from VxRPrzc9xUF.
 */
#region using

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using XMYiKQpPfLrj4uQO1p;

#endregion

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixMessageBox : HsWindow
    {
        /// <summary>
        /// Starts as Close, so a box dismissed without pressing either button reports Close rather
        /// than Yes or NO.
        /// </summary>
        public MessageResult MessageBoxResult { get; private set; } = MessageResult.Close;

        public string Text = string.Empty;

        public QuaberixMessageBox(string QuaberixMessageBoxText, string sureContent, string cancelContent, Visibility cancelButtonVisibility)
        {
            InitializeComponent();
            // The parameter has the same name as the text element, so the element has to be
            // reached through this.
            this.QuaberixMessageBoxText.Text = QuaberixMessageBoxText;
            btn_Ok.Content = sureContent;

            btn_Cancel.Content = cancelContent;
            btn_Cancel.Visibility = cancelButtonVisibility;
        }

        public static bool? Show(Window owner, string message, string sureContent = "确定", string cancelContent = "取消", Visibility cancelButtonVisibility = Visibility.Collapsed)
        {
            var window = new QuaberixMessageBox(message, sureContent, cancelContent, cancelButtonVisibility)
            {
                Owner = owner,
            };

            // Blocks until the box closes and returns true for OK and false for cancel. If the
            // window closes any other way, WPF returns false.
            return window.ShowDialog();
        }

        public static bool? Show(Window owner, string message, Visibility cancelButtonVisibility)
        {
            // The two captions are looked up with the keys 26898 and 26906; the same pair is used
            // by the ShowDialog overload below.
            var window = new QuaberixMessageBox(message, DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(26898), DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(26906), cancelButtonVisibility)
            {
                Owner = owner,
            };

            return window.ShowDialog();
        }

        public static MessageResult ShowDialog(Window owner, string message, string sureContent = "确定", string cancelContent = "取消", Visibility cancelButtonVisibility = Visibility.Collapsed)
        {
            var window = new QuaberixMessageBox(message, sureContent, cancelContent, cancelButtonVisibility)
            {
                Owner = owner
            };

            // The bool? result is discarded here. The caller gets the three-way MessageResult,
            // which can tell a cancel from a plain close.
            window.ShowDialog();

            return window.MessageBoxResult;
        }

        public static MessageResult ShowDialog(Window owner, string message, Visibility cancelButtonVisibility)
        {
            var window = new QuaberixMessageBox(message, DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(26898), DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(26906), cancelButtonVisibility)
            {
                Owner = owner
            };

            window.ShowDialog();

            return window.MessageBoxResult;
        }

        private void btn_Ok_Click(object sender, RoutedEventArgs e)
        {
            // Both results are set, so whichever static helper opened the box reports the outcome.
            DialogResult = true;
            MessageBoxResult = MessageResult.Yes;
            Close();
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            MessageBoxResult = MessageResult.NO;
            Close();
        }


    }
}
