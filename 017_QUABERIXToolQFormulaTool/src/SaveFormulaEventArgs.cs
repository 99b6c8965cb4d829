/*
 * Event data that carries a formula catalog root and one index item, both given at construction
 * and replaceable later through public setters, and that can turn the root into XML text.
 */
using QUABERIX.Engine.QFormula;
using System;
using QUABERIX.Engine.QFormula;

namespace QUABERIX.Tool.QFormulaTool
{
    public class SaveFormulaEventArgs : EventArgs
    {
        /// <summary>
        /// 更改后的编目
        /// </summary>
        private FormulaIndexRoot _FormulaIndexRoot;

        /// <summary>
        /// 当前公式项
        /// </summary>
        private IndexItem _CurrentFormulaIndex;

        public SaveFormulaEventArgs(FormulaIndexRoot formulaIndexRoot,IndexItem currentFormulaIndex)
        {
            // Both values are stored as passed, with no null check.
            FormulaIndexRoot = formulaIndexRoot;
            CurrentFormulaIndex = currentFormulaIndex;
        }

        /// <summary>
        /// 更改后的编目
        /// </summary>
        public FormulaIndexRoot FormulaIndexRoot
        {
            get { return _FormulaIndexRoot; }
            set { _FormulaIndexRoot = value; }
        }

        /// <summary>
        /// 当前公式项
        /// </summary>
        public IndexItem CurrentFormulaIndex
        {
            get { return _CurrentFormulaIndex; }
            set { _CurrentFormulaIndex = value; }
        }

        public string GetFormulaIndexRootXml()
        {
            // Serializes whatever root the property holds at call time, so a root set after
            // construction changes the XML.
            return XmlSerializerHelper.Serialize<FormulaIndexRoot>(FormulaIndexRoot);
        }
    }
}
