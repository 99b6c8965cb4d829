/*
 * Keeps an in-memory set of conditional orders, sends a real order when a condition holds, and
 * persists every change. Three paths trigger them: a 100 ms one-shot timer checks timed
 * conditions, quote snapshots check price conditions, and exchange status notices fire open-type
 * conditions. Each path ends in TriggerEntrust or TriggerCombCondition, which mark the condition
 * trigged, send the order and persist it. Entrust and trade reports are matched back through the
 * order reference, and opening fills with a stop-loss type create new lossprofit conditions.
 * Stored conditions are loaded once, and Excel import and export share the constructor's column
 * list.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;


namespace Prironor.Plugin.Trade.ViewModel
{
    public partial class ConditionModel : IQuoteSubscriber
    {
        /// <summary>
        /// Single shared instance. It is assigned inside the private constructor rather than by
        /// GetInstance, which is why GetInstance can ignore the result of new.
        /// </summary>
        private static ConditionModel _instance = null;
        /// <summary>
        /// Cache of all conditions. It is read by condition type (GetByType returns a
        /// ConcurrentDictionary keyed by string), by order reference (GetByOrderRef) and as a whole
        /// (GetAll, a two-level grouping that GetAllConditionEntrust flattens).
        /// </summary>
        private ConditionCache _operator;
        /// <summary>
        /// 条件单变化事件
        /// </summary>
        public event ConditionInfosChanged ConditionsChanged;
        /// <summary>
        /// Public constant name for this model; it is not read anywhere in this class.
        /// </summary>
        public const string ModelName = "Condition";
        /// <summary>
        /// One-shot timer that drives CheckConditionAndTrigger. Because AutoReset is false, it
        /// fires once and stays off until the handler sets Enabled back to true, so two checking
        /// passes never run at the same time.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// 止盈止损开关
        /// </summary>
        public bool StopLossChecked;
        /// <summary>
        /// Ordered pairs of column key and header text for the Excel file. Export writes the keys
        /// as row one, the texts as row two, and each data value at the same position as its pair
        /// here. Import finds every column by its key, so adding a column means an entry here, a
        /// value at the matching position in OnExportCommand and a lookup in OnImportCommand.
        /// </summary>
        private List<KeyValuePair<string, string>> columns = null;
        /// <summary>
        /// Backing field for QuoteSubscriber; the subscriber object is created once in the
        /// constructor and handed to every ReqSubHq and ReqCancelSubHq call.
        /// </summary>
        private QuoteSubscriber _quote_subscriber;
        /// <summary>
        /// 已完成的组合止损条件单子单ID缓存
        /// </summary>
        Dictionary<int, List<string>> _condition_entrust_completed = new Dictionary<int, List<string>>();
        /// <summary>
        /// Load guard for LoadCondition. It is set before loading and reset only when storage
        /// returns no rows, so the first load that finds data is the last one. The optional
        /// parameter of AddCondition has the same name and hides this field inside that method.
        /// </summary>
        bool _imported = false;

        /// <summary>
        /// 行情订阅者，属性观察用
        /// </summary>
        public QuoteSubscriber QuoteSubscriber
        {
            get
            {
                return this._quote_subscriber;
            }
            set
            {
                this._quote_subscriber = value;
            }
        }
        /// <summary>
        /// Used only as an expression evaluator: ComputeCondition passes condition text to its
        /// Compute method and never adds columns or rows.
        /// </summary>
        private DataTable _dt = new DataTable();

        /// <summary>
        /// 获得模型实例
        /// </summary>
        /// <returns></returns>
        public static ConditionModel GetInstance()
        {
            // Lazy creation with no locking; the first caller pays for construction, which also
            // loads stored conditions.
            if (_instance == null)
            {
                // The constructor stores itself in _instance, so the new object need not be kept
                // here.
                new ConditionModel();
            }
            return _instance;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private ConditionModel()
        {
            // Assigned before anything else, so any call to GetInstance made while the rest of the
            // constructor runs returns this object instead of building a second one.
            _instance = this;
            // The cache must exist before the timer starts, because the timer handler reads it on
            // a pool thread as soon as 100 ms have passed.
            _operator = new ConditionCache();
            this._timer = new System.Timers.Timer();
            // 100 ms between the end of one check and the start of the next; with AutoReset false
            // the interval is counted again only after the handler re-enables the timer.
            this._timer.Interval = 100;
            this._timer.AutoReset = false;
            this._timer.Elapsed += _timer_Elapsed;
            _timer.Start();
            // A single subscriber identity is used for every quote subscription this model makes,
            // so ReqCancelSubHq for a code affects all conditions on that code.
            this.QuoteSubscriber = new QuoteSubscriber
            {
                Subscriber = JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30474),
            };
            // Quote snapshots drive price conditions through HQSnapshotRecv; the four service
            // events below feed entrust reports, exchange status, trade reports and code-info
            // initialisation.
            this.QuoteSubscriber.QuoteReceived += HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            ClientService.GetInstance().ExchangeStatusNotify += ExchangeStatusRecv;
            ClientService.GetInstance().TradeNotify += TradeRecv;
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInitRecv;
            // Stored conditions are loaded during construction; if nothing is found yet,
            // CodeInfoInitRecv will call LoadCondition again later.
            LoadCondition();
            // Nineteen column pairs. Some header texts are assembled with string.Format or
            // string.Concat from several resource strings, so the second header row can be longer
            // than one label.
            this.columns = (new List<KeyValuePair<string, string>>()
            {
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17496), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17522))),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30506), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17470))),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17554), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17562))),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30534), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(6892))),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30556), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17720))),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17654), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17668))),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17626), string.Format(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30578), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(4842)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(10046)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(6822)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(6078))) ),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(24774), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30626)) ),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(16708), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(4876))),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30652), string.Format(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30680)
                 , ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(24756)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(24794))
                 , ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(24852)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(24908)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(24960))) ),
                new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30740), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(25082)) ),
                new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30766), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(25114)) ),
                new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30796), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(25150)) ),
                new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30822), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(25238)) ),
                new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30856), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(25208)) ),
                new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30880), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(25182)) ),
                new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30900), string.Format(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30928), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(25278)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(8524)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31024)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(8614)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(8654)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31084)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(8750)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(8800))) ),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31142), string.Concat(ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(25312)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31170)))),
                 new KeyValuePair<string,string>(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31204), string.Concat(ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(25346)), ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31170)))),
            });
        }
        /// <summary>
        /// 析构函数
        /// </summary>
        ~ConditionModel()
        {
            // Runs only when the object is finalised. It stops the timer and detaches the handlers
            // attached in the constructor.
            this._timer.Stop();
            UcfContext.EventAggregator?.Unsubscribe(this);
            this.QuoteSubscriber.QuoteReceived -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
            ClientService.GetInstance().ExchangeStatusNotify -= ExchangeStatusRecv;
            ClientService.GetInstance().TradeNotify -= TradeRecv;
            ClientService.GetInstance().CodeInfoInitNotify -= this.CodeInfoInitRecv;
        }
        /// <summary>
        /// 导入命令
        /// </summary>
        public ICommand ImportCommand
        {
            // Each read of the property creates a new command object wrapping OnImportCommand.
            get
            {
                //获取数据command
                return new RelayCommand<object>(OnImportCommand);
            }
        }

        /// <summary>
        /// 导入交易日
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string GetParserTimeString(string str)
        {
            // Converts a spreadsheet time value given as a fraction of a day into an
            // hours:minutes:seconds string; text that is not a number is returned unchanged. For
            // example "0.395833" gives 0 days and 34199.97 seconds, rounded to 34200, which is 9
            // hours, 30 minutes, 0 seconds, giving "09:30:00". Text such as a "yyyyMMdd HHmmss"
            // export value fails decimal.TryParse and comes back as is.
            if (!string.IsNullOrWhiteSpace(str) && decimal.TryParse(str, out decimal result))
            {
                int day = 0;
                int hour = 0;
                int min = 0;
                int sec = 0;
                int runTimestamp = 0;
                // The whole-day part; each whole day is added later as 24 extra hours.
                day = Convert.ToInt32(Math.Truncate(result));
                // The fraction is turned into seconds and rounded to the nearest second, so
                // 34199.97 becomes 34200 before any splitting.
                runTimestamp = Convert.ToInt32(Math.Truncate(Math.Round((result - day) * 24 * 60 * 60)));
                // Integer division already yields 0 below 3600 seconds, so both branches give the
                // same hour count.
                if (runTimestamp >= 3600)
                {
                    hour = runTimestamp / 3600;
                }
                else
                {
                    hour = 0;
                }
                // Minutes are taken only when at least a full minute remains after the hours; for
                // 34200 seconds that remainder is 1800, giving 30 minutes.
                if (runTimestamp - hour * 3600 > 59)
                {
                    min = (runTimestamp - hour * 3600) / 60;
                }
                else
                {
                    min = 0;
                }
                // What is left after hours and minutes is the seconds field, always below 60.
                sec = runTimestamp - hour * 3600 - min * 60;
                // Days are folded into hours, so "1.25" gives 6 hours plus 24, formatted as
                // "30:00:00".
                hour = hour + day * 24;
                // Each field is padded to two digits; hour counts of 100 or more are printed in
                // full.
                return string.Format("{0}:{1}:{2}", hour < 10 ? ("0" + hour) : hour.ToString(), min < 10 ? ("0" + min) : min.ToString(), sec < 10 ? ("0" + sec) : sec.ToString());
            }
            return str;
        }
        /// <summary>
        /// 判断条件单导入文件是否被占用
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <returns></returns>
        public static bool FileIsUsed(string fileFullName)
        {
            // Reports whether a file exists and cannot be opened exclusively. A missing file
            // counts as not in use, which lets the export dialog create a new file.
            bool result = false;

            if (!File.Exists(fileFullName))
            {
                result = false;//说明文件不存在
            }
            else
            {
                FileStream fileStream = null;
                try
                {
                    // Opening for read and write with FileShare.None fails while any other process
                    // holds a handle on the file, for example a spreadsheet application that has
                    // it open.
                    fileStream = File.Open(fileFullName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    result = false;
                }
                catch (IOException ioEx)//IO异常，如果文件正在被打开，就是IO异常
                {
                    // An IOException from the exclusive open is read as the file being in use.
                    result = true;
                }
                catch (Exception ex)//如果还想到什么不能打开，在这里进行扩展
                {
                    // Any other failure, such as UnauthorizedAccessException for a read-only file,
                    // is also reported as in use, so the caller stops before opening it.
                    result = true;
                }
                finally
                {
                    // The probe handle is released in every case, so the check itself never leaves
                    // the file locked.
                    if (fileStream != null)
                        fileStream.Close();
                }
            }

            return result;
        }
        /// <summary>
        /// 导出命令
        /// </summary>
        public ICommand ExportCommand
        {
            // Each read of the property creates a new command object wrapping OnExportCommand.
            get
            {
                //获取数据command
                return new RelayCommand<object>(OnExportCommand);
            }
        }
        /// <summary>
        /// 定时触发条件单（定时条件单）
        /// </summary>
        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Called on a thread-pool thread by the one-shot timer; CheckConditionAndTrigger is
            // responsible for re-enabling it.
            this.CheckConditionAndTrigger();
        }
        /// <summary>
        /// 定时触发条件单
        /// </summary>
        private void CheckConditionAndTrigger()
        {
            // Only TimeEntrust conditions are checked here; price and open-type conditions are
            // driven by quotes and exchange status instead.
            ConcurrentDictionary<string, ConditionInfo> dicCondition = this._operator.GetByType(CoditionType.TimeEntrust);
            if (dicCondition == null)
            {
                // The timer must be re-enabled on every exit path; without it the one-shot timer
                // would stop and timed conditions would never fire again.
                this._timer.Enabled = true;
                return;
            }
            else if (dicCondition.Count == 0)
            {
                this._timer.Enabled = true;
                return;
            }
            try
            {
                // Enumerating a ConcurrentDictionary does not throw if other threads add or remove
                // conditions meanwhile, so AddCondition and RemoveCondition can run during a pass.
                foreach (var item in dicCondition)
                {
                    if (item.Value.CDStatu == ConditionStatu.run)
                    {
                        // Without a last quote there is no exchange type to read the clock from
                        // and no price to send, so the condition waits for a later pass.
                        RspQryHQSnapshot actualHQ = PublicDataService.GetInstance().GetLastHQ(item.Value.EntrustCode, item.Value.ExchangeType);
                        if (actualHQ == null)
                        {
                            continue;
                        }
                        // For snapshots whose exchange type is "FZ" the clock of
                        // OriginalExchangeType is used, matching what TriggerEntrust does when it
                        // stamps EntrustTime.
                        DateTime curTime = PublicDataService.GetInstance().GetCurrentExchangeTime(actualHQ.ExchangeType == "FZ" ? actualHQ.OriginalExchangeType : actualHQ.ExchangeType);
                        // Arms the condition while the exchange clock has not passed the trigger
                        // time. A condition must be seen at or before its trigger time once to be
                        // armed; one first checked after that time stays unarmed and does not fire
                        // from this loop.
                        if (item.Value.CDStatu == ConditionStatu.run && DateTime.Compare(curTime, item.Value.TriggerTime) <= 0)
                        {
                            // The flag stays set across passes. ChangedStatu clears it when a
                            // condition is stopped, so a resumed one must be armed again.
                            item.Value.TimeTriggerFlag = true;
                        }
                        //定时条件单则行情保持最新，但只有当本地时间在设置的时间之后才进行条件单触发判断。定时条件单要求时间上的实时性
                        if (item.Value.CDStatu == ConditionStatu.run && item.Value.TimeTriggerFlag && DateTime.Compare(curTime, item.Value.TriggerTime) >= 0)
                        {
                            // Time conditions may also carry a price condition. The last price,
                            // AddPriceExpress and AddPriceEx are joined as text and evaluated by
                            // ComputeCondition; when it is false or cannot be evaluated, the
                            // condition waits for a later pass.
                            double price = 0;
                            if (item.Value.IsAdditional)
                            {
                                string express = actualHQ.LastPx + item.Value.AddPriceExpress + item.Value.AddPriceEx;
                                //如果结果不通过，则继续判断下一个
                                if (!ComputeCondition(express, item.Value.ConditionID))
                                {
                                    // Skipping leaves the condition running and armed, so the same
                                    // check repeats every 100 ms until it passes.
                                    continue;
                                }
                            }
                            // A numeric EntrustPrice is sent as typed. Any other text is resolved
                            // by ComputeEntrustPrice against the snapshot, which also applies the
                            // over-tick offset.
                            if (!double.TryParse(item.Value.EntrustPrice, out price))
                            {
                                price = ComputeEntrustPrice(actualHQ, item.Value);
                            }
                            // TriggerEntrust sets the status to trigged, so later passes skip this
                            // condition.
                            TriggerEntrust(item.Value, price, actualHQ);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the current pass; the conditions not yet visited are checked
                // on the next pass.
                NLogger.LogSysError(ex, "Mt.Plugin.Trade.ConditionModel.CheckConditionAndTrigger");
            }
            // Reached after both a normal pass and a logged exception, so the timer keeps running.
            this._timer.Enabled = true;
        }

        /// <summary>
        /// 添加条件单
        /// </summary>
        /// <param name="info"></param>
        /// <param name="_imported"></param>
        internal void AddCondition(ConditionInfo info, bool _imported = false)
        {
            // A condition without a code or exchange type is dropped silently: no cache entry, no
            // event and no storage write.
            if (info == null || string.IsNullOrWhiteSpace(info.EntrustCode) || string.IsNullOrWhiteSpace(info.ExchangeType))
            {
                return;
            }
            // Conditions whose exchange type equals the value from rEAUoxxNBE(6418) keep whatever
            // CodeType they already have; all others get it filled in here.
            if (info.ExchangeType != JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(6418))
            {
                #region 填充合约类型
                // For an exchange combination code the CodeType comes from one leg. If the parsed
                // First part contains '/' after its first character, the second segment of
                // FirstStandby is used; for example a FirstStandby of "X/Y" gives "Y".
                if (PublicDataService.GetInstance().IsExchCombCode(info.EntrustCode))
                {
                    var formatInfo = CodeParseHelper.Parse(info.EntrustCode);
                    if (formatInfo.IsCombCode)
                    {
                        string str = formatInfo.First;
                        if (!string.IsNullOrWhiteSpace(str) && str.IndexOf('/') > 0)
                        {
                            str = formatInfo.FirstStandby.Split('/')[1];
                        }
                        // The null-conditional leaves CodeType null when the code is unknown;
                        // ExchangeStatusRecv then cannot match the condition by code type.
                        info.CodeType = PublicDataService.GetInstance().GetCodeTypeInfo(str, info.ExchangeType)?.CodeType;
                    }
                    else
                    {
                        info.CodeType = PublicDataService.GetInstance().GetCodeTypeInfo(info.EntrustCode, info.ExchangeType)?.CodeType;
                    }
                }
                else
                {
                    info.CodeType = PublicDataService.GetInstance().GetCodeTypeInfo(info.EntrustCode, info.ExchangeType)?.CodeType;
                }
                #endregion
            }
            // Combo-shift conditions with ShiftVisibility 0 always get Weavetype '6', which
            // TriggerEntrust later copies into the order's Weave_type.
            if (info.IsComboShift && info.ShiftVisibility == 0)
            {
                info.Weavetype = '6';
            }

            #region 小于系统时间，默认为失败
            // A condition that is not yet flagged as failed but carries any message other than the
            // one RspEntrustRecv writes on success is flagged as failed. The success text is not
            // caught, so conditions reloaded after a good order keep IsFalse at 0.
            if (info.IsFalse == 0 && !string.IsNullOrWhiteSpace(info.Message) && info.Message != ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(22040)))
            {
                info.IsFalse = 1;
            }
            #endregion
            // The cache is updated before the event is raised, so handlers that read the cache
            // already see the new condition.
            this._operator.Add(info);
            #region 订阅行情
            // Only running conditions subscribe to quotes; stopped ones subscribe later through
            // ChangedStatu.
            if (info.CDStatu == ConditionStatu.run)
                ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, info.EntrustCode);
            #endregion
            // Event arguments are (added, removed, cleared); an add passes the new condition as
            // the first argument.
            if (this.ConditionsChanged != null)
            {
                this.ConditionsChanged(info, null, false);
            }
            // Conditions read from storage by LoadCondition pass true here so they are not written
            // back as new rows; every other caller inserts a row.
            if (!_imported)
            {
                SqlQueueService.GetInstance().Add(info, ClientService.GetInstance().CurOperatorNo, 16);
            }
        }

        /// <summary>
        /// 清空条件单
        /// </summary>
        private void ClearConditions()
        {
            // Empties the cache without touching storage; the event with a null pair and true
            // tells listeners to drop everything.
            this._operator.Clear();
            if (this.ConditionsChanged != null)
            {
                this.ConditionsChanged(null, null, true);
            }
        }
        /// <summary>
        /// 修改条件单（定时单改时间或CTP止损单时先删除再添加）
        /// </summary>
        /// <param name="oldInfo"></param>
        /// <param name="newInfo"></param>
        internal void EditCondition(ConditionInfo oldInfo, ConditionInfo newInfo)
        {
            // A changed trigger time on a timed condition is handled as remove plus add, so the
            // new object starts with its own flags (including TimeTriggerFlag) and gets its own
            // cache entry and storage row.
            if (newInfo.CDType == CoditionType.TimeEntrust && newInfo.TriggerTime != oldInfo.TriggerTime)
            {
                this.RemoveCondition(oldInfo);
                this.AddCondition(newInfo);
            }
            else if (newInfo.CDType == CoditionType.OpenEntrust)
            {
                // Open-type conditions are always replaced rather than edited in place.
                this.RemoveCondition(oldInfo);
                this.AddCondition(newInfo);
            }
            else
            {
                // Other edits copy the new values onto the cached object, so the instance held by
                // the cache and by listeners keeps its identity.
                Util.AutoCopy<ConditionInfo>(newInfo, oldInfo);
            }
            // The log entry is built from two format strings with ten and seven arguments; both
            // take only values from newInfo.
            NLogger.LogBusiBasic(string.Format(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31522), newInfo.ConditionID, newInfo.CDType.ToString(), newInfo.EntrustCode, newInfo.LastExpress.ToString(), newInfo.LastPriceEx, newInfo.OverTick, newInfo.EntrustPrice, newInfo.EntrustBs, newInfo.EntrustKp, newInfo.EntrustAmount) + "\r\n" + string.Format(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(9146), newInfo.SLType, newInfo.timetype, newInfo.IsAdditional, newInfo.AddPriceExpress, newInfo.AddPriceEx, newInfo.LProfitPrice, newInfo.LLossPrice), "");
            // Persists newInfo in every branch, including after the remove-and-add path where
            // AddCondition has just inserted it.
            this.ModifyCondition(newInfo);
        }
        /// <summary>
        /// 删除条件单
        /// </summary>
        /// <param name="info"></param>
        internal void RemoveCondition(ConditionInfo info)
        {
            // Without a ConditionID nothing is removed, no event is raised and storage is
            // untouched.
            if (info == null || string.IsNullOrWhiteSpace(info.ConditionID))
            {
                return;
            }
            this._operator.Remove(info);
            if (this.ConditionsChanged != null)
            {
                // A removal passes the condition as the second event argument with the first left
                // null.
                this.ConditionsChanged(null, info, false);
            }
            // The storage row is deleted last, after the cache and the listeners have already
            // dropped it.
            SqlQueueService.GetInstance().Delete(info, ClientService.GetInstance().CurOperatorNo, 16);
        }
        /// <summary>
        /// 执行条件单变动（托管接口调用，不联动其他操作）
        /// </summary>
        /// <param name="info"></param>
        private void ChangeCondition(ConditionInfo info)
        {
            // Removes only the cache entry: no event is raised and storage keeps the row.
            if (info == null)
            {
                return;
            }
            this._operator.Remove(info);
        }
        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="info"></param>
        /// <param name="cds"></param>
        internal void ChangedStatu(ConditionInfo info, ConditionStatu cds)
        {
            // A null condition is ignored without logging.
            if (info == null)
            {
                return;
            }
            // Once an order has been sent (EntrustNo set or status trigged) the status is frozen;
            // the call is only logged.
            if (info.EntrustNo != 0 || info.CDStatu == ConditionStatu.trigged)
            {
                NLogger.LogBusiError("条件单状态变化：已委托，不能修改状态", "");
                return;
            }
            info.CDStatu = cds;
            info.UpdateTime = System.DateTime.Now;
            // Clearing the message also matters for AddCondition's failure rule, which flags a
            // condition as failed when it carries a message other than the success text.
            info.Message = null;
            if (info.CDStatu == ConditionStatu.stop)
            {
                // A stopped timed condition loses its armed flag, so after resuming it must be
                // seen again before its trigger time to fire.
                info.TimeTriggerFlag = false; //重置时间单触发标记
            }
            // Quote subscription follows the new status: running subscribes, stopped cancels; any
            // other status leaves the subscription unchanged.
            if (cds == ConditionStatu.run)
            {
                ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, info.EntrustCode);
            }
            else if (cds == ConditionStatu.stop)
            {
                ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, info.EntrustCode);
            }
            this.ModifyCondition(info);
            // Only a log warning; the status change to run has already been persisted above.
            if (cds == ConditionStatu.run && info.CDType == CoditionType.TimeEntrust && info.TriggerTime < DateTime.Now)
            {
                NLogger.LogBusiWarn("修改定时条件单状态为“有效”，但由于触发时间已过，条件单将在不久之后被置为失败。ConditionId：" + info.ConditionID + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31740), "");
            }
        }
        /// <summary>
        /// 重置条件单的状态和修改时间(跨天重置)
        /// </summary>
        /// <param name="info"></param>
        internal void Reset(ConditionInfo info)
        {
            // Only completed ordinary conditions can be reset; running, stopped and lossprofit
            // ones are only logged.
            if (info.CDStatu != ConditionStatu.trigged || info.BookType == BooksType.lossprofit)
            {
                NLogger.LogBusiError("条件单重置错误：当前状态非已完成或者是止盈止损单", "");
                return;
            }
            // A new condition is built from the old one's settings with status run and a fresh
            // UpdateTime. Fields not listed, such as ConditionID, EntrustNo, Message, IsFalse,
            // TimeTriggerFlag, GenerateData and BusinessPrice, keep ConditionInfo's defaults, and
            // the original triggered condition stays in the cache unchanged.
            ConditionInfo info2 = new ConditionInfo
            {
                CDType = info.CDType,
                BookType = BooksType.condition,
                UpdateTime = DateTime.Now,
                CDStatu = ConditionStatu.run,
                EntrustCode = info.EntrustCode,
                ExchangeType = info.ExchangeType,
                LastExpress = info.LastExpress,
                LastPriceEx = info.LastPriceEx,
                TriggerTime = info.TriggerTime,
                EntrustBs = info.EntrustBs,
                EntrustKp = info.EntrustKp,
                EntrustPrice = info.EntrustPrice,
                EntrustAmount = info.EntrustAmount,
                timetype = info.timetype,
                IsAdditional = info.IsAdditional,
                AddPriceExpress = info.AddPriceExpress,
                AddPriceEx = info.AddPriceEx,
                SLType = info.SLType,
                LProfitPrice = info.LProfitPrice,
                LLossPrice = info.LLossPrice,
                StepPrice = info.StepPrice,
                CodeType = info.CodeType,
                TraderID = info.TraderID,
                BrokerID = info.BrokerID,
                FundAccount = info.FundAccount,
                AccessPlatType = info.AccessPlatType,
                ProdAccount = info.ProdAccount,
                CombiNo = info.CombiNo,
                IsOverTickAdded = info.IsOverTickAdded,
                OverTick = info.OverTick,
                ExtraParamLen = info.ExtraParamLen,
                ExtraParam = info.ExtraParam,
                IsCondition = info.IsCondition,
                HedgeType = info.HedgeType
            };
            // Weavetype is not copied in the initialiser, so the reset condition gets '6' only
            // through this combo-shift rule; AddCondition applies the same rule again only if the
            // combo-shift fields are set on the new object.
            if (info.IsComboShift && info.ShiftVisibility == 0)
            {
                info2.Weavetype = '6';
            }
            // Goes through the full add path: cache, quote subscription, event and a new storage
            // row.
            this.AddCondition(info2);

            NLogger.LogBusiBasic(string.Format("重置了条件单 条件单详情 ConditionId：{0}，触发类型{1}，合约代码{2}，", info.ConditionID, info.CDType.ToString(), info.EntrustCode), "");
            if (info2.CDStatu == ConditionStatu.run && info.CDType == CoditionType.TimeEntrust && info.TriggerTime < DateTime.Now)
            {
                NLogger.LogBusiWarn("修改定时条件单状态为“有效”，但由于触发时间已过，条件单将在不久之后被置为失败。ConditionId：" + info.ConditionID + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31740), "");
            }
        }
        /// <summary>
        /// 条件即时触发
        /// </summary>
        /// <param name="info"></param>
        internal void RightAway(ConditionInfo info)
        {
            // Immediate sending needs a last quote for price resolution and the exchange clock;
            // without one the call does nothing.
            RspQryHQSnapshot snapshot = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType);
            if (snapshot == null)
            {
                return;
            }
            // Stopped conditions are switched to run in memory because both trigger methods return
            // early unless the status is run.
            if (info.CDStatu == ConditionStatu.stop)
            {
                info.CDStatu = ConditionStatu.run;
            }
            // Conditions with extra parameters are sent as combination orders; others as single
            // orders with the confirmation prompt enabled.
            if (info.ExtraParamLen > 0)
            {
                TriggerCombCondition(info, snapshot, true);
            }
            else
            {
                TriggerEntrust(info, ComputeEntrustPrice(snapshot, info), snapshot, true);
            }
        }
        /// <summary>
        /// 报价通发来最新快照响应
        /// </summary>
        /// <param name="snapshot"></param>
        internal void TriggerCondition(ConditionInfo info, RspQryHQSnapshot snapshot)
        {
            // Price conditions are not evaluated against snapshots with no traded volume, so an
            // empty quote cannot fire them.
            if (info.CDType == CoditionType.PriceEntrust)
            {
                if (snapshot.BusinessAmount <= 0.0)
                {
                    return;
                }
            }
            switch (info.BookType)
            {
                // The reference price for the stop check comes from ComputeEntrustPrice, which
                // resolves EntrustPrice against this snapshot.
                case BooksType.lossprofit:
                    #region 止盈止损下单信号触发
                    double exppx1 = this.ComputeEntrustPrice(snapshot, info);
                    if (this.NeedTriggLossProfit(info, exppx1))
                    {
                        // A '4' close becomes a '2' close when the condition's GenerateData is
                        // later than the current trade date.
                        if (info.EntrustKp == '4' && info.GenerateData > PBoxContext.TradeDate) //非建仓不支持T+X
                        {
                            info.EntrustKp = '2';
                        }
                        // The order price is taken from the opposite side of the book: a buy uses
                        // SalePx and a sell uses BuyPx. NeedTriggLossProfit returns false for any
                        // other side, so the price never stays 0 here.
                        double loss_profit_price = 0;
                        if (info.EntrustBs == '1')
                        {
                            loss_profit_price = snapshot.SalePx;
                        }
                        else if (info.EntrustBs == '2')
                        {
                            loss_profit_price = snapshot.BuyPx;
                        }
                        this.TriggerEntrust(info, loss_profit_price, snapshot);
                    }
                    #endregion
                    break;
                default:
                    {
                        switch (info.CDType)
                        {
                            // The HQSnapshotRecv path reaches this method only for PriceEntrust
                            // conditions; the OpenEntrust case is reached through
                            // ExchangeStatusRecv.
                            case CoditionType.PriceEntrust:
                                if (info.ExtraParamLen > 0)
                                {
                                    #region 组合条件单
                                    // A combination condition is evaluated only when at least one
                                    // side of the book has volume.
                                    if (snapshot.BuyAmount > 0 || snapshot.SaleAmount > 0) //必须有价格，才触发，防止空行情
                                    {
                                        TriggerCombCondition(info, snapshot);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    #region 实时条件单
                                    // Single price conditions are evaluated against the last
                                    // traded price; the order price is resolved separately from
                                    // EntrustPrice.
                                    if (this.NeedPriceTriggerCondition(info, snapshot.LastPx))
                                    {
                                        double entrust_price = this.ComputeEntrustPrice(snapshot, info);
                                        this.TriggerEntrust(info, entrust_price, snapshot);
                                    }
                                    #endregion
                                }
                                break;
                            case CoditionType.OpenEntrust:
                                #region CTP止损单
                                {
                                    // Open-type conditions carry no price test: being called is
                                    // the trigger, and the order goes out at the resolved price.
                                    double entrust_price = this.ComputeEntrustPrice(snapshot, info);
                                    this.TriggerEntrust(info, entrust_price, snapshot);
                                }
                                #endregion
                                break;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        ///行情触发价格是否满足触发条件（价格触发，时间触发标记可以复用）
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ExpPrice"></param>
        /// <returns></returns>
        public bool NeedPriceTriggerCondition(ConditionInfo info, double ExpPrice)
        {
            bool ret = false;
            // Stopped or completed conditions always evaluate to false.
            if (info.CDStatu != ConditionStatu.run)
            {
                return ret;
            }
            // The condition is evaluated as text: the price, the comparison and the threshold are
            // joined and evaluated by DataTable.Compute. The double is turned into text with the
            // current culture.
            string express = ExpPrice + info.LastExpress + info.LastPriceEx;
            // The ConditionID is passed so evaluation errors are logged; the additional expression
            // below is evaluated without it, so its errors are not logged.
            ret = ComputeCondition(express, info.ConditionID);
            //组合实时条件单需要计算两次，分别是合约当前最新价和挂单价
            if (info.IsAdditional)
            {
                // The additional expression is checked against the same ExpPrice as the main one.
                express = ExpPrice + info.AddPriceExpress + info.AddPriceEx;
                // Both expressions must hold for the result to be true.
                ret = ComputeCondition(express) && ret;
            }
            return ret;
        }
        /// <summary>
        /// 触发止损止盈条件
        /// </summary>
        /// <param name="info"></param>
        /// <param name="QuotaPrice"></param>
        public bool NeedTriggLossProfit(ConditionInfo info, double QuotaPrice)
        {
            bool ret = false;
            // No stop type, or an opening order ('1'), never triggers a stop order.
            if (info.SLType == StopLossType.None || info.EntrustKp == '1')
            {
                return ret;
            }
            // A side other than '1' or '2' stops the condition in memory and sets its message; the
            // change is not persisted here.
            if (info.EntrustBs != '1' && info.EntrustBs != '2')
            {
                info.CDStatu = ConditionStatu.stop;
                info.Message = ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31892));
                NLogger.LogBusiError("组合止损条件单错误：出现非法买卖方向 条件单ID" + info.ConditionID, "");
                return ret;
            }
            switch (info.SLType)
            {
                // LimitProfit and LimitLoss are offsets from BusinessPrice, the fill price
                // recorded by TradeRecv, where EntrustBs is already the reverse of the filled
                // side. With BusinessPrice 100 and LProfitPrice 5, a buy ('1') fires at a quote of
                // 95 or below and a sell ('2') at 105 or above.
                case StopLossType.LimitProfit:
                    if (info.EntrustBs == '1')
                    {
                        if (QuotaPrice <= info.BusinessPrice - info.LProfitPrice)
                        {
                            ret = true;
                        }
                    }
                    else if (info.EntrustBs == '2')
                    {
                        if (QuotaPrice >= info.BusinessPrice + info.LProfitPrice)
                        {
                            ret = true;
                        }
                    }
                    break;
                // With BusinessPrice 100 and LLossPrice 3, a buy fires at a quote of 103 or above
                // and a sell at 97 or below.
                case StopLossType.LimitLoss:
                    if (info.EntrustBs == '1')
                    {
                        if (QuotaPrice >= info.BusinessPrice + info.LLossPrice)
                        {
                            ret = true;
                        }
                    }
                    else if (info.EntrustBs == '2')
                    {
                        if (QuotaPrice <= info.BusinessPrice - info.LLossPrice)
                        {
                            ret = true;
                        }
                    }
                    break;
                // Either bound fires: for a buy with BusinessPrice 100, profit 5 and loss 3,
                // quotes of 95 or below or 103 or above trigger it.
                case StopLossType.LimitProfitAndLoss:
                    if (info.EntrustBs == '1')
                    {
                        if (QuotaPrice <= info.BusinessPrice - info.LProfitPrice || QuotaPrice >= info.BusinessPrice + info.LLossPrice)
                        {
                            ret = true;
                        }
                    }
                    else if (info.EntrustBs == '2')
                    {
                        if (QuotaPrice >= info.BusinessPrice + info.LProfitPrice || QuotaPrice <= info.BusinessPrice - info.LLossPrice)
                        {
                            ret = true;
                        }
                    }
                    break;
                // Fires when the quote is not strictly between the two absolute prices, whatever
                // the side. With profit 110 and loss 90, a quote of 100 gives (-10)(10) = -100 and
                // does not fire; 110 gives 0 and 85 gives 125, and both fire.
                case StopLossType.SpecifiedProfitAndLoss:
                    if ((QuotaPrice - info.LProfitPrice) * (QuotaPrice - info.LLossPrice) >= 0)
                    {
                        ret = true;
                    }
                    break;
                // Absolute price instead of an offset: a buy fires at or below LProfitPrice, a
                // sell at or above.
                case StopLossType.SpecifiedProfit:
                    if (info.EntrustBs == '1')
                    {
                        if (QuotaPrice <= info.LProfitPrice)
                        {
                            ret = true;
                        }
                    }
                    else if (info.EntrustBs == '2')
                    {
                        if (QuotaPrice >= info.LProfitPrice)
                        {
                            ret = true;
                        }
                    }
                    break;
                // A buy fires at or above LLossPrice, a sell at or below.
                case StopLossType.SpecifiedLoss:
                    if (info.EntrustBs == '1')
                    {
                        if (QuotaPrice >= info.LLossPrice)
                        {
                            ret = true;
                        }
                    }
                    else if (info.EntrustBs == '2')
                    {
                        if (QuotaPrice <= info.LLossPrice)
                        {
                            ret = true;
                        }
                    }
                    break;
            }
            return ret;
        }
        /// <summary>
        /// 触发组合条件
        /// </summary>
        /// <param name="info"></param>
        /// <param name="snapshot"></param>
        private void TriggerCombCondition(ConditionInfo info, RspQryHQSnapshot snapshot, bool isRich = false)
        {
            // Only running conditions are sent; a trigged status from an earlier send stops
            // repeats.
            if (info.CDStatu != ConditionStatu.run)
            {
                return;
            }
            // The confirmation dialog is shown only for immediate sending (from RightAway) and
            // only while the prompt setting is on.
            if (isRich)
            {
                if (ConfigManager.GetInstance().BizConfig.ConditonSendPrompt)
                {
                    // Futures-type codes leave out the open/close line from the prompt text.
                    BusiType type = (BusiType)PublicDataService.GetInstance().GetCodeType(info.EntrustCode, info.ExchangeType);
                    string kp = (EntrustConverter.GetKp(info.EntrustKp) as string);
                    string bs = (EntrustConverter.GetBs(info.EntrustBs) as string);
                    string hedge = (EntrustConverter.GetHedge(info.HedgeType) as string);
                    // Each prompt line is a resource label, the text from rEAUoxxNBE(19292), the
                    // value and a line break.
                    string strtext = ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(21818)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + info.EntrustCode + "\r\n";
                    strtext += ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(21852)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + bs + "\r\n";
                    if (type != BusiType.BusiFutu)
                    {
                        strtext += ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(23126)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + kp + "\r\n";
                    }
                    // The prompt shows the EntrustPrice text as configured, not a price resolved
                    // from the quote.
                    strtext += ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(4842)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + info.EntrustPrice + "\r\n" + ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(4876)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + info.EntrustAmount + "\r\n" + ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(20412)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + hedge + "\r\n";
                    //合约类型+买卖方向+开平方向+委托价格+委托数量+套保类型
                    MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31986)).ToString(), strtext);
                    // Cancelling the dialog leaves the condition running and unsent.
                    if (!dialog.ShowModal())
                    {
                        return;
                    }
                    // Clearing the "prompt again" choice turns the prompt setting off for all
                    // later immediate sends, single or combination.
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.ConditonSendPrompt = false;
                    }
                }
            }
            // Same '4' to '2' rule as for stop orders: a condition whose GenerateData is later
            // than the current trade date closes with '2'.
            if (info.EntrustKp == '4' && info.GenerateData > PBoxContext.TradeDate) //非建仓不支持T+X
            {
                info.EntrustKp = '2';
            }
            // The test price is the opposite side of the book; if that side has no volume the send
            // is abandoned and logged, and the condition stays running for the next quote. Any
            // side other than '1' or '2' keeps price at 0.
            double price = 0;
            if (info.EntrustBs == '1')
            {
                if (snapshot.SaleAmount > 0)
                {
                    price = snapshot.SalePx;
                }
                else
                {
                    NLogger.LogBusiError($"合约【{snapshot.Code}】最新价【{snapshot.LastPx}】买价为【{snapshot.BuyPx}】买量为【{snapshot.BuyAmount}】卖价为【{snapshot.SalePx}】卖量为【{snapshot.SaleAmount}】，买卖方向与行情不匹配，组合委托不触发", "");
                    return;
                }
            }
            else if (info.EntrustBs == '2')
            {
                if (snapshot.BuyAmount > 0)
                {
                    price = snapshot.BuyPx;
                }
                else
                {
                    NLogger.LogBusiError($"合约【{snapshot.Code}】最新价【{snapshot.LastPx}】买价为【{snapshot.BuyPx}】买量为【{snapshot.BuyAmount}】卖价为【{snapshot.SalePx}】卖量为【{snapshot.SaleAmount}】，买卖方向与行情不匹配，组合委托不触发", "");
                    return;
                }
            }
            // Immediate sends skip the condition test; quote-driven sends must pass
            // NeedPriceTriggerCondition with the book price.
            if (isRich)
            {
                // Only a successful send marks the condition trigged, stamps EntrustTime from
                // OriginalExchangeType and persists it; after a failed send the condition stays
                // running. The test price is not passed to the send call.
                if (CMDClientService.GetInstance().EntrustConditionComb(info, true, 0))
                {
                    info.CDStatu = ConditionStatu.trigged;
                    info.EntrustTime = PublicDataService.GetInstance().GetCurrentExchangeTime(snapshot.OriginalExchangeType);
                    NLogger.LogBusiInfo($"合约【{snapshot.Code}】最新价【{snapshot.LastPx}】买价为【{snapshot.BuyPx}】买量为【{snapshot.BuyAmount}】卖价为【{snapshot.SalePx}】卖量为【{snapshot.SaleAmount}】条件成交时间【{info.EntrustTime.ToLongTimeString()}】", "");
                    this.ModifyCondition(info);
                    return;
                }
            }
            else if (this.NeedPriceTriggerCondition(info, price))
            {
                // Same success handling as the immediate branch, reached only when the price test
                // passes.
                if (CMDClientService.GetInstance().EntrustConditionComb(info, true, 0))
                {
                    info.CDStatu = ConditionStatu.trigged;
                    info.EntrustTime = PublicDataService.GetInstance().GetCurrentExchangeTime(snapshot.OriginalExchangeType);
                    NLogger.LogBusiInfo($"合约【{snapshot.Code}】最新价【{snapshot.LastPx}】买价为【{snapshot.BuyPx}】买量为【{snapshot.BuyAmount}】卖价为【{snapshot.SalePx}】卖量为【{snapshot.SaleAmount}】条件成交时间【{info.EntrustTime.ToLongTimeString()}】", "");
                    this.ModifyCondition(info);
                }
            }
        }
        /// <summary>
        /// 触发条件单
        /// </summary>
        /// <param name="info"></param>
        private void TriggerEntrust(ConditionInfo info, double entrustPrice, RspQryHQSnapshot snapshot, bool isRight = false)
        {
            // Every trigger path runs through this status check, and the status is set to trigged
            // below before the order goes out, so later calls for the same condition return here.
            if (info.CDStatu != ConditionStatu.run)
            {
                return;
            }
            // The prompt is limited to immediate sends from RightAway; timer and quote triggers
            // never ask.
            if (isRight)
            {
                if (ConfigManager.GetInstance().BizConfig.ConditonSendPrompt)
                {
                    BusiType type = (BusiType)PublicDataService.GetInstance().GetCodeType(info.EntrustCode, info.ExchangeType);
                    string kp = (EntrustConverter.GetKp(info.EntrustKp) as string);
                    string bs = (EntrustConverter.GetBs(info.EntrustBs) as string);
                    string hedge = (EntrustConverter.GetHedge(info.HedgeType) as string);
                    string strtext = ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(21818)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + info.EntrustCode + "\r\n";
                    strtext += ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(21852)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + bs + "\r\n";
                    if (type != BusiType.BusiFutu)
                    {
                        strtext += ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(23126)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + kp + "\r\n";
                    }
                    strtext += ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(4842)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + info.EntrustPrice + "\r\n" + ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(4876)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + info.EntrustAmount + "\r\n" + ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(20412)) + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(19292) + hedge + "\r\n";
                    //合约类型+买卖方向+开平方向+委托价格+委托数量+套保类型
                    MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31986)).ToString(), strtext);
                    // Cancelling returns before any state changes, so the condition stays running.
                    if (!dialog.ShowModal())
                    {
                        return;
                    }
                    NLogger.LogBusiInfo($"用户确认定时条件单 ConditionId：{info.ConditionID}，触发类型{info.CDType}", "");
                    // Clearing the "prompt again" choice switches the shared prompt setting off.
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.ConditonSendPrompt = false;
                    }
                }
                else
                {
                    NLogger.LogBusiInfo($"用户不需要确认定时条件单 ConditionId：{info.ConditionID}，触发类型{info.CDType}", "");
                }
            }
            // The status change is unconditional and happens before Entrust is called.
            info.CDStatu = ConditionStatu.trigged;
            // "FZ" snapshots read the clock of OriginalExchangeType, the same rule
            // CheckConditionAndTrigger uses.
            info.EntrustTime = PublicDataService.GetInstance().GetCurrentExchangeTime(snapshot.ExchangeType == "FZ" ? snapshot.OriginalExchangeType : snapshot.ExchangeType);
            NLogger.LogBusiBasic($"合约【{snapshot.Code}】最新价【{snapshot.LastPx}】买价为【{snapshot.BuyPx}】买量为【{snapshot.BuyAmount}】卖价为【{snapshot.SalePx}】卖量为【{snapshot.SaleAmount}】条件成交时间【{info.EntrustTime.ToLongTimeString()}】", "");
            // The logged price is entrustPrice as passed in.
            NLogger.LogBusiBasic($"触发条件单 ConditionId：{info.ConditionID}，触发价格(未转换为真实报价){entrustPrice}，触发类型{info.CDType}，批发时间「{info.EntrustTime.ToLongTimeString()}」", "");

            // The account lookup may return null; OperatorNo is then null and the null user base
            // is still passed to Entrust.
            var userbase = ClientService.GetInstance().GetUserBaseByStrAcount(info.FundAccount, info.BrokerID, info.AccessPlatType);
            // The order carries the ConditionID as EntrustReference, which lets RspEntrustRecv and
            // TradeRecv find this condition through GetByOrderRef.
            var entrustField = new ReqEntrustField()
            {
                EntrustCode = info.EntrustCode,
                ExchangeType = info.ExchangeType,
                EntrustProp = "0",
                EntrustAmount = info.EntrustAmount,
                EntrustBs = info.EntrustBs,
                EntrustKp = info.EntrustKp,
                EntrustPrice = entrustPrice,
                EntrustReference = info.ConditionID,
                TraderId = info.TraderID,
                FundAccount = info.FundAccount,
                BrokerId = info.BrokerID,
                AccessPlatType = info.AccessPlatType,
                ProdAccount = info.ProdAccount,
                CombiNo = info.CombiNo,
                OperatorNo = userbase?.OperatorNo,
                Weave_type = info.Weavetype,
                Hedge = info.HedgeType,//保留套保位
            };
            ClientService.GetInstance().Entrust(entrustField, userbase);
            // Read back after Entrust returns, so ConditionOrderRef holds whatever the field
            // contains at that point, which starts out as the ConditionID.
            info.ConditionOrderRef = entrustField.EntrustReference;
            // The quote subscription for the code is cancelled once the order is sent, under the
            // single subscriber shared by all conditions.
            ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, entrustField.EntrustCode);
            this.ModifyCondition(info);
        }

        /// <summary>
        /// 修改条件单
        /// </summary>
        /// <param name="info"></param>
        private void ModifyCondition(ConditionInfo info)
        {
            // Every write in this class goes through SqlQueueService with the current operator
            // number and the constant 16; Add, Delete and Select use the same pair.
            SqlQueueService.GetInstance().Update(info, ClientService.GetInstance().CurOperatorNo, 16);
        }

        /// <summary>
        /// 报价通发来行情
        /// </summary>
        /// <param name="value"></param>
        public void HQSnapshotRecv(RspQryHQSnapshot value)
        {
            // Only PriceEntrust conditions are checked per quote. Lossprofit conditions copy
            // CDType from their parent, so those with a price parent are also checked here.
            ConcurrentDictionary<string, ConditionInfo> dicCondition = this._operator.GetByType(CoditionType.PriceEntrust);
            if (dicCondition == null || dicCondition.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string, ConditionInfo> li in dicCondition)
            {
                // Conditions are matched by code alone and must be running; the exchange type is
                // not compared.
                if (li.Value.EntrustCode == value.Code && li.Value.CDStatu == ConditionStatu.run)
                {
                    this.TriggerCondition(li.Value, value);
                }
            }
        }
        /// <summary>
        /// 消息回报接口
        /// </summary>
        /// <param name="value"></param>
        public void RspEntrustRecv(RspEntrust value)
        {
            // Reports without a reference cannot belong to a condition and are ignored.
            if (string.IsNullOrWhiteSpace(value.EntrustReference))
            {
                return;
            }
            // Looks the condition up by the order reference set in TriggerEntrust; reports for
            // other orders are ignored.
            ConditionInfo info = this._operator.GetByOrderRef(value.EntrustReference);
            if (info == null) //不是条件单的回报,可能是即时条件单
            {
                return;
            }
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError($"条件单子单委托回报，但委托失败，错误ID[{info.ConditionID}]，子单委托引用[{value.EntrustReference}]，错误号[{value.ErrorNo}]，错误信息[{value.ErrorInfo}]", "");
                // The error text, with the "RiskCheckRespField.Message:" prefix removed, becomes
                // the condition's message and the condition is flagged as failed.
                info.Message = value.ErrorInfo?.Replace("RiskCheckRespField.Message:", "");
                info.IsFalse = 1;
            }
            else
            {
                NLogger.LogBusiInfo($"条件单【{info.ConditionID}】变为已委托，委托子单【{value.EntrustCode}】ID【{value.EntrustNo}】", "");
                info.EntrustNo = value.EntrustNo;
                // The success text written here is the one AddCondition leaves alone, so a
                // successful condition is not flagged as failed when reloaded.
                info.Message = ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(22040));
            }
            // Both outcomes are persisted.
            this.ModifyCondition(info);
        }
        /// <summary>
        /// 成交回报接口
        /// </summary>
        /// <param name="value"></param>
        public void TradeRecv(RspQryBusiness value)
        {
            // Same matching rule as RspEntrustRecv: a reference is required and must lead to a
            // cached condition.
            if (value == null || string.IsNullOrWhiteSpace(value.EntrustReference))
            {
                return;
            }
            ConditionInfo info = this._operator.GetByOrderRef(value.EntrustReference);
            if (info == null) //不是条件单的回报,可能是即时条件单
            {
                return;
            }
            // Fills in the entrust number when the trade report arrives before, or without, an
            // entrust report.
            if (info.EntrustNo == 0)
            {
                info.EntrustNo = value.EntrustNo;
            }
            // Without a stop type there is nothing more to do; this return skips the persistence
            // call at the end, so an entrust number filled in above stays in memory only.
            if (info.SLType == StopLossType.None)
            {
                return;
            }
            // Only fills of opening orders ('1') create stop conditions.
            if (info.EntrustKp == '1')
            {
                // Fills are remembered by entrust number and business id, so a repeated push of
                // the same fill is ignored while each distinct fill creates one stop condition.
                // For example, an opening order filled as 2 lots and then 3 lots creates two
                // conditions, for 2 and 3 lots, each with its own fill price.
                if (this._condition_entrust_completed.ContainsKey(value.EntrustNo))
                {
                    if (this._condition_entrust_completed[value.EntrustNo].Contains(value.BusinessId))
                    {
                        return; //重复业务数据推送忽略
                    }
                    else
                    {
                        this._condition_entrust_completed[value.EntrustNo].Add(value.BusinessId);
                    }
                }
                else
                {
                    // The first fill of an entrust number starts its list.
                    this._condition_entrust_completed.Add(value.EntrustNo, new List<string>() { value.BusinessId });
                }
                //设置未来止损止盈信号事件
                ConditionInfo change_input = new ConditionInfo()
                {
                    CDType = info.CDType,
                    EntrustCode = info.EntrustCode,
                    ExchangeType = info.ExchangeType,
                    LastExpress = info.LastExpress,
                    LastPriceEx = info.LastPriceEx,
                    BookType = BooksType.lossprofit,
                    EntrustPrice = JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(32756),//最新价
                    EntrustAmount = value.BusinessAmount,
                    timetype = TimeType.Forever,
                    IsAdditional = info.IsAdditional,
                    AddPriceExpress = info.AddPriceExpress,
                    AddPriceEx = info.AddPriceEx,
                    SLType = info.SLType,
                    LLossPrice = info.LLossPrice,
                    LProfitPrice = info.LProfitPrice,
                    BusinessPrice = value.BusinessPrice,
                    GenerateData = PBoxContext.TradeDate,
                    TraderID = info.TraderID,
                    BrokerID = info.BrokerID,
                    FundAccount = info.FundAccount,
                    AccessPlatType = info.AccessPlatType,
                    ProdAccount = info.ProdAccount,
                    CombiNo = info.CombiNo,
                    HedgeType = info.HedgeType,//同下
                    Weavetype = info.Weavetype
                };
                // The stop condition built above is a lossprofit entry with time type Forever, the
                // fill's amount and price, and today's trade date as GenerateData; its
                // EntrustPrice comes from rEAUoxxNBE(32756). Its side is the reverse of the
                // opening side, so a filled buy is closed by a sell and the other way round.
                if (info.EntrustBs == '2')
                {
                    change_input.EntrustBs = '1';
                }
                else if (info.EntrustBs == '1')
                {
                    change_input.EntrustBs = '2';
                }
                else
                {
                    // An unknown side creates no stop condition; the parent is still persisted.
                    NLogger.LogBusiError("止盈止损条件单触发时遇到错误买卖方向 条件单ID" + info.ConditionID, "");
                    this.ModifyCondition(info);
                    return;
                }
                // Exchanges without close-today support close with '2'; the others use '4', which
                // TriggerCondition turns into '2' when GenerateData is later than the current
                // trade date.
                if (!Util.IsSupportCloseToday(info.ExchangeType))
                {
                    change_input.EntrustKp = '2';
                }
                else
                {
                    change_input.EntrustKp = '4';
                }
                // CDStatu is not set on the new condition, so it keeps ConditionInfo's default;
                // AddCondition subscribes to quotes and the trigger paths act on it only if that
                // default is run.
                this.AddCondition(change_input);
                NLogger.LogBusiBasic($"触发止盈止损 条件单ID{info.ConditionID}，条件类型{info.CDType.ToString()}，合约代码{info.EntrustCode}，止盈止损类型{info.SLType}，止损价{info.LLossPrice}，止盈价{info.LProfitPrice}", "");
            }
            this.ModifyCondition(info);
        }

        /// <summary>
        /// 交易所状态回报
        /// </summary>
        /// <param name="c"></param>
        private void ExchangeStatusRecv(RspExchangeStatus c)
        {
            // A null notice is ignored.
            if (c == null)
            {
                return;
            }
            // A notice with a code type and the trade flag '1' fires running OpenEntrust
            // conditions with the same CodeType. A null CodeType also takes this branch, since
            // null differs from string.Empty.
            if (c.CodeType != string.Empty && c.EnTradeFlag == '1')
            {
                ConcurrentDictionary<string, ConditionInfo> dicCondition = this._operator.GetByType(CoditionType.OpenEntrust);
                if (dicCondition != null && dicCondition.Count != 0)
                {
                    RspQryHQSnapshot snapshot = null;
                    foreach (KeyValuePair<string, ConditionInfo> li in dicCondition)
                    {
                        //合约类型匹配、且条件单状态为有效的
                        if (li.Value.CodeType == c.CodeType && li.Value.CDStatu == ConditionStatu.run)
                        {
                            // The snapshot is kept from the previous iteration and fetched again
                            // only when the code changes, so neighbouring conditions on the same
                            // code share one lookup.
                            if (snapshot == null || snapshot.Code != li.Value.EntrustCode)
                            {
                                snapshot = PublicDataService.GetInstance().GetLastHQ(li.Value.EntrustCode, li.Value.ExchangeType);
                            }
                            if (snapshot == null)
                            {
                                continue;
                            }
                            // For exchange combination codes the condition fires only when the
                            // status is 0 or '5'; single codes fire on any status in this branch.
                            if (PublicDataService.GetInstance().IsExchCombCode(snapshot.Code))
                            {
                                if (c.ExchStatus == 0 || c.ExchStatus == '5')
                                {
                                    this.TriggerCondition(li.Value, snapshot);
                                }
                            }
                            else
                            {
                                this.TriggerCondition(li.Value, snapshot);
                            }

                        }
                    }
                }
            }
            else if (c.ExchStatus == '5' && c.EnTradeFlag == '1')
            {
                //市场交易状态 {全体交易}
                ConcurrentDictionary<string, ConditionInfo> dicCondition = this._operator.GetByType(CoditionType.OpenEntrust);
                // Reached only for notices with an empty code type, the trade flag '1' and status
                // '5'; every running OpenEntrust condition on that exchange fires.
                if (dicCondition == null || dicCondition.Count == 0)
                {
                    return;
                }
                RspQryHQSnapshot snapshot = null;
                foreach (KeyValuePair<string, ConditionInfo> item in dicCondition)
                {
                    if (item.Value.CDStatu == ConditionStatu.run && item.Value.ExchangeType == c.ExchangeType)
                    {
                        // Same snapshot reuse as in the code-type branch.
                        if (snapshot == null || snapshot.Code != item.Value.EntrustCode)
                        {
                            snapshot = PublicDataService.GetInstance().GetLastHQ(item.Value.EntrustCode, item.Value.ExchangeType);
                        }
                        if (snapshot == null)
                        {
                            continue;
                        }
                        this.TriggerCondition(item.Value, snapshot);
                    }
                }
            }
        }
        /// <summary>
        /// 初始化行情回报通知
        /// </summary>
        /// <param name="value"></param>
        public void CodeInfoInitRecv(CodeInfoInit value)
        {

            // Reloads stored conditions once code information is ready; after a load that found
            // data, the _imported guard makes later calls return at once.
            if (CodeInfoInitEx.CodeInfoInitCheck(value))
            {
                LoadCondition();
            }
        }

        /// <summary>
        /// 获取所有的条件单
        /// </summary>
        /// <returns></returns>
        public List<ConditionInfo> GetAllConditionEntrust()
        {
            // Returns a new flat list of every cached condition, whatever its type or status, so
            // callers can iterate it while the cache keeps changing.
            List<ConditionInfo> ret = new List<ConditionInfo>();
            foreach (var item in this._operator.GetAll())
            {
                foreach (var cond in item.Value)
                {
                    ret.Add(cond.Value);
                }
            }
            return ret;
        }
        /// <summary>
        /// 加载条件单
        /// </summary>
        private void LoadCondition()
        {
            // Only one successful load happens per instance.
            if (_imported)
            {
                return;
            }
            // The flag is set before reading so that a call made during the load returns at once.
            _imported = true;
            SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, 16);
            // Stored conditions are read for the current operator number.
            ObservableCollection<ConditionInfo> results = ProtfTradDataService.GetProtfTradInstance().GetConditionInfoByAcc(ClientService.GetInstance().CurOperatorNo);
            if (results == null || results.Count == 0)
            {
                // An empty result resets the guard so a later CodeInfoInit notice can retry, and
                // the cache is left as it was.
                _imported = false;
                return;
            }
            // The cache is cleared and listeners told so before the stored conditions are added
            // again.
            ClearConditions();
            if (ClientService.GetInstance().GetBusByUserBase(ClientService.GetInstance().CurUserBase) == null)
            {
                var response_results = new List<RspQryBusiness>();
            }
            // With no trade date the load stops after the cache was cleared, with _imported still
            // true, so later CodeInfoInit notices do not retry.
            if (PBoxContext.TradeDate == 0)
            {
                NLogger.LogBusiError("获得交易日PBoxContext.TradeDate值为" + PBoxContext.TradeDate + ",恢复终止");
                return;
            }
            else
            {
                NLogger.LogBusiBasic("获得交易日PBoxContext.TradeDate值为" + PBoxContext.TradeDate + ",恢复开始");
            }
            DateTime date;
            string dt = PBoxContext.TradeDate.ToString();
            DateTime.TryParseExact(dt, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out date);
            foreach (ConditionInfo result in results)
            {
                // Conditions created on the current trade date are restored in any status; from
                // earlier dates only those not yet trigged come back.
                if (result.GenerateData == PBoxContext.TradeDate || result.CDStatu != ConditionStatu.trigged)
                {
                    //非今日生成的定时单不进行恢复
                    if (result.timetype == TimeType.Today && result.GenerateData != PBoxContext.TradeDate)
                    {
                        // Today-only conditions from an earlier trade date are dropped even if
                        // they are still running.
                        continue;
                    }
                    if (result.CDStatu == ConditionStatu.trigged)
                    {
                        // Restored with the imported flag set, so AddCondition does not insert a
                        // second storage row.
                        this.AddCondition(result, true);
                    }
                    else
                    {
                        this.AddCondition(result, true);
                    }
                    // Logs every restored condition with its full settings.
                    NLogger.LogBusiBasic($"恢复条件单 条件单ID{result.ConditionID}，条件类型{result.CDType.ToString()}，合约代码{result.EntrustCode}，条件单内容{result.LastExpress}扩展内容：【{ result.LastPriceEx }】超价类型：【{ result.OverTick}】委托价格设置「{result.EntrustPrice}」买卖方向「{result.EntrustBs}」，开平方向「{result.EntrustKp}」，委托数量「{result.EntrustAmount}」，其他信息：是否附加条件「{result.IsAdditional}」,止盈止损类型「{result.SLType}」，时间单类型「{result.timetype}」,附加条件【{ result.AddPriceExpress }】附加扩展内容【{ result.AddPriceEx }】止盈止损类型【{ result.SLType}】止损价【{result.LProfitPrice }】止盈价 【{ result.LLossPrice}】", "");
                }
            }
        }

        /// <summary>
        /// 获取枚举值的描述
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static string GetDescriByEnumValue(object pt)
        {
            // Looks up the enum member whose name equals the value's text. A value with no member
            // of that name returns null.
            FieldInfo field = pt.GetType().GetField(pt.ToString());
            if (field == null)
            {
                return null;
            }
            object[] attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Members without a DescriptionAttribute return null, even in English mode.
            if (attributes != null && attributes.Length != 0)
            {
                // In English mode the member name is returned instead of the attribute text.
                if (ConfigManager.GetInstance().SystemConfig.Language == MtLanguage.English)
                {
                    return pt.ToString();
                }
                return ((DescriptionAttribute)attributes[0]).Description;
            }
            return null;
        }

        /// <summary>
        /// 根据描述获取枚举值
        /// </summary>
        /// <param name="descrip"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public static object GetEnumValueByDescri(string descrip, Type t)
        {
            // Searches the type's public fields for one whose DescriptionAttribute text equals
            // descrip.
            FieldInfo[] fields = t.GetFields();
            if (fields.Length < 2)
            {
                // Types with fewer than two public fields return a boxed int 0, not a value of
                // type t.
                return 0;
            }
            foreach (FieldInfo field in fields)
            {
                object attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (attribute != null && ((DescriptionAttribute)attribute).Description == descrip)
                {
                    // GetValue ignores its argument for static fields, so passing the Type object
                    // reads the member's value.
                    return field.GetValue(t);
                }
            }
            // When no description matches, the value of the second field GetFields returned is
            // used as the fallback.
            return fields[1].GetValue(t);
        }

        /// <summary>
        /// 计算条件表达式
        /// </summary>
        /// <param name="express"></param>
        /// <param name="conditionId"></param>
        /// <returns></returns>
        internal bool ComputeCondition(string express, string conditionId = null)
        {
            // Evaluates condition text with DataTable.Compute and returns true only when the
            // result is a bool true. If the parts join to "3500>3490" it returns true; a text that
            // evaluates to a number returns false.
            bool ret = false;
            try
            {
                object result = this._dt.Compute(express, "");
                if (result is bool)
                {
                    ret = (bool)result;
                }
            }
            catch (Exception ex)
            {
                // Evaluation errors always yield false; they are logged only when a condition id
                // is given.
                if (conditionId != null)
                {
                    NLogger.LogBusiError(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(32932) + conditionId + JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(32948) + ex.Message, "");
                }
            }
            return ret;
        }

        /// <summary>
        /// 对手价、排队价对应方向是否有挂单量
        /// </summary>
        /// <param name="snapshot"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool HasQuoteVolume(RspQryHQSnapshot snapshot, ConditionInfo info)
        {
            // Reports whether the book side that a named price option uses has volume. For the
            // option compared with rEAUoxxNBE(6078), a buy needs SaleAmount and a sell BuyAmount;
            // for the one compared with rEAUoxxNBE(6822) it is the other way round.
            char bs = info.EntrustBs;
            string entrust = info.EntrustPrice;
            if (entrust == ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(6078)))//对手价
            {
                if (bs == '1')
                {
                    if (snapshot.SaleAmount > 0)
                    {
                        return true;
                    }
                }
                else if (bs == '2' && snapshot.BuyAmount > 0)
                {
                    return true;
                }
                // For these two options any side other than '1' or '2' returns false.
                return false;
            }
            if (entrust == ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(6822)))//排队价
            {
                if (bs == '1')
                {
                    if (snapshot.BuyAmount > 0)
                    {
                        return true;
                    }
                }
                else if (bs == '2' && snapshot.SaleAmount > 0)
                {
                    return true;
                }
                return false;
            }
            // Numeric prices and all other options need no book volume.
            return true;
        }

        /// <summary>
        /// 获取行情快照最新价（买卖价）
        /// </summary>
        /// <param name="snapshot"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        internal double ComputeEntrustPrice(RspQryHQSnapshot snapshot, ConditionInfo info)
        {
            // Turns EntrustPrice into a number. Empty text gives 0, numeric text gives that number
            // with no tick offset, and a null snapshot gives 0.
            char bs = info.EntrustBs;
            string entrust = info.EntrustPrice;
            double lean = 0;
            if (string.IsNullOrWhiteSpace(entrust))
            {
                return lean;
            }
            if (double.TryParse(entrust, out lean))
            {
                // A numeric price returns before the over-tick adjustment, so the offset only
                // applies to prices read from the quote.
                return lean;
            }
            if (snapshot == null)
            {
                return lean;
            }
            else
            {
                entrust = entrust.Trim();
                // The option from rEAUoxxNBE(10046) uses the last traded price regardless of side.
                if (entrust == ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(10046)))//最新价
                {
                    lean = snapshot.LastPx;
                }
                else if (entrust == ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(6078)))//对手价
                {
                    if (bs == '1')
                    {
                        lean = snapshot.SalePx;
                    }
                    else if (bs == '2')
                    {
                        lean = snapshot.BuyPx;
                    }
                }
                else if (entrust == ResourceUtility.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(6822)))//排队价
                {
                    if (bs == '1')
                    {
                        lean = snapshot.BuyPx;
                    }
                    else if (bs == '2')
                    {
                        lean = snapshot.SalePx;
                    }
                }
            }
            // The offset moves the price toward the other side: with OverTick 2 and StepPrice 0.5,
            // a buy at SalePx 3500 becomes 3501 and a sell at BuyPx 3500 becomes 3499.
            if (info.IsOverTickAdded)
            {
                if (bs == '1')
                {
                    lean += info.OverTick * info.StepPrice;
                }
                else if (bs == '2')
                {
                    lean -= info.OverTick * info.StepPrice;
                }
            }
            return lean;
        }
        #region 导入导出

        /// <summary>
        /// 导出命令
        /// </summary>
        /// <param name="param"></param>
        private void OnExportCommand(object param)
        {
            // The save dialog is set up before the StopLossChecked test, which can still cancel
            // the export without showing it.
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Title = ResourceHelper.LoadString("Condition_Export");
            saveFileDialog.DefaultExt = ".xls";
            saveFileDialog.Filter = JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17350);
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = ResourceHelper.LoadString("Condition_Export");
            if (this.StopLossChecked)
            {
                HsMessageBox.Show(ResourceHelper.LoadString("Condition_Import_StopLoss_Open"));
                return;
            }
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Writing is refused while another process holds the chosen file.
                if (FileIsUsed(saveFileDialog.FileName))
                {
                    HsMessageBox.Show($"文件{saveFileDialog.FileName}正在被占用，请先关闭占用文件再执行");
                    return;
                }
                ExcelOperator excelOperator = new ExcelOperator(saveFileDialog.FileName);
                string error = string.Empty;
                // Open errors are shown to the user and nothing is written.
                if (!excelOperator.Open(ExcelOperatorAccess.Write, ref error))
                {
                    HsMessageBox.Show(error);
                    return;
                }
                //内容
                int rowindex = 0;

                //构建大标题
                List<string> maintitle = this.columns.Select(x => x.Key).ToList();
                // Row one holds the column keys that OnImportCommand looks up; row two holds the
                // readable headers that import skips.
                excelOperator.WriteRow(rowindex++, 0, maintitle);
                //构建小标题
                List<string> subtitle = this.columns.Select(x => x.Value).ToList();
                excelOperator.WriteRow(rowindex++, 0, subtitle);
                //构建数据 
                List<ConditionInfo> condinfo_list = GetInstance().GetAllConditionEntrust();
                // The list comes from the same cache through the singleton, which is this
                // instance.
                if (condinfo_list != null && condinfo_list.Count > 0)
                {
                    foreach (ConditionInfo cond in condinfo_list)
                    {
                        // Only running ordinary conditions are exported; lossprofit entries,
                        // stopped or completed conditions, and the exchange type from
                        // rEAUoxxNBE(6418) are left out.
                        if (cond.ExchangeType == JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(6418) || cond.CDStatu != ConditionStatu.run || cond.BookType != BooksType.condition)
                        {
                            continue;
                        }
                        var msg = "";
                        double ex = 0;
                        int cex = 0;
                        if (cond.IsOverTickAdded)
                        {
                            // Ticks are written only when the over-tick offset is on; otherwise
                            // the column holds 0.
                            cex = cond.OverTick;
                        }
                        if (cond.IsAdditional)//如果有扩展条件
                        {
                            // Without an additional condition the expression column is empty and
                            // its threshold 0.
                            msg = cond.AddPriceExpress.ToString();
                            ex = cond.AddPriceEx;
                        }
                        // Values follow the order of the column list. TriggerTime is written as
                        // "yyyyMMdd HHmmss"; import keeps the part after the space, or a
                        // spreadsheet time fraction converted by GetParserTimeString.
                        List<string> objs = new List<string>
                        {
                           cond.FundAccount,//资金账号
                           cond.EntrustCode,//代码
                           EntrustConverter.GetBs(cond.EntrustBs).ToString(),//买卖
                           EntrustConverter.GetKp(cond.EntrustKp).ToString(),//开平
                           EntrustConverter.GetWeaveType(cond.Weavetype).ToString(),//成交类型
                           EntrustConverter.GetHedge(cond.HedgeType).ToString(),//套保类型
                           cond.EntrustPrice.ToString(),//委托价
                           cex.ToString(),//超价tick  add
                           cond.EntrustAmount.ToString(),//数量
                           GetDescriByEnumValue(cond.CDType),//单据类型
                           cond.LastExpress.ToString(),
                           cond.LastPriceEx.ToString(),
                           cond.TriggerTime .ToString("yyyyMMdd HHmmss"),
                           msg,
                           ex.ToString(),
                           GetDescriByEnumValue(cond.timetype),//定时类型
                           GetDescriByEnumValue(cond.SLType),//附件定时类型
                           cond.LProfitPrice .ToString(),
                           cond.LLossPrice.ToString()
                        };
                        // Each condition becomes one row after the two header rows.
                        excelOperator.WriteRow(rowindex++, 0, objs);
                    }
                }
                // The file is closed before the success message, so it is no longer held when the
                // user opens it.
                excelOperator.Close();
                HsMessageBox.Show(ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(4508)));
            }
        }

        /// <summary>
        /// 导入命令
        /// </summary>
        /// <param name="param"></param>
        private void OnImportCommand(object param)
        {
            // The WPF dialog returns a nullable bool, so only an explicit true continues.
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            openFileDialog1.Title = ResourceHelper.LoadString("Condition_Import");
            openFileDialog1.DefaultExt = ".xls";
            openFileDialog1.Filter = JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17350);
            if (this.StopLossChecked)
            {
                HsMessageBox.Show(ResourceHelper.LoadString("Condition_Import_StopLoss_Open"));
                return;
            }
            List<ConditionImportInfo> condImportInfos = new List<ConditionImportInfo>();
            if (openFileDialog1.ShowDialog() == true)
            {
                // Reading is refused while another process holds the file.
                if (FileIsUsed(openFileDialog1.FileName))
                {
                    HsMessageBox.Show($"文件{openFileDialog1.FileName}正在被占用，请先关闭占用文件再执行");
                    return;
                }
                ExcelOperator excelOperator = new ExcelOperator(openFileDialog1.FileName);
                string error = string.Empty;
                if (!excelOperator.Open(ExcelOperatorAccess.Read, ref error))
                {
                    HsMessageBox.Show(error);
                    return;
                }
                // A negative first row means the sheet has no rows and the user is told so.
                int startRow = excelOperator.FirstRow;
                int endRow = excelOperator.LastRow;
                //Excel column index
                if (startRow < 0)
                {
                    HsMessageBox.Show(ResourceHelper.LoadString(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(33074)));
                    return;
                }
                else
                {
                    // The first row supplies the column keys; a repeated key keeps the last column
                    // index.
                    List<String> head = excelOperator.ReadRow(startRow++);
                    Dictionary<string, int> titleIndexs = new Dictionary<string, int>();
                    int index = 0;
                    foreach (var item in head)
                    {
                        titleIndexs[item] = index++;
                    }
                    condImportInfos = new List<ConditionImportInfo>();
                    // The pre-increment skips the readable header row: with FirstRow 0, the key
                    // row is 0, startRow becomes 1 after the read, and the loop starts at row 2.
                    while (++startRow <= endRow)
                    {
                        // Short rows are padded with empty strings up to the header width, so
                        // every index found in titleIndexs can be read.
                        List<string> colobj = excelOperator.ReadRow(startRow);
                        //补齐未设置值
                        for (int i = colobj.Count; i < head.Count; i++)
                        {
                            colobj.Add(string.Empty);
                        }
                        ConditionImportInfo condition_info = new ConditionImportInfo();

                        // Every key must be present in the header. The header is shared by all
                        // rows, so one missing key skips every row and the import window opens
                        // with an empty list.
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30506), out index))
                        {
                            condition_info.ContractCode = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17496), out index))
                        {
                            condition_info.FundAccount = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17554), out index))
                        {
                            condition_info.EntrustBs = colobj[index].ToString();

                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30534), out index))
                        {
                            condition_info.EntrustKp = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17626), out index))
                        {
                            condition_info.EntrustPrice = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(16708), out index))
                        {
                            condition_info.EntrustAmount = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30556), out index))
                        {
                            condition_info.WeaveType = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(17654), out index))
                        {
                            condition_info.HedgeType = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30652), out index))
                        {
                            condition_info.CoditionType = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30740), out index))
                        {
                            condition_info.LastExpress = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30796), out index))
                        {
                            //未设置定时条件单的情况下，显示的是日期格式，所以需要判断
                            if (!string.IsNullOrEmpty(colobj[index].ToString()))
                            {
                                // A "yyyyMMdd HHmmss" value yields two parts and the time part is
                                // kept; a converted fraction such as "09:30:00" yields one part
                                // and is kept whole. An empty cell leaves TriggerTime unset.
                                string[] strArr = this.GetParserTimeString(colobj[index].ToString()).Split(' ');
                                if (strArr.Length == 2)
                                    condition_info.TriggerTime = strArr[1];
                                else
                                    condition_info.TriggerTime = strArr[0];
                            }
                        }
                        else { continue; }

                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(24774), out index))
                        {
                            condition_info.OverTick = colobj[index].ToString();
                        }
                        else
                        {
                            continue;
                        }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30880), out index))
                        {
                            condition_info.TimeType = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30822), out index))
                        {
                            condition_info.AddPriceExpress = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30856), out index))
                        {
                            condition_info.AddPriceEx = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30900), out index))
                        {
                            condition_info.StopLossType = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31142), out index))
                        {
                            condition_info.LProfitPrice = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(31204), out index))
                        {
                            condition_info.LLossPrice = colobj[index].ToString();
                        }
                        else { continue; }
                        if (titleIndexs.TryGetValue(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(30766), out index))
                        {
                            condition_info.LastPriceEx = colobj[index].ToString();
                        }
                        else { continue; }
                        // Values are kept as raw strings; nothing is converted to a ConditionInfo
                        // or added to the cache here.
                        condImportInfos.Add(condition_info);
                    }
                }
                // The parsed rows go to ConditionImportWnd, shown without blocking; this method
                // returns as soon as the window is open.
                ConditionImportWnd importWindow = new ConditionImportWnd(condImportInfos);
                importWindow.Show();
            }
        }
        #endregion
    }
}
