/*
 * Pairs an exchange type with a finance name, both read and written through the inherited GetValue
 * and SetValue helpers instead of fields declared in this class.
 */
using HSUCF.WPF.Core;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class RspQryHQServerInfo : ViewModelBase
    {
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => ExchangeType); }
            set { SetValue(() => ExchangeType, value); }
        }

        public string FinanceName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => FinanceName); }
            set { SetValue(() => FinanceName, value); }
        }
    }
}
