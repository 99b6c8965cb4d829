/*
 * Turns a user-written spread formula into a live IUserCombSpreadCalc object at run time.
 * arrangeCode pastes the formula text into a fixed class template as the body of Calculate.
 * Compile builds that source in memory with CodeDom against System.dll and this program's
 * assembly, then looks the class up by its full name and instantiates it. Each failure check below
 * returns false with a message in buildError.
 */
using System;  
using System.Reflection;  
using System.CodeDom.Compiler;  
using Microsoft.CSharp;
using System.Text;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.UserComb.Spread
{
    /// <summary>  
    /// 自定义组合合约价差计算器类  
    /// </summary>  
    public class SpreadCalcCompiler
    {
        /// <summary>  
        /// 编译类  
        /// </summary>  
        /// <param name="expression">表达式</param>  
        /// <returns>编译后的接口</returns>  
        public bool Compile(string expression, out IUserCombSpreadCalc  spreadCalc, out String buildError)  
        {
            String cs = arrangeCode(expression);
            // Both out values are set up front so every early return leaves them defined, and
            // spreadCalc stays null unless the final step succeeds.
            spreadCalc = null;
            buildError = null;
            CSharpCodeProvider cp = new CSharpCodeProvider();  
  
            CompilerParameters cps = new CompilerParameters();  
            cps.GenerateExecutable = false;  
            cps.GenerateInMemory = true;
            cps.ReferencedAssemblies.Add("System.dll");
            // The running assembly is referenced so that types from this program named in the
            // template resolve during compilation.
            cps.ReferencedAssemblies.Add(this.GetType().Assembly.Location);
  
            CompilerResults cr = cp.CompileAssemblyFromSource(cps, cs);  
  
            if (cr.Errors.HasErrors)
            {
                StringBuilder errorMsg = new StringBuilder();
                // Every entry in the collection is appended, warnings included, each through its
                // ToString and with no separator between them.
                foreach (var error in cr.Errors)
                {
                    errorMsg.Append(error);
                }
                buildError = errorMsg.ToString();
                return false;
            }
  
            if (null == cr.CompiledAssembly)  
            {
                buildError = "It's failed to compile the script, please double check the syntax you've written.";
                return false;  
            }

            // This name must match the namespace and class written in arrangeCode's template;
            // renaming either side makes the lookup return null.
            Type spreadCalcType = cr.CompiledAssembly.GetType("Prironor.DataModel.UserComb.Spread.UserCombSpreadCalc");  
  
            if (spreadCalcType == null)
            {
                buildError = "It's failed to find the class UserCombSpreadCalc that implemented IUserCombSpreadCalc";
                return false;
            }

            try
            {
                spreadCalc = Activator.CreateInstance(spreadCalcType) as IUserCombSpreadCalc;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Activator wraps an exception thrown by the constructor in a
                // TargetInvocationException, so the inner exception carries the real message.
                buildError = e.InnerException.Message;
                return false;
            }
  
            return true;  
        }

        /// <summary>
        /// The expression is inserted verbatim as the whole body of Calculate, so it must be
        /// statements that return a double, using p1 to p12, which default to 0; for example
        /// "return p1 - p2;" yields the spread of the first two legs.
        /// </summary>
        private String arrangeCode(String expression)
        {
            String code = @"  
                using System;  
                using System.Collections.Generic;
                using Prironor.DataModel;
                using Prironor.DataModel.Hq.Rsponse;   
  
                namespace Prironor.DataModel.UserComb.Spread
                {
                    public class UserCombSpreadCalc : IUserCombSpreadCalc  
                    {  
                        public double Calculate(double p1 = 0, double p2 = 0, double p3 = 0, double p4 = 0, double p5 = 0, double p6 = 0, double p7 = 0, double p8 = 0, double p9 = 0, double p10 = 0, double p11 = 0, double p12 = 0)
                        {
                            " + expression + @" 
                        }

                        public int GetRequiredLegCount()
                        {
                            return 4;
                        }
                    }
                }";

            return code;
        }
    }
}
