/*
 * Keeps one shared stack of intention changes, each entry holding the intention before and after a
 * step. Record pushes an entry unless the intention equals the top entry's current one. Undo pops
 * the top entry and returns its previous intention, re-seeding the stack whenever it would be left
 * empty.
 */
namespace IntentionHistory
{
    /// <summary>
    /// 更改操作栈工具 
    /// </summary>
    internal class IntentionUndoStack
    {
        static IntentionUndoStack()
        {
            stack = null;
            stack = new System.Collections.Generic.Stack<HistoryEntry>();

            syncRoot = new object();
        }

        private IntentionUndoStack()
        {
        }

        private static System.Collections.Generic.Stack<HistoryEntry> stack;
        private static System.Collections.Generic.Stack<HistoryEntry> GetStack()
        {
            lock (syncRoot)
            {
                return stack;
            }
        }

        private static object syncRoot;

        /// <summary>
        /// 记录每步的操作
        /// </summary>
        internal static void Record(QUABERIX.Common.IntentionManager.Intention o)
        {
            // The first entry points from the intention to itself, so undoing it returns that same
            // intention.
            if (!(GetStack().Count > 0))
            {
                HistoryEntry t = new HistoryEntry();
                t.SetPrevious(o);
                t.SetCurrent(o);
                GetStack().Push(t);
            }
            else
            {
                HistoryEntry u = GetStack().Peek();
                if (u.GetCurrent().Equals(o)) return;//当前意图 跟上一个意图相同，将不会添加

                HistoryEntry v = new HistoryEntry();
                v.SetPrevious(u.GetCurrent());
                v.SetCurrent(o);
                GetStack().Push(v);
            }
        }

        internal static QUABERIX.Common.IntentionManager.Intention Undo()
        {
            // Null comes back only before anything has been recorded, because the stack is
            // re-seeded once it has entries.
            if (!(GetStack().Count > 0)) return null;

            HistoryEntry o = GetStack().Pop();

            // With A then B recorded, the first Undo returns A and leaves A→A; every later Undo
            // re-pushes A→A and returns A.
            if (!(GetStack().Count > 0))
            {
                //把操作前的输入操作添加到栈底
                HistoryEntry u = new HistoryEntry();
                u.SetPrevious(o.GetCurrent());
                u.SetCurrent(o.GetCurrent());
                GetStack().Push(u);
            }
            return o.GetPrevious();
        }
    }
}
