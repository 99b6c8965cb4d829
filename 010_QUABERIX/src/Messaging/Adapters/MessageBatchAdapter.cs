/*
 * Wraps an SDK answer batch behind IAnsBatch. It reports the message count, wraps each message in
 * an HsCommMessage on request, and releases the underlying batch on Dispose.
 */
using System;
using Alnonex.H5.SDK;
using h5sdkCSharp;

namespace Messaging.Adapters
{
    internal class MessageBatchAdapter : IAnsBatch, IDisposable
    {
        private CH5AnsBatch ansBatch;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="ansBatch"></param>
        public MessageBatchAdapter(CH5AnsBatch ansBatch)
        {
            this.ansBatch = ansBatch;
        }

        public int MessageCount
        {
            // -1 means no batch was given or it has been disposed, which keeps that case apart
            // from an empty batch (0).
            get { return ansBatch == null ? -1 : ansBatch.GetMessageCount(); }
        }
        
        public IHsCommMessage GetMessage(int index)
        {
            if (ansBatch != null)
            {
                var ansMessage = ansBatch.GetMessage(index);
                if (ansMessage != null)
                {
                    // Each call builds a new wrapper, so two calls with the same index return
                    // distinct objects.
                    return new HsCommMessage(ansMessage);
                }
            }

            return null;
        }

        public void Dispose()
        {
            if (ansBatch != null)
            {
                ansBatch.Release();
                // Clearing the field makes a second Dispose do nothing and sends later calls to
                // the -1 and null results.
                ansBatch = null;
            }
        }
    }
}
