/*
 * Routed event arguments that carry the quote snapshot of a double-clicked contract along with the
 * usual routed-event source.
 */
using System.Windows;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.HQ.CodeRouted
{
    /// <summary>
    /// 合约双击传递的信息
    /// </summary>
    public class CodeDClickedEventArgs : RoutedEventArgs
    {
        public CodeDClickedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {

        }

        /// <summary>
        /// Stays null until whoever raises the event assigns Code after construction.
        /// </summary>
        RspQryHQSnapshot _code;

        public RspQryHQSnapshot Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }
}
