using System.Windows.Media;

namespace Prironor.Common.Extend
{
    /// <summary>
    /// 可视化树查找
    /// </summary>
    public static partial class VisualSearch
    {
        /// <summary>
        /// First descendant of type T in the visual tree, depth first; null when there is none.
        /// </summary>
        public static T GetVisualChild<T>(this Visual parent) where T : Visual
        {
            T child = default(T);
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                Visual v = VisualTreeHelper.GetChild(parent, i) as Visual;
                if (v == null)
                {
                    continue;
                }
                child = v as T ?? GetVisualChild<T>(v);
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
    }
}
