// Stand-in for the QFormula formula-language library: the calculator that runs a compiled formula over
// the bars of a data set and writes every variable back into it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace QFormula
{
    public class FormulaCalc
    {
        private FormulaProgram m_program;
        private Dictionary<string, double> m_params = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
        private string m_market = string.Empty, m_code = string.Empty;
        private PeriodTypeWarpper m_period;

        internal void Load(FormulaProgram program, List<KeyValuePair<string, double>> prms)
        {
            m_program = program;
            m_params.Clear();
            foreach (var p in prms) m_params[p.Key] = p.Value;
        }

        public void SetCode(string market, string code)
        {
            m_market = market;
            m_code = code;
        }

        public void SetPeriod(PeriodTypeWarpper period)
        {
            m_period = period;
        }

        /// <summary>Changes a parameter's value; an unknown name returns the unknown-name code.</summary>
        public int ModifyParamValue(string name, double value)
        {
            if (!m_params.ContainsKey(name)) return FormulaProgram.ERR_UNKNOWN;
            m_params[name] = value;
            return 0;
        }

        /// <summary>Mask of the quote fields the formula reads (DATE 1, TIME 2, OPEN 4 ... AMOUNT 128).</summary>
        public int GetNeedDataType()
        {
            return m_program == null ? 0 : m_program.NeedDataType;
        }

        public int GetVariableCount()
        {
            return m_program == null ? 0 : m_program.Statements.Count;
        }

        public string GetVariableName(int i)
        {
            return m_program.Statements[i].Name;
        }

        /// <summary>
        /// Runs over as many bars as the longest joined series; bars without a value are written as
        /// double.MaxValue.
        /// </summary>
        public int CalcFormula(FormulaData data)
        {
            if (m_program == null || data == null) return FormulaProgram.ERR_NOT_COMPILED;
            var series = data.Series.Where(s => s.Value.Key == 0).ToDictionary(s => s.Key, s => s.Value.Value);
            int count = series.Count == 0 ? 0 : series.Values.Max(v => v.Length);
            Dictionary<string, double[]> vars;
            try
            {
                vars = m_program.Run(count, series, m_params);
            }
            catch (FormulaException ex)
            {
                return ex.Code;
            }
            foreach (var st in m_program.Statements)
            {
                var values = vars[st.Name].Select(v => double.IsNaN(v) ? double.MaxValue : v).ToArray();
                data.Series[st.Name] = new KeyValuePair<int, double[]>(
                    st.Output ? QFormulaCommon.VARIABLE_COLON : QFormulaCommon.VARIABLE_ASSIGN, values);
            }
            return 0;
        }

        public void Release()
        {
            m_program = null;
            m_params.Clear();
        }
    }
}
