/*
 * Pairs a character identifier with a display name, and both properties hand their storage to the
 * base class's GetValue and SetValue through a lambda naming the property.
 */
using System.Windows;
using System.Windows.Controls;

using HSUCF.WPF.Core;

using Prironor;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class CTradeType : ViewModelBase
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

        public CTradeType()
        {
        }
    }
}
