/*
 * Wraps one native record of a message, such as its head or body. It gives access to tagged items
 * and groups, a tour over its tags through BeginTour and GetTag, and copy and removal. The record
 * keeps the owning message for two reasons: failed RemoveTag and CopyFrom calls report that
 * message's last error, BizID and FunctionID, and groups it returns share the same owner. Item and
 * group wrappers are created on each call and are null when the native side returns null.
 */
using System;
using System.Runtime.CompilerServices;

namespace Records
{
    internal class Record : Alnonex.H5.SDK.IRecord, IDisposable
    {
        private h5sdkCSharp.CH5IRecord nativeRecord;
        /// <summary>
        /// Owner message used for error details and handed to child groups; Dispose here releases
        /// only the native record, never this message.
        /// </summary>
        private Alnonex.H5.SDK.HsCommMessage message;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Record(h5sdkCSharp.CH5IRecord record, Alnonex.H5.SDK.HsCommMessage owner)
        {

            nativeRecord = record;
            message = owner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            nativeRecord.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal h5sdkCSharp.CH5IRecord GetNativeRecord()
        {
            return nativeRecord;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alnonex.H5.SDK.IHsCommTagItem GetItem(int fieldTag)
        {
            h5sdkCSharp.CH5IHsCommTagItem item = nativeRecord.GetItem(fieldTag);
            if ((object)item != null)
            {
                return new TagItems.TagItem(item);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alnonex.H5.SDK.IGroup GetGroup(int groupTag)
        {
            h5sdkCSharp.CH5IGroup group = nativeRecord.GetGroup(groupTag);
            if ((object)group != null)
            {
                return new Internal.Groups.GroupAdapter(group, message);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetShift(int fieldTag)
        {
            return nativeRecord.GetShift(fieldTag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginTour()
        {
            // Uses the native BeginTourEx, the counterpart of the GetTagEx call made in GetTag.
            nativeRecord.BeginTourEx();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public unsafe Alnonex.H5.SDK.IHsCommTagItem GetTag(out int fieldTag, out bool isGroup, out Alnonex.H5.SDK.IGroup group)
        {
            // Every out value is reset first, so a call that finds nothing leaves 0, false and
            // null.
            fieldTag = 0;
            isGroup = false;
            group = null;
            ushort tag = 0;
            bool hasGroup = false;
            // A native group object is allocated up front for the native call to fill; it is
            // wrapped and returned only when the call reports a group.
            h5sdkCSharp.CH5IGroup nativeGroup = new h5sdkCSharp.CH5IGroup();
            // tag and hasGroup are passed by address, which needs the unsafe context; the native
            // call writes the current tag number and group flag into them.
            h5sdkCSharp.CH5IHsCommTagItem item = nativeRecord.GetTagEx(&tag, &hasGroup, nativeGroup);
            if ((object)item != null)
            {
                // An item result means a plain field: fieldTag is set, while isGroup stays false
                // and group stays null.
                fieldTag = tag;
                return new TagItems.TagItem(item);
            }
            // With no item, the native flag decides. True yields the tag and a group wrapper;
            // false leaves fieldTag 0, isGroup false and group null. Either way the return value
            // is null.
            if (hasGroup)
            {
                fieldTag = tag;
                isGroup = true;
                group = new Internal.Groups.GroupAdapter(nativeGroup, message);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alnonex.H5.SDK.IGroup SetGroup(int groupTag)
        {
            h5sdkCSharp.CH5IGroup group = nativeRecord.SetGroup(groupTag);
            if ((object)group != null)
            {
                return new Internal.Groups.GroupAdapter(group, message);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveTag(int fieldTag)
        {
            int result = nativeRecord.RemoveTag(fieldTag);
            if (result != 0)
            {
                throw new Alnonex.H5.SDK.H5MessageException(result, message.GetLastErrInfo(), message.BizID, message.FunctionID, 0u);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveGroup(int groupTag)
        {
            nativeRecord.RemoveGroup(groupTag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDouble(int fieldTag)
        {
            return nativeRecord.IsDouble(fieldTag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsExist(int fieldTag)
        {
            return nativeRecord.IsExist(fieldTag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsExistPure(int fieldTag)
        {
            return nativeRecord.IsExistPure(fieldTag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsExistSequence(int fieldTag)
        {
            return nativeRecord.IsExistSequence(fieldTag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyFrom(Alnonex.H5.SDK.IRecord record)
        {
            // The as cast gives null for any IRecord that is not a Record, and the GetNativeRecord
            // call then throws NullReferenceException, so a Record is required.
            int result = nativeRecord.CopyFrom(((object)record as Record).GetNativeRecord());
            if (result != 0)
            {
                throw new Alnonex.H5.SDK.H5MessageException(result, message.GetLastErrInfo(), message.BizID, message.FunctionID, 0u);
            }
        }
    }
}
