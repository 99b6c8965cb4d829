using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 个股 交易公告
    /// </summary>
    public class Push33113 : IApiRsp
    {
        public int InitDate { get; set; }//(6)系统日期
        public int UpdateTime { get; set; }//(6)更新时间
        public string FundAccount { get; set; }//(18)资金账号
        public int MessageType { get; set; }//(1)消息类型
        public string MessageTitle { get; set; }//(128)消息标题
        public string Content { get; set; }//(128)消息内容
        public int RequestID { get; set; }//(4)请求ID
        public string ErrorInfo { get; set; }//(256)错误提示
        public int ErrorNo { get; set; }//(0)错误代码

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            var lst = unPacker.GetStr("OutBuff", "").Split('\u0001');
            var dest = new string[64];

            // At most 64 parts are copied. For example, a 3-part record fills dest[0..2] and
            // leaves dest[3] onward null.
            Array.Copy(lst, dest, lst.Length < dest.Length ? lst.Length : dest.Length);

            // temp is reused for each integer field. Every TryParse overwrites it, setting 0 on
            // failure, so no earlier value carries over. int.TryParse(null) also yields 0.
            var temp = 0;
            int.TryParse(dest[0], out temp);
            this.InitDate = temp;
            int.TryParse(dest[1], out temp);
            this.UpdateTime = temp;
            // A missing position gives null here rather than an empty string.
            this.FundAccount = dest[2];
            int.TryParse(dest[3], out temp);
            this.MessageType = temp;
            this.MessageTitle = dest[4];
            this.Content = dest[5];

        }
    }
}
