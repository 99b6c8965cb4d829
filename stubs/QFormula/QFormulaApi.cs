// Stand-in for the QFormula formula-language library: the entry object, shared constants and periods.
using System;
using System.Linq;

namespace QFormula
{
    public static class QFormulaCommon
    {
        /// <summary>Style of a variable written "NAME:expr" (an output line).</summary>
        public const int VARIABLE_COLON = 1;
        /// <summary>Style of a variable written "NAME:=expr" (an intermediate value).</summary>
        public const int VARIABLE_ASSIGN = 2;
    }

    public enum PeriodTypeWarpper
    {
        PERIOD_DAY,
    }

    public class QFormulaApi
    {
        private readonly FormulaCore m_core = new FormulaCore();

        public FormulaCore GetFormulaCore()
        {
            return m_core;
        }

        /// <summary>Number of parameters of a formula in the loaded index, -1 if it is not there.</summary>
        public int GetFormulaVariableCount(string name)
        {
            var item = m_core.Items.FirstOrDefault(i => i.Key == name);
            return item.Key == null ? -1 : item.Value;
        }
    }
}
