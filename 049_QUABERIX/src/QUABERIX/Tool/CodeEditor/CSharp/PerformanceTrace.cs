using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// Measure the performance of operations and write the results to the trace output.
    /// </summary>
    public sealed class PerformanceTrace : global::System.IDisposable
    {
        private readonly System.Diagnostics.Stopwatch stopwatch;
        private readonly string name;

        /// <summary>
        /// <see cref="PerformanceTrace"/> class constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PerformanceTrace(string name)
        {
            // Timing starts here, so wrap the measured work in a using block; the elapsed time
            // runs until Dispose.
            this.stopwatch = Stopwatch.StartNew();
            this.name = name;
        }

        /// <summary>
        /// Calculates the execution time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // ElapsedMilliseconds is whole milliseconds, so 1.9 ms is written as 1ms.
            Trace.WriteLine("Performance of '" + name + "': "
                + this.stopwatch.ElapsedMilliseconds + "ms");
        }
    }
}
