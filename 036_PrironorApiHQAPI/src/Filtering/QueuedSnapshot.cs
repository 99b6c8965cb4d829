/*
 * Wraps one quote snapshot with a live flag, which starts true, so a queued entry can later be
 * marked stale without removing it.
 */
using Prironor.DataModel.Hq.Rsponse;

namespace Filtering
{
    class QueuedSnapshot
    {
        /// <summary>
        /// Once cleared, the consumer skips this snapshot.
        /// </summary>
        private bool isLive;
        private RspQryHQSnapshot snapshot;

        public QueuedSnapshot(RspQryHQSnapshot o) {
            SetLive(true);
            SetSnapshot(o);
        }

        public bool IsLive() {
            return isLive;
        }

        public void SetLive(bool o) {
            isLive = o;
        }

        public RspQryHQSnapshot GetSnapshot() {
            return snapshot;
        }

        public void SetSnapshot(RspQryHQSnapshot o) {
            snapshot = o;
        }
    }
}
