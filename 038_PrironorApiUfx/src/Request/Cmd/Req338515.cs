using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request.Cmd
{
    /// <summary>
    /// 查询指令委托: the orders the command server placed for an instruction (all of the user's when CmdID is empty).
    /// </summary>
    public class Req338515 : Prironor.Api.Ufx.T2Conn.IApiReq
    {
        public int RequestID { get; set; }

        public string OpStation { get; set; }

        public string UserID { get; set; }

        public string CmdID;

        public int ReqNum;

        public string PositionStr;

        public int FunctionID { get => 338515; }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("user_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("cmd_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("req_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(UserID);
            packer.AddValue(CmdID);
            packer.AddValue(ReqNum);
            packer.AddValue(PositionStr);
        }
    }
}
