using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace QUABERIX.Common.Controls.DragDropControl.Utilities
{
    /// <summary>
    /// 拖拽数据的类型与集合工具
    /// </summary>
    public static class TypeUtilities
    {
        /// <summary>
        /// 以元素的共同基类为类型参数建一个 List&lt;T&gt;，放入全部元素
        /// </summary>
        public static IEnumerable CreateDynamicallyTypedList(IEnumerable source)
        {
            var type = GetCommonBaseClass(source);
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            foreach (var item in source)
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 全部非空元素的最近共同基类，没有元素时为 object
        /// </summary>
        public static Type GetCommonBaseClass(IEnumerable e)
        {
            var types = e.Cast<object>().Where(o => o != null).Select(o => o.GetType()).ToArray();
            return GetCommonBaseClass(types);
        }

        public static Type GetCommonBaseClass(Type[] types)
        {
            if (types.Length == 0)
            {
                return typeof(object);
            }
            var result = types[0];
            for (var i = 1; i < types.Length; i++)
            {
                if (types[i].IsAssignableFrom(result))
                {
                    result = types[i];
                }
                else
                {
                    // Ends at object at the latest.
                    while (!result.IsAssignableFrom(types[i]))
                    {
                        result = result.BaseType;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 集合背后的 IList：视图取其源集合，IList 取其本身，其他集合复制为新的列表；null 得 null
        /// </summary>
        public static IList TryGetList(IEnumerable enumerable)
        {
            if (enumerable is ICollectionView collectionView)
            {
                return collectionView.SourceCollection as IList;
            }
            var list = enumerable as IList;
            return list ?? enumerable?.OfType<object>().ToList();
        }
    }
}
