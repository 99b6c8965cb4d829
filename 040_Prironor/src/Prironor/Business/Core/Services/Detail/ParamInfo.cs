/*
 * Holds the state of one tracked query and turns that state into a status message.
 */
using System;

namespace Prironor.Business.Core.Services.Detail {
    public class ParamInfo {
        public WorkType WorkType { get; set; }
        public string UserKey { get; set; }
        public string BusiName { get; set; }
        public string ShowName { get; set; }
        public Action ReqAction { get; set; }
        public int Count { get; set; }
        public long Seconds { get; set; }

        public bool IsFinish { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        public bool IsWorking { get; set; }

        public string PrePara { get; set; }
        public ParamInfo() {
            WorkType = WorkType.Notice;
            BusiName = string.Empty;
            ShowName = string.Empty;
            IsFinish = false;
            Count = 0;
            IsWorking = false;
            // Starts the timestamp 15000 ms before now, in the same milliseconds that
            // TimeUtil.GetTimestamp returns.
            Seconds = TimeUtil.GetTimestamp() - 15000;
        }

        /// <summary>
        /// An error takes precedence over Ready, and Ready over finished, with in-progress as the
        /// fallback. For example, ErrorNo 0, IsFinish true and Count 12 reports 12 records and
        /// success, with the query and success words loaded as resources.
        /// </summary>
        public override string ToString() {
            string info = string.Empty;
            if (ErrorNo != 0) {
                info = string.Format("{0}{1}失败,{2}:{3}",ShowName, Prironor.Common.Utilities.ResourceUtility.LoadString("查询"), ErrorNo, ErrorInfo);
            } else if (WorkType == WorkType.Ready) {
                info = string.Format("{0}准备请求", ShowName);
            }else if (IsFinish) {
                info = string.Format("{0}{1},{2}条记录, {3}!", ShowName, Prironor.Common.Utilities.ResourceUtility.LoadString("查询"), Count, Prironor.Common.Utilities.ResourceUtility.LoadString("成功"));
            } else {
                info = string.Format("正在{0}{1},已接收{2}条记录", ShowName, Prironor.Common.Utilities.ResourceUtility.LoadString("查询"), Count);
            }
            return info;
        }
    }
}
