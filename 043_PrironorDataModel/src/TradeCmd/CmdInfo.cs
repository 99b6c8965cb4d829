/*
 * Holds the state of one trade command: its order fields, fill counts, statuses, and trigger and
 * strategy text. It reports changes to listeners through INotifyPropertyChanged. Each property
 * setter compares the new value with its backing field; only when they differ does it store the
 * value and call OnPropertyChanged with a name string from I1fDOGwrbLV. The event accessors update
 * the shared handler field with lock-free compare-exchange loops, so concurrent subscriptions are
 * not lost. EntrustAmount and TradeAmount also recompute UnfilledAmount, and many backing fields
 * are public, so writing them directly skips both the notification and that recomputation.
 */
namespace Prironor.DataModel.TradeCmd
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using static s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY;

    public class CmdInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for the PropertyChanged event. It stays null until the first handler is
        /// added, and it is the only thing OnPropertyChanged checks and invokes.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedHandler;
        /// <summary>
        /// Public fields such as this one can be written without going through their properties.
        /// Such writes raise no PropertyChanged, and for entrustAmount or tradeAmount they leave
        /// unfilledAmount unchanged.
        /// </summary>
        public string exchangeType;
        private bool isServer;
        private string cmdId;
        public string code;
        private string triggerId;
        private string strategyKey;
        public char entrustBs;
        private char hedgeType;
        private char entrustKp;
        public double entrustPrice;
        public double entrustAmount;
        /// <summary>
        /// Both status fields start at the zero value of their enum types, because the constructor
        /// assigns nothing.
        /// </summary>
        public CmdRunStatus runStatus;
        public StrategyStatus strategyStatus;
        /// <summary>
        /// entrustDate and entrustTime are plain integers; this class stores and compares them but
        /// never parses or validates them.
        /// </summary>
        public int entrustDate;
        public int entrustTime;
        public string errorMssage;
        public int tradeAmount;
        public double tradePrice;
        public int cancelAmount;
        /// <summary>
        /// This equals entrustAmount minus tradeAmount, truncated to int, only right after
        /// EntrustAmount or TradeAmount changes through its property. UnfilledAmount can also be
        /// set directly, which overwrites that result until the next such change.
        /// </summary>
        public int unfilledAmount;
        private string remark;
        private int updateTime;
        private string triggerInfo;
        private string strategyInfo;
        public double newEntrustPrice;
        public double newEntrustAmount;
        private string strategyEntrustPrice;
        private string triggeringConditions;
        /// <summary>
        /// The length fields and byte arrays have no properties and raise no notifications. Nothing
        /// in this class sets them or compares a length with its array.
        /// </summary>
        public int TriggerParamLen;
        public byte[] TriggerParam;
        public int ExtraParamLen;
        public byte[] ExtraParam;

        /// <summary>
        /// The accessors read the current delegate, build a combined or reduced one, and publish it
        /// only if the field still holds what was read.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                PropertyChangedEventHandler original;
                // Snapshot of the current handler list. Delegates are immutable, so combining
                // creates a new list and leaves this one untouched.
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                do
                {
                    original = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(original, value);
                    // CompareExchange returns what the field held before the call. If another
                    // thread swapped in a different delegate in the meantime, that value differs
                    // from original and the loop retries against the newer list, so neither
                    // subscription is dropped.
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, original);
                }
                while (propertyChanged != original);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler original;
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                do
                {
                    original = propertyChanged;
                    // Delegate.Remove returns the list without the last occurrence of value. If
                    // value was never added, the result equals original and the exchange stores
                    // the same list again.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Remove(original, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, original);
                }
                while (propertyChanged != original);
            }
        }

        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread, so handlers run inside the
        /// setter that triggered them, before that setter returns. A null propertyName, the
        /// default, is passed through as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // The event args are allocated only when at least one handler is subscribed.
            if (this.propertyChangedHandler != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                this.propertyChangedHandler(this, args);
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
                // For strings, != compares contents rather than references. Assigning an equal
                // string built elsewhere raises no notification, and assigning null over null
                // counts as unchanged.
                if (value != this.cmdId)
                {
                    this.cmdId = value;
                    // The name passed to listeners is whatever I1fDOGwrbLV returns for this
                    // numeric key. Each property in this class uses a different key, so the
                    // reported name depends entirely on that lookup.
                    this.OnPropertyChanged(I1fDOGwrbLV(0x4f0));
                }
            }
        }

        public string ErrorMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Backed by the public field errorMssage, so a direct write to that field changes
                // what this returns without any notification.
                return this.errorMssage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.errorMssage)
                {
                    this.errorMssage = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x98a));
                }
            }
        }

        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.code;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.code)
                {
                    this.code = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0));
                }
            }
        }

        /// <summary>
        /// CancelAmount is stored independently: setting it does not recompute UnfilledAmount, and
        /// the recomputation in EntrustAmount and TradeAmount ignores it.
        /// </summary>
        public int CancelAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.cancelAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.cancelAmount)
                {
                    this.cancelAmount = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x9d8));
                }
            }
        }

        public string Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.remark)
                {
                    this.remark = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0xa40));
                }
            }
        }

        public int UnfilledAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.unfilledAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The EntrustAmount and TradeAmount setters call this setter. When the recomputed
                // value equals the stored one, no UnfilledAmount notification is sent.
                if (value != this.unfilledAmount)
                {
                    this.unfilledAmount = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x9f4));
                }
            }
        }

        public double NewEntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.newEntrustAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Doubles compare exactly, so 10.0 and 10.000000001 count as different and notify.
                // NaN never equals itself, so assigning NaN notifies every time, even when NaN is
                // already stored.
                if (value != this.newEntrustAmount)
                {
                    this.newEntrustAmount = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x8fc));
                }
            }
        }

        public double NewEntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.newEntrustPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.newEntrustPrice)
                {
                    this.newEntrustPrice = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x8da));
                }
            }
        }

        public bool IsServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isServer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.isServer)
                {
                    this.isServer = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x854));
                }
            }
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.exchangeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.exchangeType)
                {
                    this.exchangeType = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(12));
                }
            }
        }

        /// <summary>
        /// TradePrice plays no part in the UnfilledAmount recomputation; it is stored and announced
        /// like any other field.
        /// </summary>
        public double TradePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tradePrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.tradePrice)
                {
                    this.tradePrice = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x9c0));
                }
            }
        }

        public string StrategyEntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.strategyEntrustPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.strategyEntrustPrice)
                {
                    this.strategyEntrustPrice = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0xb32));
                }
            }
        }

        public string StrategyInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.strategyInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.strategyInfo)
                {
                    this.strategyInfo = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0xb16));
                }
            }
        }

        public string StrategyKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.strategyKey;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.strategyKey)
                {
                    this.strategyKey = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x886));
                }
            }
        }

        public string TriggerID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.triggerId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.triggerId)
                {
                    this.triggerId = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0xad0));
                }
            }
        }

        public string TriggerInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.triggerInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.triggerInfo)
                {
                    this.triggerInfo = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0xafc));
                }
            }
        }

        public string TriggeringConditions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.triggeringConditions;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.triggeringConditions)
                {
                    this.triggeringConditions = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0xb5e));
                }
            }
        }

        /// <summary>
        /// UpdateTime is not refreshed automatically when other properties change; it moves only
        /// when a caller sets it.
        /// </summary>
        public int UpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.updateTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.updateTime)
                {
                    this.updateTime = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0xa50));
                }
            }
        }

        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustBs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Chars compare by code unit. Because the field starts as '\0', the first
                // assignment of any other char always notifies.
                if (value != this.entrustBs)
                {
                    this.entrustBs = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x594));
                }
            }
        }

        public double EntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.entrustPrice)
                {
                    this.entrustPrice = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x5c8));
                }
            }
        }

        public double EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The recomputation always uses the current values of both entrustAmount and
                // tradeAmount. Setting the two in either order therefore leaves the same final
                // UnfilledAmount.
                if (value != this.entrustAmount)
                {
                    this.entrustAmount = value;
                    // Example: entrustAmount 100.7 and tradeAmount 30 give 70.7, which the int
                    // cast truncates toward zero to 70. If tradeAmount exceeds entrustAmount, the
                    // result is negative: 50 minus 80 gives -30.
                    this.UnfilledAmount = (int) (this.entrustAmount - ((double) this.tradeAmount));
                    // Listeners see the UnfilledAmount notification first, if that value changed,
                    // and the EntrustAmount notification second, because the derived value is
                    // assigned before this call.
                    this.OnPropertyChanged(I1fDOGwrbLV(0x5e4));
                }
            }
        }

        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.hedgeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.hedgeType)
                {
                    this.hedgeType = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x8c4));
                }
            }
        }

        public char EntrustKp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustKp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.entrustKp)
                {
                    this.entrustKp = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0xae6));
                }
            }
        }

        public CmdRunStatus RunStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.runStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Enum values compare by their underlying numbers, so any distinct member, named
                // or not, triggers a notification.
                if (value != this.runStatus)
                {
                    this.runStatus = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x93a));
                }
            }
        }

        public StrategyStatus StrategyStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.strategyStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.strategyStatus)
                {
                    this.strategyStatus = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x950));
                }
            }
        }

        public int EntrustDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.entrustDate)
                {
                    this.entrustDate = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x970));
                }
            }
        }

        public int EntrustTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.entrustTime)
                {
                    this.entrustTime = value;
                    this.OnPropertyChanged(I1fDOGwrbLV(0x66c));
                }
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
                // Notification order matches EntrustAmount: UnfilledAmount first if it changed,
                // then TradeAmount.
                if (value != this.tradeAmount)
                {
                    this.tradeAmount = value;
                    // Example: with entrustAmount 200, raising tradeAmount from 0 to 150 makes
                    // UnfilledAmount 50. A later set of EntrustAmount to 300 then makes it 150.
                    this.UnfilledAmount = (int) (this.entrustAmount - ((double) this.tradeAmount));
                    this.OnPropertyChanged(I1fDOGwrbLV(0x9a6));
                }
            }
        }

        /// <summary>
        /// Assigns nothing. Every string and array starts null, numeric and char fields start at
        /// zero, and no handler is subscribed until callers fill the object through its properties
        /// or public fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CmdInfo()
        {
        }
    }
}
