/*
 * Tries a reference-type cast without throwing and reports success through the return value.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
namespace TypeCasting
{
  internal static class CastHelper
  {
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public static bool TryCastAs<TSource, TTarget>(
      TSource value,
      out TTarget result)
      where TTarget : class
    {
      if ((object) value == null)
      {
        result = default (TTarget);
        return false;
      }
      // A failed as-cast yields null, so false covers both null input and an incompatible type.
      result = (object) value as TTarget;
      return (object) result != null;
    }
  }
}
