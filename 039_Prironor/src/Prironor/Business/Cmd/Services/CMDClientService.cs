/*
 * Turns order requests from the client into trade commands and decodes stored commands back into
 * display objects. The entry methods fill a TradeCmdParam with common order fields and call the
 * overloaded private UfxCmdTableToCombCmd, which the compiler picks by argument type. That helper
 * serializes the kind-specific details (account group, iceberg, batch, stop-loss, condition order)
 * with protobuf into ExtraParam; the condition helpers write trigger details into
 * TriggerExtraParam instead. The filled command goes to CMDService.CreateTradeCmd or
 * ModifyTradeCmd in a Server or Local frame, or to ClientService.ReqCreateTradeCmd, and any
 * nonzero return code is logged and reported as false. TradeCmdToCombCmd and TradeCmdToCondition
 * work the other way: they parse those payloads into display objects, using GetOrderTypeName,
 * GetPriceTypeName, ConvertExpress and TickToFloat to build readable text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Common.Converters;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Business.ExpCalc;
using Google.Protobuf;
using Prironor.DataModel.UserCondition;
using Prironor.Common.Config;
using Prironor.Business.Cmd.Services.Proto;
using static Prironor.DataModel.TradeCmd.CmdBLL;
using Prironor.DataModel.UserComb;
using Prironor.Common.Utilities;
using Prironor.Business.Core.Services;
using Prironor.Persistence;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserBatchOrder;
using Google.Protobuf.Group;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// Holds no instance fields of its own; the methods read the current user, strategy settings
    /// and last quotes from the ClientService, ConfigManager and PublicDataService singletons at
    /// call time.
    /// </summary>
    public class CMDClientService
    {
        #region 单例模式
        /// <summary>
        /// 在类加载时构造单例
        /// </summary>
        static CMDClientService instance = new CMDClientService();

        /// <summary>
        /// 构造器
        /// </summary>
        public CMDClientService()
        {

        }

        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        public static CMDClientService GetInstance()
        {
            // Returns the same object on every call.
            return instance;
        }
        #endregion

        /// <summary>
        /// 根据设置的下单方式进行走单操作
        /// </summary>
        /// <param name="groupEntrust"></param>
        /// <param name="bRun"></param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public bool EntrustGroup(GroupEntrust groupEntrust, bool bRun, int nRequestID)
        {
            // Direction, Offset and Hedge are indexed at [0], so each must hold at least one
            // element or this throws before any command is sent. StrategyInfo concatenates a
            // readable summary: for name "G1", price 3500 and volume 10 it starts "G1,3500", then
            // the buy/sell and open/close text from EntrustConverter, then "10, 模式: " with the
            // mode and ", 指令类型: 账户组". There is no separator between the price and the direction
            // text.
            TradeCmdParam cmd = new TradeCmdParam()
            {
                //业务参数
                Key = "Group",
                TriggerID = "Entrust",
                StrategyKey = "Group",

                //委托参数
                EntrustBs = groupEntrust.Direction[0],
                EntrustCode = groupEntrust.Code,
                EntrustKp = groupEntrust.Offset[0],
                HedgeType = groupEntrust.Hedge[0],
                EntrustAmount = groupEntrust.Volume,
                EntrustPrice = groupEntrust.Price,
                ExchangeType = groupEntrust.Exchange,

                UserID = groupEntrust.GroupUser.Name, //"账户组"名字
                StrategyInfo = groupEntrust.GroupUser.Name + "," + groupEntrust.Price.ToString() + EntrustConverter.GetBs(groupEntrust.Direction[0]) + EntrustConverter.GetKp(groupEntrust.Offset[0]) + groupEntrust.Volume + ", 模式: " + groupEntrust.GroupUser.Mode + ", 指令类型: 账户组"
            };
            // Resolves to the GroupEntrust overload. It writes the serialized group and member
            // list into cmd.ExtraParam and cmd.ExtraParamLen and reads nothing from cmd, so it
            // could run before or after the fields above are set.
            UfxCmdTableToCombCmd(cmd, groupEntrust);
            int ret = 0;
            // IsCmdServer only picks the frame type. Both branches pass the logged-in operator
            // from ClientService.CurOperatorNo, the filled command, bRun and the caller's request
            // id unchanged.
            if (groupEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }

            // A return of 0 means the command was accepted. Any other code is written to the
            // business error log with the method name and turned into false, so callers see only
            // success or failure, not the code.
            if (ret != 0)
            {
                NLogger.LogBusiError("EntrustGroup:" + ret.ToString(), "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 将账户组信息加入到command中，用于查询账户组的信息
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="o"></param>
        private void UfxCmdTableToCombCmd(TradeCmdParam cmd, GroupEntrust o)
        {
            // Mode 倍率 maps to ModeType.Ratio and every other GroupModeType value maps to Weight.
            // Totalweight is computed once from the group here and is not recomputed from the
            // member list built below.
            GroupEntrustProto entrustProto = new GroupEntrustProto()
            {
                Groupname = o.GroupUser.Name,
                Mode = o.GroupUser.Mode == GroupModeType.倍率 ? ModeType.Ratio : ModeType.Weight,
                Exchange = o.Exchange,
                Code = o.Code,
                Direction = o.Direction,
                Offset = o.Offset,
                Volume = o.Volume,
                Price = o.Price,
                Hedge = o.Hedge,
                Weavetype = o.Weave_type,
                Totalweight = o.GroupUser.GetTotalWeight()
            };

            // The operator user's password is the fallback for any member whose own password is
            // null. If there is no operator user, the fallback itself stays null.
            var otherUser = ClientService.GetInstance().GetOprUsers();//默认账户密码
            string otherpassword = null;
            if (otherUser != null)
            {
                otherpassword = otherUser.Password;
            }
            List<User> users = new List<User>();
            foreach (var u in o.GroupUser.Users)
            {
                // Each member becomes a User entry. OperatorNo and FundAccount both take the
                // member's AccountID, MTSystemID and MTBrokerID are empty, and Multiply and Level
                // carry the member's ratio and priority into the payload.
                User otherAccout = new User
                {
                    MTSystemID = "",
                    MTBrokerID = "",
                    OperatorNo = u.User.AccountID,
                    Password = u.User.Password == null ? otherpassword : u.User.Password,
                    FundAccount = u.User.AccountID,
                    Multiply = u.Multiply,
                    Level = u.Level
                };
                users.Add(otherAccout);
            }

            // Orders the members by ascending Level before they are serialized, so the payload
            // lists them by level: members with levels 3, 1, 2 are written as 1, 2, 3.
            users.Sort((l, r) =>
            {
                return l.Level < r.Level ? -1 : 1;
            });
            // The members are added only after sorting, so the repeated Users field takes the
            // sorted order.
            entrustProto.Users.AddRange(users);

            // The buffer is sized exactly by CalculateSize, so WriteTo fills the whole array and
            // the length stored below equals the array length. The result matches what ToByteArray
            // produces in the other helpers.
            int charLenFund = entrustProto.CalculateSize();
            byte[] symbolFund = new byte[charLenFund];
            Google.Protobuf.CodedOutputStream testFund = new Google.Protobuf.CodedOutputStream(symbolFund);
            entrustProto.WriteTo(testFund);

            // The length and the bytes are set together; code that reads the command gets the
            // payload through both fields.
            cmd.ExtraParamLen = charLenFund;
            cmd.ExtraParam = symbolFund;
        }

        /// <summary>
        /// 委托用户自定义组合交易策略
        /// </summary>
        /// <param name="combEntrust">用户下单需要使用到的数据结构</param>
        /// <param name="nRequestID"></param>
        /// <param name="bRun">是否立即执行</param>
        /// <returns></returns>
        public bool EntrustUserComb(UserCombEntrust combEntrust, int nRequestID, bool bRun = true, bool bImport = false)
        {
            TradeCmdParam cmd = new TradeCmdParam();
            // Uses the command user's OperatorNo, or an empty string when there is no command
            // user, rather than an account from the entry.
            cmd.UserID = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? "";
            // Key and StrategyKey both use USER_COMBINATION_STRATEGY. TradeCmdToCombCmd decodes
            // ExtraParam as a combination contract only for commands with this strategy key.
            cmd.Key = StrategyKeyDefine.USER_COMBINATION_STRATEGY;
            //委托参数
            cmd.StrategyKey = StrategyKeyDefine.USER_COMBINATION_STRATEGY;
            cmd.TriggerID = "Entrust";
            cmd.EntrustCode = combEntrust.EntrustCode;
            cmd.ExchangeType = combEntrust.ExchangeType;
            cmd.EntrustBs = combEntrust.EntrustBs;
            cmd.EntrustAmount = combEntrust.EntrustAmount;
            cmd.EntrustPrice = combEntrust.EntrustPrice;
            cmd.CombiNo = combEntrust.StrategyNo;
            cmd.ProdAccount = combEntrust.ProductNo;
            cmd.TraderId = combEntrust.TraderId;
            cmd.Remark = combEntrust.Remark;
            // Serializes the combination contract and its legs into cmd.ExtraParam. With bImport
            // set, each leg's BaseSize and ToleranceTick come from the leg model instead of the
            // entry's per-leg values.
            InitUserCombStrategyParams(cmd, combEntrust, bImport);

            int ret = 0;
            // Same routing as the other create methods: IsCmdServer picks the Server or Local
            // frame, and bRun and nRequestID pass through unchanged.
            if (combEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }

            if (ret != 0)
            {
                // A nonzero code from CreateTradeCmd is logged with that code and reported as
                // false.
                NLogger.LogBusiError(@"EntrustUserComb-BLL.CreateTradeCmd:" + ret.ToString(), @"");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 客户端撤改委托
        /// </summary>
        /// <param name="pCmd"></param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public bool ActionUserComb(CombCmd pCmd, UserCombContractModel pCombModel, int nRequestID )
        {
            // Only price, amount and remark are copied from the existing command; every other
            // TradeCmdParam field keeps its default. When pCombModel is null no ExtraParam is
            // attached, so the modification carries only these three values.
            TradeCmdParam cmd = new TradeCmdParam();
            cmd.EntrustPrice = pCmd.EntrustPrice;
            cmd.EntrustAmount = pCmd.EntrustAmount;
            cmd.Remark = pCmd.Remark;

            if (pCombModel != null)
            {
                // Mirrors the contract part of InitUserCombStrategyParams. It does not set the
                // per-leg OperatorNo, Password, FundAccount, OCFlag or IsSustainPriceDepth, and it
                // takes BaseSize, ToleranceTick and HedgeFlag straight from each leg model.
                UserCombContractModelProto contractProto = new UserCombContractModelProto();
                contractProto.LocalID = pCombModel.LocalID;
                contractProto.ServerID = pCombModel.ServerID;
                contractProto.ExchangeType = pCombModel.ExchangeType;
                contractProto.Name = pCombModel.CombCode;
                contractProto.ProductID = pCombModel.ProductID;
                contractProto.ExpireDate = pCombModel.ExpireDate; //组合过期时间
                contractProto.SpreadFormula = pCombModel.SpreadFormula;
                contractProto.MinPriceStep = pCombModel.MinPriceStep;
                contractProto.MinBatchNum = pCombModel.MinBatchNum;
                contractProto.MaxBatchNum = pCombModel.MaxBatchNum;
                // The four optimisation settings are read from the global StrategyConfig at the
                // moment of modification. A settings change therefore reaches a command only when
                // it is next created or modified.
                contractProto.ImproveMarketDataEFT = ConfigManager.GetInstance().StrategyConfig.IsImproveMarketDataEFT;
                contractProto.ImproveAggressiveLeg = ConfigManager.GetInstance().StrategyConfig.IsImproveAggressiveLeg;
                contractProto.ImproveActionOrder = ConfigManager.GetInstance().StrategyConfig.IsImproveActionOrder;//优化撤单顺序，主动腿优先撤单
                contractProto.AggressiveBatchNum = ConfigManager.GetInstance().StrategyConfig.AggressiveBatchNum;


                contractProto.IsSplitOrder = pCombModel.IsSplitOrder;

                //组合腿的价格、手数等以策略为准
                foreach (var leg in pCombModel.GetUserCombLegList())
                {
                    UserCombLegModelProto proto = new UserCombLegModelProto();
                    proto.LocalID = leg.LocalID;
                    proto.SequenceID = leg.SequenceID;
                    proto.Contract = leg.Contract;
                    proto.ExchangeType = leg.ExchangeType;
                    // When the leg has no product id, it is taken from the HqTypeCode of the
                    // latest quote snapshot for the leg's contract and exchange. If no snapshot
                    // exists, ProductID stays at its protobuf default.
                    if (string.IsNullOrWhiteSpace(leg.ProductID))
                    {
                        RspQryHQSnapshot data = PublicDataService.GetInstance().GetLastHQ(proto.Contract, proto.ExchangeType);
                        if (data != null)
                        {
                            proto.ProductID = data.HqTypeCode;
                        }
                    }
                    else
                    {
                        proto.ProductID = leg.ProductID;
                    }
                    // Enum-like leg values travel as their ToString text; TradeCmdToCombCmd reads
                    // these strings back by their first character.
                    proto.Direction = leg.Direction.ToString();
                    proto.HedgeFlag = leg.HedgeFlag.ToString();
                    // StandardConditional is sent as 1 and every other OrderCommand value as its
                    // own integer, so a leg set to StandardConditional cannot be told apart by
                    // this field from one whose value is 1.
                    proto.OrderCommand = leg.OrderCommand == OrderCommand.StandardConditional ? 1 : (int)leg.OrderCommand;
                    proto.Mode = leg.Mode;
                    proto.BaseSize = leg.BaseSize;
                    proto.MinSustainSize = leg.MinSustainSize;
                    proto.ToleranceTick = leg.ToleranceTick;
                    proto.IsUsePriceDepth = leg.IsUsePriceDepth;
                    proto.PriceDepth = leg.PriceDepth;
                    proto.MinMoveTick = leg.MinMoveTick;
                    proto.ActiveRegion = leg.ActiveRegion;
                    proto.IsUseStopLossTick = leg.IsUseStopLossTick;
                    proto.StopLossTick = leg.StopLossTick;
                    proto.IsUseTimeTick = leg.IsUseTimeTick;
                    proto.TimeTick = leg.TimeTick;
                    proto.StopPriceType = leg.StopPriceType.ToString();
                    proto.IsBaseSizeTrade = leg.IsBaseSizeTrade;

                    contractProto.CombLegs.Add(proto);
                }

                // ToByteArray serializes the finished message, and ExtraParamLen is set to the
                // resulting byte count.
                byte[] buff = contractProto.ToByteArray();
                cmd.ExtraParamLen = buff.Length;
                cmd.ExtraParam = buff;
            }

            // Any nonzero code from ModifyTradeCmd counts as failure; it is logged and reported as
            // false.
            int ret = 0;
            // EntrustHandle identifies the command to change; TradeCmdToCombCmd fills it from
            // TradeCmd.CmdId. The user id is passed as an empty string, and IsServer picks the
            // frame.
            if (pCmd.IsServer)
            {
                ret = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.Server, "", pCmd.EntrustHandle, cmd, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.Local, "", pCmd.EntrustHandle, cmd, nRequestID);
            }
            if (ret != 0)
            {
                NLogger.LogBusiError("ActionUserComb:" + ret.ToString(), "");
                return false;
            }
            return true; 
        }
        /// <summary>
        /// 委托用户条件下单
        /// </summary>
        /// <param name="info">用户下单需要使用到的数据结构</param>
        /// <param name="bRun">是否立即执行</param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public bool EntrustConditionComb(ConditionInfo info, bool bRun, int nRequestID)
        {
            // Unlike the other create paths, no Key or TriggerID is set, and ExtraParam and its
            // length are copied from info as already-built bytes instead of being serialized here.
            TradeCmdParam cmd = new TradeCmdParam();
            // The user id comes from the command user's OperatorNo, with no fallback to an account
            // in info.
            cmd.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;

            cmd.StrategyKey = StrategyKeyDefine.USER_COMBINATION_STRATEGY;
            cmd.EntrustCode = info.EntrustCode;
            cmd.ExchangeType = info.ExchangeType;
            cmd.EntrustBs = info.EntrustBs;
            cmd.EntrustAmount = info.EntrustAmount;
            cmd.EntrustPrice = Convert.ToDouble(info.EntrustPrice);
            cmd.CombiNo = info.CombiNo;
            cmd.ProdAccount = info.ProdAccount;
            cmd.TraderId = info.TraderID;
            cmd.Remark = info.Message;
            cmd.ExtraParam = info.ExtraParam;
            cmd.ExtraParamLen = info.ExtraParamLen;

            int ret = 0;
            // Always submitted in the Local frame; ConditionInfo has no server flag consulted
            // here.
            ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);

            if (ret != 0)
            {
                NLogger.LogBusiError("EntrustConditionComb:" + ret.ToString(), "");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 委托用户冰山
        /// </summary>
        /// <param name="IcebergEntrust">用户下单需要使用到的数据结构</param>
        /// <param name="bRun">是否立即执行</param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public bool EntrustUserIceberg(UserIcebergEntrust IcebergEntrust,  bool bRun, int nRequestID)
        {
            TradeCmdParam cmd = new TradeCmdParam();
            // The trader id fills both UserID and TraderId, so the command user identity does not
            // enter the top-level fields. It appears only as OperatorNo inside the iceberg
            // payload.
            cmd.UserID = IcebergEntrust.TraderId;
            cmd.Key = StrategyKeyDefine.USER_ICEBERG;
            cmd.TriggerID = "Entrust";
            cmd.StrategyKey = StrategyKeyDefine.USER_ICEBERG;
            //委托参数
            cmd.EntrustCode = IcebergEntrust.EntrustCode;
            cmd.ExchangeType = IcebergEntrust.ExchangeType;
            cmd.EntrustBs = IcebergEntrust.EntrustBs;
            cmd.EntrustAmount = IcebergEntrust.EntrustAmount;
            cmd.EntrustPrice = IcebergEntrust.EntrustPrice;
            cmd.CombiNo = IcebergEntrust.StrategyNo;
            cmd.ProdAccount = IcebergEntrust.ProductNo;
            cmd.TraderId = IcebergEntrust.TraderId;
            // Resolves to the UserIcebergEntrust overload, which writes the iceberg payload into
            // ExtraParam. TradeCmdToCondition decodes it again for USER_ICEBERG commands.
            UfxCmdTableToCombCmd(cmd, IcebergEntrust);
            int ret = 0;
            // IsCmdServer picks the Server or Local frame. Operator, bRun and nRequestID are
            // passed as in the other create paths.
            if (IcebergEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }

            if (ret != 0)
            {
                NLogger.LogBusiError("EntrustUserIceberg:" + ret.ToString(), "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 止损止盈
        /// </summary>
        /// <param name="stopLossEntrust">用户下单需要使用到的数据结构</param>
        /// <param name="bRun"></param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public bool EntrustStopLossStrategy(StopLossEntrust stopLossEntrust, bool bRun, int nRequestID)
        {
            // UserID and AccountID both take the entry's AccountID, and the trigger is
            // TRIGGER_ENTRUST. The strategy key is shared with the cloud condition and profit
            // orders below.
            TradeCmdParam cmd = new TradeCmdParam();
            cmd.UserID = stopLossEntrust.AccountID;

            cmd.StrategyKey = StrategyKeyDefine.USER_STOPLOSS_STRATEGY;
            cmd.TriggerID = TriggerIDDefine.TRIGGER_ENTRUST;
            cmd.EntrustCode = stopLossEntrust.EntrustCode;
            // For a server command the exchange id is converted with Util.ExchangeIdToServer.
            // Because the StopLossEntrust overload copies cmd.ExchangeType into the InsApiOrder,
            // the serialized order carries the converted form too.
            cmd.ExchangeType = stopLossEntrust.IsCmdServer ? Util.ExchangeIdToServer(stopLossEntrust.ExchangeType) : stopLossEntrust.ExchangeType;
            cmd.EntrustBs = stopLossEntrust.EntrustBS;
            cmd.EntrustAmount = stopLossEntrust.EntrustAmount;
            cmd.EntrustPrice = stopLossEntrust.EntrustPrice;
            cmd.CombiNo = stopLossEntrust.StrategyNo;
            cmd.ProdAccount = stopLossEntrust.ProductNo;
            cmd.TraderId = stopLossEntrust.TraderId;
            cmd.EntrustKp = stopLossEntrust.KpFlag;
            cmd.AccountID = stopLossEntrust.AccountID;

            // Must run after the fields above are set: the StopLossEntrust overload reads account,
            // direction, exchange, code, offset, price and amount from cmd, not from the entry.
            // Calling it earlier would serialize empty values.
            UfxCmdTableToCombCmd(cmd, stopLossEntrust);
            int ret = 0;
            // The server flag that chose the exchange conversion also picks the frame, so a server
            // command gets both the converted exchange and the Server frame.
            if (stopLossEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }

            if (ret != 0)
            {
                NLogger.LogBusiError("EntrustStopLossStrategy:" + ret.ToString(), "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 修改止损止盈单
        /// </summary>
        /// <param name="stopLossEntrust"></param>
        /// <param name="cmdID"></param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public bool ActionStopLossStrategy(StopLossEntrust stopLossEntrust, string cmdID, int nRequestID)
        {
            // Rebuilds the same fields as EntrustStopLossStrategy, including the server-side
            // exchange conversion, so the modified command matches the shape of a newly created
            // one.
            TradeCmdParam cmd = new TradeCmdParam();
            cmd.UserID = stopLossEntrust.AccountID;

            cmd.StrategyKey = StrategyKeyDefine.USER_STOPLOSS_STRATEGY;
            cmd.TriggerID = TriggerIDDefine.TRIGGER_ENTRUST;
            cmd.EntrustCode = stopLossEntrust.EntrustCode;
            cmd.ExchangeType = stopLossEntrust.IsCmdServer ? Util.ExchangeIdToServer(stopLossEntrust.ExchangeType) : stopLossEntrust.ExchangeType;
            cmd.EntrustBs = stopLossEntrust.EntrustBS;
            cmd.EntrustKp = stopLossEntrust.KpFlag;
            cmd.EntrustAmount = stopLossEntrust.EntrustAmount;
            cmd.EntrustPrice = stopLossEntrust.EntrustPrice;
            cmd.CombiNo = stopLossEntrust.StrategyNo;
            cmd.ProdAccount = stopLossEntrust.ProductNo;
            cmd.TraderId = stopLossEntrust.TraderId;
            cmd.AccountID = stopLossEntrust.AccountID;
            // As in creation, this must follow the field assignments because the overload reads
            // them back from cmd.
            UfxCmdTableToCombCmd(cmd, stopLossEntrust);
            int ret = 0;
            // cmdID names the command to modify, and cmd.UserID (the entry's AccountID) is passed
            // as the user for the change.
            if (stopLossEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.Server, cmd.UserID, cmdID, cmd, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.Local, cmd.UserID, cmdID, cmd, nRequestID);
            }

            if (ret != 0)
            {
                NLogger.LogBusiError("ActionStopLossStrategy:" + ret.ToString(), "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 把计划指令TradeCmd转换成组合CombCmd格式
        /// </summary>
        /// <param name="tradeCmd"></param>
        /// <returns></returns>
        public CombCmd TradeCmdToCombCmd(TradeCmd tradeCmd)
        {
            // CmdName is set to the fixed text "-1". EntrustHandle takes CmdId, which
            // ActionUserComb later passes back to ModifyTradeCmd to target this command.
            CombCmd combCmd = new CombCmd();
            combCmd.CmdName = "-1";
            combCmd.IsServer = tradeCmd.IsServer;
            combCmd.EntrustHandle = tradeCmd.CmdId;

            //业务参数
            combCmd.StrategyKey = tradeCmd.StrategyKey;
            combCmd.TraderId = tradeCmd.TraderId;
            combCmd.ProdAccount = tradeCmd.ProdAccount;
            combCmd.CombiNo = tradeCmd.CombiNo;

            //委托参数
            combCmd.ExchangeType = tradeCmd.ExchangeType;
            combCmd.Code = tradeCmd.EntrustCode;
            combCmd.EntrustBs = tradeCmd.EntrustBs;
            // The open/close flag is stored in FuturesDirection on the display object.
            combCmd.FuturesDirection = tradeCmd.EntrustKp;
            combCmd.HedgeType = tradeCmd.HedgeType;
            combCmd.EntrustPrice = tradeCmd.EntrustPrice;
            combCmd.EntrustAmount = tradeCmd.EntrustAmount;
            combCmd.Remark = tradeCmd.Remark;

            //状态变量
            combCmd.RunStatus = (CmdRunStatus)(int)tradeCmd.RunStatus;
            combCmd.StrategyStatus = (StrategyStatus)(int)tradeCmd.StrategyStatus;
            combCmd.EntrustDate = tradeCmd.OrderDate;
            combCmd.EntrustTime = tradeCmd.OrderTime;
            combCmd.ErrorMessage = tradeCmd.Message;
            combCmd.TradeAmount = tradeCmd.TradeAmount;
            combCmd.TradePrice = tradeCmd.TradePrice;
            combCmd.CancelAmount = tradeCmd.CancelAmount;
            combCmd.UpdateTime = tradeCmd.UpdateTime;

            // Leg details are decoded only for combination-strategy commands with a non-empty
            // payload. Other commands return with LegInfo left empty and AccountInfo unset.
            if (combCmd.StrategyKey == StrategyKeyDefine.USER_COMBINATION_STRATEGY && tradeCmd.ExtraParamLen > 0)
            {
                try
                {
                    // Parses the payload written by InitUserCombStrategyParams or ActionUserComb.
                    // Malformed bytes throw here and are caught below, so the command is still
                    // returned with its scalar fields.
                    var legγ = UserCombContractModelProto.Parser.ParseFrom(tradeCmd.ExtraParam);

                    foreach (var g in legγ.CombLegs)
                    {
                        CombLeg leg = new CombLeg();
                        leg.Contract = g.Contract;
                        leg.ExchangeType = g.ExchangeType;
                        leg.ProductID = g.ProductID;
                        leg.FundAccount = g.FundAccount;
                        leg.Mode = g.Mode;
                        // ElementAt(0) takes the first character of each string flag. An empty
                        // flag throws, which the catch below absorbs, leaving the legs added so
                        // far in LegInfo and AccountInfo unset.
                        leg.HedgeFlag = g.HedgeFlag.ElementAt(0);
                        leg.OCFlag = g.OCFlag.ElementAt(0);
                        leg.Direction = g.Direction.ElementAt(0);
                        leg.OrderCommand = g.OrderCommand;
                        leg.BaseSize = g.BaseSize;
                        leg.MinSustainSize = g.MinSustainSize; //最小维持手数
                        leg.ToleranceTick = g.ToleranceTick;
                        leg.IsUsePriceDepth = g.IsUsePriceDepth;       //是否使用深度价格
                        leg.PriceDepth = g.PriceDepth;           //深度价格跳数
                        leg.ActiveRegion = g.ActiveRegion;

                        leg.IsUseStopLossTick = g.IsUseStopLossTick;   //是止损价格跳数
                        leg.StopLossTick = g.StopLossTick;       //止损价格跳数
                        leg.IsUseTimeTick = g.IsUseTimeTick;          //是否使用时间跳数
                        leg.TimeTick = g.TimeTick;               //时间跳数

                        combCmd.LegInfo.Add(leg);
                    }
                    // Joins one label per leg with "-": the busi name of the user found by fund
                    // account, or the raw fund account when no user matches. Two legs where only
                    // the first account resolves give "<busi name>-<second account>".
                    combCmd.AccountInfo = string.Join(@"-", combCmd.LegInfo.Select(l =>
                   {
                       UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(l.FundAccount, "", '\0');
                       if (user != null)
                           return user.BusiName;
                       return l.FundAccount;
                   }));
                }
                catch (Exception e)
                {
                    // The parse or index error is logged at info level with the payload length.
                    // The partly filled combCmd is still returned.
                    NLogger.LogSysInfo(e.Message, "Action_UpdateCmd");
                    NLogger.LogSysInfo("ExtraParamLen:" + tradeCmd.ExtraParamLen.ToString(), "Action_UpdateCmd");
                }
            }

            return combCmd;
        }

        /// <summary>
        /// 将组合合约及各腿信息序列化到指令的扩展参数中
        /// </summary>
        /// <param name="tradeCmd"></param>
        /// <param name="combEntrust"></param>
        /// <param name="bImport"></param>
        public void InitUserCombStrategyParams(TradeCmdParam tradeCmd, UserCombEntrust combEntrust, bool bImport = false)
        {
            // Copies the contract header from combEntrust.combContract. The optimisation flags
            // come from the global StrategyConfig, so every command built at the same moment gets
            // the same settings.
            UserCombContractModelProto contractProto = new UserCombContractModelProto();
            contractProto.LocalID = combEntrust.combContract.LocalID;
            contractProto.ServerID = combEntrust.combContract.ServerID;
            contractProto.ExchangeType = combEntrust.combContract.ExchangeType;
            contractProto.Name = combEntrust.combContract.CombCode;
            contractProto.ProductID = combEntrust.combContract.ProductID;
            contractProto.ExpireDate = combEntrust.combContract.ExpireDate; //组合过期时间
            contractProto.SpreadFormula = combEntrust.combContract.SpreadFormula;
            contractProto.MinPriceStep = combEntrust.combContract.MinPriceStep;
            contractProto.MinBatchNum = combEntrust.combContract.MinBatchNum;
            contractProto.MaxBatchNum = combEntrust.combContract.MaxBatchNum;
            contractProto.ImproveMarketDataEFT = ConfigManager.GetInstance().StrategyConfig.IsImproveMarketDataEFT;
            contractProto.ImproveAggressiveLeg = ConfigManager.GetInstance().StrategyConfig.IsImproveAggressiveLeg;
            contractProto.ImproveActionOrder = ConfigManager.GetInstance().StrategyConfig.IsImproveActionOrder;//优化撤单顺序，主动腿优先撤单
            contractProto.AggressiveBatchNum = ConfigManager.GetInstance().StrategyConfig.AggressiveBatchNum;
            contractProto.IsSplitOrder = combEntrust.combContract.IsSplitOrder;
            // i walks entrustLegInfo in step with the leg list, so entrustLegInfo must hold at
            // least as many entries as there are legs, in the same order; a shorter list throws at
            // the index below.
            int i = 0;


            foreach (var leg in combEntrust.combContract.GetUserCombLegList())
            {
                UserCombLegModelProto proto = new UserCombLegModelProto();
                var other = combEntrust.entrustLegInfo[i++];
                // Account, password, hedge, open/close, base size and tolerance are filled only
                // when the entry leg's code equals the leg's contract. On a mismatch those fields
                // keep their protobuf defaults.
                if (other.Code == leg.Contract)
                {

                    proto.MTSystemID = "";
                    proto.MTBrokerID = "";
                    // Null operator numbers are sent as empty strings.
                    proto.OperatorNo = other.Account.OperatorNo == null ? "" : other.Account.OperatorNo;
                    // The stored password is decrypted with Tool.Decrypt before it is serialized;
                    // a null password is sent as an empty string.
                    proto.Password = other.Account.Password == null ? "" : Api.Ufx.Extend.Tool.Decrypt(other.Account.Password);

                    proto.FundAccount = other.Account.AccountID;
                    proto.HedgeFlag = other.Hedge.ToString();
                    proto.OCFlag = other.KpFlag.ToString();
                    proto.BaseSize = other.BaseSize;
                    proto.ToleranceTick = other.ToleranceTick;
                }
                proto.LocalID = leg.LocalID;
                proto.SequenceID = leg.SequenceID;
                proto.Contract = leg.Contract;
                proto.ExchangeType = leg.ExchangeType;
                // Same product-id fallback as in ActionUserComb: the latest quote's HqTypeCode, or
                // the default when no snapshot exists.
                if (string.IsNullOrWhiteSpace(leg.ProductID))
                {
                    RspQryHQSnapshot data = PublicDataService.GetInstance().GetLastHQ(proto.Contract, proto.ExchangeType);
                    if (data != null)
                    {
                        proto.ProductID = data.HqTypeCode;
                    }
                }
                else
                {
                    proto.ProductID = leg.ProductID;
                }
                proto.Direction = leg.Direction.ToString();
                // StandardConditional is sent as 1 and other commands as their integer value,
                // matching ActionUserComb.
                proto.OrderCommand = leg.OrderCommand == OrderCommand.StandardConditional ? 1 : (int)leg.OrderCommand;
                proto.Mode = leg.Mode;

                // On import, BaseSize and ToleranceTick are overwritten with the leg model's
                // values even if the entry supplied them above. Without import they keep the
                // entry's values, or 0 when the codes did not match: an entry of 5 lots becomes
                // the leg's configured size only when bImport is true.
                if (bImport)
                {
                    //导入不管手数为多少,统一以腿信息中设置的手数为准
                    proto.BaseSize = leg.BaseSize;
                    proto.ToleranceTick = leg.ToleranceTick;
                }
                proto.MinSustainSize = leg.MinSustainSize;

                // IsSustainPriceDepth is set on this path; ActionUserComb does not send it.
                proto.IsSustainPriceDepth = leg.IsUseSustainPriceDepth;
                proto.IsUsePriceDepth = leg.IsUsePriceDepth;
                proto.PriceDepth = leg.PriceDepth;
                proto.MinMoveTick = leg.MinMoveTick;
                proto.ActiveRegion = leg.ActiveRegion;
                proto.IsUseStopLossTick = leg.IsUseStopLossTick;
                proto.StopLossTick = leg.StopLossTick;
                proto.IsUseTimeTick = leg.IsUseTimeTick;
                proto.TimeTick = leg.TimeTick;
                proto.StopPriceType = leg.StopPriceType.ToString();
                proto.IsBaseSizeTrade = leg.IsBaseSizeTrade;

                contractProto.CombLegs.Add(proto);
            }

            // The whole contract with its legs becomes the command's ExtraParam, replacing
            // anything set there before.
            byte[] buff = contractProto.ToByteArray();
            tradeCmd.ExtraParamLen = buff.Length;
            tradeCmd.ExtraParam = buff;
        }

        /// <summary>
        /// 把冰山单参数放到CMD中
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="o"></param>
        private void UfxCmdTableToCombCmd(TradeCmdParam cmd, UserIcebergEntrust o)
        {
            // OperatorNo is the command user's operator number, or the trader id when there is no
            // command user. FundAccount takes the trader id, and flags travel as their ToString
            // text. The three (long) casts drop any fractional part when the source values are
            // floating point, so 10.7 would become 10.
            UserIcebergOrderModelproto proto = new UserIcebergOrderModelproto()
            {
                MTSystemID = "",
                MTBrokerID = "",
                OperatorNo = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? o.TraderId,
                Password = o.Password,
                FundAccount = o.TraderId,
                ExchangeType = o.ExchangeType,
                Contract = o.EntrustCode,
                HedgeFlag = o.HedgeFlag.ToString(),
                OCFlag = o.EntrustKp.ToString(),
                EntrustPrice = o.EntrustPrice,
                EntrustAmount = (long)o.EntrustAmount,
                EntrustBs = o.EntrustBs.ToString(),

                MinAmount = (long)o.MinAmount,
                MaxAmount = (long)o.MaxAmount,
                SwapOrderFlag = o.SwapOrderFlag.ToString(),
            };

            // Serialized into an exactly sized buffer, as in the group helper. TradeCmdToCondition
            // later reads HedgeFlag and OCFlag back from these bytes.
            int charLenFund = proto.CalculateSize();
            byte[] symbolFund = new byte[charLenFund];
            Google.Protobuf.CodedOutputStream testFund = new Google.Protobuf.CodedOutputStream(symbolFund);
            proto.WriteTo(testFund);

            cmd.ExtraParamLen = charLenFund;
            cmd.ExtraParam = symbolFund;
        }

        /// <summary>
        /// 把条件指令信息放到CMD中
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="o"></param>
        private void OrderToCondition(TradeCmdParam cmd, CmdConditionInfo o)
        {
            // Builds the trigger payload, which goes into TriggerExtraParam, kept separate from
            // the order in ExtraParam. Only ContingentType and ContingentPrice come from info. The
            // price-type fields are "0", times is 1, the float ticks are 0, and the date and time
            // fields are 0.
            ContidionModel cm = new ContidionModel();
            cm.ContingentConditionType = ByteString.CopyFromUtf8("0");
            cm.ContingentPriceType = ByteString.CopyFromUtf8("0"); 
            // TradeCmdToCondition renders this code with ConvertExpress: "3" with a price of 3500
            // displays as ">=3500".
            cm.ContingentType = ByteString.CopyFromUtf8(o.ContingentType);
            cm.ContingentPrice = o.ContingentPrice;
            cm.ContingentTimes = 1;  //固定为1
            cm.FutuEntrustPriceType = ByteString.CopyFromUtf8("0");
            cm.PirceFloatTicks = 0;
            cm.ActiveDate = 29991212;
            cm.StrategyEntrustDate = 0;
            cm.StrategyEntrustTime = 0;
            cm.ContingentDate = 0;
            cm.ContingentTime = 0;
            cm.ErrorMsg = ByteString.CopyFromUtf8("");

            // Exactly sized buffer, as elsewhere. The length and bytes go into the trigger fields,
            // which TradeCmdToCondition reads back from CmdInfo.TriggerParam.
            int charLenMarket = cm.CalculateSize();
            byte[] symbolMarket = new byte[charLenMarket];
            Google.Protobuf.CodedOutputStream outputMarket = new Google.Protobuf.CodedOutputStream(symbolMarket);
            cm.WriteTo(outputMarket);

            cmd.TriggerExtraParamLen = charLenMarket;
            cmd.TriggerExtraParam = symbolMarket;
        }

        /// <summary>
        /// 下单
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="o"></param>
        private void UfxCmdTableToCombCmd(TradeCmdParam cmd, CmdConditionInfo o)
        {
            // The order payload holds one UfxOrder and one InsApiOrder. In the UfxOrder only
            // price, amount and hedge type come from info; every other field is an empty string or
            // -1.
            OrderModel orderModel = new OrderModel();
            UfxOrderModel ufxModel = new UfxOrderModel();

            ufxModel.FutuEntrustPrice = o.EntrustPrice;
            // The amount is cast to int here and again for OrderVolume, so any fractional or
            // out-of-range value is cut by the cast.
            ufxModel.EntrustAmount = (int)o.EntrustAmount;

            ufxModel.ArbitCode = ByteString.CopyFromUtf8("");
            ufxModel.BranchNo = -1;
            ufxModel.ClientId = ByteString.CopyFromUtf8("");
            ufxModel.EntrustBs = ByteString.CopyFromUtf8("");
            ufxModel.EntrustOccasion = ByteString.CopyFromUtf8("");
            ufxModel.EntrustProp = ByteString.CopyFromUtf8("");
            ufxModel.FexMinVolume = -1;
            ufxModel.FundAccount = ByteString.CopyFromUtf8("");
            ufxModel.FutuCode = ByteString.CopyFromUtf8("");                     // 证券代码
            ufxModel.FutuExchType = ByteString.CopyFromUtf8("");
            ufxModel.FuturesAccount = ByteString.CopyFromUtf8("");
            ufxModel.FuturesDirection = ByteString.CopyFromUtf8("");
            ufxModel.HedgeType = ByteString.CopyFromUtf8(o.HedgeType.ToString());
            ufxModel.OpBranchNo = ByteString.CopyFromUtf8("");
            ufxModel.OpEntrustWay = ByteString.CopyFromUtf8("");
            ufxModel.OpStation = ByteString.CopyFromUtf8("");
            ufxModel.Password = ByteString.CopyFromUtf8("");
            ufxModel.SpringPrice = -1;
            ufxModel.TimeCondition = ByteString.CopyFromUtf8("");
            ufxModel.ValidDate = -1;
            ufxModel.VolumeCondition = ByteString.CopyFromUtf8("");
            ufxModel.WeaveType = ByteString.CopyFromUtf8("");                       //预埋单类型. 1=普通委托, 2=二次委托, 3=预埋状态委托
            ufxModel.SecondCode = ByteString.CopyFromUtf8("");

            orderModel.UfxOrder.Add(ufxModel);


            // The InsApiOrder carries the order itself: account from info.UserID, direction,
            // exchange, hedge, instrument, offset, price and volume. OrderCommand is 1, and
            // MinVolume and SpringPrice are 0.
            InsApiOrderModel insModel = new InsApiOrderModel();
            insModel.AccountID = ByteString.CopyFromUtf8(o.UserID);
            insModel.Direction = ByteString.CopyFromUtf8(o.EntrustBs.ToString());
            insModel.ExchangeID = ByteString.CopyFromUtf8(o.ExchangeType);
            insModel.HedgeType = ByteString.CopyFromUtf8(o.HedgeType.ToString());
            insModel.InstrumentID = ByteString.CopyFromUtf8(o.EntrustCode);
            insModel.MinVolume = 0;
            insModel.OffsetFlag = ByteString.CopyFromUtf8(o.EntrustKp.ToString());
            insModel.OrderCommand = 1;
            insModel.OrderPrice = o.EntrustPrice;
            insModel.OrderVolume = (int)o.EntrustAmount;
            // The password is taken from the command user and decrypted here; without a command
            // user it is sent as an empty string.
            var cmdUser = ClientService.GetInstance().GetCmdUsers();
            insModel.PassWord = ByteString.CopyFromUtf8(cmdUser == null ? "" : Util.Decrypt(cmdUser.Password));
            insModel.SpringPrice = 0;
            insModel.SwapOrderFlag = ByteString.CopyFromUtf8("");

            // Both sub-orders sit in separate repeated fields of one OrderModel, which becomes the
            // command's ExtraParam.
            orderModel.InsApiOrder.Add(insModel);

            byte[] buff_result = orderModel.ToByteArray();
            cmd.ExtraParamLen = buff_result.Length;
            cmd.ExtraParam = buff_result;

            OrderModel.Parser.ParseFrom(cmd.ExtraParam);
        }

        /// <summary>
        /// 把止损止盈条件信息放到CMD中
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="o"></param>
        private void OrderToLossProfit(TradeCmdParam cmd, CmdConditionInfo o)
        {
            // Builds the profit/loss trigger payload. Only the stop-loss and stop-profit prices
            // come from info; the price types, tick offsets and dates are fixed to "0" or 0 and
            // the times to 1.
            LossProfitModel cm = new LossProfitModel();
            cm.ClosePriceType = ByteString.CopyFromUtf8("0");  //平仓价格类型
            cm.LossBasePrice = 0;
            cm.LossPriceFloatTicks = 0;
            cm.LossPriceType = ByteString.CopyFromUtf8("0");
            cm.LossTimes = 1;
            cm.PriceFloatTicks = 0;
            cm.ProfitPriceType = ByteString.CopyFromUtf8("0");
            cm.ProfitTimes = 1;
            cm.StopLossPrice = o.StopLossPrice;
            cm.StopProfitPrice = o.StopProfitPrice;

            cm.LossTimes = 1;
            // StopEntrustFlag "0" makes TradeCmdToCondition take its branch that shows the
            // stop-loss and stop-profit prices as a pair of market comparisons.
            cm.StopEntrustFlag = ByteString.CopyFromUtf8("0");
            cm.StrategyEntrustDate = 0;
            cm.StrategyEntrustTime = 0;
            cm.ContingentDate = 0;
            cm.ContingentTime = 0;
            cm.ErrorMsg = ByteString.CopyFromUtf8("");

            // Written into the trigger fields, leaving ExtraParam for the order payload built by
            // the matching UfxCmdTableToCombCmd overload.
            int charLenMarket = cm.CalculateSize();
            byte[] symbolMarket = new byte[charLenMarket];
            Google.Protobuf.CodedOutputStream outputMarket = new Google.Protobuf.CodedOutputStream(symbolMarket);
            cm.WriteTo(outputMarket);

            cmd.TriggerExtraParamLen = charLenMarket;
            cmd.TriggerExtraParam = symbolMarket;
        }

        /// <summary>
        /// 把止损止盈下单信息放到CMD中
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="o"></param>
        private void UfxCmdTableToCombCmd(TradeCmdParam cmd, StopLossEntrust o)
        {
            // Unlike the CmdConditionInfo overload, the order fields come from cmd, so the caller
            // must fill cmd first. Only the hedge flag, the tracking settings and the UfxOrder
            // price and amount are read from the entry.
            OrderModel orderModel = new OrderModel();
            InsApiOrderModel insModel = new InsApiOrderModel();
            insModel.AccountID = ByteString.CopyFromUtf8(cmd.UserID);
            insModel.Direction = ByteString.CopyFromUtf8(cmd.EntrustBs.ToString());
            insModel.ExchangeID = ByteString.CopyFromUtf8(cmd.ExchangeType);
            insModel.HedgeType = ByteString.CopyFromUtf8(o.Hedge.ToString());
            insModel.InstrumentID = ByteString.CopyFromUtf8(cmd.EntrustCode);
            insModel.MinVolume = 0;
            insModel.OffsetFlag = ByteString.CopyFromUtf8(cmd.EntrustKp.ToString());
            insModel.OrderCommand = 1;
            insModel.OrderPrice = cmd.EntrustPrice;
            insModel.OrderVolume = (int)cmd.EntrustAmount;
            // The password is the command user's stored password, decrypted with Util.Decrypt
            // before serialization.
            insModel.PassWord = ByteString.CopyFromUtf8(Util.Decrypt(ClientService.GetInstance().GetCmdUsers().Password));
            insModel.SpringPrice = 0;
            insModel.SwapOrderFlag = ByteString.CopyFromUtf8("");

            // Tracking settings: tolerance ticks, stop-loss ticks with their enable flag, time
            // ticks (cast to int) with their enable flag, and the stop price type as text.
            insModel.TolerAbiliby = o.ToleranceTick;
            insModel.PriceIndex = o.StopLossTick;
            insModel.IsEnablePriceIndex = o.IsUseStopLossTick;
            insModel.TimeIndex = (int)o.TimeTick;
            insModel.IsEnableTimeIndex = o.IsUseTimeTick;
            insModel.TrackPriceType = ByteString.CopyFromUtf8(o.StopPriceType.ToString());

            // The UfxOrder has the same shape as in the condition overload: price, amount and
            // hedge type from the entry, empty strings or -1 elsewhere.
            UfxOrderModel ufxModel = new UfxOrderModel();

            ufxModel.FutuEntrustPrice = o.EntrustPrice;
            ufxModel.EntrustAmount = (int)o.EntrustAmount;

            ufxModel.ArbitCode = ByteString.CopyFromUtf8("");
            ufxModel.BranchNo = -1;
            ufxModel.ClientId = ByteString.CopyFromUtf8("");
            ufxModel.EntrustBs = ByteString.CopyFromUtf8("");
            ufxModel.EntrustOccasion = ByteString.CopyFromUtf8("");
            ufxModel.EntrustProp = ByteString.CopyFromUtf8("");
            ufxModel.FexMinVolume = -1;
            ufxModel.FundAccount = ByteString.CopyFromUtf8("");
            ufxModel.FutuCode = ByteString.CopyFromUtf8("");                     // 证券代码
            ufxModel.FutuExchType = ByteString.CopyFromUtf8("");
            ufxModel.FuturesAccount = ByteString.CopyFromUtf8("");
            ufxModel.FuturesDirection = ByteString.CopyFromUtf8("");
            ufxModel.HedgeType = ByteString.CopyFromUtf8(o.Hedge.ToString());
            ufxModel.OpBranchNo = ByteString.CopyFromUtf8("");
            ufxModel.OpEntrustWay = ByteString.CopyFromUtf8("");
            ufxModel.OpStation = ByteString.CopyFromUtf8("");
            ufxModel.Password = ByteString.CopyFromUtf8("");
            ufxModel.SpringPrice = -1;
            ufxModel.TimeCondition = ByteString.CopyFromUtf8("");
            ufxModel.ValidDate = -1;
            ufxModel.VolumeCondition = ByteString.CopyFromUtf8("");
            ufxModel.WeaveType = ByteString.CopyFromUtf8("");
            ufxModel.SecondCode = ByteString.CopyFromUtf8("");

            // Both sub-orders are serialized together into ExtraParam and its length.
            orderModel.UfxOrder.Add(ufxModel);
            orderModel.InsApiOrder.Add(insModel);

            byte[] buff_result = orderModel.ToByteArray();
            cmd.ExtraParamLen = buff_result.Length;
            cmd.ExtraParam = buff_result;
        }


        /// <summary>
        ///  云条件单，下陷计划，条件0
        /// </summary>
        /// <param name="info"></param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public bool EntrustCloudeCondition(CmdConditionInfo info, int nRequestID)
        {
            // UserID is the command user's operator number, falling back to info.UserID when there
            // is no command user. USER_STOPLOSS_STRATEGY with TRIGGER_CONDITION makes
            // TradeCmdToCondition decode the trigger as a ContidionModel.
            TradeCmdParam cmd = new TradeCmdParam();
            cmd.UserID = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? info.UserID;

            cmd.StrategyKey = StrategyKeyDefine.USER_STOPLOSS_STRATEGY;
            cmd.TriggerID = TriggerIDDefine.TRIGGER_CONDITION;
            cmd.EntrustCode = info.EntrustCode;
            cmd.ExchangeType = info.ExchangeType;
            cmd.EntrustBs = info.EntrustBs;
            cmd.EntrustAmount = info.EntrustAmount;
            cmd.EntrustPrice = info.EntrustPrice;
            cmd.CombiNo = info.CombiNo;
            cmd.ProdAccount = info.ProdAccount;
            cmd.TraderId = info.TraderId;
            cmd.EntrustKp = info.EntrustKp;
            cmd.HedgeType = info.HedgeType;

            // The two helpers write different fields (TriggerExtraParam and ExtraParam), so either
            // order produces the same command.
            OrderToCondition(cmd, info);
            UfxCmdTableToCombCmd(cmd, info);
            int ret = 0;
            // Submitted through ClientService.ReqCreateTradeCmd with a request id of -1, not
            // through CMDService. A nonzero result is logged under the EntrustForecastCondition
            // label.
            ret = ClientService.GetInstance().ReqCreateTradeCmd(cmd, -1);

            if (ret != 0)
            {
                NLogger.LogBusiError("EntrustForecastCondition:" + ret.ToString(), "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 云条件单，下陷计划，条件0
        /// </summary>
        /// <param name="info">正向止损价格、方向止损价格</param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public bool EntrustCloudeProfit(CmdConditionInfo info, int nRequestID)
        {
            // Same fields as EntrustCloudeCondition, but TRIGGER_PROFIT makes TradeCmdToCondition
            // decode the trigger as a LossProfitModel.
            TradeCmdParam cmd = new TradeCmdParam();
            cmd.UserID = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? info.UserID;

            cmd.StrategyKey = StrategyKeyDefine.USER_STOPLOSS_STRATEGY;
            cmd.TriggerID = TriggerIDDefine.TRIGGER_PROFIT;
            cmd.EntrustCode = info.EntrustCode;
            cmd.ExchangeType = info.ExchangeType;
            cmd.EntrustBs = info.EntrustBs;
            cmd.EntrustAmount = info.EntrustAmount;
            cmd.EntrustPrice = info.EntrustPrice;
            cmd.CombiNo = info.CombiNo;
            cmd.ProdAccount = info.ProdAccount;
            cmd.TraderId = info.TraderId;
            cmd.EntrustKp = info.EntrustKp;
            cmd.HedgeType = info.HedgeType;

            // The trigger payload holds the stop-loss and stop-profit prices; the order payload
            // holds the close order itself.
            OrderToLossProfit(cmd, info);
            UfxCmdTableToCombCmd(cmd, info);

            int ret = 0;

            // Also submitted through ClientService with request id -1; failures are logged under
            // the EntrustForecastStopProfit label.
            ret = ClientService.GetInstance().ReqCreateTradeCmd(cmd, -1);

            if (ret != 0)
            {
                NLogger.LogBusiError("EntrustForecastStopProfit:" + ret.ToString(), "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 把CmdCondition中的参数切换到Cmd中，方便打印日志
        /// </summary>
        /// <param name="combCmd"></param>
        public  void TradeCmdToCondition(CmdInfo combCmd)
        {
            //condition trigger
            if (combCmd.TriggerParam != null)
            {
                // The TriggerID selects the protobuf type for TriggerParam. The ParseFrom calls in
                // this block are not wrapped in try/catch, so malformed trigger bytes throw to the
                // caller, unlike the ExtraParam parses further down.
                if (combCmd.TriggerID == TriggerIDDefine.TRIGGER_CONDITION)
                {
                    ContidionModel ConditionCmd = ContidionModel.Parser.ParseFrom(combCmd.TriggerParam);
                    if (ConditionCmd != null)
                    {
                        string PriceTypeName = "";
                        // With the values written by OrderToCondition (types "0", times 1, type
                        // "3", price 3500), TriggerInfo reads: optimum-price text, 1, the SP_Check
                        // text, ">=", 3500 and the 成交 text. StrategyEntrustPrice shows the plain
                        // entrust price because FutuEntrustPriceType is "0".
                        PriceTypeName = GetPriceTypeName(ConditionCmd.ContingentPriceType.ToStringUtf8());
                        char orderPriceType = string.IsNullOrEmpty(ConditionCmd.FutuEntrustPriceType.ToStringUtf8()) ? '\0' : ConditionCmd.FutuEntrustPriceType.ToStringUtf8()[0];
                        combCmd.StrategyEntrustPrice = GetOrderTypeName(orderPriceType, combCmd.EntrustPrice.ToString(), combCmd.entrustBs, ConditionCmd.PirceFloatTicks, combCmd.code);
                        combCmd.TriggerInfo = PriceTypeName + ConditionCmd.ContingentTimes + ResourceUtility.LoadString("SP_Check") + ConvertExpress(ConditionCmd.ContingentType.ToStringUtf8()) + ConditionCmd.ContingentPrice + ResourceUtility.LoadString("成交");
                    }
                }
                else if (combCmd.TriggerID == TriggerIDDefine.TRIGGER_PROFIT)
                {
                    LossProfitModel forecaCpl = LossProfitModel.Parser.ParseFrom(combCmd.TriggerParam);
                    if (forecaCpl != null)
                    {
                        // The first character of StopEntrustFlag is compared as a number, and an
                        // empty flag becomes 0, which falls into the else branch.
                        int cLossTriggerType = !string.IsNullOrEmpty(forecaCpl.StopEntrustFlag.ToStringUtf8())?forecaCpl.StopEntrustFlag.ToStringUtf8()[0] :0;
                        if (cLossTriggerType == (int)'0')
                        {
                            //正向止损
                            if (combCmd.entrustBs == '1')
                            {
                                combCmd.TriggerInfo = ResourceUtility.LoadString("SP_Market") + "≤" + forecaCpl.StopLossPrice.ToString() + "," + ResourceUtility.LoadString("SP_Market") + "≥" + forecaCpl.StopProfitPrice.ToString();
                            }
                            else
                            {
                                combCmd.TriggerInfo = ResourceUtility.LoadString("SP_Market") + "≥" + forecaCpl.StopLossPrice.ToString() + "," + ResourceUtility.LoadString("SP_Market") + "≤" + forecaCpl.StopProfitPrice.ToString();
                            }
                        }
                        else
                        {
                            // For other flags the text shows the loss base price and the loss
                            // offset turned from ticks into a price difference by TickToFloat.
                            combCmd.TriggerInfo = ResourceUtility.LoadString("SP_THE_Sudden") + forecaCpl.LossBasePrice.ToString() + ResourceUtility.LoadString("SP_UP") + TickToFloat(forecaCpl.LossPriceFloatTicks, combCmd.code);
                        }

                        // Summarises the profit and loss conditions as price-type name plus count;
                        // GetPriceTypeName returns unknown codes unchanged, so they appear
                        // verbatim.
                        combCmd.TriggeringConditions = ResourceUtility.LoadString("SP_COND") + "：" +
                            GetPriceTypeName(forecaCpl.ProfitPriceType.ToStringUtf8()) + forecaCpl.ProfitTimes + ResourceUtility.LoadString("SP_Check") + ResourceUtility.LoadString("SP_AND") +
                            ResourceUtility.LoadString("SP_Market") + "" + ResourceUtility.LoadString("SP_COND_Market") + "："
                            + GetPriceTypeName(forecaCpl.LossPriceType.ToStringUtf8()) + forecaCpl.LossTimes + ResourceUtility.LoadString("SP_Check") + ResourceUtility.LoadString("SP_AND") + ResourceUtility.LoadString("SP_Market");
                        // The close order's price type picks the StrategyEntrustPrice text. An
                        // empty type becomes '\0', which GetOrderTypeName renders as just the
                        // signed tick offset.
                        char closeOrderPriceType = string.IsNullOrEmpty(forecaCpl.ClosePriceType.ToStringUtf8()) ? '\0' : forecaCpl.ClosePriceType.ToStringUtf8()[0];
                        string closeOrderPriceTypeName = GetOrderTypeName(closeOrderPriceType, combCmd.EntrustPrice.ToString(), combCmd.entrustBs, forecaCpl.PriceFloatTicks, combCmd.code);
                        combCmd.StrategyEntrustPrice = closeOrderPriceTypeName;
                    }
                }
            }

            // Batch and iceberg payloads hold HedgeFlag and OCFlag as the ToString text written by
            // their helpers. The first character of each is restored into HedgeType and EntrustKp
            // for display.
            if (combCmd.StrategyKey == StrategyKeyDefine.USER_BATCH_ORDER)
            {
                if (combCmd.ExtraParamLen > 0)
                {
                    try
                    {
                        // Parse errors and empty flags throw inside the try, are logged at info
                        // level with the payload length, and leave HedgeType and EntrustKp as they
                        // were.
                        UserBatchOrderModelproto p = UserBatchOrderModelproto.Parser.ParseFrom(combCmd.ExtraParam);
                        combCmd.HedgeType = p.HedgeFlag.ElementAt(0);
                        combCmd.EntrustKp = p.OCFlag.ElementAt(0);
                    }
                    catch (Exception e)
                    {
                        NLogger.LogSysInfo(e.Message, "Action_UpdateCmd");
                        NLogger.LogSysInfo("ExtraParamLen:" + combCmd.ExtraParamLen.ToString(), "Action_UpdateCmd");
                    }
                }
            }
            else if (combCmd.StrategyKey == StrategyKeyDefine.USER_ICEBERG)
            {
                if (combCmd.ExtraParamLen > 0)
                {
                    try
                    {
                        // Same recovery for iceberg commands, reading the payload written by the
                        // UserIcebergEntrust helper.
                        UserIcebergOrderModelproto p = UserIcebergOrderModelproto.Parser.ParseFrom(combCmd.ExtraParam);
                        combCmd.HedgeType = p.HedgeFlag.ElementAt(0);
                        combCmd.EntrustKp = p.OCFlag.ElementAt(0);
                    }
                    catch (Exception e)
                    {
                        NLogger.LogSysInfo(e.Message, "Action_UpdateCmd");
                        NLogger.LogSysInfo("ExtraParamLen:" + combCmd.ExtraParamLen.ToString(), "Action_UpdateCmd");
                    }
                }
            }
        }

        /// <summary>
        /// 点数转换小数
        /// </summary>
        /// <param name="PirceFloatTicks">点数</param>
        /// <param name="code">品种代码</param>
        /// <returns></returns>
        public double TickToFloat(double PirceFloatTicks, string code)
        {
            double FloatPrice;
            // The quote is looked up by code with an empty exchange. A found snapshot scales by
            // its PriceStep: 2 ticks with a step of 0.2 give 0.4. With no snapshot the tick count
            // is returned unchanged, so 2 stays 2.
            RspQryHQSnapshot data = PublicDataService.GetInstance().GetLastHQ(code, "");
            if (data != null)
            {
                FloatPrice = PirceFloatTicks * data.PriceStep;
            }
            else
            {
                FloatPrice = PirceFloatTicks;
            }
            return FloatPrice;
        }

        /// <summary>
        /// 根据报单类型获得报单类型名称及偏离价格
        /// </summary>
        /// <param name="FutuEntrustPriceType">报价类型</param>
        /// <param name="EntrustPrice">指定价格</param>
        /// <param name="entrustBs">买卖</param>
        /// <param name="PirceFloatTicks">偏离点数</param>
        /// <param name="code">品种代码</param>
        /// <returns></returns>
        public string GetOrderTypeName(char FutuEntrustPriceType, string EntrustPrice, char entrustBs, double PirceFloatTicks, string code)
        {
            string sOrderTypeName = "";
            // '0' shows the given price text and '1' only the limit label. '2', '3' and '4' show
            // their label plus the SP_UP text. Any other character leaves the name empty.
            if (FutuEntrustPriceType == '0')
            {
                sOrderTypeName = EntrustPrice;
            }
            else if (FutuEntrustPriceType == '1')
            {
                sOrderTypeName = ResourceUtility.LoadString("SP_Entrust_Limit");
            }
            else if (FutuEntrustPriceType == '2')
            {
                sOrderTypeName = ResourceUtility.LoadString("SP_Enturt_Optimum") + ResourceUtility.LoadString("SP_UP");
            }
            else if (FutuEntrustPriceType == '3')
            {
                sOrderTypeName = ResourceUtility.LoadString("SP_Enturt_Something") + ResourceUtility.LoadString("SP_UP");
            }
            else if (FutuEntrustPriceType == '4')
            {
                sOrderTypeName = ResourceUtility.LoadString("SP_Entrust_LimitPrice") + ResourceUtility.LoadString("SP_UP");
            }

            // Every type except '0' and '1', including unknown ones, gets a signed offset: "+" for
            // a buy ('1'), "-" otherwise. Type '2', buy, 2 ticks with a step of 0.5 gives the
            // optimum label, the SP_UP text and "+1"; an unknown type gives only "-1" or "+1".
            if (FutuEntrustPriceType != '0' && FutuEntrustPriceType != '1')
            {
                if (entrustBs == '1')
                {
                    sOrderTypeName += "+" + TickToFloat(PirceFloatTicks, code);
                }
                else
                {
                    sOrderTypeName += "-" + TickToFloat(PirceFloatTicks, code);
                }
            }
            return sOrderTypeName;
        }

        /// <summary>
        /// 获得条件类型名称
        /// </summary>
        /// <param name="sType">报价类型编号</param>
        /// <returns></returns>
        public string GetPriceTypeName(string sType)
        {
            // Only the first character counts: '0', '1' and '2' map to the optimum, counterpart
            // and limit labels. Anything else, including an empty or null string, is returned
            // exactly as passed in.
            char cPriceType = string.IsNullOrEmpty(sType) ? '\0' : sType[0];
            if (cPriceType == (int)'0')
            {
                sType = ResourceUtility.LoadString("SP_Enturt_Optimum");
            }
            else if (cPriceType == (int)'1')
            {
                sType = ResourceUtility.LoadString("SP_Enturt_Something");
            }
            else if (cPriceType == (int)'2')
            {
                sType = ResourceUtility.LoadString("SP_Entrust_LimitPrice");
            }
            return sType;
        }

        /// <summary>
        /// 条件k线表达式
        /// </summary>
        /// <param name="ex">条件k线表达式</param>
        /// <returns></returns>
        public string ConvertExpress(string ex)
        {
            string ContingentType = ex;
            // Maps the condition codes "0" to "=", "1" to "<", "2" to "<=" and "3" to ">=". Any
            // other string, such as "4", is returned unchanged, and null falls through and returns
            // null.
            switch (ex)
            {
                case "0":
                    ContingentType = "=";
                    break;
                case "1":
                    ContingentType = "<";
                    break;
                case "2":
                    ContingentType = "<=";
                    break;
                case "3":
                    ContingentType = ">=";
                    break;
            }
            return ContingentType;
        }

        /// <summary>
        /// 用于下单批量用户CMD信息
        /// </summary>
        /// <param name="BatchEntrust"></param>
        /// <param name="bRun"></param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public bool EntrustUserBatch(UserBatchOrder BatchEntrust, bool bRun, int nRequestID)
        {
            // Same shape as EntrustUserIceberg: the trader id fills UserID and TraderId, and Key
            // and StrategyKey are USER_BATCH_ORDER, which TradeCmdToCondition uses to pick the
            // batch parser.
            TradeCmdParam cmd = new TradeCmdParam();
            cmd.UserID = BatchEntrust.TraderId;

            cmd.TriggerID = "Entrust";
            cmd.Key = StrategyKeyDefine.USER_BATCH_ORDER;
            cmd.StrategyKey = StrategyKeyDefine.USER_BATCH_ORDER;
            //委托参数
            cmd.EntrustCode = BatchEntrust.EntrustCode;
            cmd.ExchangeType = BatchEntrust.ExchangeType;
            cmd.EntrustBs = BatchEntrust.EntrustBs;
            cmd.EntrustAmount = BatchEntrust.EntrustAmount;
            cmd.EntrustPrice = BatchEntrust.EntrustPrice;
            cmd.CombiNo = BatchEntrust.StrategyNo;
            cmd.ProdAccount = BatchEntrust.ProductNo;
            cmd.TraderId = BatchEntrust.TraderId;
            // Resolves to the UserBatchOrder overload, which serializes the batch payload into
            // ExtraParam.
            UfxCmdTableToCombCmd(cmd, BatchEntrust);
            int ret = 0;
            // IsCmdServer picks the frame; operator, bRun and nRequestID pass through as in the
            // other create paths.
            if (BatchEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, ClientService.GetInstance().CurOperatorNo, cmd, bRun, nRequestID);
            }

            if (ret != 0)
            {
                NLogger.LogBusiError("EntrustUserBatch:" + ret.ToString(), "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 用于下单批量用户CMD信息
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="o"></param>
        private void UfxCmdTableToCombCmd(TradeCmdParam cmd, UserBatchOrder o)
        {
            // Like the iceberg payload, OperatorNo falls back to the trader id when there is no
            // command user. Here the amount is assigned without a cast, and the split amount and
            // spread travel with the order.
            UserBatchOrderModelproto proto = new UserBatchOrderModelproto()
            {
                MTSystemID = "",
                MTBrokerID = "",
                OperatorNo = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? o.TraderId,
                Password = o.Password,
                FundAccount = o.TraderId,
                ExchangeType = o.ExchangeType,
                Contract = o.EntrustCode,
                HedgeFlag = o.HedgeFlag.ToString(),
                OCFlag = o.EntrustKp.ToString(),
                EntrustPrice = o.EntrustPrice,
                EntrustAmount = o.EntrustAmount,
                EntrustBs = o.EntrustBs.ToString(),
                SplitAmount = o.SplitAmount,
                Spread = o.Spread,
                SwapOrderFlag = o.SwapOrderFlag.ToString()
            };

            // Exactly sized serialization as in the other helpers. Its HedgeFlag and OCFlag text
            // is what TradeCmdToCondition reads back for batch commands.
            int charLenFund = proto.CalculateSize();
            byte[] symbolFund = new byte[charLenFund];
            Google.Protobuf.CodedOutputStream testFund = new Google.Protobuf.CodedOutputStream(symbolFund);
            proto.WriteTo(testFund);

            cmd.ExtraParamLen = charLenFund;
            cmd.ExtraParam = symbolFund;
        }
    }
}
