/*
 * Holds a selected code, its name and its exchange type as three string properties; each one is
 * read and written through the base class's GetValue and SetValue, keyed by a lambda naming that
 * property.
 */
using HSUCF.WPF.Core;

namespace Prironor.Plugin.HQ.ViewModel
{
    public class CSelectCode : ViewModelBase
    {
        public string Code
        {
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }

        public string CodeName
        {
            get { return GetValue(() => CodeName); }
            set { SetValue(() => CodeName, value); }
        }

        public string ExchangeType
        {
            get { return GetValue(() => ExchangeType); }
            set { SetValue(() => ExchangeType, value); }
        }
    }
}
