/*
 * Holds a character TypeId and a string TypeName, each read and written through the base class's
 * GetValue and SetValue, in the same shape as the trade type model.
 */
using HSUCF.WPF.Core;

using Prironor;



namespace Prironor.Plugin.Trade.ViewModel
{
    public class CombType : ViewModelBase
    {
        public char TypeId
        {
            get { return GetValue(() => TypeId); }
            set { SetValue(() => TypeId, value); }
        }

        public string TypeName
        {
            get { return GetValue(() => TypeName); }
            set { SetValue(() => TypeName, value); }
        }

        public CombType()
        {
        }
    }
}
