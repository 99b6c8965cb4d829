/*
 * Request object for k-line data. It names an exchange and product code, a begin and end date, a
 * begin and end time, a k-line type and mode, and a force-refresh flag. Every property is a plain
 * pass-through over its private field, with no checks, so values are stored exactly as given. The
 * constructor sets nothing: strings stay null, numbers zero, both enums at their zero value and
 * the flag false. RspKLinesField keeps a reference to the request it answers in its Req property.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.Hq.Request;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// Implements BusinessFrame.IRequest, so other code can handle it through that interface
    /// alongside RspKLinesField.
    /// </summary>
    public class ReqKLinesField : BusinessFrame.IRequest
    {
        /// <summary>
        /// Backs RequestID and is zero until set, so zero cannot tell requests apart.
        /// </summary>
        private int requestId;

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID
        {
            // NoInlining keeps each accessor a real method call that the JIT will not fold into
            // its caller; the same attribute is on every accessor here.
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
        /// Stays null until ExchangeType is set, because the constructor leaves it alone.
        /// </summary>
        private string exchangeType;

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.exchangeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.exchangeType = value;
            }
        }

        private string code;

        /// <summary>
        /// 产品代码
        /// </summary>
        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.code;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.code = value;
            }
        }

        /// <summary>
        /// Stored as a plain uint; an eight-digit YYYYMMDD value fits well within its range, and
        /// zero means never set.
        /// </summary>
        private uint beginDate;

        /// <summary>
        /// 起始日期 YYYYMMDD
        /// </summary>
        public uint BeginDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.beginDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.beginDate = value;
            }
        }

        /// <summary>
        /// Nothing checks that endDate is on or after beginDate; both are kept as given.
        /// </summary>
        private uint endDate;

        /// <summary>
        /// 结束日期 YYYYMMDD
        /// </summary>
        public uint EndDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.endDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.endDate = value;
            }
        }

        private uint beginTime;

        /// <summary>
        /// 起始时间
        /// </summary>
        public uint BeginTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.beginTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.beginTime = value;
            }
        }

        private uint endTime;

        /// <summary>
        /// 截至时间
        /// </summary>
        public uint EndTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.endTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.endTime = value;
            }
        }

        /// <summary>
        /// Starts at the zero value of KLinesType whether or not that value is a named member.
        /// </summary>
        private KLinesType kLineType;
        /// <summary>
        /// k线类型
        /// </summary>
        public KLinesType KLineType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.kLineType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.kLineType = value;
            }
        }

        private KlinesMode kLineMode;
        /// <summary>
        /// k线模式
        /// </summary>
        public KlinesMode KLineMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.kLineMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.kLineMode = value;
            }
        }

        /// <summary>
        /// False by default, so a refresh is forced only when a caller sets it.
        /// </summary>
        private bool isForceRefresh;
        /// <summary>
        /// 是否强制刷新
        /// </summary>
        public bool IsForceRefresh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isForceRefresh;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isForceRefresh = value;
            }
        }

        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReqKLinesField()
        {

        }
    }
}
