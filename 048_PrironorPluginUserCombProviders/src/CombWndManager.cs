using System.Windows;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using Prironor.Plugin.UserComb.View;

namespace Prironor.Plugin.UserComb
{
    /// <summary>
    /// 组合窗口管理
    /// </summary>
    public static class CombWndManager
    {
        /// <summary>
        /// Opens the combination window on the given combination, ready to change it; without a
        /// combination (or not to modify) it opens on a new one.
        /// </summary>
        public static void ShowCombWindow(UserCombContractModel comb, bool isModify)
        {
            UserCombMngWnd wnd = new UserCombMngWnd(null);
            wnd.Owner = PBoxContext.MainWindow;
            wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (isModify && comb != null)
            {
                wnd.ShowComb(comb);
            }
            wnd.Show();
        }
    }
}
