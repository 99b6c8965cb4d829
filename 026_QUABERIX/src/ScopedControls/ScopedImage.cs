/*
 * Makes an Image act as its own XAML name scope, keeping registered names in a private dictionary
 * that all three name-scope methods share.
 */
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace ScopedControls
{  
  internal sealed class ScopedImage : Image, INameScope
  {
    private Dictionary<string, object> names;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScopedImage()
    {
      this.names = new Dictionary<string, object>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    object INameScope.FindName(string name)
    {
      object scopedElement = null;
      // A name that was never registered leaves scopedElement null, so the lookup returns null
      // instead of throwing.
      this.names.TryGetValue(name, out scopedElement);
      return scopedElement;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void INameScope.RegisterName(string name, object scopedElement)
    {
      // The indexer overwrites an existing entry, so registering a name twice replaces its
      // element.
      this.names[name] = scopedElement;
      DependencyObject dependencyObject = scopedElement as DependencyObject;
      if (dependencyObject == null)
        return;
      dependencyObject.SetValue(FrameworkElement.NameProperty, (object) name);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void INameScope.UnregisterName(string name) => this.names[name] = (object) null;
  }
}
