/*
 * Replaces NaN and positive or negative infinity with zero, so callers always get a finite double.
 */
namespace FiniteNumbers
{
    static class DoubleExtensions
    {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double ToFiniteOrZero(this double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return 0;
            }

            // Finite inputs pass through unchanged, e.g. 2.5 stays 2.5.
            return value;

        }
    }
}
