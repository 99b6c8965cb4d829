/*
 * Declares an attached property, BehaviorInfo, that can be stored on any DependencyObject and
 * defaults to null, together with the Get/Set accessor pair that XAML uses by naming convention.
 */
using QUABERIX.Common.Models;
using System.Windows;
using System.Runtime.CompilerServices;

namespace QUABERIX.Core
{
    public class BehaviorProperties : DependencyObject
    {
        public static readonly DependencyProperty BehaviorInfoProperty =
            DependencyProperty.RegisterAttached("BehaviorInfo", typeof(BehaviorInfo), typeof(BehaviorProperties),
                new PropertyMetadata(null));
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BehaviorInfo GetBehaviorInfo(DependencyObject obj)
        {
            // When nothing was set, the registered default is null, so this returns null.
            return (BehaviorInfo)obj.GetValue(BehaviorInfoProperty);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetBehaviorInfo(DependencyObject obj, BehaviorInfo value)
        {
            obj.SetValue(BehaviorInfoProperty, value);
        }
    }
}
