/*
 * A bindable term with name, value and field. Each property is stored and change-notified through
 * the ViewModelBase GetValue/SetValue helpers, which are keyed by a property expression.
 */
using System.Linq.Expressions;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;

namespace Prironor.DataModel.Common
{
    public class TermStruct : ViewModelBase
    {
        public TermStruct()
        {
            // A new term's value defaults to "N". Name and Field are left unset.
            TermValue = "N";
        }

        public string TermName
        {
            get { return GetValue(() => TermName); }
            set { SetValue(() => TermName, value); }
        }

        public string TermValue
        {
            get { return GetValue(() => TermValue); }
            set { SetValue(() => TermValue, value); }
        }

        public string Field
        {
            get { return GetValue(() => Field); }
            set { SetValue(() => Field, value); }
        }
    }
}
