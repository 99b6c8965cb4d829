/*
 * Builds string identifiers from the current local time, to a hundredth of a second, followed by a
 * counter suffix. Each class keeps its own static counter and a static dictionary of every key it
 * has issued, and bumps the counter until the candidate key is new. The counter is never reset, so
 * after a clash every later key carries the larger suffix.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.Business.Command
{
    //--------------------------------------------------------------------
    /// <summary>
    /// 报单引用。
    /// 在程序开发中所遇到的编号系统全部都用这个编号器。应避免用多个来产生ID有可能导致问题。
    /// </summary>
    public class ReferenceBuider
    {
        /// <summary>
        /// Static, so all ReferenceBuider instances share one counter and one set of issued keys
        /// even though GetReference is an instance method.
        /// </summary>
        private static int step;
        private static Dictionary<string, int> dicKey;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetReference()
        {
            string iniRef = DateTime.Now.ToString("yyyyMMddHHmmssff");
            string fKey = iniRef + step.ToString();
            // Worked case: two calls in the same hundredth with step 0 give T+"0", then T+"1"
            // after one bump; a call in the next hundredth U tries U+"1", which is new, so step
            // stays 1.
            while (dicKey.ContainsKey(fKey))
            {
                step++;
                fKey = iniRef + step.ToString();
            }
            // Every issued key stays in the dictionary for the life of the process, so memory
            // grows by one entry per call.
            dicKey.Add(fKey, step);
            return fKey;
        }
        static ReferenceBuider()
        {
            step = 0;
            dicKey = new Dictionary<string, int>();
        }
    }

    //--------------------------------------------------------------------
    /// <summary>
    /// 命令编号。
    /// 在程序开发中所遇到的编号系统全部都用这个编号器。应避免用多个来产生ID有可能导致问题。
    /// </summary>
    public class CmdIdBuider
    {
        /// <summary>
        /// Separate from ReferenceBuider's state, so command IDs and references can carry the same
        /// suffix without clashing.
        /// </summary>
        private static int step;
        private static Dictionary<string, int> dicKey;
        /// <summary>
        /// 获得CMDID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCmdID()
        {
            string fKey;
            DateTime now = DateTime.Now;
            // The month and day (MMdd) go in front of the timestamp, with the counter appended
            // after it, as in GetReference.
            string iniRef = now.ToString("MMdd") + "-" + now.ToString("yyyyMMddHHmmssff");
            // Same collision loop as GetReference, checked only against keys this class issued.
            fKey = iniRef + step.ToString();
            while (dicKey.ContainsKey(fKey))
            {
                step++;
                fKey = iniRef + step.ToString();
            }

            dicKey.Add(fKey, step);
            return fKey;
        }
        static CmdIdBuider()
        {
            step = 0;
            dicKey = new Dictionary<string, int>();
        }
    }
}
