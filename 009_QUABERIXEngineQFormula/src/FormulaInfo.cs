/*
 * Wraps one named formula and lazily creates its native compiler, index, calculator and data
 * objects through the shared core. The formula's definition comes from the owner engine's index
 * list, matched by Name. The Compiler getter and GetIndex call each other: getting Compiler also
 * builds the index, and building the index uses the compiler to add parameters and set content.
 * Calc needs a compiled formula, so it goes through Compiler first, while Data stands alone.
 * Release frees everything, and DataRelease frees only the data object.
 */
using QFormula;
using System;
using System.Linq;

namespace QUABERIX.Engine.QFormula
{
    public class FormulaInfo : IDisposable
    {
        private FormulaCore _core;
        private QFormulaEngine _ownerEngine;

        private string _Name;

        public FormulaInfo(string name, FormulaCore core, QFormulaEngine ownerEngine)
        {
            Name = name;
            _core = core;
            _ownerEngine = ownerEngine;
        }

        /// <summary>
        /// Name is the key matched against the engine's index items, so changing it after the index
        /// is built does not rebuild anything.
        /// </summary>
        public string Name { get => _Name; set => _Name = value; }

        private FormulaCompiler _Compiler = null;

        public FormulaCompiler Compiler
        {
            get
            {
                if (null != _Compiler)
                    return _Compiler;
                _Compiler = new FormulaCompiler();
                // A nonzero return code means failure; the field is cleared so the next access
                // tries again.
                int rc = _core.CreateFormulaCompiler(_Compiler);
                if (0 != rc)
                {
                    _Compiler = null;
                    throw new ApplicationException("CreateFormulaCompiler Error : " + rc);
                }
                // Reading Index here forces GetIndex to load the parameters and content into this
                // new compiler, so no caller ever gets an unloaded compiler.
                var index = this.Index;
                return _Compiler;
            }
        }

        private FormulaIndex _Index = null;
        public FormulaIndex Index { get => GetIndex(); }

        private FormulaIndex GetIndex()
        {
            if (null != _Index)
                return _Index;
            // _Index is assigned before Compiler is touched, so when the Compiler getter re-enters
            // through Index, the cached object comes back and the two getters do not recurse
            // forever.
            _Index = new FormulaIndex();
            // The first item with a matching name wins; a missing name throws, with _Index cleared
            // so a later call can retry.
            var indexItem = _ownerEngine.formulaIndex.Index.Items.FirstOrDefault(a => a.Name == this.Name);
            if (null == indexItem)
            {
                _Index = null;
                throw new ApplicationException($"公式未初始化 : {this.Name}");
            }
            try
            {
                foreach (var p in indexItem.Params)
                {
                    Compiler.AddFormulaParam(p.Name, p.Default);
                }
            }
            catch
            {
                _Index = null;
                throw;
            }
            // On a content error the compiler is also released and cleared, so the next access
            // builds a fresh compiler rather than reusing one with parameters already added.
            int rcGF = Compiler.SetFormulaContent(indexItem.Content);
            if (0 != rcGF)
            {
                _Index = null;
                _Compiler?.Release();
                _Compiler = null;
                throw new ApplicationException($"SetFormulaContent error : {rcGF}, {_core.GetErrorInfo(rcGF)}");
            }

            int rc = Compiler.CreateFormulaIndex(indexItem.Name, indexItem.Description, _Index);
            if (0 != rc)
            {
                _Index = null;
                throw new ApplicationException("CreateFormulaIndex error : " + rc);
            }

            return _Index;
        }





        private FormulaCalc _Calc = null;

        public FormulaCalc Calc
        {
            get
            {
                if (null != _Calc)
                    return _Calc;
                // Getting the compiler first ensures the formula is compiled and indexed before
                // the calculator is created from it.
                var compiler = Compiler;
                _Calc = new FormulaCalc();
                int rc = _core.CreateFormulaCalc(compiler, null, _Calc);
                if (0 != rc)
                {
                    _Calc = null;
                    throw new ApplicationException("CreateFormulaCalc Error : " + rc);
                }
                // The calculator starts with empty code values and the owner engine's current
                // period type.
                _Calc.SetCode("", "");
                _Calc.SetPeriod(_ownerEngine.PeriodType);
                return _Calc;
            }
        }

        FormulaData _Data = null;
        public FormulaData Data
        {
            get
            {
                if (null != _Data)
                {
                    return _Data;
                }

                _Data = new FormulaData();
                int rc = _core.CreateFormulaData(_Data);
                if (0 != rc)
                {
                    _Data = null;
                    throw new ApplicationException("CreateFormulaData Error : " + rc);
                }

                return _Data;
            }
        }

        /// <summary>
        /// 释放数据资源
        /// </summary>
        public void DataRelease()
        {
            // Only the data object is freed; the compiler, index and calculator stay cached for
            // reuse.
            _Data?.Release();
            _Data = null;
        }

        /// <summary>
        /// 释放所有资源
        /// </summary>
        public void Release()
        {
            // The compiler is released last, after the objects that were created from it.
            _Index?.Release();
            _Index = null;

            _Calc?.Release();
            _Calc = null;

            _Data?.Release();
            _Data = null;

            _Compiler?.Release();
            _Compiler = null;
        }

        #region IDispose Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Native objects are released only on an explicit Dispose; the finalizer path
                    // only sets the flag.
                    Release();
                }

                disposedValue = true;
            }
        }

        ~FormulaInfo()
        {
            // 请勿更改此代码。将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(false);
        }

        // 添加此代码以正确实现可处置模式。
        public void Dispose()
        {
            // 请勿更改此代码。将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(true);
        }
        #endregion
    }

}
