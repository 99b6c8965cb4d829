namespace QUABERIX.Common.Models
{
    using System.Collections.Generic;
    /// <summary>
    /// F10TXT格式組合
    /// </summary>
    public class F10TXTGroup
    {
        /// <summary>
        /// 產品代碼
        /// </summary>
        private string _mProdCode;

        /// <summary>
        /// 文種類別
        /// </summary>
        private string _mHqTypeCode;
        
        /// <summary>
        /// F10數據
        /// </summary>
        private List<F10TXT> _mF10Types;

        /// <summary>
        /// 產品代碼
        /// </summary>       
        public string ProdCode 
        {
            // ProdCode and HqTypeCode are stored exactly as given, with no trimming or validation;
            // both start as null.
            get { return this._mProdCode; }
            set { this._mProdCode = value; }
        }
        
        /// <summary>
        /// 文種類別
        /// </summary>      
        public string HqTypeCode 
        {
            get { return this._mHqTypeCode; }
            set { this._mHqTypeCode = value; }
        }
        
        /// <summary>
        /// F10數組數據
        /// </summary>     
        public List<F10TXT> F10TXTArray 
        {
            // The list is not created by this class. A new group returns null until a list is
            // assigned, and the getter hands out the stored list itself, so changes made through
            // it show up in the group.
            get { return this._mF10Types; }
            set { this._mF10Types = value; }
        }
    }
}
