/*
 * Describes a subscription with issue type 10002 on function 620001, under topic name
 * "trade_10002". The only filter it applies is futu_code, taken from the FutuCode property.
 * Sub10003 uses the same function number, so the issue type and topic are what separate the two.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    //项目名称:Asyn_trade
    //文件说明：
    //  1）10002:仓位挂起订阅 接口文件
    //  2）创建日期:20171016 14:10:34
    //  3）生成平台:UF2.0
    //包含的交易：
    //  1）订阅编码:10002;功能号:620001 订阅仓位挂起订阅
    public class Sub10002 : ISubscriber
    {
        #region 3.1 推送编码
        public int IssueType
        {
            get
            {
                return 10002;
            }
        }
        #endregion

        #region 3.2 功能号
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }
        #endregion
        #region 3.3 订阅主题
        /// <summary>
        /// Returns the same constant topic on every call, independent of the filter value.
        /// </summary>
        public string TopicName()
        {
            return "trade_10002";
        }
        #endregion
        #region 3.4 订阅过滤器,会自动收缩空格
        /// <summary>
        /// Reads FutuCode at the moment it is called, so FutuCode must be set first. The filter key
        /// is spelled exactly like the field name.
        /// </summary>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("futu_code", FutuCode);
        }
        #endregion

        #region 3.5 请求字段
        /// <summary>
        /// 属性说明:证券代码,买卖股票代码
        /// 字段名:futu_code
        /// 类型:string
        /// 取值范围:
        /// </summary>
        private string futu_code;
        public string FutuCode
        {
            get { return this.futu_code; }
            set { this.futu_code = value; }
        }
        #endregion
        #region 3.6 返回字段
        #endregion
    }
}
