#region Imports

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using QUABERIX.Core;
using QUABERIX.Engine.BackTesting;

using System.Timers;


#endregion
namespace QUABERIX.Engine.BackTesting.IQEngine
{
    /*
     * 虽然IQERunner 属于 实例类。
     * 但是，本类（IQEContext）在初始化时已经创建了IQERunner的所有可能需要信息，
     * IQERunner 本身，不能实施创建。
    */
    public partial class IQEContext : IDisposable
    {
        #region Public

        /// <summary>
        /// 策略回测结果事件
        /// </summary>   
        public event EventHandler<List<IMessage>> MessageEvent;
       
        #endregion

        #region private

        /*
            // 当前当次任务的 记录结果数据类所实例的 事件队列。
        */
        private ConcurrentQueue<IMessage> _IQEMsgQueue;

        /// <summary>
        /// 定义一个内部计时器：用个看门口。
        /// </summary>
        private System.Threading.Timer _Timer;

        /// <summary>
        /// 无效状态的表示
        /// </summary>
        private ResultMessage _Result;

        /// <summary>
        /// 初始次的对当前回测的runner的引用
        /// </summary>
        private IQERunner _IQERunner;

        /// <summary>
        /// 初始次的对当前回测的runner的引用
        /// </summary>
        private IQETradeRunner _IQETradeRunner;

        /// <summary>
        ///  初始次的对当前回测的_TradeHandler的引用
        /// </summary>
        internal BaseTradeHandler _TradeHandler;
        /// <summary>
        /// Python am 命名计算方式的通用实例创建记录
        /// </summary>
        private DateTime _RunningTime;


        /// <summary>
        ///  初始次的 每个_TradeHandler的 Python 方式的值变化时的实例快照
        /// </summary>
        private Dictionary<string, Python.Runtime.PyObject> _PyInstances;
        #endregion

        #region constructor
        /// <summary>
        /// 类的实例启动时不能直接获取属性所需的数据，因为还没有得到（初始化）。
        /// 需要重载Init方法后才行。从Init类进来的信息中获取类的实例化。
        ///
        ///注意：
        /// using （）{巴拉巴拉 } 之后的信息在脱离{}块后就会释放。
        /// 该类被use时 构造从此启动。
        /// </summary>
        public IQEContext()
        {
            // CommonMethods.Init runs before any field is set up, so a failure there leaves the
            // instance without its queue, dictionary or timer.
            CommonMethods.Init();
            // Python instances are cached by string key, and a Dictionary throws on a duplicate
            // Add, so each key can hold only one PyObject at a time.
            _PyInstances = new Dictionary<string, Python.Runtime.PyObject>();

            // 发布者发布数据之前创建当前任务的队列实例。
            _IQEMsgQueue = new ConcurrentQueue<IMessage>();

            // The timer is created with both due time and period set to Timeout.Infinite, so it
            // never fires until something calls Change on it. Queued messages are therefore not
            // delivered to MessageEvent subscribers until StartBacktest starts the batching.
            _Timer = new System.Threading.Timer(this.TimeCallback, null, Timeout.Infinite, Timeout.Infinite);
        }
        #endregion
    }
}
