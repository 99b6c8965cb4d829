/*
 * Splits an instrument code into one or two leg codes and caches each result in a static
 * concurrent dictionary shared across threads. Parse keeps only the text after the last space. It
 * treats the code as combined if it holds an '&' after the first character, or if it splits into
 * exactly four '/'-separated parts. Any other code is a single leg, stored in First.
 */
using System.Collections.Concurrent;
using System.Linq;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class CombCodeComposition
    {
        public bool IsCombCode { get; set; }
        public string First { get; set; } //只有第一个时,这个就是
        public string FirstStandby { get; set; }
        public string Second { get; set; }
        public string SecondStandby { get; set; }
    }

    public class CodeParseHelper
    {
        /// <summary>
        /// Entries are stored under the code after space trimming, while the lookup uses the code
        /// as passed in. Returned objects are shared instances, so changing one changes what later
        /// callers get.
        /// </summary>
        private static ConcurrentDictionary<string, CombCodeComposition> pool = new ConcurrentDictionary<string, CombCodeComposition>();

        public static CombCodeComposition Parse(string code)
        {
            if (pool.TryGetValue(code, out CombCodeComposition result)) return result;

            result = new CombCodeComposition();

            result.IsCombCode = false;

            int idx = code.LastIndexOf(' ');

            if (idx > 0)
            {
                code = code.Substring(idx + 1);
            }

            string first, second;

            var size = new char[] { '/' };
            int dateIdx = code.IndexOf('&');

            if (dateIdx > 0)
            {
                result.IsCombCode = true;

                first = code.Substring(0, dateIdx);
                second = code.Substring(dateIdx + 1);

                var fs = first.Split(size);
                var ss = second.Split(size);

                // Example: A/1&B/2 gives First A/1.2 and Second A.B/2, with each leg borrowing the
                // other leg's missing part.
                if ((fs.Count() == 2) && (ss.Count() == 2))
                {
                    first = string.Format("{0}.{1}", first, ss[1]);
                    second = string.Format("{0}.{1}", fs[0], second);
                }

                result.First = first;
                result.Second = second;

                pool.TryAdd(code, result);
            }
            else
            {
                var items = code.Split(size);

                if (items.Count() == 4)
                {
                    char[] trimChar = new char[] { 'S', 'W' };

                    result.IsCombCode = true;
                    result.First = string.Format("{0}/{1}/{2}", items[0], items[1], items[2]);
                    // Example: X/YSW/a/b gives First X/YSW/a and FirstStandby X/Y/a, since TrimEnd
                    // strips every trailing S or W character.
                    result.FirstStandby = string.Format("{0}/{1}/{2}", items[0], items[1].TrimEnd(trimChar), items[2]);

                    result.Second = string.Format("{0}/{1}/{2}", items[0], items[1], items[3]);
                    result.SecondStandby = string.Format("{0}/{1}/{2}", items[0], items[1].TrimEnd(trimChar), items[3]);

                    pool.TryAdd(code, result);
                }
                else
                {
                    result.IsCombCode = false;
                    result.First = code;
                    pool.TryAdd(code, result);
                }
            }

 
            return result;
        }
    }
}
