/*
 * Describes a subscription rather than a request. It supplies a topic, issue type 10008 and
 * function 620001, and InitFilter copies FutuCode, OperatorNo and Password into the subscribe
 * parameter as filters. The filter keys are the same char-code keys Req8106012 uses for these
 * three properties.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
/*
 * 订阅持仓信息推送
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    public class Sub10008 : ISubscriber
    {
        private string _futuCode;
        private string _operatorNo;
        private string _password;

        public string TopicName()
        {
            return ((char)24436).ToString();
        }
        public int IssueType
        {
            get { return 10008; }
        }
        /// <summary>
        /// 秒速通标的主代码/
///输入""则为订阅所有合约
/// </summary>
        public string FutuCode
        {
            get { return _futuCode; }
            set { _futuCode = value; }
        }
		
        /// <summary>
        /// 操作员代码/
///输入""则为订阅所有人
/// </summary>
        public string OperatorNo
        {
            get { return _operatorNo; }
            set { _operatorNo = value; }
        }
		    
        /// <summary>
        /// 订阅验证密码
/// </summary>
        public string Password
        {
            get { return _password; }
			set { _password = value; }
		}
		
        public int FunctionID
        {
            get { return 620001; }
        }
        /// <summary>
        /// Filters take whatever the properties hold at call time, so set all three first. Unset
        /// properties are passed as null.
        /// </summary>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter(((char)3234).ToString(), FutuCode);
            param.SetFilter(((char)2080).ToString(), OperatorNo);
            param.SetFilter(((char)23838).ToString(), Password);
        }
    }
}
