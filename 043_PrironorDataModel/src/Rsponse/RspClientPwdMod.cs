using System;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspClientPwdMod : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int InitDate { get; set; }

        public int SerialNo { get; set; }

        public char SpecialFlag { get; set; }

        /// <summary>
        /// Run on every reply before the subscribers; does nothing until a caller sets it.
        /// </summary>
        public Action<bool> Action { get; set; } = delegate { };
    }
}
