namespace IntentionHistory
{
    /// <summary>
    /// 一步操作：操作前与操作后的意图
    /// </summary>
    internal class HistoryEntry
    {
        private QUABERIX.Common.IntentionManager.Intention previous;
        private QUABERIX.Common.IntentionManager.Intention current;

        internal QUABERIX.Common.IntentionManager.Intention GetPrevious()
        {
            return previous;
        }

        internal void SetPrevious(QUABERIX.Common.IntentionManager.Intention o)
        {
            previous = o;
        }

        internal QUABERIX.Common.IntentionManager.Intention GetCurrent()
        {
            return current;
        }

        internal void SetCurrent(QUABERIX.Common.IntentionManager.Intention o)
        {
            current = o;
        }
    }
}
