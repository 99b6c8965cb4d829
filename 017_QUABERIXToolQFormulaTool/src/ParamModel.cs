/*
 * Describes one numeric parameter: its name, current value, a reset value and an inclusive range.
 * Value keeps its own backing field, and the other properties use the inherited GetValue/SetValue
 * helpers. validationRule turns the current bounds into a ParamRangeValidationRule.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace QUABERIX.Tool.QFormulaTool
{
    public class ParamModel : ViewModelBase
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

        private double paramvalue;
        public double Value
        {
            get
            {
                return paramvalue;
            }
            set
            {
                // Setting the same number calls nothing. NaN never equals itself, so assigning NaN
                // calls OnPropertyChanged every time.
                if (value != paramvalue)
                {
                    paramvalue = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        public double ResetValue
        {
            get
            {
                return GetValue(() => ResetValue);
            }
            set
            {
                SetValue(() => ResetValue, value);
            }
        }

        public double MaxValue
        {
            get
            {
                return GetValue(() => MaxValue);
            }
            set
            {
                SetValue(() => MaxValue, value);
            }
        }

        public double MinValue
        {
            get
            {
                return GetValue(() => MinValue);
            }
            set
            {
                SetValue(() => MinValue, value);
            }
        }

        public bool IsOutOfRange
        {
            get
            {
                return GetValue(() => IsOutOfRange);
            }
            set
            {
                SetValue(() => IsOutOfRange, value);
            }
        }

        public ValidationRuleCollection validationRule
        {
            get
            {
                // A new collection is built on each read from the bounds current at that moment.
                // Collections read earlier keep their old range.
                ValidationRuleCollection validationRuleCollection = new ValidationRuleCollection();
                validationRuleCollection.Add(new ParamRangeValidationRule(MinValue, MaxValue));
                return validationRuleCollection;
            }
        }

        /// <summary>
        /// The argument order puts max before min. Value is set last. Because paramvalue starts at
        /// 0, passing 0 calls no OnPropertyChanged.
        /// </summary>
        public ParamModel(string name, double value, double resetValue, double maxValue, double minValue)
        {
            Name = name;
            ResetValue = resetValue;
            MaxValue = maxValue;
            MinValue = minValue;
            Value = value;
        }
    }
}
