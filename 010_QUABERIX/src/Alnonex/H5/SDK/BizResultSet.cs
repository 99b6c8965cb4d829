/*
 * Adapts a native business result set to IBizResultSet, turning its integer flags into Boolean
 * values and wrapping field items as HsCommTagItem. Navigation calls such as Next, BeginTour and
 * GetPureTag go straight to the native object.
 */
using System;
using h5sdkCSharp;

namespace Alnonex.H5.SDK
{
    internal class BizResultSet : IBizResultSet
    {
        private CH5IBizResultSet _mgrBizResultSet;

        internal BizResultSet(CH5IBizResultSet mgrBizResultSet)
        {
            _mgrBizResultSet = mgrBizResultSet;
        }

        public Boolean IsEmpty
        {
            // Only a native value of exactly 1 counts as true, as in IsEOF and Next; IsExist
            // instead accepts any nonzero value.
            get { return _mgrBizResultSet.IsEmpty() == 1; }
        }

        public Boolean IsEOF
        {
            get { return _mgrBizResultSet.IsEOF() == 1; }
        }

        public Int32 Lines
        {
            get { return _mgrBizResultSet.GetLines(); }
        }

        public IHsCommTagItem GetItem(Int32 fieldTag)
        {
            CH5IHsCommTagItem mgrHsCommTagItem = _mgrBizResultSet.GetItem(fieldTag);
            return (null != mgrHsCommTagItem) ? new HsCommTagItem(mgrHsCommTagItem) : null;
        }

        public Boolean Next()
        {
            return _mgrBizResultSet.Next() == 1;
        }

        public Boolean IsExist(Int32 fieldTag)
        {
            return _mgrBizResultSet.IsExist(fieldTag) != 0;
        }

        public void BeginTour()
        {
            _mgrBizResultSet.BeginTour();
        }

        public unsafe IHsCommTagItem GetPureTag(out UInt16 tagID)
        {
            // Outputs start at zero and null, so when no item comes back the caller sees tagID 0
            // and a null result; the native call writes the ID into a local through a pointer,
            // which is why the method is unsafe.
            tagID = 0;
            UInt16 internalTagID = 0;
            
            CH5IHsCommTagItem mgrHsCommTagItem = _mgrBizResultSet.GetPureTag(&internalTagID);
            if (null != mgrHsCommTagItem)
            {
                tagID = internalTagID;
                return new HsCommTagItem(mgrHsCommTagItem);
            }
            
            return null;
        }
    }
}
