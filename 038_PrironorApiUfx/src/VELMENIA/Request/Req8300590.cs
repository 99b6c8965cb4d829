/*
 * Request 8300590 carries an operator code, RequestNum and PositionStr and writes them into a T2
 * packer when InitParams runs. Three fields are declared first and three values are then added in
 * the same order, so position ties each value to its field. RequestID, OpStation and FunctionID
 * are exposed as properties but not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
/*
 * 合约持仓查询
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    public class Req8300590 : IApiReq
    {
        private int _requestId;
        private string _operatorNo;
        private int _requestNum;
        private string _positionStr;
        private string _opStation;

        /// <summary>
        /// 请求编号，用于异步请求的应答匹配，由接口在10亿范围内自动生成
        /// </summary>
        public int RequestID 
        {
            get { return _requestId; }
            set { _requestId = value; }
		}
		
        /// <summary>
        /// 操作员代码
/// </summary>
        public string OperatorNo
        {
            get { return _operatorNo; }
            set { _operatorNo = value; }
        }

        /// <summary>
        /// 1 ~ N*6 个字符表达的N个数字
/// </summary>
        public int RequestNum
        {
            get { return _requestNum; }
            set { _requestNum = value; }
        }
		
        /// <summary>
        /// 位置串
/// </summary>
        public string PositionStr
        {
            get { return _positionStr; }
            set { _positionStr = value; }
        }
        public int FunctionID
        {
            get { return 8300590; }
        }
        /// <summary>
        /// 操作站点
/// </summary>
        public string OpStation
        {
            get { return _opStation; }
            set { _opStation = value; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The declared order STRING, INT, STRING must line up with the three AddValue calls
            // below. These are the same char-code keys Req8106012 uses for OperatorNo, RequestNum
            // and PositionStr, so both requests name these values alike.
            packer.AddField(((char)2080).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(((char)23956).ToString(), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(((char)5758).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Only the three declared fields receive values; an extra AddValue here would have no
            // field declared for it.
            packer.AddValue(OperatorNo);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
    }
}
