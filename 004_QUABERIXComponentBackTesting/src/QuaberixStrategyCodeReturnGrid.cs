/*
 * Declares a WPF component that exposes a CodeReturnSource dependency property holding per-code
 * result rows, along with the row view model. The control has no logic of its own. It overrides
 * its default style key so that it takes the style keyed by its own type. Each CodeReturnInfoVM
 * raises change notifications through ViewModelBase whenever a field is set.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Core;

namespace QUABERIX.Component.BackTesting
{
    public class QuaberixStrategyCodeReturnGrid : ComponentBase
    {
        static QuaberixStrategyCodeReturnGrid()
        {
            // Registered without metadata, so the default is null and no change callback runs.
            CodeReturnSourceProperty = DependencyProperty.Register("CodeReturnSource", typeof(ObservableCollection<CodeReturnInfoVM>), typeof(QuaberixStrategyCodeReturnGrid));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixStrategyCodeReturnGrid), new FrameworkPropertyMetadata(typeof(QuaberixStrategyCodeReturnGrid)));
        }

        #region 品种回报数据源Dependency Property

        public static DependencyProperty CodeReturnSourceProperty;

        public ObservableCollection<CodeReturnInfoVM> CodeReturnSource
        {
            get { return ((ObservableCollection<CodeReturnInfoVM>)(base.GetValue(CodeReturnSourceProperty))); }
            set { base.SetValue(CodeReturnSourceProperty, (object)value); }
        }

        #endregion
    }

    /// <summary>
    /// Win and loss counts are ints, while profit and loss amounts are doubles. Nothing here
    /// relates them to each other or checks their signs.
    /// </summary>
    public class CodeReturnInfoVM : ViewModelBase
    {
        public string Code
        {
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }

        public int WinTime
        {
            get { return GetValue(() => WinTime); }
            set { SetValue(() => WinTime, value); }
        }

        public int LossTime
        {
            get { return GetValue(() => LossTime); }
            set { SetValue(() => LossTime, value); }
        }

        public double Profit
        {
            get { return GetValue(() => Profit); }
            set { SetValue(() => Profit, value); }
        }

        public double Loss
        {
            get { return GetValue(() => Loss); }
            set { SetValue(() => Loss, value); }
        }
    }
}
