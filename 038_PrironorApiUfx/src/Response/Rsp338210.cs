/*
 * Holds the parsed reply to one request about amounts: an error number and text, three int
 * amounts, and the ArbitCode string. Parser fills them from an IT2UnPacker in a single pass. Each
 * value is looked up by a key from aa3ZUEpaWbDgcMjtef.zgnUYztRHj2, with 0 or an empty string as
 * the second argument. The error fields use the same keys, 832 and 852, as the other response
 * classes here, and RequestID is kept out of parsing.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Log;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Response;
using sI7MBTOsAKWEEWEiWC;
using A83qES85rpywKVsjn0;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp338210 : IApiRsp
    {
        /// <summary>
        /// Before Parser runs, the three amounts are 0 and errorInfo and arbitCode are null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp338210()
        {
            fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }

        #region 公共字段
        /// <summary>
        /// Parser never writes this field; it holds only what a caller assigns.
        /// </summary>
        private int requestId;
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return requestId;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                requestId = value;
            }
        }
        #endregion

        #region 自定义对象
        private int errorNo;
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorNo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorNo = value;
            }
        }

        private string errorInfo;
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorInfo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorInfo = value;
            }
        }

        private int currentAmount;
        public int CurrentAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentAmount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                currentAmount = value;
            }
        }

        private int enableAmount;
        public int EnableAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return enableAmount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                enableAmount = value;
            }
        }

        private int maxEntrustAmount;
        public int MaxEntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return maxEntrustAmount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                maxEntrustAmount = value;
            }
        }

        private string arbitCode;
        public string ArbitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return arbitCode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                arbitCode = value;
            }
        }
        #endregion
        #region 解析
        /// <summary>
        /// Every property except RequestID is overwritten on each call, so the object reflects only
        /// the most recent unpacker it was given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            #region 解析表格
            ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0); // 错误码
            ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), ""); // 错误信息
            // The three amounts are read as ints under keys 12278, 11570 and 12912. Nothing here
            // ties them together, so EnableAmount is not checked against CurrentAmount or
            // MaxEntrustAmount.
            CurrentAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12278), 0); // 现有额度
            EnableAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11570), 0); // 可用额度
            MaxEntrustAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12912), 0); // 最大委托额度
            // ArbitCode is read last and, like ErrorInfo, passes an empty string as the second
            // argument.
            ArbitCode = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3356), ""); // 套利代码
            #endregion
        }
        #endregion
    }
}
