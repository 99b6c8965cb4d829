// Stands in for the HSQC option component library (HSQC.OptionRiskManager): the OptionRiskManager control.
using System;
using System.Windows.Controls;

namespace HSQC.OptionRiskManager
{
    public class OptionRiskManager : OptionComponent
    {
        /// <summary>Message box the control shows its messages through.</summary>
        public HSQC.IMessageBox MessageBox { get; set; }

        /// <summary>Window type the control opens its own windows as.</summary>
        public Type WindowType { get; set; }
    }
}
