// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): quote-cell glow, marquee, progress bar.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace HSUCF.WPF.Controls
{
    /// <summary>Cell content that briefly lights up when its value changes.</summary>
    public partial class HsGlowContent : ContentControl
    {
        /// <summary>Flashes the background with the brush and fades it out.</summary>
        public void SetRemind(Brush brush)
        {
            if (brush == null) return;
            Brush flash = brush.CloneCurrentValue();
            Background = flash;
            flash.BeginAnimation(Brush.OpacityProperty, new DoubleAnimation(0.6, 0, TimeSpan.FromSeconds(1)));
        }
    }

    /// <summary>Scrolls its content from right to left, once per Duration.</summary>
    public partial class HsMarquee : ContentControl
    {
        public static readonly RoutedEvent AnimationEndEvent = EventManager.RegisterRoutedEvent(
            nameof(AnimationEnd), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HsMarquee));

        private readonly TranslateTransform _shift = new TranslateTransform();

        public HsMarquee()
        {
            ClipToBounds = true;
            Loaded += (s, e) => Start();
        }

        public TimeSpan Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                if (IsLoaded) Start();
            }
        }

        private TimeSpan _duration = TimeSpan.FromSeconds(10);

        /// <summary>Raised each time the content has scrolled out on the left.</summary>
        public event RoutedEventHandler AnimationEnd
        {
            add { AddHandler(AnimationEndEvent, value); }
            remove { RemoveHandler(AnimationEndEvent, value); }
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (newContent is UIElement element) element.RenderTransform = _shift;
            if (IsLoaded) Start();
        }

        private void Start()
        {
            var element = Content as FrameworkElement;
            double from = ActualWidth;
            double to = -(element?.ActualWidth ?? 0);
            if (element != null) element.RenderTransform = _shift;
            var animation = new DoubleAnimation(from, to, new Duration(Duration));
            animation.Completed += (s, e) => RaiseEvent(new RoutedEventArgs(AnimationEndEvent, this));
            _shift.BeginAnimation(TranslateTransform.XProperty, animation);
        }
    }

    public partial class HsProgressBar : ProgressBar
    {
    }
}
