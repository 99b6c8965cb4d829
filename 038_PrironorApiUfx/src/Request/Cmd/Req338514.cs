/*
 * Builds the request for function 338514, which sends a command name with a request count and a
 * position string for a user and strategy type. InitParams declares five fields and then adds five
 * values in the same order. Unlike the other command requests, it has no trade address, account or
 * combination fields.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request.Cmd
{
    /// <summary>
    /// 自动生成的请求类
    /// </summary>
    public class Req338514 : Prironor.Api.Ufx.T2Conn.IApiReq
    {
        private int _RequestID;
        /// <summary>
        /// 请求唯一标识
        /// </summary>
        public int RequestID { get => _RequestID; set => _RequestID = value; }

        private string _OpStation;
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get => _OpStation; set => _OpStation = value; }

        private string _UserID;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID { get => _UserID; set => _UserID = value; }

        /// <summary>
        /// 策略类型
        /// </summary>
        public string StrategyType;

        /// <summary>
        /// 命令名称
        /// </summary>
        public string CmdID;

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int ReqNum;

        /// <summary>
        /// 仓位信息
        /// </summary>
        public string PositionStr;

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get => 338514; }

        /// <summary>
        /// 参数序列化
        /// </summary>
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // The five declarations pair with the five AddValue calls below by position.
            packer.AddField("user_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("strtegy_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("cmd_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // ReqNum is the only int here, so req_num is declared as TYPE_INT. Nothing in this
            // class derives ReqNum from PositionStr or checks it against PositionStr.
            packer.AddField("req_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // The values keep the declaration order. For example, ReqNum is fourth, matching
            // req_num.
            packer.AddValue(UserID);
            packer.AddValue(StrategyType);
            packer.AddValue(CmdID);
            packer.AddValue(ReqNum);
            packer.AddValue(PositionStr);
        }
    }
}
