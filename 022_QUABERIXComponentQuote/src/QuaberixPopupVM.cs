/*
 * Holds one popup list entry as an index string and a display name, both stored through the base
 * class's GetValue and SetValue.
 */
using HSUCF.WPF.Core;
using System;

namespace QUABERIX.Component.Quote
{
    public class QuaberixPopupVM : ViewModelBase
    {

        public string Index
        {
            get { return GetValue(() => Index); }
            set { SetValue(() => Index, value); }
        }
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

    }
}
