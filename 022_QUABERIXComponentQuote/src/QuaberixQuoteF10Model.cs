/*
 * View model with five bindable values: Name, ProdCode, Price and ChangePct are held as strings,
 * so any number formatting happens before they are assigned, plus an F10StateType State. Every
 * property reads and writes through the GetValue and SetValue helpers of ViewModelBase, each
 * naming itself with a lambda.
 */
using HSUCF.WPF.Core;
using System;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteF10Model : ViewModelBase
    {
        public String Name
        {
            get { return this.GetValue(() => Name); }
            set { this.SetValue(() => Name, value); }
        }

        public String ProdCode
        {
            get { return this.GetValue(() => ProdCode); }
            set { this.SetValue(() => ProdCode, value); }
        }

        public String Price
        {
            get { return this.GetValue(() => Price); }
            set { this.SetValue(() => Price, value); }
        }

        public String ChangePct
        {
            get { return this.GetValue(() => ChangePct); }
            set { this.SetValue(() => ChangePct, value); }
        }

        public F10StateType State
        {
            get { return this.GetValue(() => State); }
            set { this.SetValue(() => State, value); }
        }
    }
}
