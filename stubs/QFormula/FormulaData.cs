// Stand-in for the QFormula formula-language library: the data set of joined quote series and the
// variables a calculation wrote.
using System;
using System.Collections.Generic;

namespace QFormula
{
    public class FormulaData
    {
        /// <summary>Key to (style, values); style 0 is a joined quote series.</summary>
        internal Dictionary<string, KeyValuePair<int, double[]>> Series =
            new Dictionary<string, KeyValuePair<int, double[]>>(StringComparer.OrdinalIgnoreCase);

        public void Join(string key, double[] values, int count)
        {
            var copy = new double[count];
            Array.Copy(values, copy, count);
            Series[key] = new KeyValuePair<int, double[]>(0, copy);
        }

        /// <summary>Style of a key (QFormulaCommon.VARIABLE_*), 0 for joined data, -1 when absent.</summary>
        public int GetKeyStyle(string key)
        {
            return Series.TryGetValue(key, out var s) ? s.Key : -1;
        }

        public int GetSizeByKey(string key)
        {
            return Series.TryGetValue(key, out var s) ? s.Value.Length : 0;
        }

        public void GetValuesByKey(string key, double[] values, int size)
        {
            if (Series.TryGetValue(key, out var s))
                Array.Copy(s.Value, values, Math.Min(size, s.Value.Length));
        }

        public void Release()
        {
            Series.Clear();
        }
    }
}
