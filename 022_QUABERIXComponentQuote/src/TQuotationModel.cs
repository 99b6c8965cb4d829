/*
 * Binding model for one row of a call/put quote board. It holds a call OptionVM, a put OptionVM, a
 * strike price and an expiry, with each property stored through ViewModelBase's expression-keyed
 * GetValue/SetValue.
 */
using QUABERIX.Common.Models;
using System.Windows;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 期权期货代码双边报价视图绑定model
    /// </summary>
    public class TQuotationModel : ViewModelBase
    {
        public OptionVM COptionCode
        {
            get { return GetValue(() => COptionCode); }
            set { SetValue(() => COptionCode, value); }
        }
        public OptionVM POptionCode
        {
            get { return GetValue(() => POptionCode); }
            set { SetValue(() => POptionCode, value); }
        }
        public decimal ExercisePrice
        {
            get { return GetValue(() => ExercisePrice); }
            set { SetValue(() => ExercisePrice, value); }
        }
        /// <summary>
        /// Nothing in this class keeps this text in step with ExercisePrice, so callers must set
        /// both.
        /// </summary>
        public string StrExercisePrice
        {
            get { return GetValue(() => StrExercisePrice); }
            set { SetValue(() => StrExercisePrice, value); }
        }

        public string ExpireDate
        {
            get { return GetValue(() => ExpireDate); }
            set { SetValue(() => ExpireDate, value); }
        }
    }
}
