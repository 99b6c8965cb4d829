/*
 * Searches the WPF visual and logical trees by type and, optionally, by Name. The child searches
 * walk depth-first, testing each child before descending into it and finishing a subtree before
 * moving to its next sibling. The parent searches climb one level at a time until they reach a
 * match or the root.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace QUABERIX.Core
{
    public static class VisualTreeOper
    {
        /// <summary>
        /// Returns the first match in that depth-first order. A null childName matches any element
        /// of type T, while an empty string matches only an element whose Name is empty.
        /// </summary>
        public static T FindFirstVisualChild<T>(DependencyObject obj, string childName) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child is T)
                {
                    if (childName == null || child.GetValue(FrameworkElement.NameProperty).ToString() == childName)
                    {
                        return (T)child;
                    }
                }
                var descendant = FindFirstVisualChild<T>(child, childName);
                if (descendant != null)
                    return descendant;
            }
            return null;
        }

        /// <summary>
        /// 获取可视树子节点
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<T> GetChildObjects<T>(DependencyObject obj, string name) where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childList = new List<T>();
            // Matching children are added and still searched, so all nested matches appear, with
            // parents before their descendants.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);
                if (child is T)
                {
                    // Here a null or empty name matches every T, unlike FindFirstVisualChild,
                    // where an empty name matches only unnamed elements.
                    if (((T)child).Name == name || string.IsNullOrEmpty(name))
                    {
                        childList.Add((T)child);
                    }
                }
                childList.AddRange(GetChildObjects<T>(child, name));
            }

            return childList;
        }

        /// <summary>
        /// 查找可视树的父级
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T FindVisualParent<T>(this DependencyObject obj,string name=null) where T : FrameworkElement
        {
            // The search starts at obj's parent, so obj itself is never returned. GetParent
            // returns null at the root, which ends the loop with a null result.
            while (obj != null)
            {
                obj = VisualTreeHelper.GetParent(obj);
                if (obj is T)
                {
                    FrameworkElement element = obj as FrameworkElement;
                    // A null, empty or whitespace name matches the nearest ancestor of type T.
                    // Otherwise, ancestors of type T with a different Name are passed over and the
                    // climb continues.
                    if (string.IsNullOrWhiteSpace(name) || (!string.IsNullOrWhiteSpace(name) && element.Name == name))
                    {
                        return obj as T;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取逻辑树子节点
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<T> GetLogicChildObjects<T>(DependencyObject obj, string name) where T : FrameworkElement
        {
            List<T> childList = new List<T>();
            // LogicalTreeHelper.GetChildren can yield plain objects such as strings from text
            // content; only DependencyObjects are tested or searched further.
            foreach (var child in LogicalTreeHelper.GetChildren(obj))
            {
                if (child is DependencyObject)
                {
                    if (child is T)
                    {
                        if (((T)child).Name == name || string.IsNullOrEmpty(name))
                            childList.Add((T)child);

                    }
                    childList.AddRange(GetLogicChildObjects<T>(child as DependencyObject,name));
                }
            }

            return childList;
        }
        /// <summary>
        /// 查找逻辑树父级
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T GetLogicParent<T>(DependencyObject obj, string name) where T : FrameworkElement
        {
            while (obj != null)
            {
                // Uses the same start and name rules as FindVisualParent, but climbs logical
                // parents instead of visual ones.
                obj = LogicalTreeHelper.GetParent(obj);
                if (obj is T)
                {
                    FrameworkElement element = obj as FrameworkElement;
                    if (string.IsNullOrWhiteSpace(name) || (!string.IsNullOrWhiteSpace(name) && element.Name == name))
                    {
                        return obj as T;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取可视子节点
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // default(T) is null because T is a reference type, so null is returned when no
            // descendant of type T exists.
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    // With no name filter, the first T found in depth-first order is returned, and
                    // the break stops the scan of the remaining siblings.
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
    }
}
