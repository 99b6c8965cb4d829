// Stand-in for the QFormula formula-language library: the compiler holding one formula's parameters and
// text, and the index object that describes a compiled formula.
using System;
using System.Collections.Generic;

namespace QFormula
{
    public class FormulaCompiler
    {
        internal List<KeyValuePair<string, double>> Params = new List<KeyValuePair<string, double>>();
        internal FormulaProgram Program;
        private string m_error = string.Empty;

        public int CreateFormulaIndex(string name, string description, FormulaIndex index)
        {
            if (index == null || string.IsNullOrEmpty(name)) return FormulaProgram.ERR_SYNTAX;
            index.Compiler = this;
            index.Name = name;
            index.Description = description;
            return 0;
        }

        public void RemoveAllFormulaParam()
        {
            Params.Clear();
        }

        public void AddFormulaParam(string name, double value)
        {
            Params.RemoveAll(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            Params.Add(new KeyValuePair<string, double>(name, value));
        }

        /// <summary>Parses the formula text; 0 on success, otherwise the error code (text in GetErrorInfo).</summary>
        public int SetFormulaContent(string content)
        {
            Program = null;
            try
            {
                Program = FormulaProgram.Parse(content);
                m_error = string.Empty;
                return 0;
            }
            catch (FormulaException ex)
            {
                m_error = ex.Message;
                return ex.Code;
            }
        }

        /// <summary>Runs the parsed formula over an empty bar set, so every name and call is resolved.</summary>
        public int TestFormula()
        {
            if (Program == null)
            {
                if (m_error.Length == 0) m_error = "公式未编译";
                return FormulaProgram.ERR_NOT_COMPILED;
            }
            var data = new Dictionary<string, double[]>();
            foreach (var key in FormulaProgram.DataKeys) data[key] = new double[0];
            var prms = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
            foreach (var p in Params) prms[p.Key] = p.Value;
            try
            {
                Program.Run(0, data, prms);
                return 0;
            }
            catch (FormulaException ex)
            {
                m_error = ex.Message;
                return ex.Code;
            }
        }

        public string GetErrorInfo()
        {
            return m_error;
        }

        public void Release()
        {
            Params.Clear();
            Program = null;
            m_error = string.Empty;
        }
    }

    public class FormulaIndex
    {
        internal FormulaCompiler Compiler;
        internal string Name;
        internal string Description;

        public int GetParamCount()
        {
            return Compiler == null ? 0 : Compiler.Params.Count;
        }

        public string GetParamName(int i)
        {
            return Compiler.Params[i].Key;
        }

        public double GetParamValue(int i)
        {
            return Compiler.Params[i].Value;
        }

        public void Release()
        {
            Compiler = null;
        }
    }
}
