/*
 * Drives a 3D implied-volatility surface for one selected underlying, drawn as one slice per
 * expiry of strike (or delta) against volatility. In live mode, OnCallIndexChanged and
 * OnCallIndexChangedDelta read the TradeUtility market snapshot and the lookup tables passed to
 * the constructor, and a System.Timers.Timer redraws them at the interval chosen from TimeModels.
 * In history mode (IsHistoryFlag non-zero), initHistoryData reads each underlying's trading dates
 * and minutes from Redis. UpdateHistoryDateCollection then loads the quotations of currentDate
 * into per-minute dictionaries backed by a small cache, and the plane chart draws the minute held
 * in currentMinute. LoadedCommand must run first: it selects the first option and refresh time,
 * draws, and starts the timer, and the selection commands then resubscribe quotes and redraw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using OptionsCommonLibs;
using Quote.DataAccessCenter.CommonTypes.FutureOptionTypes;
using Quote.DataAccessCenter.CommonTypes.GeneralOptionTypes;
using Newtonsoft.Json;
using OptionsVolatilityIndex;
using RedisDBAccess.RedisCRUD;
using System.Threading;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// 期权波动率3D
    /// </summary>
    public class OptionVolatilitySmile3DMaxViewModel : HSUCF.WPF.Core.ViewModelBase
    {
        #region 初始化变量

        /// <summary>
        /// 历史数据下载状态
        /// </summary>
        private int initPageFlag = 1;

        /// <summary>
        /// Redis key prefix; followed by a stock code, it names the JSON map of trading date to
        /// that day's minute list that initHistoryData reads.
        /// </summary>
        public string trading_date_ = "trading_date_";
        /// <summary>
        /// Redis key prefix for one minute's quotations, completed as prefix + stock code + "_" +
        /// yyyy-MM-dd + ":" + minute, with the colons in the minute turned into slashes.
        /// </summary>
        public string option_history_quotation_ = "option_history_quotation_";
        /// <summary>
        /// Stock code to its list of trading dates, filled alongside dateKeyValueMinutesDic in
        /// initHistoryData.
        /// </summary>
        public Dictionary<string, List<string>> stockDates = new Dictionary<string, List<string>>();
        /// <summary>
        /// Minute strings of the selected stock on currentDate, in stored order; set to an empty
        /// list when that date is not among the stock's trading dates.
        /// </summary>
        public List<string> curreentMinutes = new List<string>();
        /// <summary>
        /// Stock code to a map of yyyy-MM-dd date to that day's minute list.
        /// </summary>
        public Dictionary<string, Dictionary<string, List<string>>> dateKeyValueMinutesDic = new Dictionary<string, Dictionary<string, List<string>>>();
        /// <summary>
        /// History working data for the selected stock on currentDate only: minute key (colons as
        /// slashes) to expiry date to that minute's option records.
        /// </summary>
        public Dictionary<string, Dictionary<string, List<RedisDataModel>>> minuteKeyDateKeyValueModelsDic = new Dictionary<string, Dictionary<string, List<RedisDataModel>>>();
        /// <summary>
        /// Per-day minute maps keyed by stock code + "_" + yyyy-MM-dd; UpdateHistoryDateCollection
        /// empties it completely once it holds ten entries.
        /// </summary>
        public Dictionary<string, Dictionary<string, Dictionary<string, List<RedisDataModel>>>> minuteKeyDateKeyValueModelsDicCache = new Dictionary<string, Dictionary<string, Dictionary<string, List<RedisDataModel>>>>();

        /// <summary>
        /// 图表展示类型
        /// 1:平面
        /// 2:Delta
        /// </summary>
        public int chartType = 1;

        /// <summary>
        /// 0 selects live market data; any other value makes the plane chart draw history data and
        /// leaves the delta chart empty.
        /// </summary>
        public int IsHistoryFlag;

        /// <summary>
        /// Raises Elapsed on a thread-pool thread; its handler is attached in SetTimer.
        /// </summary>
        public System.Timers.Timer dispatcherTimer = new System.Timers.Timer();

        /// <summary>
        /// Which IV feeds the plane chart: 0 uses put IV at or below the at-the-money strike and
        /// call IV above it, 1 uses calls only, and any other value uses puts only.
        /// </summary>
        public int callOrPut = 0;

        /// <summary>
        /// Which leg the delta chart uses: 1 for calls, any other value for puts.
        /// </summary>
        public int callOrPutDelta = 1;

        /// <summary>
        /// Keyed by stock code + "_" + expiry date, giving the call/put pairs of that expiry;
        /// supplied through the constructor.
        /// </summary>
        public Dictionary<string, List<SmileModel>> allOptionDictionary = new Dictionary<string, List<SmileModel>>();

        /// <summary>
        /// Stock code to all its strikes, searched for the at-the-money strike in live mode.
        /// </summary>
        public Dictionary<string, List<double>> allStrikePriceDic = new Dictionary<string, List<double>>();

        /// <summary>
        /// Keyed by OptionSimpleName rather than StockCode; gives the option codes to subscribe.
        /// </summary>
        public Dictionary<string, List<string>> allOptionCodeDictionary = new Dictionary<string, List<string>>();

        /// <summary>
        /// Stock code to its expiry date strings; each date, joined to the code with "_", keys
        /// allOptionDictionary.
        /// </summary>
        public Dictionary<string, List<string>> optionDateDictionary;

        /// <summary>
        /// Trading day whose history is loaded; every lookup formats it as yyyy-MM-dd.
        /// </summary>
        public DateTime currentDate = DateTime.Today;

        /// <summary>
        /// History minute being drawn, with colons already replaced by slashes so it matches the
        /// keys of minuteKeyDateKeyValueModelsDic.
        /// </summary>
        public string currentMinute = "";

        #endregion

        /// <summary>
        /// Plane-chart slices, one per expiry; each rebuild assigns a new collection instead of
        /// editing the old one.
        /// </summary>
        public ObservableCollection<Option3DModel> Data { get { return GetValue<ObservableCollection<Option3DModel>>(() => Data); } set { SetValue(() => Data, value); } }

        /// <summary>
        /// Delta-chart slices; an early return in OnCallIndexChangedDelta leaves the previous
        /// collection in place.
        /// </summary>
        public ObservableCollection<Option3DModel> DataDelta { get { return GetValue<ObservableCollection<Option3DModel>>(() => DataDelta); } set { SetValue(() => DataDelta, value); } }

        public ObservableCollection<TimeModel> TimeModels { get { return GetValue<ObservableCollection<TimeModel>>(() => TimeModels); } set { SetValue(() => TimeModels, value); } }

        /// <summary>
        /// Its Time is the refresh interval in seconds.
        /// </summary>
        public TimeModel SelectedTime { get { return GetValue<TimeModel>(() => SelectedTime); } set { SetValue(() => SelectedTime, value); } }

        public int collectionCount { get { return GetValue<int>(() => collectionCount); } set { SetValue(() => collectionCount, value); } }

        public string DayCacheContent { get { return GetValue<string>(() => DayCacheContent); } set { SetValue(() => DayCacheContent, value); } }

        /// <summary>
        /// Underlying price taken from the last expiry processed for the drawn history minute;
        /// shows "--" until history is drawn.
        /// </summary>
        public string historyETFPrice { get { return GetValue<string>(() => historyETFPrice); } set { SetValue(() => historyETFPrice, value); } }

        #region 期权切换

        public ObservableCollection<OptionModel> OptionModels { get { return GetValue<ObservableCollection<OptionModel>>(() => OptionModels); } set { SetValue(() => OptionModels, value); } }

        /// <summary>
        /// 用户选择Option期权更改代码
        /// </summary>
        public OptionModel SelectedOptionModel { get { return GetValue<OptionModel>(() => SelectedOptionModel); } set { SetValue(() => SelectedOptionModel, value); } }

        /// <summary>
        /// Receives the list index from the view; -1, meaning no selection, is ignored.
        /// </summary>
        public ICommand OptionModelSelectionChanged
        {
            get
            {
                return new HSUCF.WPF.Core.RelayCommand<int>(
                    (index) =>
                    {
                        if (index > -1)
                        {
                            SelectedOptionModel = OptionModels[index];

                            // Resubscribes quotes to the new underlying's option codes before the
                            // chart is redrawn.
                            subMarket(true);

                            if (chartType == 1 && IsHistoryFlag == 0)
                            {
                                OnCallIndexChanged();
                            }
                            else if (chartType == 2 && IsHistoryFlag == 0)
                            {
                                OnCallIndexChangedDelta();
                            }
                            else
                            {
                                // The history path reloads the selected underlying's minutes and then
                                // redraws; in delta mode this produces an empty chart.
                                UpdateHistoryDateCollection();
                            }
                        }
                    });
            }
        }

        public ICommand TimeModelSelectionChanged
        {
            get
            {
                return new HSUCF.WPF.Core.RelayCommand<int>(
                    (index) =>
                    {
                        if (index > -1)
                        {
                            SelectedTime = TimeModels[index];
                            // Seconds to milliseconds, e.g. a Time of 5 gives 5000 ms between
                            // redraws.
                            dispatcherTimer.Interval = SelectedTime.Time * 1000;
                        }
                    });
            }
        }

        /// <summary>
        /// Runs its body only once, because initPageFlag becomes 2 afterwards, so later Loaded
        /// events only resubscribe. InitSelectedOptionModel must run before SetTimer, which reads
        /// SelectedTime.
        /// </summary>
        private void InitPage()
        {
            if (initPageFlag == 1)
            {
                DayCacheContent = "正在下载...";
                historyETFPrice = "--";
                collectionCount = 240;
                InitSelectedOptionModel();
                // Draws before LoadedCommand calls subMarket(true), so this first chart uses
                // whatever market data TradeUtility already holds.
                OnCallIndexChanged();
                SetTimer();
                initPageFlag = 2;//设置页面初始化完成
            }
        }
        #endregion


        public ICommand LoadedCommand
        {
            get
            {
                return new HSUCF.WPF.Core.RelayCommand(
                    () =>
                    {
                        // InitPage runs before subscribing, so the first subscription uses the
                        // option that InitPage has just selected.
                        InitPage();
                        subMarket(true);
                    });
            }
        }

        public ICommand UnloadedCommand
        {
            get
            {
                return new HSUCF.WPF.Core.RelayCommand(
                    () =>
                    {
                        // Sends the same filter Id with an empty code list.
                        subMarket(false);
                    });
            }
        }

        /// <summary>
        /// 订阅行情
        /// </summary>
        private void subMarket(bool flag)
        {
            List<string> optionCodes = new List<string>();
            if (flag)
            {
                // With flag true, SelectedOptionModel must be set and its OptionSimpleName must be
                // a key here, or this throws; with flag false the empty list is sent.
                optionCodes = allOptionCodeDictionary[SelectedOptionModel.OptionSimpleName];
            }
            CommonDataInterfaceCenter.CommonOptionMarketFilter optionMarketFilter = new CommonDataInterfaceCenter.CommonOptionMarketFilter()
            {
                Id = "OptionVolatilitySmile3DMaxViewModelsubMarket",
                Optionlist = optionCodes
            };
            TradeUtility.getInstance().GetAllOptionMarketByFilter(optionMarketFilter);

        }
        /// <summary>
        /// 先把所有的交易日 和对应的缓存数据下载下来 用于历史数据的查询
        /// </summary>
        /// 
        public void initHistoryData()
        {
            // Each underlying is read from Redis at most once, because codes already present in
            // either map are skipped; calling this again loads only new ones.
            foreach (OptionModel optionModel in OptionModels)
            {
                if (!stockDates.ContainsKey(optionModel.StockCode) && !dateKeyValueMinutesDic.ContainsKey(optionModel.StockCode))
                {
                    try
                    {
                        // The stored value is a JSON map of yyyy-MM-dd date to that day's minute
                        // strings, and its keys become the date list.
                        Dictionary<string, List<string>> caches = RedisTool.Instance.Get<string>(trading_date_ + optionModel.StockCode).DeserializeStringToDictionary<string, List<string>>();
                        List<string> dates = new List<string>();
                        foreach (string date in caches.Keys)
                        {
                            dates.Add(date);
                        }
                        dateKeyValueMinutesDic.Add(optionModel.StockCode, caches);
                        stockDates.Add(optionModel.StockCode, dates);

                    }
                    catch(Exception e)
                    {
                        // A failing underlying is skipped; the rest still load.
                        continue;
                    }

                }

            }
            // Loads currentDate's minutes for the selected underlying and redraws.
            UpdateHistoryDateCollection();
        }

        /// <summary>
        /// Returns the element of origList nearest to num, or 0 for an empty list. It sorts the
        /// absolute distances, takes the smallest, then scans origList in its own order for the
        /// first element at that distance, so a tie goes to the earlier element. E.g. strikes [2.5,
        /// 2.6, 2.7] with num 2.63 give distances of about 0.13, 0.03 and 0.07, and the minimum of
        /// 0.03 matches 2.6.
        /// </summary>
        private double findNumsOne(List<double> origList, double num)
        {
            double[] origArr = origList.ToArray();
            double[] preArr = new double[origList.Count];
            int nums = 1;
            for (int i = 0; i <= origArr.Length - 1; i++)
            {
                if (origArr[i] >= num)
                {
                    preArr[i] = origArr[i] - num;
                }
                else
                {
                    preArr[i] = num - origArr[i];
                }

            }
            Array.Sort(preArr);
            for (int i = 0; i < origArr.Length; i++)
            {
                // nums is 1, so only preArr[0], the smallest distance, is ever compared.
                for (int j = 0; j < nums; j++)
                {
                    // Exact equality works because preArr holds the result of this same
                    // subtraction.
                    if (origArr[i] - num == preArr[j] || num - origArr[i] == preArr[j])
                    {
                        return origArr[i];
                    }

                }
            }
            return 0;
        }
        /// <summary>
        /// Delta图表模型数据
        /// </summary>
        public void OnCallIndexChangedDelta()
        {
            
            // Builds one slice per expiry of the selected underlying, with delta on the strike
            // axis and the chosen leg's yinBo as the value. Outside live mode nothing is built,
            // and DataDelta becomes empty.
            ObservableCollection<Option3DModel> data1 = new ObservableCollection<Option3DModel>();
            if (IsHistoryFlag == 0)//非历史数据
            {
                //获取期权代码的日期数据
                List<string> dates = optionDateDictionary[SelectedOptionModel.StockCode];
                //获取期权的行情数据
                Dictionary<string, CommonDataInterfaceCenter.CommonMarketInfo> allMarketInfo = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketData();

                // Slices follow the order of the stock's expiry list.
                foreach (string item in dates)
                {
                    //所有当前时间的期权和行权价格信息
                    List<SmileModel> allOptions = allOptionDictionary[SelectedOptionModel.StockCode + "_" + item];
                    //过滤IV等于空的情况
                    List<OptionTCode> optionTCodes = new List<OptionTCode>();
                    
                    Dictionary<string, CommonDataInterfaceCenter.CommonMarketInfo> callIVDataDict = new Dictionary<string, CommonDataInterfaceCenter.CommonMarketInfo>();
                    Dictionary<string, CommonDataInterfaceCenter.CommonMarketInfo> putIVDataDict = new Dictionary<string, CommonDataInterfaceCenter.CommonMarketInfo>();
                    // Options are keyed by their delta string, so the first option seen for each
                    // distinct delta is kept and later ones with the same text are dropped.
                    foreach (SmileModel sm in allOptions)
                    {
                        if (callOrPutDelta == 1)
                        {
                            // Throws if an option code has no entry in the market snapshot.
                            CommonDataInterfaceCenter.CommonMarketInfo info = allMarketInfo[sm.CallOptionCode];
                            if (!callIVDataDict.ContainsKey(info.delta))
                            {
                                callIVDataDict.Add(info.delta, info);
                            }
                        }
                        else
                        {
                            CommonDataInterfaceCenter.CommonMarketInfo info = allMarketInfo[sm.PutOptionCode];
                            if (!putIVDataDict.ContainsKey(info.delta))
                            {
                                putIVDataDict.Add(info.delta, info);
                            }
                        }
                    }
                    if (callOrPutDelta == 1)
                    {
                        // A single distinct delta returns from the whole method, so later expiries
                        // are not built and DataDelta keeps its previous value. An empty map does
                        // not return and yields an empty slice.
                        if (callIVDataDict.Count == 1)
                        {
                            return;
                        }
                        //循环所有行权价，创建OptionModel对象列表,循环所有的行权价格 随后获取当天的行情数据
                        foreach (CommonDataInterfaceCenter.CommonMarketInfo info in callIVDataDict.Values)
                        {
                            // ExercisePrice carries the parsed delta and CallTHIV the option's
                            // yinBo, so on this chart the strike axis shows delta.
                            optionTCodes.Add(new OptionTCode()
                            {
                                ExercisePrice = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(info.delta),
                                ExerciseDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(item),
                                CallTHIV = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(info.yinBo)
                            });
                        }
                    }
                    else
                    {
                        if (putIVDataDict.Count == 1)
                        {
                            return;
                        }
                        //循环所有行权价，创建OptionModel对象列表,循环所有的行权价格 随后获取当天的行情数据
                        foreach (CommonDataInterfaceCenter.CommonMarketInfo info in putIVDataDict.Values)
                        {
                            optionTCodes.Add(new OptionTCode()
                            {
                                ExercisePrice = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(info.delta),
                                ExerciseDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(item),
                                CallTHIV = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(info.yinBo)
                            });
                        }
                    }

                    // ExpireDate is the expiry string parsed to an integer; Month keeps the raw
                    // string.
                    data1.Add(new Option3DModel()
                    {
                        OptionExpiration = new HSQCOptionExpiration()
                        {
                            ExpireDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(item),
                            Month = item,
                            IsChecked = false
                        },
                        OptionCodes = optionTCodes
                    });

                }
            }
            DataDelta = data1;
        }

        /// <summary>
        /// 初始化计时器和刷新时间
        /// </summary>
        private void SetTimer()
        {
            
            // System.Timers.Timer raises Elapsed on a thread-pool thread; the tick hands the chart
            // rebuild to the UI dispatcher.
            dispatcherTimer.Elapsed += new ElapsedEventHandler(DispatcherTimer_Tick);
            //设置时间间隔
            dispatcherTimer.Interval = SelectedTime.Time * 1000;
            // SetTimer is called only from InitPage, whose body runs once, so the Elapsed handler
            // is attached a single time.
            dispatcherTimer.Start();
        }

        protected void DispatcherTimer_Tick(object sender, System.EventArgs e)
        {

            // Invoke blocks the timer thread until the rebuild finishes on the UI thread; because
            // the timer keeps firing, a rebuild longer than the interval lets further Elapsed
            // calls wait on other pool threads.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(updateChartViewModel));
        }
        private void updateChartViewModel()
        {

            // chartType 1 draws the plane chart and any other value draws the delta chart; the
            // timer calls this in both live and history mode.
            if (chartType == 1)
            {
                OnCallIndexChanged();
            }
            else
            {
                OnCallIndexChangedDelta();
            }
        }

        /// <summary>
        /// Plan图表模型数据
        /// </summary>
        public void OnCallIndexChanged()
        {
            // Builds one slice per expiry of strike against the IV chosen by callOrPut. Live mode
            // reads the TradeUtility snapshot, and history mode reads the minute in currentMinute
            // from minuteKeyDateKeyValueModelsDic.
            ObservableCollection<Option3DModel> data1 = new ObservableCollection<Option3DModel>();
            if (IsHistoryFlag == 0)//非历史数据
            {
                //获取期权代码的日期数据
                List<string> dates = optionDateDictionary[SelectedOptionModel.StockCode];

                //获取期权的行情数据
                Dictionary<string, CommonDataInterfaceCenter.CommonMarketInfo> allMarketInfo = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketData();
                // Snapshot of the underlying itself; its last_price is used to locate the
                // at-the-money strike.
                CommonDataInterfaceCenter.CommonSecMarketInfo CommonSecMarketInfo = CommonDataInterfaceCenter.TradeUtility.getInstance().GetSingleSecMarketInfo(SelectedOptionModel.StockCode);
                foreach (string item in dates)
                {
                    //所有当前时间的期权和行权价格信息
                    List<SmileModel> allOptions = allOptionDictionary[SelectedOptionModel.StockCode + "_" + item];

                    //过滤IV等于空的情况
                    List<OptionTCode> optionTCodes = new List<OptionTCode>();
                    List<double> nowExcutePrices = allStrikePriceDic[SelectedOptionModel.StockCode];
                    // The at-the-money strike is the strike nearest the underlying's last price,
                    // searched across all of the stock's strikes, so it is the same for every date
                    // in this loop.
                    double atmExcutePrice = findNumsOne(nowExcutePrices, CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(CommonSecMarketInfo.last_price));
                    //循环所有行权价，创建OptionModel对象列表,循环所有的行权价格 随后获取当天的行情数据
                    foreach (SmileModel sm in allOptions)
                    {
                        CommonDataInterfaceCenter.CommonMarketInfo infocall = allMarketInfo[sm.CallOptionCode];
                        CommonDataInterfaceCenter.CommonMarketInfo infoPut = allMarketInfo[sm.PutOptionCode];
                        // If any pair has both legs at "0.0001", the method returns at once, so no
                        // slice is kept and Data keeps its previous value.
                        if (infocall.yinBo == infoPut.yinBo && infocall.yinBo == "0.0001")
                        {
                            return;
                        }
                        // Mixed surface: strikes strictly above the at-the-money strike take call
                        // IV, and the at-the-money strike and those below take put IV. E.g. with
                        // an at-the-money strike of 2.6, strike 2.7 uses the call, while 2.6 and
                        // 2.5 use the put.
                        if (callOrPut == 0)
                        {
                            optionTCodes.Add(new OptionTCode()
                            {
                                ExercisePrice = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(sm.StrikePrice),
                                ExerciseDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(item),

                                CallTHIV = (CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(sm.StrikePrice) > atmExcutePrice) ? CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(infocall.yinBo) : CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(infoPut.yinBo)
                            });
                        }
                        else if (callOrPut == 1)
                        {
                            optionTCodes.Add(new OptionTCode()
                            {
                                ExercisePrice = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(sm.StrikePrice),
                                ExerciseDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(item),
                                CallTHIV = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(infocall.yinBo)

                            });
                        }
                        else
                        {
                            optionTCodes.Add(new OptionTCode()
                            {
                                ExercisePrice = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(sm.StrikePrice),
                                ExerciseDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(item),
                                CallTHIV = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(infoPut.yinBo)

                            });
                        }

                    }


                    data1.Add(new Option3DModel()
                    {
                        OptionExpiration = new HSQCOptionExpiration()
                        {
                            ExpireDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(item),
                            Month = item,
                            IsChecked = false
                        },
                        OptionCodes = optionTCodes
                    });

                }
            }
            else
            {
                // A currentMinute that is not a key leaves the history chart empty.
                if (minuteKeyDateKeyValueModelsDic.ContainsKey(currentMinute))
                {
                   
                    // Maps each expiry date string, which contains dashes, to all call and put
                    // records of that minute.
                    Dictionary<string, List<RedisDataModel>> dateValues = minuteKeyDateKeyValueModelsDic[currentMinute];
                    foreach (string tDate in dateValues.Keys)
                    {
                        List<RedisDataModel> allOptions = dateValues[tDate];
                        List<OptionTCode> optionTCodes = new List<OptionTCode>();
                        List<double> nowExcutePrices = new List<double>();
                        Dictionary<double, RedisDataModel> callExDic = new Dictionary<double, RedisDataModel>();
                        Dictionary<double, RedisDataModel> putExDic = new Dictionary<double, RedisDataModel>();
                        // Collects distinct strikes in first-seen order and indexes the records by
                        // strike for each leg; option_type "C" is a call and anything else a put.
                        // A second call or put at the same strike makes Add throw.
                        foreach (RedisDataModel rdm in allOptions)
                        {
                            if (!nowExcutePrices.Contains(CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(rdm.strike_price)))
                            {
                                nowExcutePrices.Add(CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(rdm.strike_price));
                            }
                            if (rdm.option_type == "C")
                            {
                                callExDic.Add(CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(rdm.strike_price), rdm);
                            }
                            else
                            {
                                putExDic.Add(CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(rdm.strike_price), rdm);
                            }
                        }
                        // The underlying price comes from the first record, and an empty record
                        // list throws here. Each expiry overwrites it, so the last expiry's value
                        // is the one displayed.
                        historyETFPrice = allOptions[0].stock_price;
                        // Unlike live mode, the at-the-money strike is searched only among this
                        // expiry's own strikes.
                        double atmExcutePrice = findNumsOne(nowExcutePrices, CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(historyETFPrice));

                        foreach (double rdm in nowExcutePrices)
                        {
                            // Strikes missing either leg are left out of the slice.
                            if (callExDic.ContainsKey(rdm) && putExDic.ContainsKey(rdm))
                            {
                                RedisDataModel callData = callExDic[rdm];
                                RedisDataModel putData = putExDic[rdm];
                                if (callOrPut == 0)
                                {
                                    // Same mixing rule as in live mode, using each record's sigma.
                                    optionTCodes.Add(new OptionTCode()
                                    {
                                        ExercisePrice = rdm,
                                        ExerciseDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(tDate.Replace("-", "")),
                                        CallTHIV = (rdm > atmExcutePrice) ? CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(callData.sigma) : CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(putData.sigma)
                                    });
                                }
                                else if (callOrPut == 1)
                                {
                                    optionTCodes.Add(new OptionTCode()
                                    {
                                        ExercisePrice = rdm,
                                        ExerciseDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(tDate.Replace("-", "")),
                                        CallTHIV = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(callData.sigma)
                                    });
                                }
                                else
                                {
                                    optionTCodes.Add(new OptionTCode()
                                    {
                                        ExercisePrice = rdm,
                                        ExerciseDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(tDate.Replace("-", "")),
                                        CallTHIV = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(putData.sigma)
                                    });
                                }
                            }
                        }

                        data1.Add(new Option3DModel()
                        {
                            OptionExpiration = new HSQCOptionExpiration()
                            {
                                ExpireDate = CommonDataInterfaceCenter.HSWinnerUtils.StringToInt(tDate.Replace("-", "")),
                                Month = tDate.Replace("-", ""),
                                IsChecked = false
                            },
                            OptionCodes = optionTCodes
                        });
                    }

                }

            }

            // Assigned even when empty, so a history minute without data clears the chart.
            Data = data1;
        }



        /// <summary>
        /// Reads the shared lookup tables from args by key, and a missing key or a wrong type
        /// throws. The casts keep references to the caller's collections rather than copies.
        /// </summary>
        public OptionVolatilitySmile3DMaxViewModel(Dictionary<string, object> args)
        {
            TimeModels = (ObservableCollection<TimeModel>)args["TimeModels"];
            OptionModels = (ObservableCollection<OptionModel>)args["OptionModels"];
            optionDateDictionary = (Dictionary<string, List<string>>)args["optionDateDictionary"];

            allOptionDictionary = (Dictionary<string, List<SmileModel>>)args["allOptionDictionary"];
            allStrikePriceDic = (Dictionary<string, List<double>>)args["allStrikePriceDic"];
            allOptionCodeDictionary = (Dictionary<string, List<string>>)args["allOptionCodeDictionary"];
        }

        /// <summary>
        /// 初始化选中的数据
        /// </summary>
        private void InitSelectedOptionModel()
        {
            // Empty or null lists leave the selections unset, and the code that later reads
            // SelectedOptionModel or SelectedTime then fails on null.
            if (OptionModels != null && OptionModels.Count > 0)
            {
                SelectedOptionModel = OptionModels[0];
            }
            if (TimeModels != null && TimeModels.Count > 0)
            {
                SelectedTime = TimeModels[0];
            }
        }

        /// <summary>
        /// 更新所有的交易日期选择
        /// </summary>
        public void UpdateHistoryDateCollection()
        {
            #region
            try
            {
                // Reset first, so that a failure below leaves no minutes from the previous stock
                // or date.
                minuteKeyDateKeyValueModelsDic = new Dictionary<string, Dictionary<string, List<RedisDataModel>>>();
                // Once ten stock-days are cached, the next call empties the cache entirely instead
                // of removing one entry.
                if (minuteKeyDateKeyValueModelsDicCache.Count > 9)
                {
                    minuteKeyDateKeyValueModelsDicCache.Clear();
                }
                // Throws if the selected underlying's dates never loaded; the catch swallows it
                // and the chart is still redrawn at the end.
                if (!dateKeyValueMinutesDic[SelectedOptionModel.StockCode].ContainsKey(currentDate.ToString("yyyy-MM-dd")))
                {
              
                    curreentMinutes = new List<string>();

                    // This return also skips updateChartViewModel, so the chart is not redrawn
                    // here; the next timer tick redraws it from the now-empty minute map.
                    return;
                }
                curreentMinutes = dateKeyValueMinutesDic[SelectedOptionModel.StockCode][currentDate.ToString("yyyy-MM-dd")];
                // The first listed minute becomes the one drawn; an empty minute list throws here
                // and the exception is caught below.
                currentMinute = curreentMinutes[0].Replace(":", "/");
                if (minuteKeyDateKeyValueModelsDicCache.ContainsKey(SelectedOptionModel.StockCode + "_" + currentDate.ToString("yyyy-MM-dd")))
                {
                    // This shares the cached dictionary itself; it is replaced, not cleared, on the
                    // next refresh.
                    minuteKeyDateKeyValueModelsDic = minuteKeyDateKeyValueModelsDicCache[SelectedOptionModel.StockCode + "_" + currentDate.ToString("yyyy-MM-dd")];
                }
                else
                {
                    Dictionary<string, Dictionary<string, List<RedisDataModel>>> minuteKeyDateKeyValueModelsDicForSave = new Dictionary<string, Dictionary<string, List<RedisDataModel>>>();
                    // Each minute is a separate Redis read, so loading an uncached day takes one
                    // read per minute.
                    foreach (string item in curreentMinutes)
                    {
                        //获取数据
                        string json = RedisTool.Instance.Get<string>(option_history_quotation_ + SelectedOptionModel.StockCode + "_" + currentDate.ToString("yyyy-MM-dd") + ":" + item.Replace(":", "/"));
                        // A listed minute with no stored quotation is skipped: it draws no surface.
                        if (json != null && !minuteKeyDateKeyValueModelsDic.ContainsKey(item.Replace(":", "/")))
                        {
                            // Deserialized twice, so the working map and the cached map hold
                            // separate objects.
                            minuteKeyDateKeyValueModelsDic.Add(item.Replace(":", "/"), json.DeserializeStringToDictionary<string, List<RedisDataModel>>());
                            minuteKeyDateKeyValueModelsDicForSave.Add(item.Replace(":", "/"), json.DeserializeStringToDictionary<string, List<RedisDataModel>>());
                        }
                    }
                    // Cached even when some minutes had no data, so a partial day stays cached
                    // until the cache is cleared.
                    minuteKeyDateKeyValueModelsDicCache.Add(SelectedOptionModel.StockCode + "_" + currentDate.ToString("yyyy-MM-dd"), minuteKeyDateKeyValueModelsDicForSave);

                } 

                // Keeps its earlier text when anything above throws.
                DayCacheContent = "已下载";
            }
            catch(Exception e)
            {

            }
            #endregion
            // Runs after a caught failure too, but not after the early return for a non-trading
            // date.
            updateChartViewModel();
        }
    }
}
