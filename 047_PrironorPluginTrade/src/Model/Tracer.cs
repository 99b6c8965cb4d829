/*
 * Tracks one user's fund figures and per-contract futures positions for display. The user
 * constructor, or Init after the parameterless constructor once User is set, reads the fund and
 * builds a filtered view over Positions. It then subscribes to fund and position notifications and
 * loads the current position records. Every position record, whether from that load or from a
 * notification, goes through UpdatePostion on the UI dispatcher. UpdatePostion keeps one TPosition
 * per quote snapshot in _positionDictionary, sets its long or short side, recomputes net volume,
 * refreshes the view and raises OnPositionChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows;
using System.Xml.Serialization;
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using HSUCF.WPF.Core;


// ReSharper disable once CheckNamespace
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 跟踪器定义
    /// </summary>
    [Serializable]
    public class Tracer : ObservableObject
    {
        #region 事件定义
        /// <summary>
        /// Handlers receive the quote snapshot that keys the position and the TPosition just
        /// updated.
        /// </summary>
        public delegate void OnPositionChangedHandler(RspQryHQSnapshot contract, TPosition tPosition);
        #endregion 事件转发

        #region 字段定义
        /// <summary>
        /// These three flags are only stored here and raise change notification; nothing in this
        /// class reads them.
        /// </summary>
        private bool _disableOtherExchanges;
        private bool _disableOtherProducts;
        private bool _disableOtherContracts;
        private ObservableCollection<ExchangeFilter> _exchangeFilters;
        private ObservableCollection<ProductFilter> _productFilters;
        private ObservableCollection<ContractFilter> _contractFilters;
        private RspFutuQryFund _fund;
        private ObservableCollection<TPosition> _positions;
        /// <summary>
        /// Default view of the current Positions collection; its filter hides rows whose volumes
        /// are all zero.
        /// </summary>
        private ICollectionView _positionView;
        private bool _isSync;
        private UserBase _user;
        private double _multiple;
        #endregion 字段定义

        #region 属性定义

        /// <summary>
        /// 基金持仓变化事件
        /// </summary>
        public event OnPositionChangedHandler OnPositionChanged;


        #endregion 属性定义

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Tracer(UserBase user)
        {
            // Set first because the fund query and InitPosition below both read User.
            User = user;
            ExchangeFilters = new ObservableCollection<ExchangeFilter>();
            ProductFilters = new ObservableCollection<ProductFilter>();
            ContractFilters = new ObservableCollection<ContractFilter>();

            DisableOtherExchanges = false;
            DisableOtherProducts = false;
            DisableOtherContracts = false;

            Fund = ClientService.GetInstance().GetFutuFundInfoByUserBase(User, "default");
            Positions = new ObservableCollection<TPosition>();

            // Because this is the default view, bindings to Positions share the filter. A row with
            // long 0, short 0 and net 0 is hidden, while long 2, short 2 and net 0 stays shown.
            _positionView = CollectionViewSource.GetDefaultView(Positions);
            _positionView.Filter = obj =>
                {
                    TPosition position = obj as TPosition;
                    if (position == null)
                        return false;
                    bool result = !(position.NetVolume == 0 && position.LongVolume == 0 && position.ShortVolume == 0);
                    return result;
                };


            // Removing before adding leaves a single subscription if the same instance subscribes
            // again; on a new instance the removals find nothing.
            ClientService.GetInstance().RspFutuQryFundNotify -= RspFutuQryFundNotifyHandler;
            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify -= OnRtnCalcInvestorPositionNotifyHandler;

            ClientService.GetInstance().RspFutuQryFundNotify += RspFutuQryFundNotifyHandler;
            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify += OnRtnCalcInvestorPositionNotifyHandler;

            // Runs after subscribing, so a notification arriving during the load still reaches
            // UpdatePostion.
            InitPosition();
        }

        /// <summary>
        /// Leaves User, the filter lists, Positions and the view unset; User must be assigned
        /// before Init, which reads it.
        /// </summary>
        public Tracer()
        {
            
        }
        #endregion 构造函数
        /// <summary>
        /// Init rebuilds Positions and its view from the rows already kept in _positionDictionary,
        /// so entries left from an earlier call stay in the new collection.
        /// </summary>
        public void Init()
        {
            Fund = ClientService.GetInstance().GetFutuFundInfoByUserBase(User, "default");
            ClientService.GetInstance().RspFutuQryFundNotify -= RspFutuQryFundNotifyHandler;
            ClientService.GetInstance().RspFutuQryFundNotify += RspFutuQryFundNotifyHandler;
            // The lock keeps the copy consistent with UpdatePostion, which changes the dictionary
            // under the same lock.
            lock (_positionDictionary)
            {
                // A fresh collection is built from the rows already tracked, so Init keeps earlier
                // positions instead of starting empty.
                Positions = new ObservableCollection<TPosition>(_positionDictionary.Values);
            }
            // The new collection gets its own default view, so the zero-volume filter has to be
            // set again.
            _positionView = CollectionViewSource.GetDefaultView(Positions);
            _positionView.Filter = obj =>
                {
                    TPosition position = obj as TPosition;
                    if (position == null)
                        return false;
                    bool result = !(position.NetVolume == 0 && position.LongVolume == 0 && position.ShortVolume == 0);
                    return result;
                };

            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify -= OnRtnCalcInvestorPositionNotifyHandler;
            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify += OnRtnCalcInvestorPositionNotifyHandler;

            InitPosition();
        }

        /// <summary>
        /// 初始化持仓
        /// </summary>
        private void InitPosition()
        {
            // The service fills this list with the records for this user's operator number and
            // account.
            List<CalcInvestorPosition> list = new List<CalcInvestorPosition>();
            TradeCalcService.GetInstance().GetCalcInvestorPosition(User.OperatorNo, User.AccountID, list);
            foreach (var position in list)
            {
                // Each record is dispatched separately, so OnPositionChanged fires once per
                // record.
                UpdatePostion(position); 
            }
        }
        #region 属性定义
        /// <summary>
        /// 禁用其他交易所合约
        /// </summary>
        public bool DisableOtherExchanges
        {
            get { return _disableOtherExchanges; }
            set
            {
                _disableOtherExchanges = value;
                RaisePropertyChanged(()=>DisableOtherExchanges);
            }
        }
        

        /// <summary>
        /// 禁用其他品种合约
        /// </summary>
        public bool DisableOtherProducts
        {
            get { return _disableOtherProducts; }
            set
            {
                _disableOtherProducts = value;
                RaisePropertyChanged(() => DisableOtherProducts);
            }
        }

        /// <summary>
        /// 禁用其他合约
        /// </summary>
        public bool DisableOtherContracts
        {
            get { return _disableOtherContracts; }
            set
            {
                _disableOtherContracts = value;
                RaisePropertyChanged(() => DisableOtherContracts);
            }
        }

        /// <summary>
        /// 交易所列
        /// </summary>
        public ObservableCollection<ExchangeFilter> ExchangeFilters
        {
            get { return _exchangeFilters; }
            // Unlike the flag properties, these setters raise no change notification.
            set { _exchangeFilters = value; }
        }

        /// <summary>
        /// 品种列
        /// </summary>
        public ObservableCollection<ProductFilter> ProductFilters
        {
            get { return _productFilters; }
            set { _productFilters = value; }
        }
       

        /// <summary>
        /// 合约列
        /// </summary>
        public ObservableCollection<ContractFilter> ContractFilters
        {
            get { return _contractFilters; }
            set { _contractFilters = value; }
        }

        /// <summary>
        /// API通知资金回调
        /// </summary>
        /// <param name="rspFutuQryFund"></param>
        private void RspFutuQryFundNotifyHandler(RspFutuQryFund rspFutuQryFund, UserBase user)
        {
            // Notifications for other users are ignored, so several trackers can share the service
            // event.
            if (user == User)
            {
                Fund = rspFutuQryFund;
            }
        }

        /// <summary>
        /// 基金实时资产信息
        /// </summary>
        [XmlIgnore]
        public RspFutuQryFund Fund
        {
            get { return _fund; }
            set
            {
                _fund = value;
                RaisePropertyChanged(() => Fund);
            }
        }

        /// <summary>
        /// One TPosition per key. A contract keeps a single row only while GetLastHQ returns a key
        /// equal to the earlier one.
        /// </summary>
        private Dictionary<RspQryHQSnapshot, TPosition> _positionDictionary = new Dictionary<RspQryHQSnapshot, TPosition>();
        
        /// <summary>
        /// 持仓更新事件
        /// </summary>
        /// <param name="position"></param>
        private void OnRtnCalcInvestorPositionNotifyHandler(CalcInvestorPosition position)
        {
            // Both the account and the operator number must match; a record matching only one is
            // dropped.
            if (position.FundAccount == User.AccountID && position.OperatorNo == User.OperatorNo)
            {
                UpdatePostion(position);
            }
        }

        /// <summary>
        /// 更新持仓数据
        /// </summary>
        /// <param name="position"></param>
        private void UpdatePostion(CalcInvestorPosition position)
        {
            // Invoke waits until the UI thread has run the update, so Positions and its view are
            // only changed on that thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                //需要锁定，因为position对象来自于多线程，在外部强制刷新时已将对象强制拷贝，此时调用会出异常
                lock (_positionDictionary)
                {
                    var contract = PublicDataService.GetInstance().GetLastHQ(position.InstrumentID, position.ExchangeID);
                    // Without a quote snapshot for the instrument and exchange, the record is
                    // dropped and no row is created.
                    if (contract != null)
                    {
                        // The first record for a contract creates the TPosition and adds it to
                        // both the dictionary and Positions, so the two stay paired.
                        if (!_positionDictionary.ContainsKey(contract))
                        {
                            var tPosition = new TPosition(contract);
                            _positionDictionary.Add(contract, tPosition);
                            Positions.Add(tPosition);
                        }
                        // Direction '1' writes the long side; any other value writes the short
                        // side. Each record replaces one side and leaves the other as it was.
                        if (position.Direction == '1')
                        {
                            _positionDictionary[contract].LongVolume = position.Position;
                        }
                        else
                        {
                            _positionDictionary[contract].ShortVolume = position.Position;
                        }

                        // Example: a long record of 5 followed by a short record of 3 gives net 5
                        // - 3 = 2.
                        _positionDictionary[contract].NetVolume = _positionDictionary[contract].LongVolume -
                                                                  _positionDictionary[contract].ShortVolume;

                        // Re-runs the filter so a row whose volumes all dropped to zero
                        // disappears, or reappears once it has volume again.
                        _positionView.Refresh();
                        // Copied to a local before the null check; handlers run inside the lock on
                        // the UI thread.
                        var handler = OnPositionChanged;
                        if (handler != null)
                            handler(contract, _positionDictionary[contract]);
                    }
                }
            }));
        }

        /// <summary>
        /// 持仓数据
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<TPosition> Positions
        {
            get { return _positions; }
            set { _positions = value; }
        }

        /// <summary>
        /// 同步状态
        /// </summary>
        public bool IsSync
        {
            get { return _isSync; }
            set
            {
                // Stored and raised only; nothing in this class reads IsSync or Multiple.
                _isSync = value;
                RaisePropertyChanged(() => IsSync);
            }
        }

        /// <summary>
        /// 资产主人
        /// </summary>
        public UserBase User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }

        /// <summary>
        /// 资产倍数
        /// </summary>
        public double Multiple
        {
            get { return _multiple; }
            set
            {
                _multiple = value;
                RaisePropertyChanged(() => Multiple);
            }
        }

        #endregion 属性定义
    }
}
