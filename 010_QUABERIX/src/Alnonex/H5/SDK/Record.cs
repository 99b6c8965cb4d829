/*
 * Wraps a native record, handing out its fields as HsCommTagItem and its repeating groups as
 * Group, both tied to the same owning HsCommMessage. Fields are read by tag, or toured: BeginTour
 * calls native BeginTourEx, and each GetTag call uses GetTagEx to yield either a field item or a
 * group through its out parameters. Failures from RemoveTag and CopyFrom become H5MessageException
 * with the owner's last error text, BizID and FunctionID.
 */
using System;
using h5sdkCSharp;

namespace Alnonex.H5.SDK
{
    internal class Record : IRecord
    {
        private CH5IRecord _mgrRecord;
        private HsCommMessage _ownerHsCommMessage;

        internal Record(CH5IRecord record, HsCommMessage owner)
        {
            _mgrRecord = record;
            _ownerHsCommMessage = owner;
        }

        public void Dispose()
        {
            _mgrRecord.Dispose();
        }

        /// <summary>
        /// Exposes the native record so CopyFrom on another Record can pass it to the native copy.
        /// </summary>
        internal CH5IRecord MgrRecord { get { return _mgrRecord; } }

        public IHsCommTagItem GetItem(Int32 fieldTag)
        {
            CH5IHsCommTagItem mgrHsCommTagItem = _mgrRecord.GetItem(fieldTag);
            return (null != mgrHsCommTagItem) ? new HsCommTagItem(mgrHsCommTagItem) : null;
        }

        public IGroup GetGroup(Int32 groupTag)
        {
            CH5IGroup mgrGroup = _mgrRecord.GetGroup(groupTag);
            return (null != mgrGroup) ? new Group(mgrGroup, _ownerHsCommMessage) : null;
        }

        public Int32 GetShift(Int32 fieldTag)
        {
            return _mgrRecord.GetShift(fieldTag);
        }

        public void BeginTour()
        {
            _mgrRecord.BeginTourEx();
        }

        public unsafe IHsCommTagItem GetTag(out Int32 tagID, out Boolean isGroup, out IGroup group)
        {
            tagID = 0;
            isGroup = false;
            group = null;
            UInt16 internalTagID = 0;
            Boolean internalIsGroup = false;
            // A fresh native group object is created on each call and handed to GetTagEx; it is
            // wrapped only when the tag is a group and is otherwise left unused.
            CH5IGroup mgrGroup = new CH5IGroup();
            CH5IHsCommTagItem mgrHsCommTagItem = _mgrRecord.GetTagEx(&internalTagID, &internalIsGroup, mgrGroup);
            if (null != mgrHsCommTagItem)
            {
                tagID = internalTagID;
                return new HsCommTagItem(mgrHsCommTagItem);
            }

            // Reached only when no field item came back. A group sets the tag ID, isGroup and
            // group; otherwise tagID stays 0, isGroup false and group null, and the method returns
            // null.
            if (internalIsGroup)
            {
                tagID = internalTagID;
                isGroup = true;
                group = new Group(mgrGroup, _ownerHsCommMessage);
            }

            return null;
        }

        public IGroup SetGroup(Int32 groupTag)
        {
            // Like GetGroup, returns null when native gives no group.
            CH5IGroup mgrGroup = _mgrRecord.SetGroup(groupTag);
            return (null != mgrGroup) ? new Group(mgrGroup, _ownerHsCommMessage) : null;
        }

        public void RemoveTag(Int32 fieldTag)
        {
            int errorNo = _mgrRecord.RemoveTag(fieldTag);
            if (errorNo != 0)
            {
                throw new H5MessageException(errorNo, _ownerHsCommMessage.GetLastErrInfo(), _ownerHsCommMessage.BizID, _ownerHsCommMessage.FunctionID, 0u);
            }
        }

        public void RemoveGroup(Int32 groupTag)
        {
            _mgrRecord.RemoveGroup(groupTag);
        }

        public Boolean IsDouble(Int32 fieldTag)
        {
            return _mgrRecord.IsDouble(fieldTag);
        }

        public Boolean IsExist(Int32 fieldTag)
        {
            return _mgrRecord.IsExist(fieldTag);
        }

        public Boolean IsExistPure(Int32 fieldTag)
        {
            return _mgrRecord.IsExistPure(fieldTag);
        }

        public Boolean IsExistSequence(Int32 groupTag)
        {
            return _mgrRecord.IsExistSequence(groupTag);
        }

        public void CopyFrom(IRecord record)
        {
            // record must be a Record from this wrapper; with another IRecord implementation or
            // null, the cast yields null and a NullReferenceException is thrown.
            int errorNo = _mgrRecord.CopyFrom((record as Record).MgrRecord);
            if (errorNo != 0)
            {
                throw new H5MessageException(errorNo, _ownerHsCommMessage.GetLastErrInfo(), _ownerHsCommMessage.BizID, _ownerHsCommMessage.FunctionID, 0u);
            }
        }
    }
}
