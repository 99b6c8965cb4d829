/*
 * Code-behind for a list of news entries. A left click on an entry's TextBlock becomes the
 * bubbling MouseLeftClick routed event of QuaberixCommunityNewsPush, with that entry's News as its
 * source.
 */
namespace QUABERIX.Component.Community
{
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// InfoNewsListControl.xaml 的交互逻辑
    /// </summary>
    public partial class InfoNewsListControl
    {
        public InfoNewsListControl()
        {
            InitializeComponent();
        }

       

        private void MouseLeftClick(object sender, MouseButtonEventArgs e)
        {
            var args = new System.Windows.RoutedEventArgs(QuaberixCommunityNewsPush.MouseLeftClickEvent, ((NewsBlock)((TextBlock)sender).DataContext).News);
            this.RaiseEvent(args);
        }

      
    }
}
