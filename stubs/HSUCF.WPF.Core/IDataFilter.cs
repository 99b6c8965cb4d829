// Stands in for the HSUCF host framework (HSUCF.WPF.Core): a named row filter of a data view.
namespace HSUCF.WPF.Core
{
    public partial interface IDataFilter<T>
    {
        string Key { get; }

        bool Filter(T item);
    }
}

namespace HSUCF.WPF.Core
{
    public static partial class DataFilterExtensions
    {
        /// <summary>true when the item passes the filter.</summary>
        public static bool IsMatch<T>(this IDataFilter<T> filter, T item) => filter.Filter(item);
    }
}
