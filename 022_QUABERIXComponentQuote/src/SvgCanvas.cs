using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 买卖档位上的交易点图标容器；双击命中它时视为双击交易点
    /// </summary>
    public class SvgCanvas : Canvas
    {
    }
}
