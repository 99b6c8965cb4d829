/*
 * Chooses the item template for a multi-period chart entry. MultiPeriodItemViewModel items with
 * IsSingleDay set get the conventional template, and the rest get the simple line template. Each
 * template is looked up by resource key, starting from the container and moving upward.
 */
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 多周期图表数据模板 -- 选择器
    /// </summary>
    public class QuaberixQuoteMultiPeriodDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            DataTemplate sendTemplate = null;
            if (item != null && element != null)
            {
                if (item is MultiPeriodItemViewModel)
                {
                    if (((MultiPeriodItemViewModel)item).IsSingleDay)
                    {
                        // TryFindResource returns null instead of throwing when the key is
                        // missing, and the as cast also yields null for a resource that is not a
                        // DataTemplate.
                        sendTemplate = element.TryFindResource("MultiPeriodConventionalTemplate") as DataTemplate;
                    }
                    else
                    {
                        sendTemplate = element.TryFindResource("MultiPeriodSimpleLineTemplate") as DataTemplate;
                    }
                }
            }
            // Null comes back for a null item, an item of another type, or a container that is not
            // a FrameworkElement.
            return sendTemplate;
        }
    }
}
