/*
 * A templated WPF control that shows profiling results and switches between a detail panel and a
 * fallback panel. It exposes TotalTime, PyTotalTime and a collection of ProfilersList tables as
 * dependency properties. OnApplyTemplate fetches the named template parts, routes the item list's
 * mouse wheel to the scroll viewer and makes the control the template root's DataContext. It then
 * picks the fallback panel when TotalTime is zero. After that, OnTotalTimeChanged swaps the panels
 * whenever TotalTime changes. Changes made before the template is applied are skipped by the
 * callback and settled by OnApplyTemplate.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace QUABERIX.Component.BackTesting
{
    [TemplatePart(Name = "PART_ItemsControl", Type = typeof(ItemsControl))]
    [TemplatePart(Name = "PART_panelDetail", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_panelUnUse", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof(ScrollViewer))]
    public class QuaberixProfileDetailGrid : Core.ComponentBase
    {
        /// <summary>
        /// Defaults to 0.0, which OnApplyTemplate reads as no data; every later change runs
        /// OnTotalTimeChanged.
        /// </summary>
        public static readonly DependencyProperty TotalTimeProperty =
            DependencyProperty.Register("TotalTime", typeof(double), typeof(QuaberixProfileDetailGrid), new PropertyMetadata(0.0, new PropertyChangedCallback(OnTotalTimeChanged)));
        public double TotalTime
        {
            get { return (double)GetValue(TotalTimeProperty); }
            set { SetValue(TotalTimeProperty, value); }
        }
        /// <summary>
        /// Has no change callback, so setting it switches no panel.
        /// </summary>
        public static readonly DependencyProperty PyTotalTimeProperty =
            DependencyProperty.Register("PyTotalTime", typeof(double), typeof(QuaberixProfileDetailGrid), new PropertyMetadata(0.0));
        public double PyTotalTime
        {
            get { return (double)GetValue(PyTotalTimeProperty); }
            set { SetValue(PyTotalTimeProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so ProfilerDetails is null until a consumer sets it.
        /// </summary>
        public static DependencyProperty ProfilerDetailsProperty =
            DependencyProperty.Register("ProfilerDetails", typeof(ObservableCollection<ProfilersList>), typeof(QuaberixProfileDetailGrid));
        public ObservableCollection<ProfilersList> ProfilerDetails
        {
            get { return (ObservableCollection<ProfilersList>)GetValue(ProfilerDetailsProperty); }
            set { SetValue(ProfilerDetailsProperty, value); }
        }

        private ItemsControl _ItemsControl;
        private ScrollViewer _ScrollViewer;
        private StackPanel _panelDetail;
        private StackPanel _panelUnUse;
        /// <summary>
        /// Points the default style key at this type so WPF takes the control's template from its
        /// theme style.
        /// </summary>
        static QuaberixProfileDetailGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixProfileDetailGrid), new FrameworkPropertyMetadata(typeof(QuaberixProfileDetailGrid)));
        }

        private string[] unUse = new string[] {
            "Profile Error! check you code!",
            "检查您的代码错误",
            "Do you selected your strategy entry interface?",
            "您的代码中存在无需检查的函数",
            "如果您想尝试检查无需检查的函数",
            "请注意被检查的函数是系统级，调用不当会导致系统报错"
    };

        public ICommand MyPreviewMouseWheel {
            get {
                return new HSUCF.WPF.Core.RelayCommand<object>((c) => { });
            }
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _ItemsControl = GetTemplateChild("PART_ItemsControl") as ItemsControl;
            _ScrollViewer = GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            _panelDetail = GetTemplateChild("PART_panelDetail") as StackPanel;
            _panelUnUse = GetTemplateChild("PART_panelUnUse") as StackPanel;
            // The template must supply all four named parts, because the as casts yield null for a
            // missing one and these lines then throw.
            _ItemsControl.PreviewMouseWheel += new MouseWheelEventHandler(_ItemsControl_PreviewMouseWheel);
            // Templates bind to this control's own properties through the template root's DataContext;
            // the control keeps the DataContext it inherits from its consumer.
            ((FrameworkElement)GetVisualChild(0)).DataContext = this;
            //没有数据就显示unuse
            if (0 == TotalTime)
            {
                _panelDetail.Visibility = Visibility.Collapsed;
                _panelUnUse.Visibility = Visibility.Visible;
            }
            else
            {
                _panelUnUse.Visibility = Visibility.Collapsed;
                _panelDetail.Visibility = Visibility.Visible;
            }

        }

        private void _ItemsControl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel Delta is usually 120 per notch, so one notch up moves the offset back by 30.
            // Integer division drops remainders, so a Delta of 50 gives 12.
            double vert = _ScrollViewer.VerticalOffset;
            _ScrollViewer.ScrollToVerticalOffset(vert - e.Delta/4);
        }

        private static void OnTotalTimeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

            QuaberixProfileDetailGrid m = sender as QuaberixProfileDetailGrid;
            // Returns until OnApplyTemplate has filled the panel fields. The as cast assumes the
            // sender is this control.
            if (m._panelDetail == null || m._panelUnUse == null)
            {
                return;
            }
            else
            {
                // Only exactly -1.0 selects the fallback and hides the scroll viewer; every other
                // value, 0.0 included, shows the details.
                if (-1.0 == (double)e.NewValue)
                {
                    m._panelDetail.Visibility = Visibility.Collapsed;
                    m._ScrollViewer.Visibility = Visibility.Collapsed;
                    m._panelUnUse.Visibility = Visibility.Visible;
                }
                else
                {
                    m._panelDetail.Visibility = Visibility.Visible;
                    m._ScrollViewer.Visibility = Visibility.Visible;
                    m._panelUnUse.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
