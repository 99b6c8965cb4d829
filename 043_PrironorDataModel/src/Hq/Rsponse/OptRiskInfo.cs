using Prironor.DataModel.Common;

namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// 期权字段
    /// </summary>
    public class OptRiskInfo
    {
        public string ExchangeID;
        public string UnderlyingCode;
        public string CurrMonth;
        /// <summary>
        /// 行权价
        /// </summary>
        public double ExePrice;
        public int ExeBeginDate;
        public int ExeEndDate;
        public ProductType PdType;
        /// <summary>
        /// 剩余天数
        /// </summary>
        public int RemainingDays;
        /// <summary>
        /// 距离到期时间, 距离到期日交易剩余时间
        /// </summary>
        public double ExpirationTime;
        /// <summary>
        /// 正股实际价格
        /// </summary>
        public double TargetPrice;
        /// <summary>
        /// 正股的理论价格
        /// </summary>
        public double CalcTargetPrice;
        /// <summary>
        /// 正股价格的位数
        /// </summary>
        public int Digits;
        public string FmtDigits;

        public string CallKey;
        public string CallInstrumentID;
        public double CallLastPx;
        /// <summary>
        /// 认购IV
        /// </summary>
        public double CallIV { get; set; }
        /// <summary>
        /// 认购Delta
        /// </summary>
        public double CallDelta { get; set; }
        /// <summary>
        /// 认购Gamma 
        /// </summary>
        public double CallGamma { get; set; }
        /// <summary>
        /// 波动率
        /// </summary>
        public double CallVega { get; set; }
        /// <summary>
        /// 认购Theta
        /// </summary>
        public double CallTheta { get; set; }
        /// <summary>
        /// 认购Rho
        /// </summary>
        public double CallRho { get; set; }
        /// <summary>
        /// 认购波动率的一阶灵敏度，也就是期权的Delta对于波动率的灵敏度。用来衡量波动率变化对期权价格的影响。
        /// </summary>
        public double CallVanna { get; set; }
        /// <summary>
        /// 认购波动率的二阶灵敏度，也就是期权的Vega对于波动率的灵敏度。用来衡量波动率变化对期权价格的影响。
        /// </summary>
        public double CallVomma { get; set; }
        /// <summary>
        /// 认购每1% IV 引起的理论价格的变化
        /// </summary>
        public double CallPsi { get; set; }
        /// <summary>
        /// 认购时间价值
        /// </summary>
        public double CallValueTime { get; set; }
        /// <summary>
        /// 认购内在价值
        /// </summary>
        public double CallValueIntrinsic { get; set; }
        /// <summary>
        /// 认购实际杠杆比
        /// </summary>
        public double CallRealLever { get; set; }
        /// <summary>
        /// 认购杠杆比
        /// </summary>
        public double CallLever { get; set; }
        /// <summary>
        /// 认购溢价比例
        /// </summary>
        public double CallPremiumPercent { get; set; }

        public string PutKey;
        public string PutInstrumentID { get; set; }
        public double PutLastPx;
        public double PutIV { get; set; }
        public double PutDelta { get; set; }
        public double PutGamma { get; set; }
        public double PutVega { get; set; }
        public double PutTheta { get; set; }
        public double PutRho { get; set; }
        /// <summary>
        /// 认沽波动率的一阶灵敏度，也就是期权的Delta对于波动率的灵敏度。用来衡量波动率变化对期权价格的影响。
        /// </summary>
        public double PutVanna { get; set; }
        /// <summary>
        /// 认沽波动率的二阶灵敏度，也就是期权的Vega对于波动率的灵敏度。用来衡量波动率变化对期权价格的影响。
        /// </summary>
        public double PutVomma { get; set; }
        /// <summary>
        /// 认沽每1% IV 引起的理论价格的变化
        /// </summary>
        public double PutPsi { get; set; }
        /// <summary>
        /// 认沽时间价值
        /// </summary>
        public double PutValueTime { get; set; }
        /// <summary>
        /// 认沽内在价值
        /// </summary>
        public double PutValueIntrinsic { get; set; }
        /// <summary>
        /// 认沽实际杠杆比
        /// </summary>
        public double PutRealLever { get; set; }
        /// <summary>
        /// 认沽杠杆比
        /// </summary>
        public double PutLever { get; set; }
        /// <summary>
        /// 认沽溢价比例
        /// </summary>
        public double PutPremiumPercent { get; set; }

        /// <summary>
        /// Fills the call leg from a snapshot; only this side updates Digits and FmtDigits.
        /// </summary>
        public void SetCall(RspQryHQSnapshot info)
        {
            // FmtDigits is rebuilt only when the digit count changes, so the two always stay in
            // step.
            if (this.Digits != info.Digits)
            {
                this.Digits = info.Digits;
                this.FmtDigits = $"G1O:.{info.Digits}f";
            }

            // The call code and key are set once; later snapshots never overwrite them. The key is
            // ExchangeType and Code joined by a dot, e.g. "X" and "123" give "X.123".
            if (string.IsNullOrWhiteSpace(this.CallInstrumentID))
            {
                this.CallInstrumentID = info.Code;
                this.CallKey = $"{info.ExchangeType}.{info.Code}";
            }
        }
        /// <summary>
        /// Fills the put leg the same way as SetCall, but leaves Digits untouched.
        /// </summary>
        public void SetPut(RspQryHQSnapshot info)
        {
            // Set once only, like the call side, so the first snapshot wins.
            if (string.IsNullOrWhiteSpace(this.PutInstrumentID))
            {
                this.PutInstrumentID = info.Code;
                this.PutKey = $"{info.ExchangeType}.{info.Code}";
            }
        }
    }
}
