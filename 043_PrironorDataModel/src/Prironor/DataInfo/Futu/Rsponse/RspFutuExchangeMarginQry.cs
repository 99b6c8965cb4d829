/*
 * Holds one record of eleven values for callers to fill and read. Each private field below has a
 * public get/set property that stores and returns the value unchanged. Nothing is checked,
 * converted or derived, and no member depends on another. So properties may be set in any order,
 * and any may be left unset.
 */
namespace Prironor.DataInfo.Futu.Rsponse
{
    /// <summary>
    /// 期货返回实体类
    /// </summary>
    public class RspFutuExchangeMarginQry
    {



        /// <summary>
        /// Until a setter runs, each backing field keeps its C# default: null for strings, zero for
        /// numbers and '\0' for chars. So an unset ErrorNo reads the same as an explicit zero.
        /// </summary>
        private int _RequestId;
        private int _ErrorNo;
        private string _ErrorInfo;
        private string _FutuExchType;
        /// <summary>
        /// HedgeType and EntrustBs each hold a single char, and their setters accept any char
        /// value, with '\0' returned when none was ever assigned.
        /// </summary>
        private char _HedgeType;
        private string _FutucodeType;
        private string _FutuCode;
        private char _EntrustBs;
        /// <summary>
        /// Neither OpenRatio nor OpenMargin is computed from the other, so changing one leaves the
        /// other as it was, and each must be set on its own.
        /// </summary>
        private double _OpenRatio;
        private double _OpenMargin;
        private string _PositionStr;


        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID
        {
            get { return _RequestId; }
            set { _RequestId = value; }
        }


        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }

        /// <summary>
        /// 交易类型
        /// </summary>
        public string FutuExchType
        {
            get { return _FutuExchType; }
            set { _FutuExchType = value; }
        }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType
        {
            get { return _HedgeType; }
            set { _HedgeType = value; }
        }

        /// <summary>
        /// 期货代码类型
        /// </summary>
        public string FutucodeType
        {
            get { return _FutucodeType; }
            set { _FutucodeType = value; }
        }

        /// <summary>
        /// 期货 代码
        /// </summary>
        public string FutuCode
        {
            get { return _FutuCode; }
            set { _FutuCode = value; }
        }

        /// <summary>
        /// 买卖标志
        /// </summary>
        public char EntrustBs
        {
            get { return _EntrustBs; }
            set { _EntrustBs = value; }
        }


        /// <summary>
        /// 开仓保证金比率
        /// </summary>
        public double OpenRatio
        {
            get { return _OpenRatio; }
            set { _OpenRatio = value; }
        }


        /// <summary>
        /// 本次开仓的保证金额
        /// </summary>
        public double OpenMargin
        {
            get { return _OpenMargin; }
            set { _OpenMargin = value; }
        }


        /// <summary>
        /// 期货账户表示
        /// </summary>
        public string PositionStr
        {
            get { return _PositionStr; }
            set { _PositionStr = value; }
        }


    }
}
