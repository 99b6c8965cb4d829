/*
 * Bundles a SmartThreadPool, a status flag and a concurrent queue of RecordQueueModel items into
 * one holder. Every property is a plain get/set over its field, and nothing is created here, so
 * callers must assign all three.
 */
using Amib.Threading;
using System.Collections.Concurrent;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    public class SnapshotRecivedModel
    {
        private SmartThreadPool threadPool;
        public SmartThreadPool ThreadPool
        {
            get { return threadPool; }
            set { threadPool = value; }
        }
        private bool status;
        public bool Status
        {
            get { return status; }
            set { status = value; }
        }
        private ConcurrentQueue<RecordQueueModel> queueModels;
        public ConcurrentQueue<RecordQueueModel> QuoeuModels
        {
            get { return queueModels; }
            set { queueModels = value; }
        }
    }
}
