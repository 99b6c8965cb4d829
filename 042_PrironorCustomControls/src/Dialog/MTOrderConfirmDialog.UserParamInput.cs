using System.Windows;

namespace Prironor.CustomControls.Dialog
{
    public partial class MTOrderConfirmDialog
    {
        /// <summary>
        /// The dialog with a text box for one value (e.g. the customer's telephone in teller mode):
        /// SetValue fills it, OK writes it back to userParam.ParamValue.
        /// </summary>
        public MTOrderConfirmDialog(string title, string content, UserParam userParam)
            : this(title, content, string.Empty)
        {
            this._userParam = userParam;
            if (userParam != null)
            {
                this.tbUserParam.Visibility = Visibility.Visible;
                this.tbUserParam.ToolTip = userParam.ParamName;
                this.tbUserParam.Text = userParam.ParamValue;
            }
        }
    }
}
