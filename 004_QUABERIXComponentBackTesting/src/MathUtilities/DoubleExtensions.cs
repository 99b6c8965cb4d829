/*
 * Replaces NaN and either infinity with 0.0 and returns every finite double unchanged, callable as
 * value.ToFiniteOrZero().
 */
using System.Runtime.CompilerServices;

namespace MathUtilities
{
	internal static class DoubleExtensions
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double ToFiniteOrZero(this double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				return 0.0;
			}
			return value;
		}
	}
}
