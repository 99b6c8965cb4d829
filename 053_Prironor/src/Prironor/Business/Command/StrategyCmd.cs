/*
 * Strategy is a container that holds StrategyCmd objects keyed by their number, along with hold
 * and signal dictionaries; StrategyCmd is one order-producing unit that must be created with a
 * Strategy parent. A StrategyCmd's constructor takes the next number from Misc.PubStrategyNo and
 * registers itself in the parent's StrategyDict, so creating one is enough to make it visible
 * through the parent. Each StrategyCmd also keeps its own holds, one open signal, a list of close
 * signals, the instructions it produced, and a string-keyed table of EnbleBusFlag entries that
 * record whether an operation may proceed and the amounts involved.
 */
using System;
using System.Collections.Generic;
using Prironor.Business.Command;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System.Runtime.CompilerServices;
using Prironor.Common.Utilities;
using HSUCF.WPF.Core;

namespace Prironor.Business.Command
{
    //--------------------------------------------------------------------
    /// <summary>
    /// 策略（特殊）
    /// </summary>
    public class Strategy
    {
        /// <summary>
        /// All three dictionaries start empty so callers can add entries at once; the public
        /// setters can later replace them, including with null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Strategy()
        {
            this.StrategyDict = new Dictionary<int, StrategyCmd>();
            this.HoldDict = new Dictionary<string, RspQryHold>();
            this.SignalDict = new Dictionary<int, Signal>();
        }
        /// <summary>
        /// 策略名称
        /// </summary>
        private string name;
        /// <summary>
        /// 策略名称
        /// </summary>
        public string StrategyName
        {
            // Null until assigned; nothing in this class sets a name.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.name = value; }
        }

        /// <summary>
        /// 策略列表
        /// 所有下单过程命令，包括非策略自动交易的命令。用在非命令行手动发令进行其他处理。
        /// </summary>
        private Dictionary<int, StrategyCmd> m_strategyDict;
        /// <summary>
        /// 策略列表
        /// </summary>
        public Dictionary<int, StrategyCmd> StrategyDict
        {
            // Returns the live dictionary, not a copy, and StrategyCmd's constructor writes into
            // it through this getter.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.m_strategyDict; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.m_strategyDict = value; }
        }
        //持仓字典
        private Dictionary<string, RspQryHold> m_holdDict;
        /// <summary>
        /// 持仓字典
        /// </summary>
        public Dictionary<string, RspQryHold> HoldDict
        {
            // This table is separate from each StrategyCmd's own HoldDict; nothing here keeps the
            // two in step.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_holdDict; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_holdDict = value; }
        }
        //当前所有的策略信号
        private Dictionary<int, Signal> m_signalDict;
        /// <summary>
        /// 当前所有的策略信号
        /// </summary>
        public Dictionary<int, Signal> SignalDict
        {
            // Keyed by int, as StrategyDict is, but no code here links a signal key to a strategy
            // number.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_signalDict; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_signalDict = value; }
        }
    }

    //--------------------------------------------------------------------
    /// <summary>
    /// 策略(普通)
    /// </summary>
    public class StrategyCmd
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StrategyCmd(Strategy parent)
        {
            // The check comes before any other work, so a null parent throws without using up a
            // number from Misc.PubStrategyNo.
            if (parent == null)
            {
                throw new Exception(ResourceUtility.LoadString("$ErrorMessage$Cmd.CommandError001"));
            }
            this.StrategyParent = parent;
            this.HoldDict = new Dictionary<string, RspQryHold>();
            this.CloseSignal = new List<Signal>();
            this.InsList = new List<Prironor.DataModel.Common.Instruction>();
            // Takes a number from the shared counter in Misc; every StrategyCmd built in this
            // process gets the next integer, whatever its parent.
            this.StrategyNo = Misc.PubStrategyNo;
            // Starts with an empty flag table so GetEnableFlags returns a dictionary rather than
            // null until someone replaces it.
            this.SetEnableFlags(new Dictionary<string, Prironor.Business.Command.EnbleBusFlag>());
            // Registration is the last step, so the command is fully initialized when the parent
            // can see it; the indexer replaces any entry already under this number instead of
            // throwing as Add would.
            parent.StrategyDict[this.StrategyNo] = this;
        }
        /// <summary>
        /// 策略编号
        /// </summary>
        private int strategyNo;
        /// <summary>
        /// 策略编号
        /// </summary>
        public int StrategyNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return strategyNo; }
            // Changing the number later does not re-key the parent's StrategyDict; the entry stays
            // under the number given at construction.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { strategyNo = value; }
        }
        /// <summary>
        /// 策略类型
        /// </summary>
        private string strategyType;
        /// <summary>
        /// 策略类型
        /// </summary>
        public string StrategyType
        {
            // Null until assigned; the constructor does not set a type.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return strategyType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { strategyType = value; }
        }
        /// <summary>
        /// 父辈策略
        /// </summary>
        private Strategy strategyParent;
        /// <summary>
        /// 父辈策略
        /// </summary>
        public Strategy StrategyParent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return strategyParent; }
            // Assigning a different parent does not remove this command from the old parent's
            // StrategyDict or add it to the new one.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { strategyParent = value; }
        }

        //持仓字典
        private Dictionary<string, RspQryHold> holdDict;
        /// <summary>
        /// 持仓字典
        /// </summary>
        public Dictionary<string, RspQryHold> HoldDict
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return holdDict; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { holdDict = value; }
        }
        //开仓信号字典
        private Signal openSignal;
        /// <summary>
        /// 开仓信号字典
        /// </summary>
        public Signal OpenSignal
        {
            // Unlike CloseSignal, this is a single signal and stays null until set.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return openSignal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { openSignal = value; }
        }
        //平仓信号字典
        private List<Signal> closeSignal;
        /// <summary>
        /// 平仓信号字典
        /// </summary>
        public List<Signal> CloseSignal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return closeSignal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { closeSignal = value; }
        }

        //一个策略引起的多个命令
        private List<Instruction> insList;
        /// <summary>
        /// 一个策略引起的多个命令
        /// </summary>
        public List<Instruction> InsList
        {
            // The constructor starts this empty, so callers can append instructions without a null
            // check.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return insList; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { insList = value; }
        }

        /// <summary>
        /// Reached only through GetEnableFlags and SetEnableFlags, which are internal, so code
        /// outside this assembly cannot see or replace the table.
        /// </summary>
        private Dictionary<string, EnbleBusFlag> operate_Flag;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Dictionary<string, EnbleBusFlag> GetEnableFlags()
        {
            return operate_Flag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetEnableFlags(Dictionary<string, EnbleBusFlag> value)
        {
            operate_Flag = value;
        }
    }

    /// <summary>
    /// 添加一个处理是否可以操作的标志
    /// </summary>
    public class EnbleBusFlag
    {
        /// <summary>
        /// 是否可以操作标志
        /// </summary>
        public bool isDealEnble;
        /// <summary>
        /// 操作数量
        /// </summary>
        public int BussAmount;
        /// <summary>
        /// 上次经过风控的数量
        /// </summary>
        public int OldBussAmount;
    }
}
