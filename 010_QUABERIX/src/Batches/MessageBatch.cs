/*
 * Wraps a native batch of answer messages, exposing its count and wrapping each message on
 * request. A null batch, whether passed in or cleared by Dispose, makes MessageCount return -1 and
 * GetMessage return null.
 */
using System;
using System.Runtime.CompilerServices;

namespace Batches
{
    internal class MessageBatch : Alnonex.H5.SDK.IAnsBatch, IDisposable
    {
        private h5sdkCSharp.CH5AnsBatch nativeBatch;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageBatch(h5sdkCSharp.CH5AnsBatch batch)
        {

            nativeBatch = batch;
        }

        public int MessageCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if ((object)nativeBatch != null)
                {
                    return nativeBatch.GetMessageCount();
                }
                // -1 rather than 0 marks the absence of a batch, so an empty batch reporting 0
                // stays distinguishable.
                return -1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alnonex.H5.SDK.IHsCommMessage GetMessage(int index)
        {
            if ((object)nativeBatch != null)
            {
                h5sdkCSharp.CH5IHsCommMessage message = nativeBatch.GetMessage(index);
                if ((object)message != null)
                {
                    return new Alnonex.H5.SDK.HsCommMessage(message);
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            if ((object)nativeBatch != null)
            {
                // Release runs once and the field is then nulled, so a second Dispose does
                // nothing.
                nativeBatch.Release();
                nativeBatch = null;
            }
        }
    }
}
