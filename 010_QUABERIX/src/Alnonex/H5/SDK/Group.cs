/*
 * Wraps a native repeating group and hands out its records as Record objects that carry the same
 * owning HsCommMessage. The owner is kept so failures can report its last error text, BizID and
 * FunctionID in an H5MessageException.
 */
using System;
using h5sdkCSharp;

namespace Alnonex.H5.SDK
{
    internal class Group : IGroup
    {
        private CH5IGroup _mgrGroup;
        private HsCommMessage _ownerHsCommMessage;

        internal Group(CH5IGroup group, HsCommMessage owner)
        {
            _mgrGroup = group;
            _ownerHsCommMessage = owner;
        }

        public void Dispose()
        {
            _mgrGroup.Dispose();
        }

        public Int32 RecordCount
        { get { return _mgrGroup.GetRecordCount(); } }

        [Obsolete("建议使用RecordCount属性获得重复组内记录个数")]
        public Int32 GetRecordCount()
        {
            return _mgrGroup.GetRecordCount();
        }

        public IRecord GetRecord(Int32 num)
        {
            CH5IRecord mgrRecord = _mgrGroup.GetRecord(num);
            // A null from native becomes null, not an empty Record; AddRecord follows the same
            // rule.
            return (null != mgrRecord) ? new Record(mgrRecord, _ownerHsCommMessage) : null;
        }

        public IRecord AddRecord()
        {
            CH5IRecord mgrRecord = _mgrGroup.AddRecord();
            return (null != mgrRecord) ? new Record(mgrRecord, _ownerHsCommMessage) : null;
        }

        public void AddRecords(int count)
        {
            // Any nonzero native code is thrown with the owner's details; 0 means success and
            // nothing is returned.
            int errorNo = _mgrGroup.AddRecords(count);
            if (errorNo != 0)
            {
                throw new H5MessageException(errorNo, _ownerHsCommMessage.GetLastErrInfo(), _ownerHsCommMessage.BizID, _ownerHsCommMessage.FunctionID, 0u);
            }
        }

    }
}
