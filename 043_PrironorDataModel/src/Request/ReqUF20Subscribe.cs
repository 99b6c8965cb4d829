/*
 * Carries the parameters of a subscription request as plain get/set properties, plus a string list
 * exposed through the property named list. The constructor creates an empty list and sets
 * NoReportFlag to '1', so callers can add items at once and the flag is set without being
 * assigned. GetSelfKey builds a key from BranchNo and TradeUnit, and because it is virtual,
 * derived requests can key themselves differently.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Request
{
    public class ReqUF20Subscribe
    {
        int requestID;
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID
        {
            get { return requestID; }
            set { requestID = value; }
        }
        /// <summary>
        /// Backs OpBranchNo, not BranchNo; the separate branch field below backs BranchNo, so the
        /// two values can differ.
        /// </summary>
        int branchNo;
        /// <summary>
        /// 操作分支
        /// </summary>
        public int OpBranchNo
        {
            get { return branchNo; }
            set { branchNo = value; }
        }
        char entrustWay;
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay
        {
            get { return entrustWay; }
            set { entrustWay = value; }
        }
        string station;
        /// <summary>
        /// 电脑物理站
        /// </summary>
        public string OpStation
        {
            get { return station; }
            set { station = value; }
        }
        int branch;
        /// <summary>
        /// 分支
        /// </summary>
        public int BranchNo
        {
            get { return branch; }
            set { branch = value; }
        }
        string passWord;
        public string Password
        {
            get { return passWord; }
            set { passWord = value; }
        }
        string userToken;
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken
        {
            get { return userToken; }
            set { userToken = value; }
        }
        string tradeUnit;
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit
        {
            get { return tradeUnit; }
            set { tradeUnit = value; }
        }
        int issueType;
        /// <summary>
        /// 发行方式
        /// </summary>
        public int IssueType
        {
            get { return issueType; }
            set { issueType = value; }
        }
        string positionStr;
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr
        {
            get { return positionStr; }
            set { positionStr = value; }
        }
        char noReportFlag;
        /// <summary>
        /// 交易回报机
        /// </summary>
        public char NoReportFlag
        {
            get { return noReportFlag; }
            set { noReportFlag = value; }
        }
        /// <summary>
        /// Backing store for the list property; it starts as the empty list made by the
        /// constructor, but the setter accepts any replacement, including null.
        /// </summary>
        List<string> listEtf;
        public List<string> list
        {
            get { return listEtf; }
            set { listEtf = value; }
        }
        public ReqUF20Subscribe() {
            // Creating the list here means a new object never has a null list, so Add calls need
            // no check.
            this.list = new List<string>();
            this.NoReportFlag = '1';
        }
        /// <summary>
        /// 获取请求的唯一键：分支号 + 交易单元
        /// </summary>
        public virtual string GetSelfKey()
        {
            // Joins the number's text with TradeUnit: BranchNo 12 and TradeUnit "A01" give
            // "12A01", and a null TradeUnit adds nothing, giving "12".
            return this.BranchNo + TradeUnit;
        }
    }
}
