/*
 * Describes a subscription with issue type 10003 on function 620001, under topic "trade_10003". It
 * filters on arbit_code, taken from the ArbitCode property. It shares its function number with
 * Sub10002 but uses a different filter field, so the two subscriptions are not interchangeable.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    //项目名称:Asyn_trade
    //文件说明：
    //  1）10003:仓位挂起撤单订阅 接口文件
    //  2）创建日期:20171016 14:10:35
    //  3）生成平台:UF2.0
    //包含的交易：
    //  1）订阅编码:10003;功能号:620001 订阅仓位挂起撤单订阅
    public class Sub10003 : ISubscriber
    {
        #region 3.1 推送编码
        public int IssueType
        {
            get
            {
                return 10003;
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
        /// Constant topic name, paired one-to-one with IssueType 10003.
        /// </summary>
        public string TopicName()
        {
            return "trade_10003";
        }
        #endregion
        #region 3.4 订阅过滤器,会自动收缩空格
        /// <summary>
        /// Filters on arbit_code rather than futu_code as Sub10002 does. ArbitCode is read at call
        /// time, so it must be assigned before the subscription parameters are built.
        /// </summary>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("arbit_code", ArbitCode);
        }
        #endregion

        #region 3.5 请求字段
        /// <summary>
        /// 属性说明:仲裁编码,isettav
        /// 字段名:arbit_code
        /// 类型:string
        /// 取值范围:
        /// </summary>
        private string arbit_code;
        public string ArbitCode
        {
            get { return this.arbit_code; }
            set { this.arbit_code = value; }
        }
        #endregion
        #region 3.6 返回字段
        #endregion
    }
}
