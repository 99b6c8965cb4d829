/*
 * Holds the settings for one chart title label: its text, brush, visibility, margin, precision and
 * number and date formatting options, plus a ModulusFE series and a collection of BaseTitle items.
 * Some settings are dependency properties, so they can be bound and styled, and they go through
 * GetValue and SetValue. The rest are plain fields that change without any notification. The
 * constructor creates the empty title collection and puts a placeholder in Value. The class itself
 * does no formatting or drawing.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using ModulusFE;


namespace QUABERIX.Component.Quote
{
    public class CustomChartTitleLable : DependencyObject
    {

        /// <summary>
        /// The setter replaces the whole collection, so the collection is non-null after
        /// construction until a caller assigns null.
        /// </summary>
        private ObservableCollection<BaseTitle> _chartTitles;

        public ObservableCollection<BaseTitle> ChartTitles
        {
            get { return _chartTitles; }
            set { _chartTitles = value; }
        }

        /// <summary>
        /// The registered default is the empty string, but the constructor overwrites it with "--",
        /// so a new instance reads "--".
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(CustomChartTitleLable), new PropertyMetadata(String.Empty));

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(SolidColorBrush),
                                        typeof(CustomChartTitleLable), new PropertyMetadata(null));

        public SolidColorBrush Foreground
        {
            get { return (SolidColorBrush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        /// <summary>
        /// The default is true, so a label counts as visible unless it is switched off.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty =
          DependencyProperty.Register("Visible", typeof(bool),
                                      typeof(CustomChartTitleLable), new PropertyMetadata(true));

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }


        private bool _isDateTime;

        public bool IsDateTime
        {
            get { return _isDateTime; }
            set { _isDateTime = value; }
        }

        /// <summary>
        /// This is a custom .NET date pattern in which M and d have no leading zero, so month 3 and
        /// day 5 print as 3 and 5, not 03 and 05.
        /// </summary>
        private string _dateFormart = "yyyy年M月d日";

        public string DateFormart
        {
            get { return _dateFormart; }
            set { _dateFormart = value; }
        }


        /// <summary>
        /// This is a plain field rather than a dependency property, so it can't be a binding target
        /// and changing it raises no change notification.
        /// </summary>
        private ModulusFE.Series _bindingSeries;

        public ModulusFE.Series BindingSeries
        {
            get { return _bindingSeries; }
            set { _bindingSeries = value; }
        }


        private string _extraName;

        public string ExtraName
        {
            get { return _extraName; }
            set { _extraName = value; }
        }


        private bool _isForegroundChange;

        public bool IsForegroundChange
        {
            get { return _isForegroundChange; }

            set { _isForegroundChange = value; }
        }

        /// <summary>
        /// The default Thickness is left 1, top 1, right 10, bottom 1, which leaves the widest gap
        /// on the right.
        /// </summary>
        public static readonly DependencyProperty MarginProperty = DependencyProperty.Register("Margin", typeof(Thickness), typeof(BaseTitle), new PropertyMetadata(new Thickness(1, 1, 10, 1)));

        public Thickness Margin
        {
            get { return (Thickness)GetValue(MarginProperty); }
            set { SetValue(MarginProperty, value); }
        }

        /// <summary>
        /// A nullable type with a null default lets "no precision set" be told apart from a
        /// precision of 0.
        /// </summary>
        public static readonly DependencyProperty PrecisionProperty = DependencyProperty.Register("Precision", typeof(int?), typeof(BaseTitle), new PropertyMetadata(null));

        public int? Precision
        {
            get { return (int?)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }

        public static readonly DependencyProperty IsConvertToChineseNumberProperty = DependencyProperty.Register("IsConvertToChineseNumber", typeof(bool), typeof(BaseTitle), new PropertyMetadata(false));

        public bool IsConvertToChineseNumber
        {
            get { return (bool)GetValue(IsConvertToChineseNumberProperty); }
            set { SetValue(IsConvertToChineseNumberProperty, value); }
        }


        /// <summary>
        /// The delegate takes a double and an int and returns a string. It stays null until
        /// assigned, so callers must check it before invoking it.
        /// </summary>
        private Func<double, int, string> _formart;

        public Func<double, int, string> Formart
        {
            get { return _formart; }

            set { _formart = value; }
        }



        public CustomChartTitleLable()
        {
            ChartTitles = new ObservableCollection<BaseTitle>();
            // Setting Value here through SetValue stores a local value, which outranks style
            // setters under WPF precedence.
            Value = "--";
        }

    }

}
