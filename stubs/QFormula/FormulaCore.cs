// Stand-in for the QFormula formula-language library: the core that loads a formula index and creates
// compilers, calculators and data sets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QFormula
{
    public class FormulaCore
    {
        /// <summary>Formula names of the loaded index with their parameter counts.</summary>
        internal List<KeyValuePair<string, int>> Items = new List<KeyValuePair<string, int>>();

        /// <summary>Loads an index file (root/Index/IndexItem with a Param list); 0 on success.</summary>
        public int InitFormula(string path)
        {
            try
            {
                var index = XDocument.Load(path).Root.Element("Index");
                if (index == null) return FormulaProgram.ERR_INDEX;
                Items = index.Elements("IndexItem").Select(e => new KeyValuePair<string, int>(
                    (string)e.Attribute("name"), e.Elements("Param").Elements("Item").Count())).ToList();
                return 0;
            }
            catch (Exception)
            {
                return FormulaProgram.ERR_INDEX;
            }
        }

        public int GetAllFormulaIndexCount()
        {
            return Items.Count;
        }

        public int CreateFormulaCompiler(FormulaCompiler compiler)
        {
            if (compiler == null) return FormulaProgram.ERR_NOT_COMPILED;
            compiler.Release();
            return 0;
        }

        /// <summary>Builds a calculator from the compiler, or from the index's compiler when none is given.</summary>
        public int CreateFormulaCalc(FormulaCompiler compiler, FormulaIndex index, FormulaCalc calc)
        {
            var source = compiler ?? index?.Compiler;
            if (calc == null || source == null || source.Program == null) return FormulaProgram.ERR_NOT_COMPILED;
            calc.Load(source.Program, source.Params);
            return 0;
        }

        public int CreateFormulaData(FormulaData data)
        {
            if (data == null) return FormulaProgram.ERR_NOT_COMPILED;
            data.Release();
            return 0;
        }

        public string GetErrorInfo(int code)
        {
            switch (code)
            {
                case 0: return "成功";
                case FormulaProgram.ERR_SYNTAX: return "公式语法错误";
                case FormulaProgram.ERR_UNKNOWN: return "未知的名称或函数";
                case FormulaProgram.ERR_ARGS: return "函数参数个数不符";
                case FormulaProgram.ERR_DATA: return "缺少行情数据";
                case FormulaProgram.ERR_NOT_COMPILED: return "公式未编译";
                case FormulaProgram.ERR_INDEX: return "无效的公式索引文件";
                default: return "未知错误";
            }
        }

        public void Release()
        {
            Items.Clear();
        }
    }
}
