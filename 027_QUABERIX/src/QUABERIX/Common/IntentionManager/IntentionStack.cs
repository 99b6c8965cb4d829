/*
 * Keeps one shared, static history of intention changes, where each node holds the intention left
 * (PrevNode) and the intention entered (NextNode). Push chains a new node from the top node's
 * NextNode, and Pop returns the intention that came before the last change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Common.IntentionManager
{
    internal class IntentionStack
    {
        private static Stack<Node> _link = new Stack<Node>();

        private static object _locker = new object();
        private static Stack<Node> Stack
        {
            get
            {
                lock (_locker)
                {
                    return _link;
                }
            }
        }

        private IntentionStack() { }  // 외부에서의 생성자 없음.

        internal static void Push(Intention intention)
        {
            // The first entry is a self-transition, so after any push the top node's NextNode is
            // always set.
            if (Stack.Count <= 0)
            {
                Node node = new Node();
                node.PrevNode = intention;
                node.NextNode = intention;

                Stack.Push(node);
            }
            else
            {
                Node topNode = Stack.Peek();

                // Pushing the current intention again adds nothing.
                if (topNode.NextNode.Equals(intention))
                {
                    return;
                }

                Node node = new Node();
                node.PrevNode = topNode.NextNode;
                node.NextNode = intention;

                Stack.Push(node);
            }
        }

        internal static Intention Pop()
        {
            if (Stack.Count <= 0)
            {
                return null;
            }

            Node node = Stack.Pop();

            // Reseeding keeps one node, so after pushing A and then B, popping twice returns A
            // both times.
            if (Stack.Count <= 0)
            {
                Node emptyNode = new Node();
                emptyNode.PrevNode = node.NextNode;
                emptyNode.NextNode = node.NextNode;

                Stack.Push(emptyNode);
            }

            return node.PrevNode;
        }


    }
}
