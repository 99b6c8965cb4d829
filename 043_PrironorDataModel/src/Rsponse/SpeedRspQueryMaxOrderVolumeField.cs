/*
 * Carries the result of a maximum order volume query: an account ID, two double values for the
 * volume and its unit, plus the request ID, error number and error message. Every value sits in a
 * private field behind a get/set property that stores and returns it unchanged. The object has no
 * behaviour beyond holding data filled in by its creator. It declares both IRequest and
 * IRspErrorInfo.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class SpeedRspQueryMaxOrderVolumeField : IRequest, IRspErrorInfo
    {
        //资金账号
        private string accountID = null;

        //最大允许报单数量
        private double maxOrderVolume = 0.0;

        //最大允许报单数量单位
        private double maxOrderVolumeUnit = 0.0;

        //请求ID
        private int requestID = 0;

        //错误代码
        private int errorNo = 0;

        //错误信息
        private string errorInfo = null;
        public string AccountID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.accountID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.accountID = value;
            }
        }

        /// <summary>
        /// Stored as a double, so fractional, negative, NaN or infinite values pass through the
        /// setter unchanged; nothing here relates it to MaxOrderVolumeUnit.
        /// </summary>
        public double MaxOrderVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.maxOrderVolume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.maxOrderVolume = value;
            }
        }

        /// <summary>
        /// Also a double with no check; 0.0 is what a reader sees before any set.
        /// </summary>
        public double MaxOrderVolumeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.maxOrderVolumeUnit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.maxOrderVolumeUnit = value;
            }
        }

        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestID = value;
            }
        }

        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorNo = value;
            }
        }

        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorInfo = value;
            }
        }

        /// <summary>
        /// Both doubles start at 0.0, the two ints at 0 and both strings at null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedRspQueryMaxOrderVolumeField()
        {

        }
    }
}
