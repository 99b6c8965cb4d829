/*
 * Static WPF helpers for a canvas layout: they read element bounds from Canvas attached
 * properties, walk the visual and logical trees, and save and restore layout elements. To save, a
 * LayoutElement becomes an ElementItem, with position and size stored as fractions of the
 * enclosing LayoutPanel when there is one, and is written to XML. To restore, CreateLayoutElement
 * reads those values back, loads the named DLL through CreateElement, picks the type through
 * IsExtendType, and scales the fractions by the panel's current size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using HSUCF.WPF.Core;

namespace QUABERIX.Core.LayoutManager
{
  public static class WPFHelper
  {

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Rect GetRect(UIElement element)
    {
      // Left and Top come from Canvas attached properties, which are NaN when never set, so the
      // rect can hold a NaN position; the size is the rendered size, which is zero before layout.
      return new Rect(Canvas.GetLeft(element), Canvas.GetTop(element), element.RenderSize.Width, element.RenderSize.Height);
    }
    /// <summary>
    /// 递归查找控件树中的特定类型元素
    /// </summary>
    /// <typeparam name="T">泛型元素类型。</typeparam>
    /// <param name="c">父控件</param>
    /// <returns>递归查找后获取的子控件</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<T> GetChildObjects<T>(this DependencyObject c) where T : FrameworkElement
    {
      DependencyObject child = null;
      List<T> list = new List<T>();
      // The search is depth-first: each child is added before its own descendants, so results come
      // in pre-order, and the descendants of a matching element are still searched.
      for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(c) - 1; i++)
      {
        child = VisualTreeHelper.GetChild(c, i);
        if (child is T)
        {
          list.Add((T)child);
        }
        list.AddRange(GetChildObjects<T>(child));
      }
      return list;
    }
    /// <summary>
    /// 递归查找Canvas子控件
    /// </summary>
    /// <param name="c">canvas</param>
    /// <param name="depObj">父级控件</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static UIElement FindCanvasChild(this Canvas c, DependencyObject depObj)
    {
      // The loop climbs from depObj until it reaches a direct child of c, using the visual parent
      // for Visual and Visual3D nodes and the logical parent otherwise; it returns null if no
      // ancestor is a child of c.
      while (depObj != null)
      {
        UIElement element = depObj as UIElement;
        if (element != null && c.Children.Contains(element)) break;
        if (depObj is Visual || depObj is Visual3D)
          depObj = VisualTreeHelper.GetParent(depObj);
        else
          depObj = LogicalTreeHelper.GetParent(depObj);
      }
      return depObj as UIElement;
    }
    /// <summary>
    /// 解决Canvas.Left和Canvas.Right同时设置问题
    /// </summary>
    /// <param name="c">canvas</param>
    /// <param name="side1">Left或Top</param>
    /// <param name="side2">Right或Bottom</param>
    /// <param name="useSide1">用于指示是否产生Side1的值,若返回false则表示产生Side2的值</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static double ResolveOffset(this Canvas c, double side1, double side2, out bool useSide1)
    {
      useSide1 = true;
      double value = 0;
      // Side1 wins whenever it is set. Side2 is used only when side1 is NaN: side1 NaN and side2
      // 20 gives 20 with useSide1 false, and both NaN gives 0 with useSide1 true.
      if (Double.IsNaN(side1))
      {
        if (Double.IsNaN(side2))
          value = 0;
        else
        {
          value = side2;
          useSide1 = false;
        }
      }
      else
        value = side1;

      return value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Serialize<T>(T o, string xmlPath)
    {
      // A null object writes nothing and still reports success; FileMode.Create overwrites any
      // existing file.
      if (o == null) return true;
      try
      {
        using (FileStream stream = new FileStream(xmlPath, FileMode.Create))
        {
          XmlSerializer formatter = new XmlSerializer(typeof(T));
          formatter.Serialize(stream, o);
        }
        return true;
      }
      catch (Exception ex)
      {
        // Failures are logged and reported as false instead of being thrown.
        UcfContext.LogException(ex, null);
        return false;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Deserialize<T>(ref T o, string xmlPath)
    {
      // A missing file counts as success and leaves o unchanged, so callers should preset a
      // default; read or parse errors return false without logging.
      if (!File.Exists(xmlPath)) return true;
      try
      {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
        using (Stream reader = new FileStream(xmlPath, FileMode.Open))
        {
          using (XmlReader xmlReader = XmlReader.Create(reader))
          {
            var obj = xmlSerializer.Deserialize(xmlReader);
            o = (T)obj;
          }
        }
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static T CreateElement<T>(string dllName, string typeFullName, string dirPath)
    {
      // A missing extension gets ".dll" added, so "Foo" becomes "Foo.dll" while "Foo.DLL" stays as
      // it is; any other extension also gets ".dll" appended.
      string extension = Path.GetExtension(dllName);
      if (string.IsNullOrWhiteSpace(extension) || extension.ToLower() != ".dll")
        dllName = dllName + ".dll";

      // A bare file name is tried in dirPath first and otherwise stays relative to the current
      // directory; a name containing a separator is used as given.
      if (!dllName.Contains(@"\") && !dllName.Contains(@"/"))
      {
        string dllPath = dirPath + @"\" + dllName;
        if (File.Exists(dllPath))
          dllName = dllPath;
      }

      if (!File.Exists(dllName))
        throw new Exception("未找到动态库文件[" + dllName + "]");

      // The first type whose full name matches and that derives from or implements T is taken;
      // Activator.CreateInstance needs a public parameterless constructor.
      Type t = Assembly.LoadFrom(dllName).GetTypes().FirstOrDefault(s => IsExtendType(s, typeof(T)) && s.FullName == typeFullName);
      if (t != null)
        return (T)Activator.CreateInstance(t);
      else
        throw new Exception(string.Format("未在程序集中找到可以被实例化的类型:{0}",typeFullName));
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsExtendType(Type a, Type b)
    {
      if (a == null) return false;
      // Interfaces match by simple Name only, so same-named interfaces from different namespaces
      // also count; classes match by walking the BaseType chain recursively up to object.
      if (b.IsInterface && a.GetInterfaces().Any(s => s.Name == b.Name)) return true;
      if (a == b) return true;
      if (a.BaseType == null) return false;
      Type baseClazz = a.BaseType;
      if (baseClazz == b) return true;
      if (IsExtendType(baseClazz, b)) return true;
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ElementItem CreateLayoutInfo(this LayoutElement element)
    {
      ElementItem info = new ElementItem();
      info.GroupID = element.GroupID;
      info.DllName = element.DllName;
      info.DirPath = element.DirPath;
      info.TypeFullName = element.TypeFullName;
      info.Title = element.Title;
      // Only solid brushes are stored, as their color string; other brush kinds are saved as null
      // and so are not restored.
      info.TitleBarBackground = element.TitleBarBackground is SolidColorBrush ? element.TitleBarBackground.ToString() : null;
      info.BorderBrush = element.BorderBrush is SolidColorBrush ? element.BorderBrush.ToString() : null;

      // Inside a LayoutPanel the values are stored as fractions of the panel size: Left 200 in an
      // 800-wide panel becomes 0.25.
      var parentPanel = element.FindVisualParent<LayoutPanel>();
      if (parentPanel == null)
      {
        info.Left = Canvas.GetLeft(element);
        info.Top = Canvas.GetTop(element);
        info.Width = element.ActualWidth;
        info.Height = element.ActualHeight;
      }
      else
      {
        info.Left = Canvas.GetLeft(element) / parentPanel.ActualWidth;
        info.Top = Canvas.GetTop(element) / parentPanel.ActualHeight;
        info.Width = element.ActualWidth / parentPanel.ActualWidth;
        info.Height = element.ActualHeight / parentPanel.ActualHeight;
      }
      return info;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Brush ConverterToBrush(string color)
    {
      // Accepts strings such as "#FF0000" or color names; ConvertFromString throws on text it
      // cannot parse.
      return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LayoutElement CreateLayoutElement(this ElementItem item, LayoutPanel panel)
    {
      if (item == null) throw new Exception("创建组件信息实例时不能为空!");
      if (string.IsNullOrEmpty(item.DllName) || string.IsNullOrEmpty(item.TypeFullName) || string.IsNullOrEmpty(item.DirPath))
        throw new Exception("创建组件信息实例时必须包含DllName[动态库名称]、DirPath[动态库路径]、TypeFullName[界面元素类型全称]三个信息");
      var element = WPFHelper.CreateElement<LayoutElement>(item.DllName, item.TypeFullName, item.DirPath);
      if (element == null)
        return null;
      // With no panel the values are pixels, and a width or height of zero or less leaves that
      // size unset.
      if (panel == null)
      {
        Canvas.SetLeft(element, item.Left);
        Canvas.SetTop(element, item.Top);
        if (item.Width > 0) element.Width = item.Width;
        if (item.Height > 0) element.Height = item.Height;
      }
      else
      {
        // Left or Top below 1 is read as a fraction of the panel, anything else as pixels: 0.25 in
        // an 800-wide panel gives 200, and 5 gives 5. Width and Height in (0,1] are fractions, so
        // a stored 1 means the full panel size.
        if (item.Left < 1)
          Canvas.SetLeft(element, item.Left * panel.ActualWidth);
        else
          Canvas.SetLeft(element, item.Left);
        if (item.Top < 1)
          Canvas.SetTop(element, item.Top * panel.ActualHeight);
        else
          Canvas.SetTop(element, item.Top);
        if (item.Width > 0 && item.Width <= 1)
          element.Width = item.Width * panel.ActualWidth;
        else
          element.Width = item.Width;
        if (item.Height > 0 && item.Height <= 1)
          element.Height = item.Height * panel.ActualHeight;
        else
          element.Height = item.Height;
      }
      element.Title = item.Title;
      element.GroupID = item.GroupID;

      element.DllName = item.DllName;
      element.DirPath = item.DirPath;
      element.TypeFullName = item.TypeFullName;
      element.Title = item.Title;
      // Colors are applied only when stored, so otherwise the created type keeps its own defaults.
      if (!string.IsNullOrEmpty(item.TitleBarBackground)) element.TitleBarBackground = ConverterToBrush(item.TitleBarBackground);
      if (!string.IsNullOrEmpty(item.BorderBrush)) element.BorderBrush = ConverterToBrush(item.BorderBrush);
      return element;
    }

  }
}
