/*
 * Request 8302400 holds dimension and risk-index settings, fills four of them with defaults in its
 * constructor, and writes six of its properties into a T2 packer in InitParams. Fields are
 * declared first and values appended in the same order, so position ties each value to its field.
 * RequestID and OpStation are not part of the packed data.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    public class Req8302400 : IApiReq
    {
        private int _requestId;
        private string _opStation;
        private int _dimLevel;
        private char _dimType;
        private string _dimId;
        private string _riskAppId;
        private string _riskIndexId;
        private char _riskQryFlag;

        /// <summary>
        /// 请求编号，用于异步请求的应答匹配，由接口在10亿范围内自动生成
        /// </summary>
        public int RequestID 
        {
            get { return _requestId; }
            set { _requestId = value; }
		}
		
        /// <summary>
        /// 操作站点
/// </summary>
        public string OpStation
        {
            get { return _opStation; }
            set { _opStation = value; }
        }
		
        /// <summary>
        /// 统计级别0=产品级1=组织机构级2=客户级
/// </summary>
        public int DimLevel
        {
            get { return _dimLevel; }
            set { _dimLevel = value; }
        }
		
        /// <summary>
        /// 统计类型0ks秒息1阳光化2普通3参与在线信用交易的客户
/// </summary>
        public char DimType
        {
            get { return _dimType; }
            set { _dimType = value; }
        }
		
        /// <summary>
        /// 统计机构编码或产品编码或客户号
/// </summary>
        public string DimId
        {
            get { return _dimId; }
            set { _dimId = value; }
        }
		
        /// <summary>
        /// 风控指标应用编号
/// </summary>
        public string RiskAppId
        {
            get { return _riskAppId; }
            set { _riskAppId = value; }
        }
		
        /// <summary>
        /// 风控指标编号暂时不用
/// </summary>
        public string RiskIndexId
        {
            get { return _riskIndexId; }
            set { _riskIndexId = value; }
        }
		
        /// <summary>
        /// 风控指标计算结果是否要入库1入库0不入库
/// </summary>
        public char RiskQryFlag
        {
            get { return _riskQryFlag; }
            set { _riskQryFlag = value; }
        }
        public int FunctionID
        {
            get { return 8302400; }
        }
        /// <summary>
        /// The defaults mean a caller can set only DimId and RiskAppId. A bare new Req8302400 packs
        /// 1, '3', null, null, the one-character RiskIndexId and '0'. By the property summaries, 1
        /// and '3' select the organization level and the online-credit client type, and '0' keeps
        /// the result from being stored. Any default can be overwritten before InitParams.
        /// </summary>
        public Req8302400()
        {
            DimLevel = 1;
            DimType = '3';
            RiskIndexId = ((char)24296).ToString();
            RiskQryFlag = '0';
        }
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The types run INT, CHAR, STRING, STRING, STRING, CHAR and must match DimLevel,
            // DimType, DimId, RiskAppId, RiskIndexId and RiskQryFlag as they are added below.
            // Reordering only one side assigns values to the wrong fields.
            packer.AddField(((char)24308).ToString(), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(((char)24330).ToString(), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(((char)23606).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(((char)24350).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(((char)24376).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(((char)24406).ToString(), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddValue(DimLevel);
            packer.AddValue(DimType);
            packer.AddValue(DimId);
            packer.AddValue(RiskAppId);
            packer.AddValue(RiskIndexId);
            packer.AddValue(RiskQryFlag);
        }
    }
}
