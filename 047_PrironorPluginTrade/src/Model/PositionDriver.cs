/*
 * Tracks, for one contract followed by one tracer, a target volume, the actual net position and
 * the gap between them, and asks the sync command manager to close that gap. The constructor takes
 * the starting net volume from the tracer's matching position and subscribes to the tracer's
 * position-change event, so later fills update NetVolume and Diff without a full recalculation.
 * CalculateTargetVolume multiplies the base volume by the tracer's multiple and by the exchange,
 * product and contract multiples, rounds the result and computes the gap. It sends a sync order
 * only when the filters allow this contract and the tracer is synced. ChangeBaseVolume stores a
 * new base volume and reruns the same calculation.
 */
using HSUCF.WPF.Core;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Prironor.Persistence;
using HSUCF.WPF.Controls;
using Prironor.Business;
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// Each setter raises a property-change notification so that bound views follow the values as
    /// CalculateTargetVolume and the position callback update them.
    /// </summary>
    public class PositionDriver : ObservableObject
    {
        /// <summary>
        /// 跟随的交易者
        /// </summary>
        private Tracer _tracer;
        public Tracer Tracer
        {
            get
            {
                return _tracer;
            }
            set
            {
                _tracer = value;
                RaisePropertyChanged(() => Tracer);
            }
        }

        /// <summary>
        /// 合约
        /// </summary>
        private RspQryHQSnapshot _contract;
        public RspQryHQSnapshot Contract
        {
            get
            {
                return _contract;
            }
            set
            {
                _contract = value;
                RaisePropertyChanged(() => Contract);
            }
        }


        /// <summary>
        /// 手数
        /// </summary>
        private int _volume;
        public int Volume
        {
            get
            {
                return _volume;
            }
            set
            {
                _volume = value;
                RaisePropertyChanged(() => Volume);
            }
        }


        private int _netVolume;
        public int NetVolume
        {
            get
            {
                return _netVolume;
            }
            set
            {
                // Unlike the other setters, this one raises no notification when the same value is
                // assigned again, so repeated position events with an unchanged net volume stay
                // quiet.
                if(_netVolume!=value)
                {
                    _netVolume = value;
                    RaisePropertyChanged(() => NetVolume);
                }               
            }
        }

        /// <summary>
        /// 基础手数
        /// </summary>
        private int _baseVolume;
        public int BaseVolume
        {
            get
            {
                return _baseVolume;
            }
            set
            {
                _baseVolume = value;
                RaisePropertyChanged(() => BaseVolume);
            }
        }


        /// <summary>
        /// 差异
        /// </summary>
        private int _diff;
        public int Diff
        {
            get
            {
                return _diff;
            }
            set
            {
                _diff = value;
                RaisePropertyChanged(() => Diff);
            }
        }


        /// <summary>
        /// 倍数
        /// </summary>
        private double _multiple;
        public double Multiple
        {
            get
            {
                return _multiple;
            }
            set
            {
                _multiple = value;
                RaisePropertyChanged(() => Multiple);
            }
        }

        /// <summary>
        /// 交易所开平仓过滤比例
        /// </summary>
       private double _exchangeMultiple;
       public double ExchangeMultiple
        {
            get
            {
                return _exchangeMultiple;
            }
            set
            {
                _exchangeMultiple = value;
                RaisePropertyChanged(() => ExchangeMultiple);
            }
        }

       /// <summary>
       /// 品种开平仓过滤比例
       /// </summary>
        private double _productMultiple;
        public double ProductMultiple
        {
            get
            {
                return _productMultiple;
            }
            set
            {
                _productMultiple = value;
                RaisePropertyChanged(() => ProductMultiple);
            }
        }


       /// <summary>
        /// 合约开平仓过滤比例
       /// </summary>
        private double _contractMultiple;
        public double ContractMultiple
        {
            get
            {
                return _contractMultiple;
            }
            set
            {
                _contractMultiple = value;
                RaisePropertyChanged(() => ContractMultiple);
            }
        }

        /// <summary>
        /// 为了界面反应快于心跳 和交易所保持一致 增加 PositionDriver的构造
        /// </summary>
        /// <param name="tracer"></param>
        /// <param name="contract"></param>
        /// <param name="baseVolume"></param>
        public PositionDriver(Tracer tracer, RspQryHQSnapshot contract, int baseVolume)
        {
            Tracer = tracer;
            Contract = contract;
            BaseVolume = baseVolume;

            // Positions are matched to the contract with ==. When the tracer holds no position for
            // it yet, NetVolume keeps its default of 0.
            var p = Tracer.Positions.FirstOrDefault(o => o.Contract == contract);
            if(p!=null)
            {
                NetVolume = p.NetVolume;
            }
            // Removing the handler before adding it leaves this instance's handler attached at
            // most once to the tracer's event.
            this.Tracer.OnPositionChanged -= OnPositionChanged;
            this.Tracer.OnPositionChanged += OnPositionChanged;
            
        }
        /// <summary>
        /// 持仓改变的回调 为了界面反应快于心跳 和交易所保持一致
        /// </summary>
        /// <param name="contract"></param>
        /// <param name="pst"></param>
        private void OnPositionChanged(RspQryHQSnapshot contract, TPosition pst)
        {
            // Events for other contracts are ignored. Diff is recomputed against the last Volume,
            // which only CalculateTargetVolume sets, so before the first calculation it is
            // measured against 0.
            if (Contract == contract)
            {
                NetVolume = pst.NetVolume;
                Diff = Volume - NetVolume;
            }
        }

        /// <summary>
        /// BaseVolume must be stored first because CalculateTargetVolume reads it.
        /// </summary>
        internal void ChangeBaseVolume(int t)
        {
            BaseVolume = t;
            CalculateTargetVolume();
        }


        /// <summary>
        /// 是否可以交易
        /// </summary>
        private bool _IsAllowTrading;
        /// <summary>
        /// Set by CalculateTargetVolume from the filters and the tracer's sync state, then replaced
        /// by the result of the sync call when one is made.
        /// </summary>
        public bool IsAllowTrading
        {
            get
            {
                return _IsAllowTrading;
            }
            set
            {
                _IsAllowTrading = value;
                RaisePropertyChanged(() => IsAllowTrading);
            }
        }

        /// <summary>
        /// 由跟单计算器统一调用
        /// </summary>
        internal void CalculateTargetVolume()
        {
            //交易所
            var eSet = this.Tracer.ExchangeFilters.FirstOrDefault(c => c.Exchange == Contract.ExchangeType);
            // An exchange with no filter gets the neutral multiple 1.0, so a missing setting never
            // scales the volume. The product and contract levels below follow the same rule.
            if(eSet!=null)
            {
                ExchangeMultiple = eSet.Multiple;
            }
            else
            {
                ExchangeMultiple = 1.0;
            }
            //品种
            var pSet = this.Tracer.ProductFilters.FirstOrDefault(c => c.Product == Contract.HqTypeCode);
            if (pSet != null)
            {
                ProductMultiple = pSet.Multiple;
            }
            else
            {
                ProductMultiple = 1.0;
            }
            //合约
            var cSet = this.Tracer.ContractFilters.FirstOrDefault(c => c.Code == Contract.Code && c.Exchange == Contract.ExchangeType);
            // The contract filter must match both the code and the exchange, unlike the other two
            // levels, which match on one field.
            if (cSet != null)
            {
                ContractMultiple = cSet.Multiple;
            }
            else
            {
                ContractMultiple = 1.0;
            }

            //交易者使用的倍数
            Multiple = this.Tracer.Multiple * ExchangeMultiple * ProductMultiple * ContractMultiple;

            //跟随者的计算公式
            Volume = (int)Math.Round(BaseVolume * Multiple);


            //差异手
            Diff = Volume - NetVolume;


            //是否可以交易
            IsAllowTrading = CalculateAllowTradingByFilter() && Tracer.IsSync;

            // Volume and Diff are already updated here, so a blocked contract still shows its gap.
            // Example: tracer multiple 2, exchange 0.5, no product filter (1.0), contract 1.5
            // gives Multiple 1.5; BaseVolume 3 gives 4.5, which Math.Round rounds to even, so
            // Volume is 4; with NetVolume 1, Diff is 3. Nothing is sent.
            if (!IsAllowTrading)
            {
                return;
            }

            //对下单器，下发指令
            NLogger.LogSysInfo(this.Tracer.User.AccountID + " 调整 手数 " + Contract.Code + " 持仓"+ NetVolume.ToString() + "调整为 " + this.Volume.ToString(), "");

            // The sync call's result overwrites IsAllowTrading, so a sync that returns false shows
            // the contract as not tradable.
            IsAllowTrading = SyncCmdManager.GetInstance().Sync(Tracer, Contract, NetVolume, Volume);
        }
        /// <summary>
        /// 计算是否可以交易
        /// </summary>
        private bool CalculateAllowTradingByFilter()
        {
            //优先以交易所设定
            if (this.Tracer.ExchangeFilters.Count > 0)
            {
                // Checks run from exchange to product to contract, and the first rejection returns
                // false. A level with no filters at all is skipped, so the Disable flags take
                // effect only once that level has at least one entry.
                var e = this.Tracer.ExchangeFilters.FirstOrDefault(c => c.Exchange == Contract.ExchangeType);
                if (e != null)
                {
                    if (!e.AllowTrade)
                    {
                        return false;
                    }
                }
                else
                {
                    // This exchange has no entry of its own, so it is rejected only when the
                    // tracer blocks every exchange it has not listed.
                    if (this.Tracer.DisableOtherExchanges)
                    {
                        return false;
                    }
                }
            }


            //其次 以品种设定为标准
            if (this.Tracer.ProductFilters.Count > 0)
            {
                var p = this.Tracer.ProductFilters.FirstOrDefault(c => c.Product == Contract.HqTypeCode);
                if (p != null)
                {
                    if (!p.AllowTrade)
                    {
                        return false;
                    }
                }
                else
                {
                    // This product has no entry, so the tracer's switch for unlisted products
                    // decides the result.
                    if (this.Tracer.DisableOtherProducts)
                    {
                        return false;
                    }
                }
            }

            //最后以合约为标准
            if (this.Tracer.ContractFilters.Count > 0)
            {
                var c = this.Tracer.ContractFilters.FirstOrDefault(o => o.Code == Contract.Code && o.Exchange == Contract.ExchangeType);
                if (c != null)
                {
                    if (!c.AllowTrade)
                    {
                        return false;
                    }
                }
                else
                {
                    // The same rule applies to unlisted contracts, matched on both code and
                    // exchange.
                    if (this.Tracer.DisableOtherContracts)
                    {
                        return false;
                    }
                }
            }

            // Reached only when no level rejected the contract, including when the tracer has no
            // filters at all.
            return true;
        }
       
    }
}
