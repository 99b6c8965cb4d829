/*
 * Wraps one native communication message and exposes its header ids, tagged fields, groups, head
 * and body records, raw buffer and trace entries. Every member forwards to the native message held
 * in nativeMessage, and child records and groups receive this wrapper as their owner. Nested
 * wrappers are created fresh on each call and come back null when the native side returns null.
 * RemoveTag, SetBuffer, the timestamp and track adders, and CopyFrom turn any non-zero native
 * status into an H5MessageException. That exception carries the code, the native last-error text
 * and the current BizID and FunctionID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace Alnonex.H5.SDK
{
    public class HsCommMessage : IHsCommMessage, IDisposable
    {
        /// <summary>
        /// Set once by a constructor and never reassigned; Dispose clears and releases it.
        /// </summary>
        private h5sdkCSharp.CH5IHsCommMessage nativeMessage;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HsCommMessage()
        {

            // Creates a new native message rather than wrapping one obtained elsewhere.
            nativeMessage = new h5sdkCSharp.CH5IHsCommMessage();
        }

        /// <summary>
        /// Wraps a native message produced elsewhere, such as by Clone, Duplicate, a batch or the
        /// message factory, storing the reference as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal HsCommMessage(h5sdkCSharp.CH5IHsCommMessage mgrHsCommMessage)
        {

            nativeMessage = mgrHsCommMessage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Clear has to run while the native object is still usable, so it comes before
            // Dispose.
            nativeMessage.Clear();
            nativeMessage.Dispose();
        }

        /// <summary>
        /// Same reference GetNativeMessage returns. CopyFrom uses that path to hand the source's
        /// native message to the native copy.
        /// </summary>
        internal h5sdkCSharp.CH5IHsCommMessage MgrHsCommMessage { get { return nativeMessage; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal h5sdkCSharp.CH5IHsCommMessage GetNativeMessage()
        {
            return nativeMessage;
        }

        public uint FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Cast to uint in an unchecked context, so a negative native value such as -1
                // would read as 4294967295. PacketType and BizID convert the same way.
                return (uint)nativeMessage.GetFunction();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nativeMessage.SetFunction(value);
            }
        }

        public uint PacketType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (uint)nativeMessage.GetPacketType();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nativeMessage.SetPacketType(value);
            }
        }

        public uint BizID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (uint)nativeMessage.GetBizID();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nativeMessage.SetBizID(value);
            }
        }

        public uint ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reads element 0 of the native item at tag 19 directly, without going through the
                // GetItem wrapper below.
                return nativeMessage.GetItem(19).GetInt32(0);
            }
        }

        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Same pattern as ErrorNo, taking element 0 of the item at tag 20 as a string.
                return nativeMessage.GetItem(20).GetString(0);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHsCommTagItem GetItem(int fieldTag)
        {
            h5sdkCSharp.CH5IHsCommTagItem item = nativeMessage.GetItem(fieldTag);
            // The object cast forces a plain reference comparison, so null is detected without
            // invoking any equality operator the native type may overload.
            if ((object)item != null)
            {
                return new HsCommTagItem(item);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBizResultSet GetBizResultSet(int fieldTag)
        {
            h5sdkCSharp.CH5IBizResultSet resultSet = nativeMessage.GetBizResultSet(fieldTag);
            if ((object)resultSet != null)
            {
                return new BizResultSet(resultSet);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsExist(int fieldTag)
        {
            // The native call reports presence as an int; any non-zero value counts as present.
            return nativeMessage.IsExist(fieldTag) != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveTag(int fieldTag)
        {
            int result = nativeMessage.RemoveTag(fieldTag);
            if (result != 0)
            {
                // The error text is read right after the failing native call; the final exception
                // argument is always 0 in this class.
                throw new H5MessageException(result, GetLastErrInfo(), BizID, FunctionID, 0u);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGroup SetGroup(int groupTag)
        {
            h5sdkCSharp.CH5IGroup group = nativeMessage.SetGroup(groupTag);
            if ((object)group != null)
            {
                // Each call builds a new Group wrapper, even for the same tag, with this message
                // as its owner.
                return new Group(group, this);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGroup GetGroup(int groupTag)
        {
            h5sdkCSharp.CH5IGroup group = nativeMessage.GetGroup(groupTag);
            if ((object)group != null)
            {
                return new Group(group, this);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBuffer(byte[] msgBuffer)
        {
            // The array length is sent as the byte count, so a null array throws
            // NullReferenceException before the native call.
            int result = nativeMessage.SetBuffer(msgBuffer, msgBuffer.Length);
            if (result != 0)
            {
                throw new H5MessageException(result, GetLastErrInfo(), BizID, FunctionID, 0u);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetBuffer()
        {
            return nativeMessage.GetBuffer();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTimeStamp(string timeStamp)
        {
            int result = nativeMessage.AddTimeStamp(timeStamp);
            if (result != 0)
            {
                throw new H5MessageException(result, GetLastErrInfo(), BizID, FunctionID, 0u);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTrack(string track)
        {
            int result = nativeMessage.AddTrack(track);
            if (result != 0)
            {
                throw new H5MessageException(result, GetLastErrInfo(), BizID, FunctionID, 0u);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddIntTrack(int track)
        {
            int result = nativeMessage.AddIntTrack(track);
            if (result != 0)
            {
                throw new H5MessageException(result, GetLastErrInfo(), BizID, FunctionID, 0u);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRecord GetHead()
        {
            h5sdkCSharp.CH5IRecord record = nativeMessage.GetHead();
            if ((object)record != null)
            {
                // Head and body records get this message as owner, so their own failures can
                // report its BizID, FunctionID and last-error text.
                return new Record(record, this);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRecord GetBody()
        {
            h5sdkCSharp.CH5IRecord record = nativeMessage.GetBody();
            if ((object)record != null)
            {
                return new Record(record, this);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHsCommMessage Clone()
        {
            // Clone and Duplicate both wrap their native result in a new wrapper; how the two
            // copies differ is decided natively.
            h5sdkCSharp.CH5IHsCommMessage message = nativeMessage.Clone();
            if ((object)message != null)
            {
                return new HsCommMessage(message);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHsCommMessage Duplicate()
        {
            h5sdkCSharp.CH5IHsCommMessage message = nativeMessage.Duplicate();
            if ((object)message != null)
            {
                return new HsCommMessage(message);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyFrom(IHsCommMessage hsMessage)
        {
            // The argument must be a HsCommMessage. Another IHsCommMessage implementation makes
            // the cast throw InvalidCastException, and null leads to NullReferenceException.
            int result = nativeMessage.CopyFrom(((HsCommMessage)(object)hsMessage).GetNativeMessage());
            if (result != 0)
            {
                // Reads the error text straight from the native message, the same source
                // GetLastErrInfo uses.
                throw new H5MessageException(result, nativeMessage.GetLastErrInfo(), BizID, FunctionID, 0u);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            nativeMessage.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLastErrInfo()
        {
            return nativeMessage.GetLastErrInfo();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("请使用IH5SdkAdapter的H5GetErrorStringByErrorNo方法获取错误信息", true)]
        public string H5GetErrorStringByErrorNo(int errorNo)
        {
            return h5sdkCSharp.CPH5Interface.H5GetErrorStringByErrorNo(errorNo);
        }
    }
}
