/*
 * Holds one indicator's display settings: a name, a numeric size, a color string and a chart-type
 * string. All four are read and written through the inherited GetValue and SetValue helpers, each
 * keyed by a lambda naming the property itself.
 */
using HSUCF.WPF.Core;

namespace QUABERIX.Tool.QFormulaTool.Model
{
    public class IndicatorParamsModel : ViewModelBase
    {
        public string Name
        {
            get
            {
                return GetValue(() => Name);
            }
            set
            {
                SetValue(() => Name, value);
            }
        }

        public double Size
        {
            get
            {
                return GetValue(() => Size);
            }
            set
            {
                SetValue(() => Size, value);
            }
        }

        public string Color
        {
            get
            {
                return GetValue(() => Color);
            }
            set
            {
                SetValue(() => Color, value);
            }
        }

        public string ChartType
        {
            get
            {
                return GetValue(() => ChartType);
            }
            set
            {
                SetValue(() => ChartType, value);
            }
        }

        public IndicatorParamsModel()
        {
        }

        /// <summary>
        /// The value argument is stored in Size. The parameterless constructor sets nothing, so
        /// every property keeps whatever the base class returns for an unset value.
        /// </summary>
        public IndicatorParamsModel(string name, double value, string color, string chartType)
        {
            Name = name;
            Size = value;
            Color = color;
            ChartType = chartType;
        }
    }
}
