/*
 * Represents one child of an Instruction. The constructor rejects a null parent, copies the user
 * id and combination type from it, builds its own id from the parent's id and child count, and
 * registers itself in the parent's SubInsDict. Several properties read through to the parent on
 * every get, so they follow later changes there, while counters and settings are held locally.
 * Per-request results live in three concurrent dictionaries, and the failure count is read from
 * one of them rather than stored.
 */
namespace Prironor.DataModel.Common
{
    using Prironor.DataModel.BusinessFrame;
    using Prironor.DataModel.Request;
    using Prironor.DataModel.Rsponse;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows;

    public class SubInstruction : IRequest
    {
        /// <summary>
        /// These are public fields created once in the constructor; ConcurrentDictionary lets
        /// single add, update and lookup calls come from several threads without an outer lock.
        /// </summary>
        public ConcurrentDictionary<string, RspQryOrder> OrderDict;
        /// <summary>
        /// Two levels: each outer key owns its own inner dictionary, so callers must get or create
        /// that inner dictionary before adding to it.
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentDictionary<string, RspQryBusiness>> TradeDict;
        /// <summary>
        /// Each entry counts as one failure in FailAmount; storing under an existing key replaces
        /// the entry and does not raise the count.
        /// </summary>
        public ConcurrentDictionary<string, RspEntrust> FailDict;
        private string cmdId;
        private string userId;
        private int requestId;
        private int batchNo;
        /// <summary>
        /// These amounts are stored counters; nothing in this class updates them from OrderDict or
        /// TradeDict.
        /// </summary>
        private int orderAmount;
        private int tradeAmount;
        private int withDrawAmount;
        private CombinationType combType;
        private double weTime;
        private int pollingNum;
        /// <summary>
        /// Set only in the constructor and exposed through a getter alone, so the parent link
        /// cannot be changed later.
        /// </summary>
        private Prironor.DataModel.Common.Instruction parentIns;
        private List<ReqEntrustField> reqList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SubInstruction(Prironor.DataModel.Common.Instruction ins)
        {
            // The check must come first, because every later line and all pass-through properties
            // dereference the parent.
            if (ins == null)
            {
                // The message is looked up in the WPF application's resources, so this path needs
                // Application.Current and the ParentInstructionRequired key; FindResource throws
                // if the key is missing.
                throw new Exception(Application.Current.FindResource("ParentInstructionRequired").ToString());
            }
            this.parentIns = ins;
            this.ReqList = new List<ReqEntrustField>();
            this.OrderDict = new ConcurrentDictionary<string, RspQryOrder>();
            this.TradeDict = new ConcurrentDictionary<string, ConcurrentDictionary<string, RspQryBusiness>>();
            this.FailDict = new ConcurrentDictionary<string, RspEntrust>();
            this.WEtime = 6.0;
            this.ArbId = ins.ArbId;
            // UserId and CombType are copied once and do not follow later changes on the parent.
            this.UserId = ins.UserId;
            this.CombType = ins.CombType;
            // Concatenates the parent's CmdId with the number of children it already holds; e.g.
            // parent "C7" with two existing entries gives "C72", and the first child gets suffix
            // 0.
            this.CmdId = ins.CmdId + ins.SubInsDict.Count;
            // Registration must come after the id is built, because adding this entry raises
            // SubInsDict.Count; the indexer replaces any entry already under the same id.
            ins.SubInsDict[this.CmdId] = this;
        }

        /// <summary>
        /// Read from the parent on every get, so it matches the parent's current ArbId.
        /// </summary>
        public string ArbId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ParentIns.ArbId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string CmdId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.cmdId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.cmdId = value;
            }
        }

        public string CombArbCmdId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ParentIns.CombArbCmdId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public CombinationType CombType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.combType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.combType = value;
            }
        }

        public int BatchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.batchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.batchNo = value;
            }
        }

        /// <summary>
        /// AdditionalPrice and InstructionType have no setter on a sub-instruction and always
        /// reflect the parent.
        /// </summary>
        public PriceType AdditionalPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ParentIns.AdditionalPrice;
            }
        }

        /// <summary>
        /// Derived, not stored: the current number of FailDict entries, e.g. 3 after failures are
        /// recorded under three distinct keys.
        /// </summary>
        public int FailAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.FailDict.Count;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public InsType InstructionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ParentIns.InstructionType;
            }
        }

        public int OrderAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.orderAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.orderAmount = value;
            }
        }

        public Prironor.DataModel.Common.Instruction ParentIns
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.parentIns;
            }
        }

        public double Percent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.parentIns.Percent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public int PollingNum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.pollingNum;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.pollingNum = value;
            }
        }

        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestId = value;
            }
        }

        /// <summary>
        /// The setter lets callers replace the list outright, including with null; the
        /// constructor's empty list is only the starting value.
        /// </summary>
        public List<ReqEntrustField> ReqList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reqList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reqList = value;
            }
        }

        public int TradeAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tradeAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tradeAmount = value;
            }
        }

        public string UserId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userId = value;
            }
        }

        /// <summary>
        /// Starts at 6.0 from the constructor and can be overwritten with any value; no range is
        /// enforced.
        /// </summary>
        public double WEtime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.weTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.weTime = value;
            }
        }

        public int WithDrawAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.withDrawAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.withDrawAmount = value;
            }
        }
    }
}
