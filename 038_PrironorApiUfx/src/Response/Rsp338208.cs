/*
 * Holds the parsed reply to one request as plain properties: an error number and text, an entrust
 * number and a batch number. A caller creates the object and then calls Parser with an
 * IT2UnPacker. Parser reads each value by a key from aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 and stores it
 * through the property setters. RequestID is not touched by Parser.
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
    public class Rsp338208 : IApiRsp
    {
        /// <summary>
        /// Runs only the call below, so every field keeps its default (0 for ints, null for
        /// errorInfo) until Parser runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp338208()
        {
            fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }

        #region 公共字段
        /// <summary>
        /// Parser never writes this field, so it stays 0 unless a caller assigns it.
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

        private int entrustNo;
        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return entrustNo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustNo = value;
            }
        }

        private int batchNo;
        public int BatchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return batchNo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                batchNo = value;
            }
        }
        #endregion
        #region 解析
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            #region 解析表格
            // Every response class here reads keys 832 and 852 first. The second argument is 0 for
            // int reads and an empty string for string reads.
            ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0); // 错误码
            ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), ""); // 错误信息
            // Each assignment overwrites its property, so calling Parser again on the same object
            // replaces all four parsed values.
            EntrustNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0); // 委托号
            BatchNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1492), 0); // 批次号
            #endregion
        }
        #endregion
    }
}
