/*
 * A small dialog for adding or renaming a custom group: the parameterless constructor opens it in
 * add mode, the constructor taking an InvidualMenu opens it in rename mode with that menu's ID and
 * name. Both constructors apply skin resources through SetSkinColor. On OK, a non-blank name is
 * handed with the group ID to the caller-supplied Commit delegate, and the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using HSUCF.WPF.Controls;


namespace QUABERIX.Component.Quote.Controls
{
    /// <summary>
    /// 自选分组管理页面
    /// </summary>
    public partial class ManageInvidualMenu : HsWindow
    {
        #region Properties
        /// <summary>
        /// Set from application resources by SetSkinColor rather than by callers.
        /// </summary>
        public static readonly DependencyProperty DialogTitleBrushProperty = DependencyProperty.Register("DialogTitleBrush", typeof(SolidColorBrush), typeof(ManageInvidualMenu));
        public SolidColorBrush DialogTitleBrush
        {
            get { return (SolidColorBrush)GetValue(DialogTitleBrushProperty); }
            set { SetValue(DialogTitleBrushProperty, value); }
        }
        public static readonly DependencyProperty DialogBackgroundProperty = DependencyProperty.Register("DialogBackground", typeof(SolidColorBrush), typeof(ManageInvidualMenu));
        public SolidColorBrush DialogBackground
        {
            get { return (SolidColorBrush)GetValue(DialogBackgroundProperty); }
            set { SetValue(DialogBackgroundProperty, value); }
        }
        public static readonly DependencyProperty ButtonStyleProperty = DependencyProperty.Register("ButtonStyle", typeof(Style), typeof(ManageInvidualMenu));
        public Style ButtonStyle
        {
            get { return (Style)GetValue(ButtonStyleProperty); }
            set { SetValue(ButtonStyleProperty, value); }
        }
        #endregion

        #region Field
        /// <summary>
        /// ID of the group being renamed; it stays null in add mode, and btnOK_Click uses it to
        /// decide which ID to pass to Commit.
        /// </summary>
        private string _Id;
        #endregion

        #region Action
        /// <summary>
        /// 委托
        /// </summary>
        public Action<String, String> Commit;
        #endregion

        #region SkinStyle
        /// <summary>
        /// Each of the three values tries a preferred resource key first, then a second key. The
        /// brushes are looked up in the application's resources only, while the button style is
        /// looked up from this window.
        /// </summary>
        private void SetSkinColor()
        {

            SolidColorBrush DialogTitleBrush_ = Application.Current.TryFindResource("DialogTitleBackground") as System.Windows.Media.SolidColorBrush;
            if (DialogTitleBrush_ != null)
            {
                this.DialogTitleBrush = DialogTitleBrush_;
            }
            else
            {
                // TryFindResource returns null when the key is missing, so the brush can still end
                // up null.
                this.DialogTitleBrush = Application.Current.TryFindResource("TitleBrush") as System.Windows.Media.SolidColorBrush;
            }
            SolidColorBrush DialogBackground_ = Application.Current.TryFindResource("DialogWindowBackground") as System.Windows.Media.SolidColorBrush;
            if (DialogBackground_ != null)
            {
                this.DialogBackground = DialogBackground_;
            }
            else
            {
                this.DialogBackground = Application.Current.TryFindResource("UcStockChart_StockBlock_MainWndBackground") as System.Windows.Media.SolidColorBrush;
            }
            Style buttonStyle_ = TryFindResource("NormalIIHsButtonStyle") as System.Windows.Style;
            if (buttonStyle_ != null)
            {
                this.ButtonStyle = buttonStyle_;
            }
            else
            {
                // Unlike TryFindResource, FindResource throws when the key is not found.
                this.ButtonStyle = FindResource("NormalHsButtonStyle") as System.Windows.Style;
            }
        }
        #endregion

        #region Constructors
        public ManageInvidualMenu()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Topmost = true;
            this.Title = "新增分组";
            SetSkinColor();
        }

        public ManageInvidualMenu(InvidualMenu menu)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Topmost = true;
            this.Title = "重命名分组";
            // A null menu leaves _Id and the text box null, so OK then commits as a new group
            // under the rename title.
            _Id = menu?.ID;
            txtName.Text = menu?.Name;
            SetSkinColor();
        }
        #endregion

        #region Events

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            String name = this.txtName.Text;
            // Empty or whitespace-only names are rejected and the window stays open for
            // correction.
            if (String.IsNullOrWhiteSpace(name))
            {
                HsMessageBox.Show("名称不能为空");
                return;
            }
            // A blank or whitespace ID is passed as String.Empty, so Commit receives ("", name)
            // for a new group and (_Id, name) for a rename.
            if (String.IsNullOrWhiteSpace(_Id))
                Commit.Invoke(String.Empty, name);
            else
                Commit.Invoke(_Id, name);
            // Closes only after Commit has returned.
            this.Close();
        }

        /// <summary>
        /// Closes without invoking Commit, so nothing is saved.
        /// </summary>
        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
