/*
 * Chooses the item template for a multi-stock chart entry by resource key. MultiStockItemModel
 * items with IsSingleDay set get the conventional template, and the rest get the simple line
 * template.
 */
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 多股票图表数据模板 -- 选择器
    /// </summary>
    public class QuaberixQuoteMultiStockDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            DataTemplate sendTemplate = null;
            if (item != null && element != null)
            {
                if (item is MultiStockItemModel)
                {
                    if (((MultiStockItemModel)item).IsSingleDay)
                    {
                        // A missing key, or a resource that is not a DataTemplate, leaves the
                        // result null instead of throwing.
                        sendTemplate = element.TryFindResource("MultiStockConventionalTemplate") as DataTemplate;
                    }
                    else
                    {
                        sendTemplate = element.TryFindResource("MultiStockSimpleLineTemplate") as DataTemplate;
                    }
                }
            }
            // Null is also returned for any other item type, or when the container is not a
            // FrameworkElement.
            return sendTemplate;
        }
    }
}
