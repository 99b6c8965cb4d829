/*
 * Keeps an in-memory copy of the per-contract base volumes stored in one comma-separated file and
 * keeps it in step with that file. Reads are queued on the instance's TaskQueue from three places:
 * an explicit start call, file-system change events, and a timer built on the same queue that
 * reschedules itself from the auto-refresh settings. Each read parses the whole file and merges
 * the result into the persistent contract dictionary. That merge raises BaseVolumeChanged or
 * BaseVolumeRemoved and then replaces the bound PositionBases collection. ModifyPosition goes the
 * other way, rewriting one contract's volume in the file itself.
 */
using HSUCF.WPF.Core;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Threading;

namespace Prironor.Plugin.Trade.Model
{
    public class SourceFile : ObservableObject
    {
        #region 事件
        /// <summary>
        /// Raised by ReadCSVFile with the new base volume, both for contracts seen for the first
        /// time and for contracts whose volume differs from the cached one.
        /// </summary>
        public delegate void BaseVolumeChangedHandler(RspQryHQSnapshot contract, int netVol);
        public event BaseVolumeChangedHandler BaseVolumeChanged;
        /// <summary>
        /// Raised by ReadCSVFile for each cached contract that no longer appears in a successfully
        /// parsed file.
        /// </summary>
        public delegate void BaseVolumeRemovedHandler(RspQryHQSnapshot contract);
        public event BaseVolumeRemovedHandler BaseVolumeRemoved;
        #endregion
        #region 字段
        private FileStateType fileState;
        /// <summary>
        /// Created from taskQueue in the constructor; OnTimer and OnFileLoaded either pause it or
        /// reset its interval.
        /// </summary>
        private ITaskTimer timer;
        private string absolutePath;
        private string directoryName;
        private TaskQueue taskQueue;
        #endregion
        #region 属性
        public string AbsolutePath
        {
            get { return absolutePath; }
            set { absolutePath = value; this.RaisePropertyChanged(() => AbsolutePath); }
        }
        public string DirectoryName
        {
            // Derived from AbsolutePath on every get, so it follows path changes.
            get { return Path.GetDirectoryName(AbsolutePath); }
            set { directoryName = value; }
        }
        /// <summary>
        /// Stops the queue that runs both queued reads and timer callbacks.
        /// </summary>
        internal void Stop()
        {
            taskQueue.Stop();
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; this.RaisePropertyChanged(() => Name); }
        }
        private DateTime lastWriteTime;
        public DateTime LastWriteTime
        {
            get { return lastWriteTime; }
            set { lastWriteTime = value; this.RaisePropertyChanged(() => LastWriteTime); }
        }
        private int count;
        public int Count
        {
            get { return count; }
            set { count = value; this.RaisePropertyChanged(() => Count); }
        }
        private string readStatus;
        public string ReadStatus
        {
            get { return readStatus; }
            set
            {
                readStatus = value;
                this.RaisePropertyChanged(() => ReadStatus);
            }
        }

        /// <summary>
        /// 以合约为Key的基数（包含了文件中所有的）
        /// </summary>
        private readonly Dictionary<RspQryHQSnapshot, PositionBase> _contractPositions;
        /// <summary>
        /// 持仓数据集合
        /// </summary>
        private ObservableCollection<PositionBase> positionBases;
        /// <summary>
        /// Persistent cache that outlives individual reads; ReadCSVFile builds a fresh dictionary
        /// per read and merges it into this one.
        /// </summary>
        private Dictionary<RspQryHQSnapshot, PositionBase> ContractPositions
        {
            get { return _contractPositions; }
        }

        /// <summary>
        /// With auto-refresh off the timer is paused; otherwise RefreshTime seconds become
        /// milliseconds, e.g. 5 gives 5000, passed as both Change arguments.
        /// </summary>
        internal void OnFileLoaded()
        {
            if (!FileTraceVM.GetInstance().Setting.IsAutoRefresh)
            {
                timer.Pause();
                return;
            }
            int time = FileTraceVM.GetInstance().Setting.RefreshTime * 1000;
            timer.Change(time, time);
        }
        public ObservableCollection<PositionBase> PositionBases
        {
            get { return positionBases; }
            set
            {
                positionBases = value;
                this.RaisePropertyChanged(() => PositionBases);
            }
        }
        public FileStateType FileState
        {
            get { return fileState; }
            set
            {
                fileState = value;
                this.RaisePropertyChanged(() => FileState);
            }
        }
        private bool @checked;
        public bool Checked
        {
            get { return @checked; }
            // Only settable inside the assembly and, unlike the other properties, raises no change
            // notification.
            internal set { @checked = value; }
        }
        #endregion
        #region 构造

        /// <summary>
        /// 构造数据源
        /// </summary>
        /// <param name="path">路径</param>
        public SourceFile(string path)
        {
            // Must exist before CreateTimer is called below.
            taskQueue = new TaskQueue();
            AbsolutePath = path;
            Name = Path.GetFileName(AbsolutePath);
            FileState = FileStateType.正在监控;
            _contractPositions = new Dictionary<RspQryHQSnapshot, PositionBase>();
            PositionBases = new ObservableCollection<PositionBase>();
            // DateTime.MinValue, so the first read's timestamp comparison fails for any real file
            // time and the file is parsed.
            LastWriteTime = new DateTime();
            timer = taskQueue.CreateTimer(OnTimer, null);
        }
        /// <summary>
        /// Re-reads the settings on every tick, so a changed RefreshTime or IsAutoRefresh takes
        /// effect from the next tick, then reads the file.
        /// </summary>
        private void OnTimer(object c)
        {

            if (!FileTraceVM.GetInstance().Setting.IsAutoRefresh)
            {
                timer.Pause();
            }
            else
            {
                int time = FileTraceVM.GetInstance().Setting.RefreshTime * 1000;
                timer.Change(time, time);
            }
            ReadCSVFile(null);
        }
        #endregion
        /// <summary>
        /// 修改文本
        /// </summary>
        /// <param name="contract"></param>
        /// <param name="vol"></param>
        public void ModifyPosition(RspQryHQSnapshot contract, int vol)
        {
            string code = "";
            string vols = "";
            string codename = "";
            {
                code = contract.Code;
                codename = contract.CodeName;
                vols = vol.ToString();
                string line;
                string newContent = "";
                string excName = contract.ExchangeType.GetExchangeEngAbbrName();
                bool inFile = false;
                bool changeFile = false;
                using (StreamReader sr = new StreamReader(AbsolutePath, Encoding.Default))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] data = line.Split(',');
                        // Exact string match on the raw field; no trimming is applied.
                        if (data.Length >= 4 && data[1] == code)
                        {
                            inFile = true;
                            if (data[3] != vols)
                            {
                                changeFile = true;
                                newContent += string.Format("{0},{1},{2},{3}{4}", data[0], data[1], data[2], vols, CALVIRIX.PTS.Program.rEAUoxxNBE(5282));
                                continue;
                            }
                        }
                        newContent += line + CALVIRIX.PTS.Program.rEAUoxxNBE(5282);
                    }
                    if (!inFile)
                    {
                        newContent += string.Format("{0},{1},{2},{3}{4}", excName, code, codename, vols, CALVIRIX.PTS.Program.rEAUoxxNBE(5282));
                        changeFile = true;
                    }
                    // Drops the separator appended after the last line before the content is
                    // written.
                    if (newContent.Substring(newContent.Length - 2) == CALVIRIX.PTS.Program.rEAUoxxNBE(5282))
                    {
                        newContent = newContent.Remove(newContent.Length - 2);
                    }
                }
                FileStream fs = null;
                if (changeFile)
                {
                    try
                    {
                        // 回写
                        int attempts = 0;
                        // Up to 50 attempts, 20 ms apart, to open the file for writing; after the
                        // 50th failure the last exception propagates to the caller.
                        while (true)
                        {
                            try
                            {
                                fs = new FileStream(AbsolutePath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
                                break;

                            }
                            catch
                            {
                                if (++attempts >= 50)
                                {
                                    throw;
                                }
                                Thread.Sleep(20);
                            }
                        }
                        StreamWriter sw = new StreamWriter(fs, Encoding.Default);
                        // Truncating before the write keeps a shorter new content from leaving old
                        // bytes at the end.
                        fs.Seek(0, SeekOrigin.Begin);
                        fs.SetLength(0);//清空txt文件
                        sw.WriteLine(newContent);//写入txt
                        sw.Close();
                        fs.Close();
                        fs.Dispose();
                    }
                    finally
                    {
                        // Covers exceptions thrown between opening and closing; a repeated Dispose
                        // on an already closed stream is harmless.
                        if (fs != null)
                        {
                            fs.Dispose();
                        }
                    }
                }
            }
        }
        #region 读取文件的方法
        /// <summary>
        /// 文件内容更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Content_Changed(object sender, FileSystemEventArgs e)
        {
            // The event may concern any file in the watched location, so only events naming this
            // file queue a read.
            if (e.Name == Name)
            {
                NLogger.LogSysInfo(e.Name + CALVIRIX.PTS.Program.rEAUoxxNBE(38970), "");
                taskQueue.Call(ReadCSVFile);
            }
        }

        /// <summary>
        /// 开始读取头寸
        /// </summary>
        public void StartReadCSV()
        {
            taskQueue.Call(ReadCSVFile);
        }
        /// <summary>
        /// The timestamp check, parsing, merging and publishing all run inside one try; any
        /// exception leaves the cache and PositionBases as they were.
        /// </summary>
        void ReadCSVFile(object c) 
        {
            FileStream fs = null;
            StreamReader sr = null;
            ReadStatus = ResourceUtility.LoadString(CALVIRIX.PTS.Program.rEAUoxxNBE(38982));
            try
            {
                FileInfo info = new FileInfo(AbsolutePath);
                // LastWriteTime is recorded before parsing, so a read that fails is not retried
                // until the file's write time changes again.
                if (info.LastWriteTime == LastWriteTime)
                {
                    ReadStatus = ResourceUtility.LoadString(CALVIRIX.PTS.Program.rEAUoxxNBE(39006));
                    return;
                }
                else
                {
                    LastWriteTime = info.LastWriteTime;
                }
                NLogger.LogSysInfo(Name + CALVIRIX.PTS.Program.rEAUoxxNBE(39036), "");
                // FileShare.ReadWrite lets the file be opened while another process still holds it
                // for writing.
                fs = new FileStream(AbsolutePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs, Encoding.Default);
                Dictionary<RspQryHQSnapshot, PositionBase> contractPositions = new Dictionary<RspQryHQSnapshot, PositionBase>();
                string fileOneLineText;
                int linePosition = 0;
                while ((fileOneLineText = sr.ReadLine()) != null)
                {
                    PositionBase position;
                    try
                    {
                        // Line numbers passed to PositionBase start at 1; lines it yields no
                        // contract for are skipped.
                        position = new PositionBase(AbsolutePath, fileOneLineText, ++linePosition, this);
                        if (position.Contract == null)
                        {
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        position = null;
                        throw ex;
                    }

                    // When a contract appears on several lines, later lines overwrite BaseVolume
                    // and UpdateTime, so the last occurrence wins.
                    if (contractPositions.ContainsKey(position.Contract))
                    {
                        contractPositions[position.Contract].BaseVolume = position.BaseVolume;
                        contractPositions[position.Contract].UpdateTime = position.UpdateTime;
                    }
                    else
                    {
                        contractPositions.Add(position.Contract, position);
                    }
                }
                // A file with no usable lines is treated as a failure, so an empty file never
                // clears the cache or raises removals.
                if (contractPositions.Count == 0)
                {
                    throw new Exception(CALVIRIX.PTS.Program.rEAUoxxNBE(39048));
                }
                // Existing contracts raise BaseVolumeChanged only when the volume differs. New
                // contracts get a fresh PositionBase with the parsed volume and always raise it.
                // UpdateTime is copied in both cases.
                foreach (var item in contractPositions.Keys)
                {
                    //判断文件加载的数据是否存在于文件中，存在得话需要判断是否需要进行修改
                    if (ContractPositions.ContainsKey(item))
                    {
                        if (ContractPositions[item].BaseVolume != contractPositions[item].BaseVolume)
                        {
                            ContractPositions[item].BaseVolume = contractPositions[item].BaseVolume;
                            if (BaseVolumeChanged != null)
                            {
                                BaseVolumeChanged(item, ContractPositions[item].BaseVolume);
                            }
                        }
                    }
                    else
                    {
                        ContractPositions.Add(item, new PositionBase(AbsolutePath, item, this));
                        ContractPositions[item].BaseVolume = contractPositions[item].BaseVolume;
                        if (BaseVolumeChanged != null)
                        {
                            BaseVolumeChanged(item, ContractPositions[item].BaseVolume);
                        }
                    }
                    ContractPositions[item].UpdateTime = contractPositions[item].UpdateTime;
                }
                // Keys are collected first because the dictionary cannot be modified while it is
                // being enumerated.
                List<RspQryHQSnapshot> removeItems = new List<RspQryHQSnapshot>();
                foreach (var item in ContractPositions.Keys)
                {
                    if (!contractPositions.ContainsKey(item))
                    {
                        removeItems.Add(item);
                    }
                }
                foreach (var item in removeItems)
                {
                    ContractPositions.Remove(item);
                    if (BaseVolumeRemoved != null)
                    {
                        BaseVolumeRemoved(item);
                    }
                }
                // A new collection replaces the bound one rather than being mutated in place, so
                // bindings see a single property change.
                PositionBases = new ObservableCollection<PositionBase>(ContractPositions.Values);
                Count = PositionBases.Count;
                sr.Close();
                fs.Close();

            }
            catch (Exception ex)
            {
                // Failures are only logged as warnings; callers and queued tasks see no exception.
                NLogger.LogSysWarn(ex.Message, "");
                NLogger.LogSysWarn(CALVIRIX.PTS.Program.rEAUoxxNBE(39082), "");

            }
            finally
            {
                if (sr != null)
                    sr.Close();
                if (fs != null)
                    fs.Close();
            }
            // Reached after both success and failure; the early return for an unchanged timestamp
            // sets the same status itself.
            ReadStatus = ResourceUtility.LoadString(CALVIRIX.PTS.Program.rEAUoxxNBE(39006));
        }

        
        /// <summary>
        /// 获得头寸
        /// </summary>
        /// <param name="contract"></param>
        /// <returns></returns>
        public PositionBase GetBase(RspQryHQSnapshot contract)
        {
            // Returns null both for a null contract and for a contract not currently cached;
            // lookup relies on RspQryHQSnapshot's own equality as the key.
            if (contract == null)
            {
                return null;
            }
            if (_contractPositions.ContainsKey(contract))
            {
                return _contractPositions[contract];
            }
            return null;
        }
        #endregion    
    }
}
