using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 委托成交订阅主题(10004),30012
    /// </summary>
    public class Sub10004 : ISubscriber
    {
        //操作站点
        public Int32 OpBranchNo { get; set; }

        //委托方式
        public Char OpEntrustWay { get; set; }

        //操作员
        public String OpStation { get; set; }

        //交易单元
        public Int32 BranchNo { get; set; }

        //资金账号
        public String FundAccount { get; set; }

        //资金密码
        public String Password { get; set; }

        //用户令牌
        public String UserToken { get; set; }

        //下发类型
        public Int32 IssueType
        {
            // Fixed at 10004, the issue type this subscription class stands for; it does not come
            // from settings.
            get { return 10004; }
        }

        //期货代码
        public String FutuCode { get; set; }

        public string Pwd
        {
            // Decrypts on every read and never caches the result, so Password must hold the
            // encrypted form.
            get { return Tool.Decrypt(Password); }
        }

        /// <summary>
        /// 返回主题名称
        /// </summary>
        public String TopicName()
        {
            // The topic name differs from the issue type number; the broker subscribes by this
            // name.
            return "24040";
        }

        /// <summary>
        /// 初始化订阅主题的过滤条件
        /// </summary>
        /// <param name="param">请求参数体</param>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            // Only updates for the futures code in FutuCode pass the filter, so FutuCode must
            // be set before subscribing.
            param.SetFilter("futu_code", FutuCode);
        }

    }

}
