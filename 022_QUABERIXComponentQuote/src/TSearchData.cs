/*
 * Holds one searchable entry as a mutable record of name, ID, market code, DataBelong value,
 * pinyin spellings, an optional priority and an enabled flag, each exposed through a plain get/set
 * property over its own field.
 */
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    public class TSearchData
    {
        private string fName;
        private string fID;
        private string fMarketCode;
        private string fDataBelong;
        /// <summary>
        /// The constructor starts this as an empty list, but the setter accepts any list, including
        /// null, so readers can't assume it is non-null once it has been set.
        /// </summary>
        private IList<string> fPinYinSpelling;
        /// <summary>
        /// Nullable, so an unset priority (null) stays distinct from an explicit 0.
        /// </summary>
        private int? fPriorityIndex;
        private bool mIsEnable;

        public string Name
        {
            get
            {
                return fName;
            }

            set
            {
                fName = value;
            }
        }

        public string ID
        {
            get
            {
                return fID;
            }

            set
            {
                fID = value;
            }
        }

        public string MarketCode
        {
            get
            {
                return fMarketCode;
            }

            set
            {
                fMarketCode = value;
            }
        }

        public string DataBelong
        {
            get
            {
                return fDataBelong;
            }

            set
            {
                fDataBelong = value;
            }
        }

        public IList<string> PinYinSpelling
        {
            get
            {
                return fPinYinSpelling;
            }

            set
            {
                fPinYinSpelling = value;
            }
        }

        public int? PriorityIndex
        {
            get
            {
                return fPriorityIndex;
            }

            set
            {
                fPriorityIndex = value;
            }
        }

        public bool IsEnable
        {
            get
            {
                return mIsEnable;
            }

            set
            {
                mIsEnable = value;
            }
        }
        /// <summary>
        /// Only the list and the flag get starting values here; mIsEnable becomes true instead of
        /// the bool default false, while the string fields and fPriorityIndex stay null until set.
        /// </summary>
        public TSearchData()
        {
            this.fPinYinSpelling = new List<string>();
            this.mIsEnable = true;
        }
    }
    
}
