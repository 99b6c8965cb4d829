/*
 * A dialog collects a name for one of the user's own groups. On confirm it either creates that
 * group or renames an existing one through UserContext.IndividualManager, then records the action
 * with the behavior manager. The constructor decides the mode: a name passed in becomes _oldName,
 * and an empty _oldName means add. Confirm checks the text in a fixed order (blank, illegal
 * characters, duplicate) and shows the first failure in errorInfoTb. Typing while that message is
 * shown may hide it again. Callers read IsSuccess and InputName once the window has closed.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Core;
using System.Windows;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    public partial class AddIndividualGroup : HsWindow
    {
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(AddIndividualGroup), new PropertyMetadata(20));
        public int MaxLength
        {
            get
            {
                return (int)GetValue(MaxLengthProperty);
            }
            set
            {
                SetValue(MaxLengthProperty, value);
            }
        }
        /// <summary>
        /// Stays empty when the parameterless constructor is used, which makes confirm add a group
        /// rather than rename one.
        /// </summary>
        private string _oldName = string.Empty;
        private readonly char[] _invalidChar = { '\\', '/', ':', '*', '<', '>', '|', '&', '[', ']', '?', '"' };

        public string InputName;
        public bool IsSuccess = false;

        public AddIndividualGroup()
        {
            InitializeComponent();
            this.Loaded += AddIndividualGroup_Loaded;

        }

        /// <summary>
        /// Moves the caret after any preset text, so a rename starts editing at the end of the old
        /// name.
        /// </summary>
        private void AddIndividualGroup_Loaded(object sender, RoutedEventArgs e)
        {
            tbInput.Focus();
            tbInput.SelectionStart = tbInput.Text.Length;
        }
        public AddIndividualGroup(string name)
        {
            InitializeComponent();
            Title = "自选分组名称设置";
            WindowStyle = WindowStyle.None;
            _oldName = name;
            tbInput.Text = name;
            this.Loaded += AddIndividualGroup_Loaded;

        }
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Only leading whitespace is removed, so trailing spaces stay part of the stored name.
            InputName = tbInput.Text.TrimStart();
            if (string.IsNullOrWhiteSpace(InputName))
            {
                errorInfoTb.Visibility = Visibility.Visible;
                errorInfoTb.Text = "自选名称不能为空";
                return;
            }
            if (InputName.IndexOfAny(_invalidChar) != -1)
            {
                errorInfoTb.Visibility = Visibility.Visible;
                errorInfoTb.Text = "包含非法字符";
                return;
            }
            // A name equal to the current one passes this check. Renaming "A" to "A" therefore
            // still reaches RenameGroup.
            if (UserContext.IndividualManager.GetIndividualGroup().Exists(a => a == InputName) && InputName != _oldName)
            {
                errorInfoTb.Visibility = Visibility.Visible;
                errorInfoTb.Text = "自选分组名称已存在";
                return;
            }
            // The blank test matches the empty default of _oldName, so the parameterless dialog
            // always adds.
            if (string.IsNullOrWhiteSpace(_oldName))
            {
                AddGroup();
            }
            else
            {
                RenameGroup();
            }
            Close();
            IsSuccess = true;
        }

        private void AddGroup()
        {
            UserContext.IndividualManager.AddIndividualGroup(InputName);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("分组管理", new System.Collections.Generic.KeyValuePair<string, object>("操作", "新增")
                , new System.Collections.Generic.KeyValuePair<string, object>("分组名称", InputName ?? ""));
        }
        private void RenameGroup()
        {
            UserContext.IndividualManager.ReNameIndividualGroup(_oldName, InputName);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("分组管理", new System.Collections.Generic.KeyValuePair<string, object>("操作", "重命名")
                , new System.Collections.Generic.KeyValuePair<string, object>("分组名称", InputName ?? ""));
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Acts only while an error is shown. In a preview handler, tbInput.Text still holds the
        /// text from before the typed character is inserted.
        /// </summary>
        private void tbInput_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (errorInfoTb.Visibility == Visibility.Visible)
            {
                InputName = tbInput.Text;
                // The message is hidden when the name is not used by any group, or when it is this
                // group's own old name.
                if (!UserContext.IndividualManager.GetIndividualGroup().Exists(a => a == InputName))
                {
                    errorInfoTb.Visibility = Visibility.Collapsed;
                    return;
                }
                if (InputName == _oldName)
                {
                    errorInfoTb.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
