/*
 * Holds one transition: the intention left and the intention entered.
 */
namespace QUABERIX.Common.IntentionManager
{
    internal class Node
    {
        internal Intention PrevNode { get; set; }
        internal Intention NextNode { get; set; }
    }
}
