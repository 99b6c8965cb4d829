using System;

namespace QUABERIX.Component.Quote.Controls
{
    /// <summary>
    /// 期权选择结果: the underlying and the option code picked in the option selection window
    /// </summary>
    public class SelectedInfoArgs : EventArgs
    {
        public string UnderlyingProdCode { get; private set; }

        public string SelectedCode { get; private set; }

        public SelectedInfoArgs(string underlyingProdCode, string selectedCode)
        {
            UnderlyingProdCode = underlyingProdCode;
            SelectedCode = selectedCode;
        }
    }
}

namespace Events
{
    /// <summary>
    /// 状态变化事件参数
    /// </summary>
    class StatusEventArgs : EventArgs
    {
    }
}
