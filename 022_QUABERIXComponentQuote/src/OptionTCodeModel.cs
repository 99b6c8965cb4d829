/*
 * Groups an ExercisePrice and ExpireMouth with two OptionCodeModel values, COptionCode and
 * POptionCode, as one view-model row. Each property reads and writes its value through the
 * ViewModelBase GetValue and SetValue helpers, keyed by a lambda naming that property, so no
 * backing fields are declared here.
 */
namespace QUABERIX.Component.Quote
{
    using HSUCF.WPF.Core;

    public class OptionTCodeModel : ViewModelBase
    {
        public OptionCodeModel COptionCode
        {
            get
            {
                // The getter and setter of a property must pass the same expression so the getter
                // reads what the setter stored.
                return base.GetValue<OptionCodeModel>(() => this.COptionCode);
            }
            set
            {
                base.SetValue<OptionCodeModel>(() => this.COptionCode, value);
            }
        }

        public decimal ExercisePrice
        {
            get
            {
                return base.GetValue<decimal>(() => this.ExercisePrice);
            }
            set
            {
                base.SetValue<decimal>(() => this.ExercisePrice, value);
            }
        }

        public string ExpireMouth
        {
            get
            {
                return base.GetValue<string>(() => this.ExpireMouth);
            }
            set
            {
                base.SetValue<string>(() => this.ExpireMouth, value);
            }
        }

        public OptionCodeModel POptionCode
        {
            get
            {
                return base.GetValue<OptionCodeModel>(() => this.POptionCode);
            }
            set
            {
                base.SetValue<OptionCodeModel>(() => this.POptionCode, value);
            }
        }
    }
}
