using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 本地数据库操作队列
    /// </summary>
    /// <remarks>
    /// Every operation runs, in the order it was handed in, on one worker thread that holds the
    /// queue's database connection. Add, Update, Delete and AddSqlObj return at once; AddSync,
    /// UpdateSync and Select wait for their turn and return the service's result. A write goes to
    /// the service that stores the object's type; a select goes to the service of its ObjType.
    /// </remarks>
    public class SqlQueueService
    {
        private class SqlTask
        {
            public SqlOperation Operation;
            public object Result;
            public ManualResetEventSlim Done;
        }

        private static SqlQueueService _instance;

        private readonly BlockingCollection<SqlTask> _queue = new BlockingCollection<SqlTask>();

        private Thread _worker;

        public static SqlQueueService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new SqlQueueService();
            }
            return _instance;
        }

        /// <summary>
        /// 初始化：设置各服务的数据服务与回调，启动队列线程
        /// </summary>
        public void InitSqlService(IProtfTradDataService service, ISqlCallback sqlCb)
        {
            TradeCmdService.GetInstance().InitTradeCmd(service);
            CombService.GetLinqToSqlInstance().InitComb(service);
            CombinationCmdService.GetCombinationCmdServiceInstance().InitCombCmd(service);
            CombCodeService.GetInstance().InitCombCode(sqlCb);
            ConditionService.GetInstance().InitCondition(service);
            lock (_queue)
            {
                if (_worker == null)
                {
                    _worker = new Thread(Run) { IsBackground = true, Name = "SqlQueueService" };
                    _worker.Start();
                }
            }
        }

        public void Add(object obj, string account = "", int requestTable = 0)
        {
            AddSqlObj(new SqlOperation(account, obj, SqlType.增加, (ObjType)requestTable));
        }

        public int AddSync(object obj, string account = "", int requestTable = 0)
        {
            return (int)Send(new SqlOperation(account, obj, SqlType.增加, (ObjType)requestTable));
        }

        public void Update(object obj, string account = "", int requestTable = 0)
        {
            AddSqlObj(new SqlOperation(account, obj, SqlType.修改, (ObjType)requestTable));
        }

        public int UpdateSync(object obj, string account = "", int requestTable = 0)
        {
            return (int)Send(new SqlOperation(account, obj, SqlType.修改, (ObjType)requestTable));
        }

        public void Delete(object obj, string account = "", int requestTable = 0)
        {
            AddSqlObj(new SqlOperation(account, obj, SqlType.删除, (ObjType)requestTable));
        }

        /// <summary>
        /// 查询；无对应服务或失败时返回null
        /// </summary>
        public object Select(string account, int requestTable, object addition = null)
        {
            return Send(new SqlOperation(account, addition, SqlType.查找, (ObjType)requestTable));
        }

        /// <summary>
        /// 排队执行一个操作，不等待结果
        /// </summary>
        public void AddSqlObj(SqlOperation sql)
        {
            _queue.Add(new SqlTask { Operation = sql });
        }

        private object Send(SqlOperation operation)
        {
            SqlTask task = new SqlTask { Operation = operation };
            if (Thread.CurrentThread == _worker)
            {
                Execute(task);
                return task.Result;
            }
            if (_worker == null)
            {
                NLogger.LogSysError("本地数据库队列未初始化: " + operation.flagtype + " " + operation.OperationType, "");
                return Failed(operation);
            }
            task.Done = new ManualResetEventSlim();
            _queue.Add(task);
            task.Done.Wait();
            return task.Result;
        }

        private void Run()
        {
            try
            {
                SqlService.GetInstance().OpenConn();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "本地数据库队列打开数据库失败");
            }
            foreach (SqlTask task in _queue.GetConsumingEnumerable())
            {
                Execute(task);
            }
        }

        private void Execute(SqlTask task)
        {
            try
            {
                task.Result = task.Operation.flagtype == SqlType.查找 ? SelectDB(task.Operation) : WriteDB(task.Operation);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "本地数据库操作失败: " + task.Operation.flagtype + " " + task.Operation.OperationType);
                task.Result = Failed(task.Operation);
            }
            finally
            {
                task.Done?.Set();
            }
        }

        private static object Failed(SqlOperation operation)
        {
            return operation.flagtype == SqlType.查找 ? null : (object)(-1);
        }

        /// <summary>
        /// Returns the service's result, 0 for services that return none, and -1 when no service
        /// stores the object.
        /// </summary>
        private int WriteDB(SqlOperation op)
        {
            string account = op.account;
            SqlType type = op.flagtype;
            switch (op.obj)
            {
                case Instruction ins:
                    TradeCmdService trade = TradeCmdService.GetInstance();
                    if (type == SqlType.删除)
                    {
                        trade.Delete(account, ins.CmdId);
                        return 0;
                    }
                    return type == SqlType.修改 ? trade.Update(account, ins) : trade.Add(account, ins);

                case CombineCmd combCmd:
                    CombinationCmdService combCmdService = CombinationCmdService.GetCombinationCmdServiceInstance();
                    switch (type)
                    {
                        case SqlType.修改:
                            return combCmdService.UpDateCombCmd(account, combCmd);
                        case SqlType.删除:
                            combCmdService.DeleteCombCmd(account, combCmd);
                            return 0;
                        case SqlType.清算:
                            DataClearingService.GetInstance().DataClearing(account, combCmd);
                            return 0;
                        default:
                            return combCmdService.AddCombCmd(account, combCmd);
                    }

                case CombInfo comb:
                    CombService combService = CombService.GetLinqToSqlInstance();
                    if (type == SqlType.删除)
                        combService.DeleteComboArbitrage(account, comb);
                    else if (type == SqlType.修改)
                        combService.UpdateComboArbitrage(account, comb);
                    else
                        combService.AddComboArbitrage(account, comb);
                    return 0;

                case KLineInfo kline:
                    KLinesService klines = KLinesService.GetKLinesServiceinstance();
                    if (type == SqlType.删除)
                        klines.DeleteKLineData(account, kline);
                    else if (type == SqlType.修改)
                        klines.UpdataKLineData(account, kline);
                    else
                        klines.AddKlineData(account, kline);
                    return 0;

                case RspQryHQSnapshot combHq:
                    return WriteCombCode(account, type, combHq);

                case List<ProductIDSortItem> productSort:
                    return UserCombHQSelectionSqlLiteService.GetInstance().UpdateProductSort(productSort) ? 0 : -1;

                case List<UserCombSortItem> codeSort:
                    return UserCombHQSelectionSqlLiteService.GetInstance().UpdateCodeSort(codeSort) ? 0 : -1;

                case ConditionInfo condition:
                    return type == SqlType.删除 ? ConditionService.GetInstance().Delete(account, condition) : ConditionService.GetInstance().Save(account, condition);

                case UserCombContractModel userComb:
                    return type == SqlType.删除 ? UserCombContractService.GetInstance().Delete(userComb) : UserCombContractService.GetInstance().Save(userComb);

                case TradeCmd tradeCmd:
                    return LocalTradeCmdService.GetInstance().AddTradeCmd(account, tradeCmd);

                case CmdUpdateParam update:
                    return LocalTradeCmdService.GetInstance().UpdateTradeCmd(account, update);

                case CmdLegEntrustInfo leg:
                    return LocalTradeCmdService.GetInstance().AddLegEntrust(account, leg);
            }
            NLogger.LogSysWarn("本地数据库无此数据的服务: " + type + " " + op.OperationType + " " + op.obj?.GetType().Name, "");
            return -1;
        }

        /// <summary>
        /// A combination code is stored with its legs: the left ones through CCLeftService, the
        /// right ones through CCRightService.
        /// </summary>
        private int WriteCombCode(string account, SqlType type, RspQryHQSnapshot combHq)
        {
            CombCodeService combCode = CombCodeService.GetInstance();
            if (type == SqlType.修改)
            {
                combCode.UpdateCombHq(account, combHq);
                return 0;
            }
            if (type == SqlType.删除)
            {
                combCode.DeleteCombHq(account, combHq);
            }
            else if (combCode.Insert(account, combHq) < 0)
            {
                return -1;
            }
            foreach (ReqEntrustField leg in combHq.LeftLst ?? new List<ReqEntrustField>())
            {
                if (type == SqlType.删除)
                    CCLeftService.GetInstance().Delete(account, combHq.CombCodeId, leg);
                else
                    CCLeftService.GetInstance().Insert(account, combHq.CombCodeId, leg);
            }
            foreach (ReqEntrustField leg in combHq.RigthLst ?? new List<ReqEntrustField>())
            {
                if (type == SqlType.删除)
                    CCRightService.GetInstance().Delete(account, combHq.CombCodeId, leg);
                else
                    CCRightService.GetInstance().Insert(account, combHq.CombCodeId, leg);
            }
            return 0;
        }

        private object SelectDB(SqlOperation op)
        {
            string account = op.account;
            switch (op.OperationType)
            {
                case ObjType.交易指令:
                    return TradeCmdService.GetInstance().Select(account);
                case ObjType.组合指令:
                    return CombinationCmdService.GetCombinationCmdServiceInstance().SelectCombCmd(account);
                case ObjType.组合:
                    return CombService.GetLinqToSqlInstance().SelectComboArbitrage(account);
                case ObjType.数据清算:
                    return DataClearingService.GetInstance().SelectDB(account);
                case ObjType.UserCombProductSort:
                    return UserCombHQSelectionSqlLiteService.GetInstance().SelectProductSort();
                case ObjType.UserCombCodeSort:
                    return UserCombHQSelectionSqlLiteService.GetInstance().SelectCodeSort();
                case ObjType.条件单:
                    return ConditionService.GetInstance().Select(account);
                case ObjType.自由组合:
                    // The combination codes go to the market through the callback; the user's
                    // combination contracts are returned.
                    CombCodeService.GetInstance().Select(account);
                    return UserCombContractService.GetInstance().Select();
                case ObjType.TradeCmd:
                    return LocalTradeCmdService.GetInstance().SelectTradeCmd(account, (QryCmdAddition)op.obj);
                case ObjType.TradeCmdLastSequence:
                    return LocalTradeCmdService.GetInstance().GetLastCmdSequence((int)op.obj);
                case ObjType.TradeCmdLegEntrust:
                    return LocalTradeCmdService.GetInstance().SelectLegEntrust(account, (QryCmdAddition)op.obj);
            }
            NLogger.LogSysWarn("本地数据库无此查询的服务: " + op.OperationType, "");
            return null;
        }
    }
}
