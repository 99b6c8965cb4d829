/*
 * Carries the view model of the popup entry the user picked to handlers of the popup's selection
 * delegate, through one settable property.
 */
using System;

namespace QUABERIX.Component.Quote
{
    public class QuaberixPopupSelectArgs: EventArgs
    {
        private QuaberixPopupVM ucPopupVM;

        public QuaberixPopupVM UcPopupVM
        {
            get { return ucPopupVM; }
            set { ucPopupVM = value; }
        }

        public QuaberixPopupSelectArgs(QuaberixPopupVM vm)
        {
            this.UcPopupVM = vm;
        }
    }
}
