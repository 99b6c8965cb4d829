/*
 * Keeps a process-wide back-navigation history of Intention objects and replays it from a keyboard
 * shortcut. Callers record each new intention with Push, and IntentionHistory stores it as a frame
 * linking the previous end point to the new one, so popping a frame yields where the user came
 * from. Register attaches a preview key handler to a window. When the configured key is pressed
 * outside the excluded controls, the handler pops the history and passes the earlier intention to
 * the stored callback. The callback and key are static, so the last valid Register call sets them
 * for every registered window.
 */
using IntentionStacks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IntentionStorage;
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.IntentionManager
{
    public class IntentionManagerContext
    {
        /// <summary>
        /// Shared by every window passed to Register and overwritten on each valid call.
        /// </summary>
        static Action<Intention> fallBack;

        static Key fallBackKey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Push(Intention intention)
        {
            IntentionStorage.IntentionHistory.PushIntention(intention);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Intention Pop()
        {
            return IntentionStorage.IntentionHistory.PopIntention();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Register(Window main, Key fallBackKey, Action<Intention> fallBack)
        {
            // Null input leaves any earlier registration untouched.
            if (main is null || fallBack is null)
            {
                return;
            }

            // Removing first keeps the handler attached once even if Register is called again for
            // the same window, so one key press pops only one frame.
            main.PreviewKeyDown -= IntentionManagerContext.OnPreviewKeyDown;
            main.PreviewKeyDown += IntentionManagerContext.OnPreviewKeyDown;
            IntentionManagerContext.fallBack = fallBack;
            IntentionManagerContext.fallBackKey = fallBackKey;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnPreviewKeyDown(object o, KeyEventArgs s)
        {
            // Only an exact Control modifier is skipped, so Control+Shift and other combinations
            // still continue.
            if (s.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                return;
            }

            // Key presses inside text boxes are left to the box, so typing the fall-back key there
            // does not navigate back.
            if (s.OriginalSource is TextBox)
            {
                return;
            }

#pragma warning disable CS8604 // Possible null reference argument.
            // Sources from these two control libraries are recognised by their string form and are
            // excluded as well.
            if (s.OriginalSource.ToString().Contains("LiveChartsCore.SkiaSharpView.WPF"))
            {
                return;
            }

            if (s.OriginalSource.ToString().Contains("DlyMaterial.PropertyGrid"))
            {
                return;
            }
#pragma warning restore CS8604 // Possible null reference argument.

            if (fallBack is null)
            {
                return;
            }

            if (s.Key != fallBackKey)
            {
                return;
            }

            // The history is popped before the callback runs, so it shrinks even if the callback
            // ignores the result.
            var intention = IntentionStorage.IntentionHistory.PopIntention();
            if (intention == null)
            {
                return;
            }

            fallBack(intention);
        }
    }

    /// <summary>
    /// Data carried through the history. It does not override Equals, so the history compares
    /// instances by reference.
    /// </summary>
    public class Intention
    {
        private string id;
        private string hashCode;
        private string proCode;
        private string marketCode;
        private object symbol;

        /// <summary>
        /// 订单ID
        /// </summary>
        public string ID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return id;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{id = value;}
        }

        /// <summary>
        /// 商品或代码
        /// </summary>
        public string HashCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return hashCode;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{hashCode = value;}
        }

        /// <summary>
        /// 品种ID
        /// </summary>
        public string ProCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return proCode;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{proCode = value;}
        }

        /// <summary>
        /// 市场ID
        /// </summary>
        public string MarketCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return marketCode;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{marketCode = value;}
        }

        /// <summary>
        /// 标签、可以是标签字符串，可以是业务对象实例，或者是表示前台视图的数据绑定对象
        /// </summary>
        public object Symbol
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return symbol;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{symbol = value;}
        }
    }
}


namespace IntentionStorage
{
    using IntentionStacks;
    using QUABERIX.Common.IntentionManager;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Runtime.CompilerServices;

    class IntentionHistory
    {
        /// <summary>
        /// Each frame records a step from one intention to the next, and the bottom frame holds the
        /// same intention as both start and end.
        /// </summary>
        private static Stack<IntentionFrame> frames;

        private static object syncRoot;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Stack<IntentionFrame> GetFrames( )
        {
            lock (syncRoot)
            {
                return frames;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static IntentionHistory()
        {
            frames = new Stack<IntentionStacks.IntentionFrame>();
            syncRoot = new object();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushIntention(Intention o)
        {
            IntentionFrame t;
            // The first intention becomes a base frame pointing to itself, so it can later be
            // returned as the oldest destination.
            if (IntentionHistory.GetFrames( ).Count<=0)
            {
                t=new IntentionFrame();
                t.SetStart(o);
                t.SetEnd(o);
                IntentionHistory.GetFrames( ).Push(t);
                return;
            }
            var p = GetFrames().Peek();
            // Pushing the instance that is already current adds no frame, so repeated pushes of
            // one object create no empty back steps.
            if(p.GetEnd().Equals(o))
            {
                return;
            }
            // Example: after pushing A, B and C, the stack from bottom to top is (A,A), (A,B),
            // (B,C).
            var h=new IntentionFrame();
            h.SetStart(p.GetEnd());
            h.SetEnd(o);
            GetFrames().Push(h);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Intention PopIntention()
        {
            // Only reachable before anything was pushed, since a pop never leaves the stack empty.
            if (IntentionHistory.GetFrames( ).Count <= 0)
            {
                return null;
            }
            // Continuing the example, the first pop removes (B,C) and returns B, and the next pop
            // returns A.
            var top =GetFrames().Pop();
            if (IntentionHistory.GetFrames( ).Count <= 0)
            {
                // When the base frame itself was popped, it is rebuilt from its end, so further
                // pops keep returning that intention instead of null. With only (A,A) left, each
                // pop returns A.
                var first=new IntentionFrame();
                first.SetStart(top.GetEnd());
                first.SetEnd(top.GetEnd());
                IntentionHistory.GetFrames( ).Push(first);
            }
            // Returning start rather than end gives the intention that was current before the step
            // being undone.
            return top.GetStart();
        }
    }
}

namespace IntentionStacks
{
    using QUABERIX.Common.IntentionManager;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Runtime.CompilerServices;

#pragma warning disable CS8618, CS8603, CS8600, CS8605

    /// <summary>
    /// A single back step, where start is where the user was and end is where they went.
    /// </summary>
    class IntentionFrame
    {
        private Intention start;
        private Intention end;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Intention GetStart()
        {
            return start;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetStart(Intention o)
        {
            start = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Intention GetEnd()
        {
            return end;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetEnd(Intention o)
        {
            end = o;
        }
    }
}
