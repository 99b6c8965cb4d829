/*
 * Holds the shared state of the copy-trading page: a watcher over the source position text file,
 * the list of follower accounts (Tracer), and one PositionDriver for each tracer and source
 * contract. Load restores the setting, the file and the tracers from FileTraceConfig, and the
 * commands that change the file or the tracer list call Save to write them back. Base-volume
 * change and removal events from the watcher are passed to the UI dispatcher, where drivers are
 * created, updated or removed. Driver targets are recalculated with CalculateTargetVolume when
 * sync is started or stopped, when a tracer's filters are edited, and when drivers are built for a
 * tracer. The constructor is private, so the instance comes from GetInstance, and Load takes
 * effect at most once per instance.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Calc;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 抄盘ViewModel
    /// </summary>
    public class FileTraceVM : ViewModelBase
    {  
        /// <summary>
        /// 私有构造函数
        /// </summary>
        FileTraceVM()
        { 
            // _isLoad starts false so the first Load call reads the configuration. Every
            // collection and the default setting exist before any event or command can use them.
            _isLoad = false;
            Watcher = new FileWatcher();
            Tracers = new ObservableCollection<Tracer>();
            PositionDrivers = new ObservableCollection<PositionDriver>();
            Setting = new FileTraceSetting();

            // Detaching before attaching keeps each handler subscribed once. On the newly created
            // watcher the removals have nothing to remove.
            Watcher.BaseVolumeChanged -= Watcher_PositionChanged;
            Watcher.BaseVolumeRemoved -= Watcher_PositionRemoved;

            Watcher.BaseVolumeChanged += Watcher_PositionChanged;
            Watcher.BaseVolumeRemoved += Watcher_PositionRemoved;
        }
        /// <summary>
        /// 拿到唯一实例
        /// </summary>
        internal static FileTraceVM GetInstance()
        {
            // Lazy single instance: the first caller builds it and every later caller gets the
            // same object, so the watcher, the tracers and the drivers are shared by all users of
            // this class.
            if (s_FileTraceVM == null)
            {
                s_FileTraceVM = new FileTraceVM();
            }
            return s_FileTraceVM;
        }
        /// <summary>
        /// 仓位撤销事件
        /// </summary>
        void Watcher_PositionRemoved(RspQryHQSnapshot contract)
        {
            // The matching drivers are picked here on the calling thread and removed later on the
            // UI dispatcher. Drivers are matched by contract alone, so the contract is dropped for
            // every tracer at once. Watcher_PositionChanged creates a new driver if that contract
            // changes again.
            var drivers = PositionDrivers.Where(pdriver => pdriver.Contract == contract).ToList();
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //移除和撤销对应的仓位驱动器
                    foreach (var driver in drivers)
                    {
                        PositionDrivers.Remove(driver);
                    } 
                }));
        }
        /// <summary>
        /// Writes the source file's bare name (not its path), the setting and a snapshot of the
        /// tracer list. Load rebuilds the path from the fixed source folder, which is why
        /// AddSourceFileCmd only accepts files from that folder. With no file chosen, FileName is
        /// stored as null.
        /// </summary>
        public void Save()
        {
            FileTraceConfig.Save(new FileTraceData()
            {
                FileName = Watcher.SourceFile?.Name,
                Setting = this.Setting,
                Tracers = Tracers.ToList()
            }); 
        }
        /// <summary>
        /// 载入配置
        /// </summary>
        public void Load()
        {
            //防止重复载入
            if(_isLoad)
            {
                return;
            }
            // The flag is set before the config is read, so a missing config or an early return
            // still counts as loaded and later calls do nothing.
            _isLoad = true;

            var data = FileTraceConfig.Load<FileTraceData>();
            //没有设置文件则无需配置
            if(data == null)
            {
                return;
            }
            //抄单设置
            if(data.Setting != null)
            {
                // A null setting keeps the default FileTraceSetting created in the constructor.
                Setting = data.Setting;
            }
            //仓位文件
            if(data.FileName != null)
            {
                // Example: with FileName a.txt, the path is the base directory joined with ..\抄单原件
                // and then a.txt, which is the folder AddSourceFileCmd opens.
                var fullPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\抄单原件"), data.FileName);
                if(File.Exists(fullPath))
                {
                    var sf = new SourceFile(fullPath);
                    Watcher.SetCurrentFile(sf);
                }
                else
                {
                    // If the file is missing, the watcher gets no source file, so WatcherToTracer
                    // below adds no drivers for the restored tracers.
                    NLogger.LogSysWarn("配置抄单文件<"+fullPath+">缺失", "");
                }
            }
            //跟盘账户
            if(data.Tracers != null)
            {
                foreach(var tracer in data.Tracers)
                {
                    //本地查找实类对应对象
                    var user = ClientService.GetInstance().GetUserBaseByStrAcount(tracer.User.AccountID, tracer.User.BrokerID);
                    if(user == null)
                    {
                        continue;
                    }
                    tracer.User = user;
                    // Restored tracers start with syncing off; StartSyncCmd turns it on.
                    tracer.IsSync = false;
                    tracer.Init(); //对引用型实例进行初始化
                    SyncCmdManager.GetInstance().RegisterTracer(tracer); //启动线程
                    Tracers.Add(tracer);
                    //加载源文件之后，网关之前，必须初始化跟盘器
                    WatcherToTracer(tracer);
                }
            }
        }
        /// <summary>
        /// 仓位变化事件
        /// </summary>
        void Watcher_PositionChanged(RspQryHQSnapshot contract, int baseVolume)
        {
            // The work is posted to the UI dispatcher so the ObservableCollections are changed on
            // the UI thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //仓位被修改，刷新显示
                    lock (Tracers)
                    {
                        foreach (var tracer in Tracers)
                        {
                            //若找不到，则驱动器被撤销了，此时重新创建驱动器
                            var driver = PositionDrivers.FirstOrDefault(pdriver => pdriver.Tracer == tracer && pdriver.Contract == contract);
                            // Example: tracers A and B, contract C, baseVolume 5. If only A has a
                            // driver for C, a new driver (B, C, 5) is added, and
                            // ChangeBaseVolume(5) is then called on both A's and B's drivers.
                            if (driver == null)
                            {
                                driver = new PositionDriver(tracer, contract, baseVolume);
                                PositionDrivers.Add(driver);
                            }
                            driver.ChangeBaseVolume(baseVolume);
                        }
                    }
                }));
        } 
        /// <summary>
        /// 判断账户是否符合过滤条件
        /// 只要符合其中一个账户条件则算匹配上
        /// </summary>
        bool IsMatch(Tracer tracer, RspQryHQSnapshot contract)
        {
            //有设置交易所交易过滤的前提下
            if (tracer.ExchangeFilters.Count > 0)
            {
                //如果当前合约的交易所交易开关关闭，则匹配不上
                var ef = tracer.ExchangeFilters.FirstOrDefault(f => f.Exchange == contract.ExchangeType);
                // The three layers (exchange, product, contract) are each checked only if they
                // have filters. A listed entry decides by its AllowTrade, and an unlisted one is
                // rejected only when the matching DisableOther flag is set. The first layer that
                // rejects returns false.
                if(ef != null)
                {
                    if (!ef.AllowTrade)
                    {
                        return false;
                    }
                }
                else
                {
                    // Example: the exchange filters list only exchange X with AllowTrade true. A
                    // contract on exchange Y passes this layer unless DisableOtherExchanges is
                    // true.
                    if(tracer.DisableOtherExchanges)
                    {
                        return false;
                    }
                }
            }
            //有设置品种交易过滤的前提下
            if (tracer.ProductFilters.Count > 0)
            {
                //如果当前合约的品种交易开关关闭，则匹配不上
                var pf = tracer.ProductFilters.FirstOrDefault(f => f.Product == contract.HqTypeCode);
                if (pf != null)
                {
                    if (!pf.AllowTrade)
                    {
                        return false;
                    }
                }
                else
                {
                    if (tracer.DisableOtherProducts)
                    {
                        return false;
                    }
                }
            }
            //有设置合约交易过滤的前提下
            if (tracer.ContractFilters.Count > 0)
            {
                //如果当前合约的合约交易开关关闭，则匹配不上
                var cf = tracer.ContractFilters.FirstOrDefault(f => f.Code == contract.Code && f.Exchange == contract.ExchangeType);
                // Contract filters match on both code and exchange, so the same code on another
                // exchange counts as unlisted.
                if (cf != null)
                {
                    if (!cf.AllowTrade)
                    {
                        return false;
                    }
                }
                else
                {
                    if (tracer.DisableOtherContracts)
                    {
                        return false;
                    }
                }
            }
            // Reached only when no layer rejected. A tracer whose three filter lists are all empty
            // matches every contract.
            return true;
        }
        /// <summary>
        /// 抄单设置
        /// </summary>
        public FileTraceSetting Setting
        {
            get { return _setting; }
            set
            {
                _setting = value;
                OnPropertyChanged("Setting");
            }
        }
        /// <summary>
        /// 文件监视器
        /// </summary>
        public FileWatcher Watcher
        {
            get { return _watcher; }
            set
            {
                _watcher = value;
                OnPropertyChanged("Watcher");
            }
        }
        /// <summary>
        /// 当前选择的手查合约
        /// </summary>
        public RspQryHQSnapshot CurHQ
        {
            get { return _curHQ; }
            set 
            {
                // Only a real change resets ManualVolume, so selecting the same contract again
                // keeps the number the user has typed.
                if (_curHQ != value)
                {
                    _curHQ = value;
                    OnPropertyChanged("CurHQ");
                    //持仓数量重算
                    ManualVolume = 0;
                    // ManualVolume was just set to 0 and takes the source file's base volume when
                    // the contract has one. For a contract absent from the file it stays 0.
                    if (Watcher.SourceFile != null)
                    {
                        var pb = Watcher.SourceFile.GetBase(_curHQ);
                        if (pb != null)
                        {
                            ManualVolume = pb.BaseVolume;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 手动调整数
        /// </summary>
        public int ManualVolume
        {
            get { return _manualVolume; }
            set
            {
                _manualVolume = value;
                OnPropertyChanged("ManualVolume");
            }
        }
        /// <summary>
        /// 全部算法重置
        /// </summary>
        public ICommand ResetAlgoCmd
        {
            get
            {
                // Each read of a command property builds a new RelayCommand; the command keeps no
                // state of its own.
                return new RelayCommand(() =>
                    {
                        // Hands the whole current tracer list to SyncCmdManager.
                        SyncCmdManager.GetInstance().UpdateTracers(Tracers);       
                    });
            }
        }
        /// <summary>
        /// 自动刷新显示
        /// </summary>
        public ICommand AutoRefreshCheckedCmd
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Checking and unchecking both make the same OnFileLoaded call on the current
                    // file. There is no CanExecute here, so a source file must already be set when
                    // the toggle is used.
                    Watcher.SourceFile.OnFileLoaded();
                });
            }
        }
        /// <summary>
        /// 取消自动刷新显示
        /// </summary>
        public ICommand AutoRefreshUnCheckedCmd
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Watcher.SourceFile.OnFileLoaded();
                });
            }
        }

        /// <summary>
        /// 切换选中的仓位
        /// </summary>
        public ICommand SelectionBaseChangedCmd
        {
            get
            {
                return new RelayCommand<PositionBase>((baseItem) =>
                {
                    //反射设置CurHQ无效
                    //因为DataGrid控件为了优化速度，使用了复用机制，因此即便所选择对象地址变化，但绑定属性并不会变化
                    //故通过下面处理类似于<if (base == null) return CurHQ = "" else CurHQ = base.Contract>
                    if(baseItem == null)
                    {
                        // A null selection leaves CurHQ on its previous contract instead of
                        // clearing it.
                        return;
                    }
                    this.CurHQ = baseItem.Contract;
                });
            }
        }

        /// <summary>
        /// 手动调整
        /// </summary>
        public ICommand ManualOrderCmd
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (Watcher.SourceFile != null)
                    {
                        var pb = Watcher.SourceFile.GetBase(CurHQ);
                        if(pb != null)
                        {
                            // Example: base 10, Range 5: 15 and 5 are accepted because a
                            // difference of 5 is not greater than Range, while 16 is refused.
                            // Without a base entry, the number itself is measured against Range,
                            // so with Range 5 only -5 to 5 pass.
                            if(Math.Abs(ManualVolume - pb.BaseVolume) > Setting.Range)
                            {
                                HsMessageBox.Show("手动调整数超过限定值,请检查数值是否有效");
                                return;
                            }
                        }
                        else
                        {
                            if(Math.Abs(ManualVolume) > Setting.Range)
                            {
                                HsMessageBox.Show("手动调整数超过限定值,请检查数值是否有效");
                                return;
                            }
                        }
                        // The new volume is written into the source file only after the range
                        // check passes.
                        Watcher.SourceFile.ModifyPosition(CurHQ, ManualVolume);
                    }
                }, () =>
                {
                    // The button is enabled only with a loaded source file and a selected
                    // contract.
                    return Watcher?.SourceFile != null && CurHQ != null;
                });
            }
        }
        /// <summary>
        /// 添加抄盘文件
        /// </summary>
        public ICommand AddSourceFileCmd
        {
            get
            {
                return new RelayCommand(() =>
                {
                    //限定只能选择txt文件,一次选择一个文件
                    var fileDlg = new System.Windows.Forms.OpenFileDialog();
                    fileDlg.Filter = "文本文档|*.txt";
                    fileDlg.Multiselect = false;
                    // The dialog opens in the fixed source folder beside the base directory, where
                    // Load looks for the saved file name.
                    fileDlg.InitialDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\抄单原件");
                    if (fileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string path = fileDlg.FileName;
                        if(path == null)
                        {
                            return;
                        }
                        //检查原本是否已选择了当前的文件
                        if (Watcher.SourceFile != null)
                        {
                            // Files are compared by name only, so choosing the current file again
                            // is logged and ignored without reloading it.
                            if(Watcher.SourceFile.Name == Path.GetFileName(path))
                            {
                                NLogger.LogSysInfo("已选中文件<" + path + ">", "");
                                return;
                            }
                        }
                        // GetFullPath resolves the .. in the initial directory, and the picked
                        // file's folder must equal that resolved folder exactly. Files from any
                        // other folder are logged and refused. Example: a base directory
                        // <dir>\bin\ gives <dir>\抄单原件, and <dir>\抄单原件\a.txt is accepted.
                        if(Path.GetDirectoryName(path) != Path.GetFullPath(fileDlg.InitialDirectory))
                        {
                            NLogger.LogSysInfo("仅能接受<" + path + ">在<" + fileDlg.InitialDirectory + ">目录下", "");
                            return;
                        }
                        //清空相关仓位驱动器
                        PositionDrivers.Clear();

                        // The previous file's drivers were cleared just above.
                        // Watcher_PositionChanged creates a driver for any tracer and contract
                        // pair it cannot find.
                        var sf = new SourceFile(path);
                        Watcher.SetCurrentFile(sf);
                        //存储选择的文件
                        Save();
                    }
                });
            }
        }
        /// <summary>
        /// 跟盘列表
        /// </summary>
        public ObservableCollection<Tracer> Tracers
        {
            // Locked around Add and Remove here and in Watcher_PositionChanged.
            get { return _tracers; }
            set { _tracers = value; }
        }

        /// <summary>
        /// 选中跟盘账户
        /// </summary>
        public Tracer SelectedTracer
        {
            get { return _selectedTracer; }
            set { _selectedTracer = value; OnPropertyChanged("SelectedTracer"); }
        }
        /// <summary>
        /// 添加跟盘账户
        /// </summary>
        public ICommand AddTracerCmd
        {
            get
            {
                return new RelayCommand<HsWindow>((win) =>
                {
                        // One model is kept across loop passes, so after a rejected duplicate the
                        // dialog reopens with the values already entered.
                        var model = new ConfigTracerVM();
                        model.IsNew = true;
                        
                        while(true)
                        {
                            var addTracerView = new AddTracerView();
                            addTracerView.DataContext = model;
                            addTracerView.Owner = win;
                            var ret = addTracerView.ShowDialog();
                            if (ret != null && (bool)ret)
                            {
                                     //添加到列表中
                                        var exist = Tracers.Any(t => t.User == model.User);
                                        // Duplicates are found by comparing each tracer's User
                                        // with the chosen user using ==. On a match, the dialog is
                                        // shown again.
                                        if(exist)
                                        {
                                            HsMessageBox.Show("已存在账户,无法添加");
                                            continue;
                                        }
                                        //向列表中添加跟盘账户
                                        var tracer = new Tracer(model.User);
                                        tracer.ExchangeFilters = model.ExchangeFilters;
                                        tracer.ProductFilters = model.ProductFilters;
                                        tracer.ContractFilters = model.ContractFilters;
                                        tracer.DisableOtherExchanges = model.DisableOtherExchanges;
                                        tracer.DisableOtherProducts = model.DisableOtherProducts;
                                        tracer.DisableOtherContracts = model.DisableOtherContracts;
                                        tracer.Multiple = model.Multiple;
                                        //Tracer对象添加成功之后，才能调用下面代码
                                        tracer.IsSync = false;
                                        //加载源文件之后，网关之前，必须初始化跟盘器
                                        WatcherToTracer(tracer);
                                        //启动线程
                                        SyncCmdManager.GetInstance().RegisterTracer(tracer);

                                        // Order: drivers are built from the current file and the
                                        // tracer is registered with SyncCmdManager before it joins
                                        // Tracers, and the list is saved after that.
                                        lock (Tracers)
                                        {
                                            Tracers.Add(tracer);
                                        }

                                        //存储选择的文件
                                        Save();
                                break;
                            }
                            else
                            {
                                // Cancel or close leaves the loop without adding anything.
                                break;
                            }
                        }
                     
                }, (win)=>
                {
                    // Adding needs a source file, because a tracer's drivers come from the file's
                    // position bases.
                    return Watcher.SourceFile != null;
                });
            }
        }

        /// <summary>
        /// 修改跟盘账户
        /// </summary>
        public ICommand ModifyTracerCmd
        {
            get
            {
                return new RelayCommand<HsWindow>((win) =>
                {
                    try
                    {
                        // The dialog model is filled from the selected tracer, and values are
                        // written back only when the dialog returns true.
                        var addTracerView = new AddTracerView();
                        var model = new ConfigTracerVM();
                        model.IsNew = false;
                        //账户对象
                        model.User = SelectedTracer.User;
                        model.Multiple = SelectedTracer.Multiple;
                        //交易过滤集
                        model.ExchangeFilters = SelectedTracer.ExchangeFilters;
                        model.ProductFilters = SelectedTracer.ProductFilters;
                        model.ContractFilters = SelectedTracer.ContractFilters;
                        model.DisableOtherExchanges = SelectedTracer.DisableOtherExchanges;
                        model.DisableOtherProducts = SelectedTracer.DisableOtherProducts;
                        model.DisableOtherContracts = SelectedTracer.DisableOtherContracts;
                        addTracerView.DataContext = model;
                        addTracerView.Title = ResourceUtility.LoadString("MODIFY_CHUAN_PAN_ACCOUNT");
                        addTracerView.Owner = win;
                        var ret = addTracerView.ShowDialog();
                        if (ret != null && (bool)ret)
                        {
                            //交易过滤集
                            SelectedTracer.ExchangeFilters = model.ExchangeFilters;
                            SelectedTracer.ProductFilters = model.ProductFilters;
                            SelectedTracer.ContractFilters = model.ContractFilters;
                            SelectedTracer.DisableOtherExchanges = model.DisableOtherExchanges;
                            SelectedTracer.DisableOtherProducts = model.DisableOtherProducts;
                            SelectedTracer.DisableOtherContracts = model.DisableOtherContracts;
                            SelectedTracer.Multiple = model.Multiple;

                            //修改完成之后，立即匹配源文件仓位,避免等待时间，最大化减少没跟平的风险
                                    Task.Factory.StartNew(() =>
                                        {
                                            //防止出现非同步状态的按钮触发
                                            foreach (var driver in PositionDrivers.Where(d => d.Tracer == SelectedTracer))
                                            {
                                                // The recalculation runs on a task rather than on
                                                // the UI thread. SelectedTracer is read when the
                                                // task runs, not when it was queued.
                                                driver.CalculateTargetVolume();
                                            }
                                        });
                            //重新存储选择的文件
                            Save();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while building the dialog or copying values is logged and
                        // ends the command; values already copied back stay in place.
                        NLogger.LogSysError("ModifyTracerCmd异常:" + ex.Message, "");
                        return;
                    }
                    
                }, (win) => 
                {
                    // Editing is blocked while the tracer is syncing.
                    return SelectedTracer != null && !SelectedTracer.IsSync;
                });
            }
        }

        /// <summary>
        /// 删除跟盘板户
        /// </summary>
        public ICommand RemoveTracerCmd
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if(HsMessageBox.Show("确定删除选中的条目?", "账户:" + SelectedTracer.User.AccountID, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // The drivers are copied with ToList before removal, because removing from
                        // a collection that is being enumerated throws.
                        lock (PositionDrivers)
                        {
                            //删除对应的仓位驱动器
                            foreach (var driver in PositionDrivers.Where(d => d.Tracer == SelectedTracer).ToList())
                            {
                                PositionDrivers.Remove(driver);
                            }
                        }
                        // The tracer is removed after its drivers, each under its own collection
                        // lock, and the shortened list is then saved.
                        lock(Tracers)
                        {
                            //删除跟盘账户
                            Tracers.Remove(SelectedTracer);
                        }
                        //存储选择的文件
                        Save();
                    }
                }, () =>
                {
                    // Same rule as editing: only a selected tracer that is not syncing can be
                    // removed.
                    return SelectedTracer != null && !SelectedTracer.IsSync;
                });
            }
        }

        /// <summary>
        /// 账户跟盘
        /// </summary>
        public ICommand StartSyncCmd
        {
            get
            {
                return new RelayCommand(() =>
                {
                    //跟盘器状态设置
                    foreach (var tracer in Tracers)
                    {
                        // Sync flags are set for all tracers before any driver is recalculated.
                        tracer.IsSync = true;
                    }
                    //仓位驱动器状态设置
                    foreach (var driver in PositionDrivers)
                    {
                        driver.CalculateTargetVolume();
                    }
                });
            }
        }
        /// <summary>
        /// 账户停止跟盘
        /// </summary>
        public ICommand StopSyncCmd
        {
            get
            {
                return new RelayCommand(() =>
                {
                    StopSync();
                });
            }
        }
        /// <summary>
        /// Also callable without the command. It mirrors StartSyncCmd with IsSync false and then
        /// recalculates every driver.
        /// </summary>
        public void StopSync()
        {
            //跟盘器状态设置
            foreach (var tracer in Tracers)
            {
                tracer.IsSync = false;
            }
            //仓位驱动器状态设置
            foreach (var driver in PositionDrivers)
            {
                driver.CalculateTargetVolume();
            }
        }
        /// <summary>
        /// 全账户轮询
        /// </summary>
        public ICommand SyncAllCmd
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        // Recalculates every driver's target without changing any sync flag.
                        foreach(var driver in PositionDrivers)
                        {
                            driver.CalculateTargetVolume();
                        }
                    });
            }
        }
        /// <summary>
        /// 仓位驱动器
        /// </summary>
        public ObservableCollection<PositionDriver> PositionDrivers
        {
            // Locked in WatcherToTracer and RemoveTracerCmd.
            get { return _posDrivers; }
            set { _posDrivers = value; }
        }
        /// <summary>
        /// 为跟盘器载入仓位
        /// </summary>
        void WatcherToTracer(Tracer tracer)
        {
            //通过抄盘仓位刷新跟盘器及跟盘仓位驱动器
            lock (PositionDrivers)
            {
                // With no source file, nothing is added, so the tracer gets drivers only when
                // Watcher_PositionChanged creates them.
                if (Watcher.SourceFile != null)
                {
                    foreach (var pb in Watcher.SourceFile.PositionBases)
                    {
                        // Creates one driver for each position base in the file, each starting
                        // from that base volume and computing its target right away. Example: a
                        // file with 3 contracts gives the tracer 3 drivers.
                        var pdriver = new PositionDriver(tracer, pb.Contract, pb.BaseVolume);
                        PositionDrivers.Add(pdriver);
                        pdriver.CalculateTargetVolume();
                    }
                }
            }
        }
        /// <summary>
        /// Holds the instance built by GetInstance.
        /// </summary>
        static FileTraceVM s_FileTraceVM = null;

        bool _isLoad; //Load()是否已经执行过一次
        FileWatcher _watcher; //仓位文件监视器
        FileTraceSetting _setting;       //抄单设置
        int _manualVolume;             //手动持仓数量
        RspQryHQSnapshot _curHQ;        //当前选择的手动单

        ObservableCollection<Tracer> _tracers;        //跟盘账户列表
        Tracer _selectedTracer;                         //当前所选择的账户实例
        ObservableCollection<PositionDriver> _posDrivers;//仓位匹配器列表
    }

}
