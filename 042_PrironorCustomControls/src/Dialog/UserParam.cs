/*
 * Name/value pair whose ParamValue the confirmation dialog can write back to.
 */
namespace Prironor.CustomControls.Dialog
{
    public class UserParam
    {
        public string ParamName { get; set; }

        public string ParamValue { get; set; }
    }
}
