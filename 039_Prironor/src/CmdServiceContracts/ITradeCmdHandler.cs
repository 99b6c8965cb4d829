/*
 * 交易接口类（内部接口）。
 * 
 * 外部调用：None
 * 内部调用(UF)：CmdEngine
 * 模块间调用(DF)：Core - ClientService
 *              Gate - Gate
 *      
 * NOTICE:目前只提供了对外20个个接口。
 */

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Prironor.Business.Cmd.Services;

namespace CmdServiceContracts
{
    /// <summary>
    /// 指令执行相关的所有引擎服务
    /// </summary>
    internal interface ITradeCmdHandler
    {
        /// <summary>
        /// 初始化命令数据库
        /// </summary>
        /// <param name="AreaId">柜台ID</param>       
        /// <returns>错误号</returns>
        int QueryCmdSequence(int AreaId);


        /// <summary>
        /// 开始执行一个Pair交易策略
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="tradeCmd">交易指令内容</param>
        /// <param name="outputStr">输出参数，主要用于指令ID</param>
        /// <returns>错误号</returns>
        int AddCmd(string areaIid, Prironor.Business.Cmd.Services.TradeCmdBase tradeCmd,ref string outputStr);

        /// <summary>
        /// 开始执行一个Pair交易策略(上层禁用)
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="tradeCmd">交易指令内容</param>
        /// <param name="outputStr">输出参数，主要用于指令ID</param>
        /// <returns>错误号</returns>
        int AddCmd(string areaIid, Prironor.DataModel.TradeCmd.TradeCmdParam tradeCmd, ref string outputStr);

        /// <summary>
        /// 暂停指令执行
        /// <remarks>暂停后的指令可恢复继续执行，通过执行命令的命令ID和柜台Id确定执行唯一性</remarks>
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="cmd_id">需要暂停的命令Id</param>
        /// <returns>错误号</returns>
        int RemoveCmd(string areaIid, string cmd_id);

        /// <summary>
        /// 开始继续执行暂停（挂起）的Pair交易策略
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="cmd_id">需要暂停的命令Id</param>
        /// <param name="tradeCmd">用于恢复执行还需要继续提交的交易参数，如果不需要修改则传入空指针</param>
        /// <returns>错误号</returns>
        int ModifyCmd(string areaIid, string cmd_id, Prironor.DataModel.TradeCmd.TradeCmdParam tradeCmd);

        /// <summary>
        /// 修改指令执行过程中的属性，此接口提供数量修改功能
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="tradeCmd">交易参数，需要将CmdId作为检索索引</param>
        /// <returns>错误号</returns>
        int ModifyLegOrder(string areaIid, Prironor.DataModel.TradeCmd.ModifyCmdLegOrder tradeCmd);

        /// <summary>
        /// 撤销一个正在执行中的Pair交易策略
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="gate_id"></param>
        /// <param name="tradecmd">需要暂停的命令Id（数据库状态仍未撤销）</param>
        /// <returns>错误号</returns>
        int UpdateCmd(string areaIid, string gate_id, Prironor.Business.Cmd.Services.TradeCmdBase tradecmd);      

        /// <summary>
        /// 查询交易指令表中的记录,结果由Core向柜台转发
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="forwardCoreUuid">core回调的uuid</param>
        /// <param name="reqCount">返回查询的数量限制</param>
        /// <param name="commonResponseList">查询返回的记录集合，由指令自定义查询响应内容（DataModel/TradeCmd）</param>
        /// <returns>错误号</returns>
        int QryTradeCmdList(string areaIid, string forwardCoreUuid, int reqCount, List<Prironor.DataModel.TradeCmd.TradeCmd> commonResponseList);

        /// <summary>
        /// Gate工程回调mtgw
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="strategy">gate响应的指令内容</param>
        /// <param name="timeOut">超时（0）</param>
        /// <returns>错误号</returns>
        int SetCmdStatus(string areaIid, Prironor.Business.Cmd.Services.TradeCmdBase strategy, int timeOut);

        /// <summary>
        /// 批量查询执行中的指令的指令腿委托信息，查询结果由gate同步到policy中（内部使用）
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="positionStr">指令标识 </param>
        /// <returns>错误号</returns>
        int CancelEntrust(string areaIid, string positionStr);

        /// <summary>
        /// 查询委托（内部使用）
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="positionStr">指令标识 </param>
        /// <returns>错误号</returns>
        int QueryEntrust(string areaIid, string positionStr);

        /// <summary>
        /// 查询成交（内部使用）
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="positionStr">指令标识 </param>
        /// <returns>错误号</returns>
        int QueryFill(string areaIid, string positionStr);

        /// <summary>
        /// 交易查询结果回调（内部使用）
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="core_uuid">core请求的id</param>
        /// <param name="commonResponse"></param>
        int QueryEntrustAsync(string areaIid, string core_uuid, string startPositionStr, int reqNum, Action<CmdAns, List<Prironor.DataModel.TradeCmd.CmdEntrustInfo>> commonResponse);

        /// <summary>
        /// 交易查询结果回调（内部使用）
        /// </summary>
        /// <param name="areaIid">柜台ID</param>
        /// <param name="commonResponse"></param>
        int QueryFillAsync(string areaIid, string core_uuid, Action<CmdAns, List<Prironor.DataModel.TradeCmd.CmdFillInfo>> commonResponse);

        /// <summary>
        /// 查询结果回调（内部使用）
        /// </summary>
        /// <param name="quote">行情指标</param>
        void OnConnectStatus(Prironor.DataModel.Common.ConnectStatus quote);

        /// <summary>
        /// 查询结果回调（内部使用）
        /// </summary>
        /// <param name="quote">行情指标</param>
        void OnEntrust(Prironor.DataModel.Rsponse.RspEntrust quote);

        /// <summary>
        /// 查询结果回调（内部使用）
        /// </summary>
        /// <param name="quote">行情指标</param>
        void OnWithdraw(Prironor.DataModel.Rsponse.RspWithdraw quote);

        /// <summary>
        /// 查询结果回调（内部使用）
        /// </summary>
        /// <param name="quote">行情指标</param>
        void OnSnapshot(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot quote);

        /// <summary>
        /// 查询结果回调（内部使用） 
        /// </summary>
        /// <param name="quote">行情指标</param>
        void OnOrderReturn(Prironor.DataModel.Rsponse.PushOrderRtn quote);

        /// <summary>
        /// 查询结果回调（内部使用）
        /// </summary>
        /// <param name="quote">行情指标</param>
        void OnTradeReturn(Prironor.DataModel.Rsponse.PushTradeRtn quote);
    }
}
