/*
 * A single shared CMDService routes command requests to one of two trade gateways, local or
 * server, chosen by TradeCmdFrameType. It also relays gateway responses to subscribers through
 * events. Its private constructor runs once, when the static instance is built: it creates the
 * local gateway, pushes configured trading times to it, initializes risk calculation, then creates
 * the server gateway. The two gateway fields are the only state the request methods read, and Init
 * can replace either one at any time. Each request method returns the gateway's own code, or -1
 * when the type matches no gateway, while response methods raise their event first and some then
 * log or play a sound on error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Google.Protobuf.Collections;
using Prironor.Business.Cmd.Services.Interface;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;

namespace Prironor.Business.Cmd.Services {
    public class CMDService {
		/// <summary>
		/// The static initializer builds this, so the first touch of the class runs the whole
		/// constructor, including both gateway status queries; an exception there surfaces as a
		/// TypeInitializationException and leaves the type unusable.
		/// </summary>
		private static CMDService _CMDService = new CMDService();

		public static CMDService GetInstance() {
            return _CMDService;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        CMDService() {
            // Cmds has no field initializer, so the shared list is created here; as an
            // ObservableCollection it raises change notifications to anything subscribed to it.
            if (Cmds == null) {
                Cmds = new ObservableCollection<Prironor.DataModel.TradeCmd.ICmd>();
            }

            // Order matters here: SetTradingTime only works after the local gateway exists, and
            // otherwise returns -1. The return codes of these Init and SetTradingTime calls are
            // not checked, so a failed status query still leaves the gateway in place.
            Init(TradeCmdFrameType.Local, PBoxContext.TradeDate);
            SetTradingTime();
            CoreCalcService.GetInstance().InitCalcTradingRisk();
            Init(TradeCmdFrameType.Server, PBoxContext.TradeDate);
        }

        /// <summary>
        /// Public field, so other code may read or even replace the list; this class only creates
        /// it.
        /// </summary>
        public ObservableCollection<Prironor.DataModel.TradeCmd.ICmd> Cmds;

        /// <summary>
        /// Set by Init and read by GetTradeCmdFrame and SetTradingTime.
        /// </summary>
        ITradeGateway m_CmdLocal;

        ITradeGateway m_CmdServer;

        /// <summary>
        /// 根据本地交易或者远程交易获取其后续调用的对象
        /// </summary>
        ITradeGateway GetTradeCmdFrame(TradeCmdFrameType l) {
            if (l == TradeCmdFrameType.Local) {
                return m_CmdLocal;
            }
            else if (l == TradeCmdFrameType.Server) {
                return m_CmdServer;
            }

            return null;
        }

        /// <summary>
        /// 初始化命令集合，用于管理命令集合
        /// </summary>
        public int Init(TradeCmdFrameType type, int initDate) {
            if (type == TradeCmdFrameType.Local) {
                m_CmdLocal = new LocalTradeCmdFrame();
                return m_CmdLocal.QueryStatus(initDate);
            }
            else if (type == TradeCmdFrameType.Server) {
                m_CmdServer = new TradeCmdAdapters.ServerTradeCmdGateway();
                return m_CmdServer.QueryStatus(initDate);
            }
            else {
                return -1;
            }
        }

        /// <summary>
        /// 创建命令请求，若无对应的交易对象返回-1
        /// </summary>
        /// <param name="user">创建命令用户名</param>
        /// <param name="pTradeCmdParam">创建命令的信息</param>
        /// <param name="bRun">是否立即运行</param>
        public int CreateTradeCmd(TradeCmdFrameType type, string user, TradeCmdParam pTradeCmdParam, bool bRun, int nRequestID) {
            // Every request method below follows the same pattern: resolve the gateway, return -1
            // if there is none, otherwise return the gateway's result unchanged.
            ITradeGateway frame = GetTradeCmdFrame(type);
            if (frame == null) {
                return -1;
            }

            return frame.PlaceOrder(user, pTradeCmdParam, bRun, nRequestID);
        }

        /// <summary>
        /// 修改命令请求，若无对应的交易对象返回-1
        /// </summary>
        /// <param name="user">修改命令用户名</param>
        /// <param name="pTradeCmd">被修改的命令的参数信息</param>
        public int ModifyTradeCmd(TradeCmdFrameType type, string user, string handle, TradeCmdParam pTradeCmd, int nRequestID) {
            ITradeGateway frame = GetTradeCmdFrame(type);
            if (frame == null) {
                return -1;
            }

            return frame.SendTradeCommand(user, handle, pTradeCmd, nRequestID);
        }

        /// <summary>
        /// 修改命令的腿委托价格信息
        /// </summary>
        public int ModifyOrderPrice(TradeCmdFrameType type, string user, ModifyCmdLegOrder modifyInfo, int nRequestID) {
            ITradeGateway frame = GetTradeCmdFrame(type);
            if (frame == null) {
                return -1;
            }

            return frame.ModifyLegOrder(user, modifyInfo, nRequestID);
        }

        /// <summary>
        /// 查询命令列表
        /// </summary>
        public int QryTradeCmdList(TradeCmdFrameType type, string user, string positionStr, int reqNum) {
            // The arguments pass straight through; this method adds no checks of its own on user,
            // positionStr or reqNum.
            ITradeGateway frame = GetTradeCmdFrame(type);
            if (frame == null) {
                return -1;
            }

            return frame.CancelOrder(user, positionStr, reqNum);
        }

        public int Run(TradeCmdFrameType type, string user, string handle, int nRequestID) {
            ITradeGateway frame = GetTradeCmdFrame(type);
            if (frame == null) {
                return -1;
            }

            return frame.QueryOrders(user, handle, nRequestID);
        }

        public int Pause(TradeCmdFrameType type, string user, string handle, int nRequestID) {
            ITradeGateway frame = GetTradeCmdFrame(type);
            if (frame == null) {
                return -1;
            }

            return frame.QueryPositions(user, handle, nRequestID);
        }

        /// <summary>
        /// 强撤指令下人工撤单请求
        /// </summary>
        public int Stop(TradeCmdFrameType type, string user, string handle, int nRequestID) {
            ITradeGateway frame = GetTradeCmdFrame(type);
            if (frame == null) {
                return -1;
            }

            return frame.QueryAccount(user, handle, nRequestID);
        }

        /// <summary>
        /// 撤指令下的某一条腿
        /// </summary>
        public int Withdraw(TradeCmdFrameType type, string user, string handle, int nRequestID) {
            ITradeGateway frame = GetTradeCmdFrame(type);
            if (frame == null) {
                return -1;
            }

            return frame.QueryHistory(user, handle, nRequestID);
        }

        /// <summary>
        /// 查询交易指令的腿委托
        /// </summary>
        public int QryEntrusts(TradeCmdFrameType type, string user, string cmdHandle, string positionStr, int reqNum) {
            ITradeGateway frame = GetTradeCmdFrame(type);
            if (frame == null) {
                return -1;
            }

            return frame.UpdateOrder(user, cmdHandle, positionStr, reqNum);
        }

        /// <summary>
        /// 暂时采用自动配置的交易时间
        /// </summary>
        public int SetTradingTime() {
            // Only the local gateway receives trading times. Each configured entry becomes one
            // CSSTSetTradingTime with BeginTime and EndTime copied over, in config order. For
            // example, two sessions in config give a two-item list, and an empty config sends an
            // empty list.
            if (m_CmdLocal != null) {
                List<TradingTimeConfigInfo> tradingTimeConfigs = Common.Config.ConfigManager.GetInstance().TradingTimeConfig.TradingTimeConfigInfos;
                List<CSSTSetTradingTime> cmdTradingTimes = new List<CSSTSetTradingTime>();
                foreach (TradingTimeConfigInfo tradingTimeConfig in tradingTimeConfigs) {
                    CSSTSetTradingTime cmdTradingTime = new CSSTSetTradingTime();
                    cmdTradingTime.BeginTime = tradingTimeConfig.BeginTime;
                    cmdTradingTime.EndTime = tradingTimeConfig.EndTime;
                    cmdTradingTimes.Add(cmdTradingTime);
                }
                return m_CmdLocal.SetTradingTimes(cmdTradingTimes);
            }
            // Reached when Init has not yet created the local gateway.
            return -1;
        }

        public event Action<TradeCmd> OnRspQryCmdNotify;

        /// <summary>
        /// 收到指令后，通知界面进行处理
        /// </summary>
        public void SetOnRspQryCmdNotify(TradeCmd cmd) {
            // A null cmd is dropped without raising the event.
            if (cmd != null) {
                if (OnRspQryCmdNotify != null) {
                    OnRspQryCmdNotify(cmd);
                }
            }
        }

        public event Action<TradeCmd, int, bool> RspCreateTradeCmdNotify;

        public void NtfCreateTradeCmdRsp(TradeCmd cmd, int nRequestID, bool bIsLast) {
            // 如果有注册事件处理
            if (RspCreateTradeCmdNotify != null) {
                // Subscribers run before the sound or logging below, so an exception thrown by a
                // handler skips both.
                RspCreateTradeCmdNotify(cmd, nRequestID, bIsLast);
            }

            // An ErrorNo of 0 counts as success. Any other value logs the code and text and plays
            // the failure sound, whether or not anyone subscribed.
            if (cmd.ErrorNo == 0) {
                // 播放命令创建成功声音
                SoundUtility.GetInstance().PlayEntrustSucceed();
            }
            else {
                NLogger.LogBusiError("创建交易指令失败，错误代码：" + cmd.ErrorNo + "错误信息：" + cmd.ErrorInfo, "");
                SoundUtility.GetInstance().PlayEntrustFailed();
            }
        }

        public event Action<RspActionTradeCmdFeild> RspActionTradeCmdNotify;

        public void NtfActionTradeCmdRsp(RspActionTradeCmdFeild pActionCmd) {
            // 如果有注册事件处理
            if (RspActionTradeCmdNotify != null) {
                RspActionTradeCmdNotify(pActionCmd);
            }

            // Failures are only logged here; unlike creation, no sound plays on success or
            // failure.
            if (pActionCmd.ErrorNo != 0) {
                NLogger.LogBusiError("指令操作失败，错误代码：" + pActionCmd.ErrorNo + "错误信息：" + pActionCmd.ErrorInfo, "");
            }
        }

        public event Action<TradeCmd, Prironor.DataModel.TradeCmd.RiskType, string> RspCmdRiskNotify;

        public void NtfCmdRisk(TradeCmd rsp, char riskType, string riskContent) {
            if (RspCmdRiskNotify != null) {
                // The char is cast to the enum by its character code, so a character such as '1'
                // maps to the member whose value is 49, not 1.
                RspCmdRiskNotify(rsp, (Prironor.DataModel.TradeCmd.RiskType)riskType, riskContent);
            }
        }

        public event Action<CmdEntrustInfo, int, string, int, bool> RspQryCmdOrderNotify;

        public void NtfQryCmdOrderRsp(CmdEntrustInfo rsp, int errorNo, string message, int nRequestID, bool bIsLast) {
            // Plain relay: with no subscriber the response is dropped, and nothing is logged even
            // when errorNo is nonzero.
            if (RspQryCmdOrderNotify != null) {
                RspQryCmdOrderNotify(rsp, errorNo, message, nRequestID, bIsLast);
            }
        }

        public event Action<CmdEntrustInfo> RspCmdLegEntrustNotify;

        public void NtfCmdLegEntrustRsp(CmdEntrustInfo rsp) {
            // Leg entrust updates are relayed unchanged, with no error check of their own.
            if (RspCmdLegEntrustNotify != null) {
                RspCmdLegEntrustNotify(rsp);
            }
        }

        public event Action<TradeCmd, int, string> RspCmdRunStautsNotify;

        public void NtfCmdRunStatusRsp(TradeCmd cmd, int errorNo, string message) {
            // Run status changes are relayed as they are, and any handling of errorNo is left to
            // subscribers.
            if (RspCmdRunStautsNotify != null) {
                RspCmdRunStautsNotify(cmd, errorNo, message);
            }
        }
    }
}
