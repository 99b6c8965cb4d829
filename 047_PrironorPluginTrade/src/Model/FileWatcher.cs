/*
 * Watches a folder under the program's base directory and passes its changes to the current
 * SourceFile. The constructor builds one FileSystemWatcher, and SetWatcher points it at that
 * folder and starts raising events. SetCurrentFile swaps the active SourceFile and re-raises that
 * file's BaseVolumeChanged and BaseVolumeRemoved through this class's events of the same names.
 * Listeners therefore subscribe here once and keep receiving updates across file switches.
 */
using System;
using System.IO;
using Prironor.Log;
using HSUCF.WPF.Core;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 文件监听类
    /// </summary>
    public class FileWatcher:ObservableObject
    {
        public delegate void BaseVolumeChangedHandler(RspQryHQSnapshot contract, int baseVolume);
        public delegate void BaseVolumeRemovedHandler(RspQryHQSnapshot contract);

        public event BaseVolumeChangedHandler BaseVolumeChanged;
        public event BaseVolumeRemovedHandler BaseVolumeRemoved;

        private SourceFile _sourceFile;
        //监听文件类
        private readonly FileSystemWatcher _watcher;

        #region 属性

        public SourceFile SourceFile
        {
            get => _sourceFile;
            set
            {
                _sourceFile = value; 
                RaisePropertyChanged(()=>SourceFile);
            }
        }

        public FileSystemWatcher Watcher
        {
            get { return _watcher; }
        }
        #endregion

        /// <summary>
        /// 默认构造器
        /// </summary>
        public FileWatcher()
        {
            _watcher = new FileSystemWatcher();
            SetWatcher();
        }

        /// <summary>
        /// 设置需监听文件夹
        /// </summary>
        public void SetWatcher()
        {
            //符号简单列表是基础交易目录
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "符号简单列表");//默认为运行程序路径

            // The folder is created first because assigning a missing directory to Watcher.Path
            // throws.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            Watcher.Path = path;
            // This is a 64 KiB buffer for pending notifications; a burst of changes that overflows
            // it loses events.
            Watcher.InternalBufferSize = 65536;
            Watcher.IncludeSubdirectories = false;

            // Only last-write changes are requested. No Filter is set, so a write to any file in
            // the folder raises Changed.
            Watcher.NotifyFilter = NotifyFilters.LastWrite;
            Watcher.Changed += OnChanged;
            Watcher.Renamed += OnRenamed;
            Watcher.Deleted += OnDeleted;
            //开始监听及事件
            Watcher.EnableRaisingEvents = true;
        }
        /// <summary>
        /// 设置当前基础交易文件
        /// </summary>
        /// <param name="sourceFile"></param>
        internal void SetCurrentFile(SourceFile sourceFile)
        {
            //正在监控的文件被更改了,但是因为监控的是目录，会导致变更存在不会加载
            if (SourceFile != null)
            {
                // The old file is detached and stopped before the swap; otherwise its
                // Content_Changed and volume events would keep firing alongside the new file's.
                _watcher.Changed -= SourceFile.Content_Changed;
                SourceFile.BaseVolumeChanged -= SourceFile_BaseVolumeChanged;
                SourceFile.BaseVolumeRemoved -= SourceFile_BaseVolumeRemoved;
                SourceFile.Stop();
            }
            // sourceFile must not be null, or the subscriptions below throw.
            SourceFile = sourceFile;
            SourceFile.BaseVolumeChanged += SourceFile_BaseVolumeChanged;
            SourceFile.BaseVolumeRemoved += SourceFile_BaseVolumeRemoved;
            // Every Changed event from the folder, whichever file it names, goes to the current
            // file's Content_Changed.
            _watcher.Changed += SourceFile.Content_Changed;
            
            // The handlers are attached before StartReadCSV and OnFileLoaded run, so volume events
            // raised from then on are forwarded.
            SourceFile.StartReadCSV();
            SourceFile.OnFileLoaded();

        }

        private void SourceFile_BaseVolumeRemoved(RspQryHQSnapshot contract)
        {
            BaseVolumeRemoved?.Invoke(contract);
        }

        private void SourceFile_BaseVolumeChanged(RspQryHQSnapshot contract, int baseVolume)
        {
            BaseVolumeChanged?.Invoke(contract, baseVolume);
        }

        /// <summary>
        /// 文件改变
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnChanged(object source, FileSystemEventArgs e)
        {
        }
        /// <summary>
        /// 文件删除
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnDeleted(object source, FileSystemEventArgs e)
        {
            // A deletion is only logged; the current SourceFile is neither stopped nor replaced.
            NLogger.LogSysWarn("CSV文件" + e.Name + "已被删除！", "");
        }
        private void OnRenamed(object source, RenamedEventArgs e)
        {
            NLogger.LogSysWarn(e.OldName + "=>" + e.Name, "");
        }
    }
}
