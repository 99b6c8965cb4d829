/*
 * Response holder for a k-line request. It keeps a list of KLineInfo rows, two single KLineInfo
 * rows and a sender id, and it links back to the ReqKLinesField it answers. The constructor
 * creates the list and both single rows, while the sender id and request stay null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    public class RspKLinesField : BusinessFrame.IRequest
    {
        private int requestId;
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestId = value;
            }
        }

        /// <summary>
        /// 基础数据分组
        /// </summary>
        public List<KLineInfo> BaseDataList;

        /// <summary>
        /// 当前一行数据
        /// </summary>
        public KLineInfo FrontCurr;

        /// <summary>
        /// 截至日期的最后一行的数据
        /// </summary>
        public KLineInfo FrontCurrDate;

        /// <summary>
        /// Backs srcHandleID and stays null until set.
        /// </summary>
        private string handleId;
        /// <summary>
        /// 发送方标识
        /// </summary>
        public string srcHandleID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.handleId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.handleId = value;
            }
        }

        /// <summary>
        /// Holds a reference to the request object itself, so later changes made through either
        /// reference are seen by both.
        /// </summary>
        private ReqKLinesField req;
        /// <summary>
        /// 请求
        /// </summary>
        public ReqKLinesField Req
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.req;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.req = value;
            }
        }
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RspKLinesField()
        {
            // Creating these here means readers can add rows or set fields on the single rows
            // without a null check.
            this.BaseDataList = new List<KLineInfo>();
            this.FrontCurr = new KLineInfo();
            this.FrontCurrDate = new KLineInfo();
        }
    }
}
