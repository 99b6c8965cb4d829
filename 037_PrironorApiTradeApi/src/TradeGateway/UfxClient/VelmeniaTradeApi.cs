/*
 * Connects the gateway's generic trading interface to a numbered-request backend reached through
 * T2Comm and T2Suber. Most public methods build a wire request from the caller's fields plus
 * session fields taken from User, and send it with RequestHelper.Execute. They return that call's
 * int result, and replies arrive later through a callback that maps each wire row into a DataModel
 * response with an end flag. Paged queries write the returned PositionStr back into the caller's
 * request and hand the current method to PagingData while clearing the end flag; the trade query
 * also keeps the position string in _positionStrDictionary. Subscribe registers push handlers, and
 * several methods choose response layouts by _server.Version.
 */
using System;
using System.Collections.Generic;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.TradeApi.FutuImpl;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.VELMENIA.Request;
using Prironor.Api.Ufx.Request;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.DataModel.Common;
using ST = Prironor.Api.Ufx.VELMENIA.Response;
using HQRP = Prironor.DataModel.Hq.Rsponse;

namespace TradeGateway.UfxClient
{
    /// <summary>
    /// 客户端Api
    /// </summary>
    internal class VelmeniaTradeApi : ClientTradeApiUfxVELMENIAImpl
    {
        /// <summary>
        /// 构造函数，设置登录参数及服务器配置信息
        /// </summary>
        /// <param name="o">用户登录参数</param>
        /// <param name="as">服务器配置信息</param>
        public VelmeniaTradeApi(UserBase o, ServerConfig @as)
            : base(o, @as)
        {

        }

        #region 系统操作

        /// <summary>
        /// 系统登录
        /// </summary>
        /// <param name="o">登录参数</param>
        /// <param name="as">登录返回函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int ReqSysLogin(ReqSysLogin o, Action<RspSysLogin, bool> @as)
        {
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply object is the Rsp330000 type named in the
                // RequestHelper below. The login reply is copied field by field into RspSysLogin,
                // including ErrorNo and ErrorInfo, which are the only way the caller can tell a
                // refused login from a successful one.
                Prironor.Api.Ufx.Response.Rsp330000 rsp = obj as Prironor.Api.Ufx.Response.Rsp330000;
                RspSysLogin rs = new RspSysLogin();
                rs.RequestID = rsp.RequestID;
                rs.ErrorNo = rsp.ErrorNo;
                rs.ErrorInfo = rsp.ErrorInfo;
                //交易接口初始化日期
                rs.InitDate = rsp.InitDate;
                //系统状态
                rs.SysStatus = rsp.SysStatus;
               
                //交易接口服务器当前日期
                rs.CurrDate = rsp.CurrDate;
                //交易接口服务器当前时间
                rs.CurrTime = rsp.CurrTime;
                
                // Called without a null check, so ReqSysLogin needs a non-null callback. The
                // transport's isEnd flag is passed through unchanged because the login reply is
                // never paged.
                @as(rs, isEnd);
            };

            // The login request carries only the request ID and the two operator-site fields from
            // User. No operator number, password or token is set on it in this method.
            Prironor.Api.Ufx.Request.Req330000 req = new Prironor.Api.Ufx.Request.Req330000();
            req.RequestID = o.RequestID;
            req.OpBranchNo = User.OpBranchNo;
            req.OpEntrustWay = User.OpEntrustWay;
            
           // Both trailing RequestHelper arguments are -1 here, as in every query in this class;
           // only the entrust, withdraw and change calls put the caller's SubSysId in the last
           // position. The int from Execute is returned unchanged.
           return new RequestHelper<Prironor.Api.Ufx.Request.Req330000, Prironor.Api.Ufx.Response.Rsp330000>(req, callback, -1, -1).Execute(T2Comm);
        }
        #endregion
        #region 组合策略限仓查询，可用策略查询

        ///<summary>策略查询功能已废弃</summary>
        public override int QryAvailableStrategyInfo(ReqStrategyInfo o, Action<RspStrategy, bool> @as)
        {
            // Always returns -1 without sending anything or calling the callback, so a caller must
            // not wait for a reply to this query.
            return -1;
           
        }

        /// <summary>
        /// 组合策略限仓查询
        /// </summary>
        /// <param name="o"></param>
        /// <param name="as"></param>
        /// <returns></returns>
        public override int QryStrategyInfo(ReqStrategyInfo o, Action<RspStrategy, bool> @as)
        {
            // Frame 0 of a new StackTrace is the method that is running, so Method holds this
            // method's MethodBase. It is captured outside the lambda so that PagingData can be
            // given the method that issued the page when more rows remain.
            var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8021008 type named in the RequestHelper
                // below. Each reply row becomes one RspStrategy; unlike the login reply, no
                // RequestID is copied onto it.
                ST.Rsp8021008 rsp = obj as ST.Rsp8021008;
                RspStrategy val = new RspStrategy();
                val.ErrorNo = rsp.ErrorNo;
                val.ErrorInfo = rsp.ErrorInfo;
                val.OperatorNo = rsp.OperatorNo;
                val.BranchNo = rsp.BranchNo;
                val.TraderId = rsp.TraderId;
                val.ProductAccount = rsp.ProdAccount;
                val.ProductName = rsp.ProductName;
                val.CombiName = rsp.CombiName;
                val.CombiNo = rsp.PtcombiNo;
                val.PositionStr = rsp.PositionStr;

                // endpage starts as the transport's flag for the last row of this page. It is only
                // ever changed from true to false, never the other way.
                bool endpage = isEnd;

                // Only the last row of a page decides paging. A non-empty PositionStr on that row
                // means the server has more rows after this page.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    // Clearing the flag stops the caller from treating this row as the end of the
                    // whole result. The real end arrives on the last row of a page whose
                    // PositionStr is empty.
                    endpage = false;
                    //PositionStr 有值则需要发出后续包
                    o.PositionStr = rsp.PositionStr;
                    // The caller's request object o is changed to carry the new position string
                    // before it is queued. A caller that reuses the same object for a fresh query
                    // therefore starts from that position and not from the first row.
                    PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                }

                // Called without a null check, so a non-null callback is required. The row is
                // delivered after any queuing, with endpage false if another page was queued.
                @as(val,endpage);
            };

            // The request combines session credentials and site fields from User with the filters
            // taken from o.
            Req8021008 nreq = new Req8021008();
            nreq.RequestID = o.RequestID;
            nreq.OpBranchNo = User.OpBranchNo;
            nreq.OpEntrustWay = User.OpEntrustWay;
            nreq.UserToken = User.UserToken;
            nreq.BranchNo = User.BranchNo;
            nreq.OperatorNo = User.OperatorNo;
            nreq.Password = User.Password;
            //交易员ID
            nreq.TraderId = User.TraderID;
            //产品账户
            nreq.ProdAccount = o.TraderId;
            //组合编码
            nreq.PtcombiNo = o.CombiNo;
            //请求条数
            nreq.RequestNum = o.RequestNum > 0 ? o.RequestNum : 1000;
            //定位串
            nreq.PositionStr = o.PositionStr;

            // Returns the submit result from Execute; the rows themselves only reach the caller
            // later through the callback.
            return new RequestHelper<Req8021008, ST.Rsp8021008>(nreq, callback, -1, -1).Execute(T2Comm);
        }

        #endregion
        #region 账户关系查询及历史委托成交查询

        /// <summary>
        /// 账户关系查询
        /// </summary>
        /// <param name="o">账户关系请求</param>
        /// <param name="as">返回账户关系委托函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int ReqAccInfoRelation(ReqAccInfoRelation o, Action<RspAccInfoRelation, bool> @as)
        {
            // Same frame-0 capture as in QryStrategyInfo; here Method is ReqAccInfoRelation, which
            // PagingData receives when more rows remain.
            var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
            // nreq is created before the callback because the lambda reads nreq.Password when
            // filling the reply. A local must be declared before a lambda that uses it, so moving
            // this line below the lambda would not compile.
            Req8020010 nreq = new Req8020010();
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8020010 type named in the RequestHelper
                // below; each row becomes one RspAccInfoRelation.
                Prironor.Api.Ufx.Response.Rsp8020010 rsp = obj as Prironor.Api.Ufx.Response.Rsp8020010;
                RspAccInfoRelation rs = new RspAccInfoRelation();

                rs.RequestID = rsp.RequestID;

                rs.ErrorNo = rsp.ErrorNo;
                rs.ErrorInfo = rsp.ErrorInfo;
                // ServiceConfigIP is taken from the logged-in User, not from the server reply, so
                // every row carries the same value.
                rs.ServiceConfigIP = this.User.ServiceConfigIP;
                rs.OperatorNo = rsp.OperatorNo;
                // The reply's Password is copied from the outgoing request, which took it from
                // User.Password. The server reply does not supply it.
                rs.Password = nreq.Password;
                rs.TraderId = rsp.TraderId;
                rs.TraderName = rsp.TraderName;
                rs.BranchNo = rsp.BranchNo;
                rs.AccountName = rsp.AccountName;
                rs.AssetProp = rsp.AssetProp;
                rs.PtunitStatus = rsp.PtunitStatus;
                // The access platform type and broker ID have no source in this reply and are set
                // to the null character and an empty string for every row.
                rs.AccessPlatType = '\0';
                rs.BrokerId = "";
                //易盛104账户
                rs.FundAccount = rsp.FundAccount;
                rs.ClientName = rsp.ClientName;
                rs.PositionStr = rsp.PositionStr;

                bool endpage = isEnd; //分页查询判定

                // Same paging rule as the strategy query: only the last row of a page with a
                // non-empty PositionStr causes another page.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    endpage = false;
                    //PositionStr 有值则需要发出后续包
                    o.PositionStr = rsp.PositionStr;
                    // o.PositionStr has just been advanced to the server's value, so the queued
                    // request asks for the rows after this page.
                    PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                }

                // Called without a null check, so ReqAccInfoRelation needs a non-null callback.
                @as(rs, endpage);
            };

            nreq.RequestID = o.RequestID;
            nreq.OpBranchNo = User.OpBranchNo;
            nreq.OpEntrustWay = User.OpEntrustWay;
            nreq.BranchNo = User.BranchNo;
            nreq.OperatorNo = User.OperatorNo;
            nreq.Password = User.Password;
            nreq.UserToken = User.UserToken;
            // The trader filter comes from the caller's request; the operator identity and
            // credentials come from User.
            nreq.TraderId = o.TraderId;
            // The page size is fixed at 1000 rows. Unlike the strategy query, the caller cannot
            // change it.
            nreq.RequestNum = 1000;
            // On the first call this is whatever the caller put in o; on a queued follow-up it is
            // the value written back by the callback.
            nreq.PositionStr = o.PositionStr;

            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8020010, Prironor.Api.Ufx.Response.Rsp8020010>(nreq, callback, -1, -1).Execute(T2Comm);
        }

        /// <summary>
        /// 查询历史委托
        /// </summary>
        /// <param name="o">历史委托请求</param>
        /// <param name="as">返回委托函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryHisOrder(ReqHisOrderField o, Action<RspHisOrder, bool> @as)
        {
            // Frame-0 capture as in the other paged queries; Method is QryHisOrder.
            var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8020008 type named in the RequestHelper
                // below.
                Prironor.Api.Ufx.Response.Rsp8020008 rsp = obj as Prironor.Api.Ufx.Response.Rsp8020008;

                //处理结束标记
                bool endpage = isEnd;

                // The paging decision is made before the row is built. Unlike the strategy and
                // account queries, this one also logs when the last page has arrived.
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        // More rows remain, so the end flag is cleared and the advanced request is
                        // queued.
                        endpage = false;
                        //PositionStr 有值则需要发出后续包
                        o.PositionStr = rsp.PositionStr;
                        // o is mutated before being queued, so the caller's request object keeps
                        // the last position string after the query.
                        PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                    }
                    else
                    {
                        // endpage is already true here because isEnd is true; the assignment only
                        // spells out the final-page case.
                        endpage = true;
                        // Logs the method's name once, on the last row of the final page.
                        NLogger.LogSysInfo("分页查询逻辑处理完毕" + Method.ToString(), "");
                    }
                }                

                // The row is built after the paging decision, so the same mapping is delivered
                // whether or not another page was queued.
                RspHisOrder r = new RspHisOrder();
                r.RequestID = rsp.RequestID;
                //交易所类型
                r.ExchageType = rsp.ExchangeType;
                //交易系统初始化日期
                r.InitDate = rsp.InitDate;
                //清算日期
                r.ClearDate = rsp.ClearDate;
                //委托时间
                r.EntrustTime = rsp.EntrustTime;
                //委托编号
                r.EntrustNo = rsp.EntrustNo;
                //交易代码
                r.Code = rsp.FutuCode;
                //买卖方向
                r.EntrustBs = rsp.EntrustBs;
                //开平仓方向
                r.FuturesDirection = rsp.FuturesDirection;
                //委托价格
                r.EntrustPrice = rsp.FutuEntrustPrice;
                // The entrust amount is copied as it stands. Further down, ErrorMessage comes from
                // the reply's ErrorInfo, EntrustProp from PtEntrustProp, and FundAccount from
                // TradeUnit.
                r.EntrustAmount = rsp.EntrustAmount;
                //成交数量
                r.BusinessAmount = rsp.BusinessAmount;
                //成交金额
                r.BusinessBalance = rsp.BusinessBalance;
                //委托状态
                r.EntrustStatus = rsp.EntrustStatus;
                //解冻保证金额
                r.CurrEntrustMargin = rsp.CurrEntrustMargin;
                //强平标记
                r.HedgeType = rsp.HedgeType;
                //强平原因
                r.ForcedropReason = rsp.ForcedropReason;
                //拒绝消息说明 错误原因
                r.ErrorMessage = rsp.ErrorInfo;
                //委托类型
                r.EntrustProp = rsp.PtEntrustProp;
                //下单类型
                r.EntrustType = rsp.EntrustType;
                //交易所合并代码
                r.ArbitCode = rsp.ArbitCode;
                //报价单位
                r.FexMinVolume = rsp.FexMinVolume;
                //交易员ID
                r.TraderId = rsp.TraderId;
                //易盛104账户
                r.FundAccount = rsp.TradeUnit;
                //产品账号
                r.ProdAccount = rsp.ProdAccount;
                //组合编码
                r.CombiNo = rsp.PtcombiNo;
                //报价机制
                r.WeaveType = rsp.WeaveType;

                // Uses ?.Invoke, so a null callback is tolerated here, unlike in the login,
                // strategy and account queries.
                @as?.Invoke(r, endpage);
            };

            // The history-order request filters on trader, fund account, product account,
            // combination and the BeginDate to EndDate range given by the caller.
            Req8020008 treq = new Req8020008();
            // The request ID is read from RequestId on ReqHisOrderField.
            treq.RequestID = o.RequestId;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.Password = User.Password;
            treq.OperatorNo = User.OperatorNo;
            treq.TraderId = o.TraderId;
            // The wire field TradeUnit takes the request's FundAccount; the reply maps it back
            // into FundAccount.
            treq.TradeUnit = o.FundAccount;
            treq.ProdAccount = o.ProdAccount;
            treq.PtcombiNo = o.CombiNo;
            treq.BeginDate = o.BeginDate;
            treq.EndDate = o.EndDate;
            // The page size is fixed at 500 rows, half the account-relation page size.
            treq.RequestNum = 500;
            // Starts empty for a fresh query unless the caller supplied a position; queued
            // follow-ups carry the value written back by the callback.
            treq.PositionStr = o.PositionStr;

            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8020008, Prironor.Api.Ufx.Response.Rsp8020008>(treq, callback, -1, -1).Execute(T2Comm);
        }

        /// <summary>
        /// 查询历史成交
        /// </summary>
        /// <param name="o">历史成交查询请求</param>
        /// <param name="as">返回委托函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryHisTrade(ReqHisTradeField o, Action<RspHisTrade, bool> @as)
        {
            // Frame-0 capture as in the other paged queries; Method is QryHisTrade.
            var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8020009 type named in the RequestHelper
                // below.
                Prironor.Api.Ufx.Response.Rsp8020009 rsp = obj as Prironor.Api.Ufx.Response.Rsp8020009;

                //处理结束标记
                bool endpage = isEnd;

                // Same paging and logging rule as QryHisOrder: a non-empty position on the last
                // row queues another page, and an empty one ends the query and logs it.
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        endpage = false;
                        //PositionStr 有值则需要发出后续包
                        o.PositionStr = rsp.PositionStr;
                        // Queues the mutated request o together with this method and the caller's
                        // callback.
                        PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                    }
                    else
                    {
                        endpage = true;
                        // Logs the method's name when the final page has arrived.
                        NLogger.LogSysInfo("分页查询逻辑处理完毕" + Method.ToString(), "");
                    }
                }

                // Each trade row becomes one RspHisTrade, built after the paging decision.
                RspHisTrade r = new RspHisTrade();                
                
                // Fields are copied one for one. Price comes from FutuBusinessPrice and the code
                // from FutuCode.
                r.RequestID = rsp.RequestID;
                    //交易系统初始化日期
                    r.InitDate = rsp.InitDate;
                    //清算日期
                    r.ClearDate = rsp.ClearDate;
                    //成交编号
                    r.BusinessId = rsp.BusinessId;
                    //成交时间
                    r.BusinessTime = rsp.BusinessTime;
                    //委托编号
                    r.EntrustNo = rsp.EntrustNo;
                    //交易代码
                    r.Code = rsp.FutuCode;
                    //买卖方向
                    r.EntrustBs = rsp.EntrustBs;
                    //开平仓方向
                    r.FuturesDirection = rsp.FuturesDirection;
                    //投保标志
                    r.HedgeType = rsp.HedgeType;
                    //成交价格
                    r.BusinessPrice = rsp.FutuBusinessPrice;
                    //成交数量
                    r.BusinessAmount = rsp.BusinessAmount;
                    //成交数量
                    r.BusinessAmount = rsp.BusinessAmount;
                    //成交手续费
                    r.BusinessFare = rsp.BusinessFare;
                    //交易员ID
                    r.TraderId = rsp.TraderId;
                    //易盛104账户
                    r.FundAccount = rsp.FundAccount;
                    //产品账号
                    r.ProdAccount = rsp.ProdAccount;                    
                    //组合编码
                    r.CombiNo = rsp.PtcombiNo;

                // A null callback is tolerated here.
                @as?.Invoke(r, endpage);
            };

            // Unlike the history-order request, no product account or combination filter is sent,
            // only trader, fund account and the date range.
            Req8020009 treq = new Req8020009();
            treq.RequestID = o.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.Password = User.Password;
            treq.OperatorNo = User.OperatorNo;
            treq.TraderId = o.TraderId;
            // As in QryHisOrder, the wire field TradeUnit takes the request's FundAccount.
            treq.TradeUnit = o.FundAccount;
            treq.BeginDate = o.BeginDate;
            treq.EndDate = o.EndDate;
            // The page size is fixed at 500 rows.
            treq.RequestNum = 500;
            treq.PositionStr = o.PositionStr;

            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8020009, Prironor.Api.Ufx.Response.Rsp8020009>(treq, callback, -1, -1).Execute(T2Comm);
        }

        #endregion

        #region 期货交易接口
        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="o">委托请求参数</param>
        /// <param name="as">返回委托函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int ReqEntrust(ReqEntrustField o, Action<RspEntrust, bool> @as)
        {
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8105002 type named in the RequestHelper
                // below. Identity and account fields further down are echoed from the request o,
                // not read from the reply.
                Prironor.Api.Ufx.Response.Rsp8105002 rsp = obj as Prironor.Api.Ufx.Response.Rsp8105002;
                RspEntrust rs = new RspEntrust();
                rs.RequestID = rsp.RequestID;
                rs.ErrorInfo = rsp.ErrorInfo;
                rs.ErrorNo = rsp.ErrorNo;
                rs.EntrustNo = rsp.EntrustNo;
                rs.EntrustReference = rsp.PtEntrustReference;
                // When the reply has no custom order reference, the one the caller sent is echoed
                // back, so the caller can still match this reply to its order.
                if (string.IsNullOrWhiteSpace(rs.EntrustReference))
                {
                    rs.EntrustReference = o.EntrustReference;
                }
                rs.ExchangeType = rsp.ExchangeType;
                rs.EntrustCode = rsp.FutuCode;
                rs.EntrustBs = rsp.EntrustBs;
                rs.EntrustKp = rsp.FuturesDirection;
                rs.HedgeType = rsp.HedgeType;
                rs.EntrustAmount = rsp.EntrustAmount;
                rs.EntrustPrice = rsp.FutuEntrustPrice;
                rs.EntrustStatus = rsp.EntrustStatus;
                rs.EntrustTime = rsp.EntrustTime;
                rs.SecondCode = rsp.SecondCode;
                rs.ArbitCode = rsp.ArbitCode;
                //易盛104账户
                rs.FundAccount = o.FundAccount;
                //交易员id
                rs.TraderId = o.TraderId;
                //经纪公司ID
                rs.BrokerId = o.BrokerId;
                //产品账号
                rs.ProdAccount = o.ProdAccount;
                //组合编码
                rs.CombiNo = o.CombiNo;
                // Same fallback for the instrument code: a blank FutuCode in the reply is replaced
                // by the requested EntrustCode.
                if (string.IsNullOrWhiteSpace(rs.EntrustCode))
                {
                    rs.EntrustCode = o.EntrustCode;
                }
                //报价机制
                rs.WeaveType = rsp.WeaveType;
                

                // isEnd is passed through unchanged; order replies are never paged.
                @as?.Invoke(rs, isEnd);
            };


            // Order requests carry the same session credentials and token from User as the
            // queries, plus the order fields from o.
            Req8105002 treq = new Req8105002();
            treq.RequestID = o.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = o.ExchangeType;
            treq.WeaveType = o.Weave_type;             //报价机制
            treq.ArbitCode = o.ArbitCode;      //组合交易代码
            treq.FutuCode = o.EntrustCode;                    //期货代码
            treq.SecondCode = o.SecondCode; //第二代码
            treq.EntrustBs = o.EntrustBs;
            // The caller's EntrustKp goes into FuturesDirection, and Hedge goes into HedgeType.
            treq.FuturesDirection = o.EntrustKp;
            treq.HedgeType = o.Hedge;//投保标志
            treq.EntrustAmount = o.EntrustAmount;
            treq.FutuEntrustPrice = o.EntrustPrice;
            treq.SpringPrice = o.SpringPrice;//期权行权价

            // 兼容委托订单属性和立即条件标识
            string eP = string.Empty;
            // These values only seed the ref arguments. They are read only when
            // TransFromOrderCommand returns true.
            Prironor.DataModel.Common.VolumeCondition tmpVC = Prironor.DataModel.Common.VolumeCondition.Any;
            Prironor.DataModel.Common.TimeCondition tmpTC = Prironor.DataModel.Common.TimeCondition.Gfd;
            // The lookup uses the combination code when one is set, otherwise the single
            // instrument code. For example, with ArbitCode blank and EntrustCode set, EntrustCode
            // is the key. A true return means o.OrderCommand was mapped, and the mapped entrust
            // property and conditions replace the raw fields from o.
            if (OrderCommandExtTable.TransFromOrderCommand(o.ExchangeType, string.IsNullOrWhiteSpace(o.ArbitCode) ? o.EntrustCode : o.ArbitCode, o.OrderCommand, ref eP, ref tmpVC, ref tmpTC))
            {
                treq.PtEntrustProp = eP;
                // The enum's underlying integer is used directly as the character code sent on the
                // wire. VolumeCondition and TimeCondition values must therefore equal the
                // character codes the server expects.
                treq.VolumeCondition = (char)(int)(tmpVC);
                treq.TimeCondition = (char)(int)(tmpTC);
            }
            else
            {
                // When no mapping exists, the raw EntrustProp, Time_condition and Volume_condition
                // from o are sent as given.
                treq.PtEntrustProp = o.EntrustProp;
                treq.TimeCondition = o.Time_condition;
                treq.VolumeCondition = o.Volume_condition;
            }
            // The minimum fill volume, option exercise date and directed seat code are forwarded
            // from o without checks.
            treq.FexMinVolume = o.Fex_min_volume;//最小成交数量
            treq.ValidDate = o.ValidDate;//期权行权日
            treq.DirectNo = o.DirectNo;//定向席位编码
            treq.PtcombiNo = o.CombiNo;//组合编码
            treq.PtEntrustReference = o.EntrustReference;//自定义单号
            treq.TraderId = o.TraderId;//交易员id
            treq.TraderAccount = o.FundAccount;//易盛104账户
            treq.ProdAccount = o.ProdAccount;//产品账号
            // o is cast to ReqLMEStrategyVerify for the manual-order and MiFID fields. If the
            // object passed in is not of that type at run time, the cast throws
            // InvalidCastException before anything is sent.
            treq.ManualOrderIndicator = (char)(int)(((ReqLMEStrategyVerify)o).ManualOrderIndicator); //人工操作标识
            treq.MifidAlgorithmId = ((ReqLMEStrategyVerify)o).MifidAlgorithmId; //MiFID算法ID
            // The MiFID algorithm ID type goes through int to ushort here, while ReqWithdraw
            // converts the same value only to int.
            treq.MifidAlgorithmIdType = (ushort)(int)(((ReqLMEStrategyVerify)o).MifidAlgorithmIdType);//MiFID算法ID类型
            treq.TelePhone = o.TelePhone;


           // Order calls pass the caller's SubSysId as the last RequestHelper argument, where
           // queries pass -1.
           return new RequestHelper<Req8105002, Prironor.Api.Ufx.Response.Rsp8105002>(treq, callback, -1, o.SubSysId).Execute(T2Comm);
        }

        /// <summary>
        /// 委托撤单
        /// </summary>
        /// <param name="o">委托撤单参数</param>
        /// <param name="as">返回委托函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int ReqWithdraw(ReqWithdrawField o, Action<RspWithdraw, bool> @as)
        {
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8105003 type named in the RequestHelper
                // below.
                Prironor.Api.Ufx.Response.Rsp8105003 rsp = obj as Prironor.Api.Ufx.Response.Rsp8105003;
                RspWithdraw rs = new RspWithdraw();
                // A zero EntrustNo in the reply is replaced by the original entrust number, so
                // EntrustNo and OldEntrustNo are equal in that case. A blank FutuCode falls back
                // to the requested code in the same way.
                rs.RequestID = rsp.RequestID;
                //撤单委托编号
                rs.EntrustNo = rsp.EntrustNo == 0 ? o.EntrustNo : rsp.EntrustNo;
                //原始委托委托编号
                rs.OldEntrustNo = o.EntrustNo;

                //撤单自定义码
                rs.EntrustReference = rsp.WithdrawReference;
                //交易所类型
                rs.ExchangeType = rsp.ExchangeType;
                //交易代码
                rs.EntrustCode = string.IsNullOrWhiteSpace(rsp.FutuCode) ? o.EntrustCode : rsp.FutuCode;
                //撤单数量
                rs.WithdrawAmount = rsp.WithdrawAmount;
                //委托状态
                rs.EntrustStatus = rsp.EntrustStatus;
                //委托时间
                rs.EntrustTime = rsp.EntrustTime;
                //错误码
                rs.ErrorNo = rsp.ErrorNo;
                //错误提示
                rs.ErrorInfo = rsp.ErrorInfo;
              
                // isEnd is passed through unchanged, and a null callback is tolerated.
                @as?.Invoke(rs, isEnd);
            };

            // The withdraw request identifies the order by entrust number and also forwards the
            // caller's reference, session number, confirm ID and init date.
            Req8105003 treq = new Req8105003();
            treq.RequestID = o.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = o.ExchangeType;
            treq.EntrustNo = o.EntrustNo;
            treq.PtEntrustReference = o.EntrustReference;
            treq.PtSessionNo = o.SessionNo;
            treq.ConfirmId = o.ConfirmId;// 委托确认号（仅对功能号8202001有效） 
            treq.InitDate = o.InitDate;// 交易系统初始化日期（仅对功能号8202001有效）
            treq.TraderId = o.TraderId;//交易员id
            treq.TraderAccount = o.FundAccount;//易盛104账户
            treq.ProdAccount = o.ProdAccount;// 产品账户
            // Same cast as in ReqEntrust: o must be a ReqLMEStrategyVerify at run time, or
            // InvalidCastException is thrown before sending.
            treq.ManualOrderIndicator = (char)(int)(((ReqLMEStrategyVerify)o).ManualOrderIndicator); //人工操作标识
            treq.MifidAlgorithmId = ((ReqLMEStrategyVerify)o).MifidAlgorithmId; //MiFID算法ID
            // Here the MiFID ID type is converted only to int, unlike the ushort used in
            // ReqEntrust.
            treq.MifidAlgorithmIdType = (int)(((ReqLMEStrategyVerify)o).MifidAlgorithmIdType); //MiFID算法ID类型
            treq.Telephone =o.TelePhone;
            // Like the other order calls, the caller's SubSysId is passed as the last argument.
            return new RequestHelper<Req8105003, Prironor.Api.Ufx.Response.Rsp8105003>(treq, callback, -1, o.SubSysId).Execute(T2Comm);
        }


        /// <summary>
        /// 委托改单
        /// </summary>
        /// <param name="o">委托改单参数</param>
        /// <param name="as">返回委托函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int EntrustChange(ReqEntrustField o, Action<RspEntrust, bool> @as)
        {
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8105008 type named in the RequestHelper
                // below.
                Prironor.Api.Ufx.Response.Rsp8105008 rsp = obj as Prironor.Api.Ufx.Response.Rsp8105008;
                RspEntrust rs = new RspEntrust();
                rs.RequestID = rsp.RequestID;
                rs.ErrorInfo = rsp.ErrorInfo;
                rs.ErrorNo = rsp.ErrorNo;
                // EntrustNo keeps the number of the order being changed, while NewEntrustNo takes
                // the number returned in the reply, so a caller can link the old and new orders.
                rs.EntrustNo = o.EntrustNo;//委托确认号(原编号)
                rs.NewEntrustNo = rsp.EntrustNo; //新委托编号
                rs.EntrustReference = rsp.PtEntrustReference;
                
                // As in ReqEntrust, the caller's reference is echoed back when the reply has none.
                if (string.IsNullOrWhiteSpace(rs.EntrustReference))
                {
                    rs.EntrustReference = o.EntrustReference;
                }
                rs.ExchangeType = rsp.ExchangeType;
                rs.EntrustCode = rsp.FutuCode;
                // Direction, open/close flag, hedge, amount and price are echoed from the request,
                // not read from the reply. They show the requested values whatever the server
                // answered.
                rs.EntrustBs = o.EntrustBs;
                rs.EntrustKp = o.EntrustKp;
                rs.HedgeType = o.Hedge;
                rs.EntrustAmount = o.EntrustAmount;
                rs.EntrustPrice = o.EntrustPrice;
                rs.EntrustStatus = rsp.EntrustStatus;
                rs.EntrustTime = rsp.EntrustTime;
                rs.SessionNo = rsp.PtSessionNo;
                rs.FundAccount = o.FundAccount;
                rs.BrokerId = o.BrokerId; //	经纪公司ID
                rs.TraderId = o.TraderId;//交易员ID
                rs.ProdAccount = o.ProdAccount; //产品账户
                rs.CombiNo = o.CombiNo; //组合编码
                rs.InitDate = o.InitDate;
                // A blank reply code falls back to the requested EntrustCode.
                if (string.IsNullOrWhiteSpace(rs.EntrustCode))
                {
                    rs.EntrustCode = o.EntrustCode;
                }
                // isEnd is passed through unchanged, and a null callback is tolerated.
                @as?.Invoke(rs, isEnd);
            };

            // The change request reuses ReqEntrustField, but only the fields set below are sent.
            // Direction, open/close flag and hedge are not part of it.
            Req8105008 treq = new Req8105008();
            treq.RequestID = o.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = o.ExchangeType;
            treq.EntrustNo = o.EntrustNo;
            treq.PtEntrustReference = o.EntrustReference;
            treq.PtSessionNo = o.SessionNo;//报单编号
            // The caller's WithdrawReference is sent together with the change request.
            treq.WithdrawReference = o.WithdrawReference;
            treq.InitDate = o.InitDate;
            treq.EntrustAmount = o.EntrustAmount;//委托数量
            treq.FutuEntrustPrice = o.EntrustPrice;//委托价格

            treq.SpringPrice = o.SpringPrice;//期权行权价

            treq.ConfirmId = o.ConfirmId;// 委托确认号（仅对功能号8202001有效）

            treq.TraderId = o.TraderId;//交易员id
            treq.TradeUnit = o.FundAccount;//易盛104账户
            treq.ProdAccount = o.ProdAccount;// 产品账户

            // The caller's SubSysId goes in the last position, as for the other order calls.
            return new RequestHelper<Req8105008, Prironor.Api.Ufx.Response.Rsp8105008>(treq, callback, -1, o.SubSysId).Execute(T2Comm);
        }

        /// <summary>
        /// 查询期货客户资金
        /// </summary>
        /// <param name="o">资金查询参数</param>
        /// <param name="as">返回资金返回函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryFund(ReqQryField o, Action<RspFutuQryFund, bool> @as)
        {
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8106000 type named in the RequestHelper
                // below.
                ST.Rsp8106000 rsp = obj as ST.Rsp8106000;
                // Most fund fields are copied one for one. The exceptions: Premium is computed as
                // InPremium minus OutPremium, so 500 in and 200 out gives 300. EntrustFare fills
                // both EntrustFare and FrozenCommission, EntrustMargin fills FrozenMargin,
                // EntrustPremium fills FrozenPremium, and BranchNo comes from User.
                RspFutuQryFund rs = new RspFutuQryFund();
                //请求ID
                rs.RequestID = rsp.RequestID;
                //错误码
                rs.ErrorNo = rsp.ErrorNo;
                //错误提示
                rs.ErrorInfo = rsp.ErrorInfo;
                //交易员id
                rs.TraderId = rsp.TraderId;
                //易盛104账户
                rs.FundAccount = rsp.TraderAccount;
                //币种
                rs.MoneyType = rsp.MoneyType;
                //当前余额
                rs.CurrentBalance = rsp.CurrentBalance;
                //可用资金
                rs.EnableBalance = rsp.EnableBalance;

                //冻结资金
                rs.FrozenBalance = rsp.FrozenBalance;
                //解冻资金
                rs.UnFrozenBalance = rsp.UnfrozenBalance;
                //当日委托资金
                rs.EntrustBalance = rsp.EntrustBalance;
                //持仓盈亏
                rs.HoldIncome = rsp.HoldIncome;
                //浮动盈亏 
                rs.HoldIncomeFloat = rsp.HoldIncomeFloat;
                //年初权益
                rs.BeginEquityBalance = rsp.BeginEquityBalance;
                //交易权益
                rs.EquityBalance = rsp.EquityBalance;

                //平仓盈亏 
                rs.DropIncome = rsp.DropIncome;
                //平仓盈亏（逐日）
                rs.DropIncomeFloat = rsp.DropIncomeFloat;
                //当日成交费用
                rs.BusinessFare = rsp.BusinessFare;
                //持仓保证金
                rs.HoldMargin = rsp.HoldMargin;
                //风险度
                rs.ClientRiskRate = rsp.ClientRiskRate;
                //当日委托保证金
                rs.PreEntrustBalance = rsp.PreEntrustBalance;
                //可取金额
                rs.FetchBalance = rsp.FetchBalance;
                //质押资金
                rs.FutuImpawnBalance = rsp.FutuImpawnBalance;
                //当日入金金额
                rs.InPremium = rsp.InPremium;
                //当日出金金额
                rs.OutPremium = rsp.OutPremium;
                //净入金
                rs.Premium = rsp.InPremium - rsp.OutPremium;
                //当日委托手续费
                rs.EntrustFare = rsp.EntrustFare;
                //期货市值
                rs.MarketBalance = rsp.MarketBalance;
                //持仓市值
                rs.DynaMarketValue = rsp.DynaMarketValue;
                //当日入金金额
                rs.InBalance = rsp.InBalance;
                //当日出金金额
                rs.OutBalance = rsp.OutBalance;
                //昨日质押资金
                rs.BeginFutuImpawnBalance = rsp.BeginFutuImpawnBalance;
                //冻结保证金
                rs.FrozenMargin = rsp.EntrustMargin;
                //冻结权利金
                rs.FrozenPremium = rsp.EntrustPremium;
                //冻结手续费
                rs.FrozenCommission = rsp.EntrustFare;
                //营业部
                rs.BranchNo= this.User.BranchNo;

                // Called without a null check, so QryFund needs a non-null callback.
                @as(rs, isEnd);
            };

            // Currency, trader and trade unit come from o; operator identity, site, branch and
            // credentials come from User, with OpStation taken from User.FrontAddress.
            Req8106000 treq = new Req8106000();
            treq.RequestID = o.RequestID;
            //币种
            treq.MoneyType = o.MoneyType;
            //交易员id
            treq.TraderId = o.TraderId;
            //易盛104账户
            treq.TradeUnit = o.TradeUnit;
            //操作员代码
            treq.OperatorNo = User.OperatorNo;
            //操作站点
            treq.OpBranchNo = User.OpBranchNo;
            //委托方式
            treq.OpEntrustWay = User.OpEntrustWay;
            //站点地址
            treq.OpStation = User.FrontAddress;
            //营业部
            treq.BranchNo = User.BranchNo;
            //操作员密码
            treq.Password = User.Password;
            // Unlike the login request, the fund request carries the session token.
            treq.UserToken = User.UserToken;
            // Returns the submit result; the fund row arrives later through the callback.
            return new RequestHelper<Req8106000, ST.Rsp8106000>(treq, callback, -1, -1).Execute(T2Comm);
        }

        /// <summary>
        /// 查询客户委托
        /// </summary>
        /// <param name="o">委托查询请求</param>
        /// <param name="as">返回客户委托函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryOrder(ReqQryField o, Action<RspQryOrder, bool> @as)
        {
            //处理返回结果
            Action<object, bool> callback;
            // Servers of the FENROFEN and BOCOMTEST versions answer with the extended Rsp8106001Ext
            // layout. Every other server uses Rsp8106001. The two branches differ only in that
            // response type.
            if (_server.Version == ServerVersion.FENROFEN || _server.Version == ServerVersion.BOCOMTEST)
            {
                // Captured inside the branch, but it still names QryOrder, because frame 0 is the
                // method whose body is running.
                var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
                callback = (obj, isEnd) =>
                {
					// The reply is read as Rsp8106001Ext because the RequestHelper in this branch
					// is typed with that response.
					ST.Rsp8106001Ext rsp = obj as ST.Rsp8106001Ext;
                    //处理结束标记
                    bool endpage = isEnd;

                    // PositionStr is read through the base type Rsp8106001, the same type that
                    // ToRspQryOrder takes.
                    if (isEnd && !string.IsNullOrEmpty(((ST.Rsp8106001)rsp).PositionStr))                    
                    {
                        // More rows remain, so the end flag is cleared before the row is
                        // delivered.
                        endpage = false;
                        //PositionStr 有值则需要发出后续包
                        o.PositionStr = ((ST.Rsp8106001)rsp).PositionStr;
                        // o is mutated and queued with this method and the caller's callback.
                        PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                    }

                    // ToRspQryOrder takes Rsp8106001, so only the members of the base layout reach
                    // RspQryOrder from the extended reply.
                    var r = ToRspQryOrder(rsp);

                    // A null callback is tolerated.
                    @as?.Invoke(r, endpage);
                };

                // The request is built exactly as in the other branch; only the response type
                // given to RequestHelper differs.
                Req8106001 treq = new Req8106001();                
                treq.RequestID = o.RequestID;
                treq.UserToken = User.UserToken;
                treq.OpBranchNo = User.OpBranchNo;
                treq.OpEntrustWay = User.OpEntrustWay;
                treq.BranchNo = User.BranchNo;
                treq.OperatorNo = User.OperatorNo;
                treq.Password = User.Password;
                treq.TraderId = o.TraderId;
                treq.TradeUnit = o.TradeUnit;
                treq.ExchangeType = o.ExchangeType;// 交易所类型为空查询所有
                treq.FutuCode = o.Code;//期货代码为空查询所属交易所所有
                treq.EnEntrustStatus = o.EnEntrustStatus;// 委托状态（为空查询所有委托）
                treq.SortDirection = o.QueryDirection;// 查询方向
                treq.EntrustNo = o.EntrustNo;//委托编号
                treq.EntrustType = o.EntrustType;// 委托类型
                // The page size is fixed at 500 rows.
                treq.RequestNum = 500;// 请求条数
                treq.PositionStr = o.PositionStr;//定位串
                treq.DirectNo = o.DirectNo;//定向席位编码
                treq.EntrustSerialNo = o.SerialNo;//委托序号
                treq.RetransType = o.RetransType;// 重传类型 0 串行 1并行（期权专用）
                treq.ArbitCode = o.ArbitCode;//组合代码
                treq.PtcombiNo = o.CombiNo;//组合编码
                treq.WeaveType = o.WeaveType;//报价机制
                treq.InitDate = o.InitDate;//交易系统初始化日期

                // Typing the helper with Rsp8106001Ext decides the reply type the callback above
                // receives.
                return new RequestHelper<Req8106001, ST.Rsp8106001Ext>(treq, callback, -1, -1).Execute(T2Comm);
            }
            else
            {
                // Same frame-0 capture for the base-layout branch.
                var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
                callback = (obj, isEnd) =>
                {
                    // The cast assumes the reply is the Rsp8106001 type named in this branch's
                    // RequestHelper.
                    ST.Rsp8106001 rsp = obj as ST.Rsp8106001;
                    //处理结束标记
                    bool endpage = isEnd;

                    // Same paging rule as the extended branch, reading PositionStr directly.
                    if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        endpage = false;
                        //PositionStr 有值则需要发出后续包
                        o.PositionStr = rsp.PositionStr;
                        // o is mutated and queued with this method and the caller's callback.
                        PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                    }

                    // Both branches share the same converter.
                    var r = ToRspQryOrder(rsp);

                    // A null callback is tolerated.
                    @as?.Invoke(r, endpage);
                };

                // The request is identical to the one in the extended branch.
                Req8106001 treq = new Req8106001();
                treq.RequestID = o.RequestID;
                treq.UserToken = User.UserToken;
                treq.OpBranchNo = User.OpBranchNo;
                treq.OpEntrustWay = User.OpEntrustWay;
                treq.BranchNo = User.BranchNo;
                treq.OperatorNo = User.OperatorNo;
                treq.Password = User.Password;
                treq.TraderId = o.TraderId;
                treq.TradeUnit = o.TradeUnit;
                treq.ExchangeType = o.ExchangeType;// 交易所类型为空查询所有
                treq.FutuCode = o.Code;//期货代码为空查询所属交易所所有
                treq.EnEntrustStatus = o.EnEntrustStatus;// 委托状态（为空查询所有委托）
                treq.SortDirection = o.QueryDirection;// 查询方向
                treq.EntrustNo = o.EntrustNo;//委托编号
                treq.EntrustType = o.EntrustType;// 委托类型
                // The page size is fixed at 500 rows.
                treq.RequestNum = 500;// 请求条数
                treq.PositionStr = o.PositionStr;//定位串
                treq.DirectNo = o.DirectNo;//定向席位编码
                treq.EntrustSerialNo = o.SerialNo;//委托序号
                treq.RetransType = o.RetransType;// 重传类型 0 串行 1并行（期权专用）
                treq.ArbitCode = o.ArbitCode;//组合代码
                treq.PtcombiNo = o.CombiNo;//组合编码
                treq.WeaveType = o.WeaveType;//报价机制
                treq.InitDate = o.InitDate;//交易系统初始化日期

                // The base response type is used for every server version other than the two
                // tested above.
                return new RequestHelper<Req8106001, ST.Rsp8106001>(treq, callback, -1, -1).Execute(T2Comm);
            }
           
        }

        /// <summary>
        /// 委托查询结果转换
        /// </summary>
        /// <param name="rsp">委托查询应答</param>
        /// <returns>客户委托</returns>
        private RspQryOrder ToRspQryOrder(ST.Rsp8106001 rsp)
        {
            // Builds one order row from a base-layout reply for both QryOrder branches. It also
            // attaches the current User as UserInfo.
            RspQryOrder r = new RspQryOrder();
            //检出用户信息
            r.UserInfo = User;
            // Identity, code and status fields are copied one for one. For a combination order the
            // combination code replaces the single code.
            r.OperatorNo = rsp.OperatorNo;
            //委托编号
            r.EntrustNo = rsp.EntrustNo;
            //委托时间
            r.EntrustTime = rsp.EntrustTime;
            //委托状态
            r.EntrustStatus = rsp.EntrustStatus;
            //交易代码，组合单取组合代码
            r.EntrustCode = string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.FutuCode : rsp.ArbitCode;
            // The reply has no instrument name, so CodeName is left empty for a later lookup.
            r.CodeName = string.Empty;
            //交易所类型
            r.ExchangeType = rsp.ExchangeType;
            //买卖方向
            r.EntrustBs = rsp.EntrustBs;
            //开平仓方向
            r.EntrustKp = rsp.FuturesDirection;
            //委托价格
            r.EntrustPrice = rsp.FutuEntrustPrice;
            //成交数量
            r.BusinessAmount = rsp.BusinessAmount;
            // The resting amount set next is EntrustAmount minus BusinessAmount minus
            // WithdrawAmount. An order of 10 with 3 filled and 2 withdrawn rests 5.
            r.EntrustAmount = rsp.EntrustAmount;
            //挂单数量
            r.GuadanAmount = rsp.EntrustAmount - rsp.BusinessAmount - rsp.WithdrawAmount;
            //撤单数量
            r.WithdrawAmount = rsp.WithdrawAmount;
            //投保标志
            r.Hedge = rsp.HedgeType;
            // ErrorMessage comes from the reply's PtErrorMsg and is kept apart from ErrorNo and
            // ErrorInfo.
            r.ErrorMessage = rsp.PtErrorMsg;
            r.ErrorNo = rsp.ErrorNo;
            r.ErrorInfo = rsp.ErrorInfo;
            r.BatchNo = rsp.BatchNo;
            r.EntrustType = rsp.EntrustType;
            r.EntrustReference = rsp.PtEntrustReference;
            r.SessionNo = rsp.PtSessionNo;
            r.DirectNo = rsp.DirectNo;
            r.InitDate = rsp.InitDate;
            // Times with more than six digits lose their last three digits through integer
            // division. For example, 93015250 becomes 93015, while 93015 is left unchanged.
            if (r.EntrustTime > 999999)
            {
                r.EntrustTime /= 1000;
            }
            r.TraderId = rsp.TraderId;
            r.ProdAccount = rsp.ProdAccount;
            //易盛104账户
            r.FundAccount = rsp.TraderAccount;
            r.BrokerId = rsp.BrokerId;
            r.AccessPlatType = rsp.AccessPlatType;
            r.CombiNo = rsp.PtcombiNo;
            r.PositionStr = rsp.PositionStr;
            r.WeaveType = rsp.WeaveType;
            r.EntrustProp = rsp.PtEntrustProp;
            r.VolumeCondition = rsp.VolumeCondition;
            r.FexMinVolume = rsp.FexMinVolume;
            r.TimeCondition = rsp.TimeCondition;
            r.ValidDate = rsp.ValidDate;
            r.SpringPrice = rsp.SpringPrice;
            // cmd starts as Limit only to seed the ref argument. r.OrderCommand is assigned only
            // when TransToCommand returns true; otherwise it keeps its default in RspQryOrder.
            OrderCommand cmd = OrderCommand.Limit;
            // The reply's condition characters are cast through int into the enums. This is the
            // reverse of the enum-to-char conversion in ReqEntrust.
            if (OrderCommandExtTable.TransToCommand(rsp.PtEntrustProp, (VolumeCondition)(int)rsp.VolumeCondition, (TimeCondition)(int)rsp.TimeCondition, ref cmd))
            {
                r.OrderCommand = (int)cmd;
            }
            r.ConfirmId = rsp.ConfirmId;
            r.CurrDate = rsp.CurrDate;
            r.ForcecloseReason = rsp.ForcedropReason;
            // Returns a new RspQryOrder for each call, so rows do not share state.
            return r;
        }

        /// <summary>
        /// 查询客户成交
        /// </summary>
        /// <param name="o">客户成交查询参数</param>
        /// <param name="as">返回客户成交函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryBusiness(ReqQryField o, Action<RspQryBusiness, bool> @as)
        {
            // Frame-0 capture as in the other paged queries; Method is QryBusiness.
            var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
            // treq is created before the callback because the lambda uses treq.FunctionID as the
            // key for the saved position string.
            Req8106002 treq = new Req8106002();
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8106002 type named in the RequestHelper
                // below.
                Prironor.Api.Ufx.Response.Rsp8106002 rsp = obj as Prironor.Api.Ufx.Response.Rsp8106002;
                //处理结束标记
                bool endpage = isEnd;

                // Besides the usual paging step, the trade query also records the new position in
                // _positionStrDictionary.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    endpage = false;
                    //定位串保存
                    if (_positionStrDictionary.ContainsKey(treq.FunctionID))
                    {
                        // Keyed by the request's FunctionID, so this instance keeps at most one
                        // saved position per function ID, and a newer page overwrites the older
                        // value.
                        _positionStrDictionary[treq.FunctionID] = rsp.PositionStr;
                    }
                    else
                    {
                        // The first page that has more rows adds the entry; later pages overwrite
                        // it.
                        _positionStrDictionary.Add(treq.FunctionID,rsp.PositionStr);
                    }                    
                    //PositionStr 有值则需要发出后续包
                    o.PositionStr = rsp.PositionStr;
                    // o is mutated and queued as in the other paged queries. The saved dictionary
                    // value is what the next request actually sends.
                    PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                }
                else if (isEnd)
                {
                    // On the final page the saved position is dropped, so the next trade query
                    // starts from the first row.
                    _positionStrDictionary.Remove(treq.FunctionID);
                }

                
                // Each trade row becomes one RspQryBusiness that carries the current User as
                // UserInfo.
                RspQryBusiness r = new RspQryBusiness();
                //检出用户信息
                r.UserInfo = User;
                //交易系统初始化日期
                r.InitDate = rsp.InitDate;
                //成交编号
                r.BusinessId = rsp.BusinessId;
                //成交时间
                r.BusinessTime = rsp.BusinessTime;
                //交易代码
                r.EntrustCode = rsp.FutuCode;
                // The reply has no instrument name, so CodeName is left empty.
                r.CodeName = string.Empty;
                //交易所类型
                r.ExchangeType = rsp.ExchangeType;
                //买卖方向
                r.EntrustBs = rsp.EntrustBs;
                //开平仓方向
                r.EntrustKp = rsp.FuturesDirection;
                //成交价格
                r.BusinessPrice = rsp.FutuBusinessPrice;
                //成交数量
                r.BusinessAmount = rsp.BusinessAmount;
                //成交费用
                r.BusinessFare = rsp.BusinessFare;
                //成交金额
                r.BusinessBalance = rsp.BusinessBalance;
                //委托编号
                r.EntrustNo = rsp.EntrustNo;
                //上海专用-自定义码
                r.EntrustReference = rsp.PtEntrustReference;
                //上海专用-报单编号
                r.SessionNo = rsp.PtSessionNo;
                //投保标志
                r.HedgeType = rsp.HedgeType;
                //交易员ID
                r.TraderId = rsp.TraderId;
                //产品账号
                r.ProdAccount = rsp.ProdAccount;
                //易盛104账户
                r.FundAccount = rsp.FundAccount;
                //经纪公司ID
                r.BrokerId = rsp.BrokerId;
                //接入平台类型
                r.AccessPlatType = rsp.AccessPlatType;
                //组合编码
                r.CombiNo = rsp.PtcombiNo;
                //初始日期(加入系统的初始日期)
                r.JoinInitDate = rsp.JoinInitDate;
               //定位串
                r.PositionStr = rsp.PositionStr;
                //当前日期
                r.CurrDate = rsp.CurrDate;
                //平仓盈亏
                //平仓盈亏（逐日）

                if (r.BusinessTime > 999999) {
                    // BusinessTime is trimmed like EntrustTime in ToRspQryOrder: for example,
                    // 141005120 becomes 141005, and six-digit values are unchanged.
                    r.BusinessTime /= 1000;
                    }

                // A null callback is tolerated.
                @as?.Invoke(r, endpage);
            };
            // The trade request filters on trader, trade unit, exchange, code and combination.
            treq.RequestID = o.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.TraderId = o.TraderId;
            treq.TradeUnit = o.TradeUnit;
            treq.ExchangeType = o.ExchangeType;// 交易所类型为空查询所有
            treq.FutuCode = o.Code;//期货代码
            treq.SortDirection = o.QueryDirection;// 查询方向
            // The page size is fixed at 500 rows.
            treq.RequestNum = 500;// 请求条数
            treq.PositionStr = o.PositionStr;//定位串
            treq.BusinessSerialNo = o.BusinessSerialNo;
            treq.RetransType = o.RetransType;       // 0 串行 1并行（期权专用）
            treq.PtcombiNo = o.CombiNo;

            // The saved position string overrides any position string in the caller's request.
            // It is kept only while a paged trade query is still in progress and is cleared when
            // the last page arrives, so a later trade query starts from the beginning.
            if (_positionStrDictionary.ContainsKey(treq.FunctionID))
            {
                // Replaces the position string copied from o just above, so a queued follow-up and
                // a fresh call made while paging is still in progress both send the saved value.
                treq.PositionStr = _positionStrDictionary[treq.FunctionID];
            }
            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8106002, Prironor.Api.Ufx.Response.Rsp8106002>(treq, callback, -1, -1).Execute(T2Comm);
        }

        /// <summary>
        /// 查询客户持仓
        /// </summary>
        /// <param name="o">持仓查询参数</param>
        /// <param name="as">返回客户持仓函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryHold(ReqQryField o, Action<RspQryHold, bool> @as)
        {
            // Frame-0 capture as in the other paged queries; Method is QryHold.
            var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
            // treq is created before the callback because the lambda falls back to treq.TradeUnit.
            Req8106003 treq = new Req8106003();
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The reply object is changed in place before mapping: a missing TradeUnit is
                // filled from the request, and PositionStr is trimmed.
                Prironor.Api.Ufx.Response.Rsp8106003 rsp = obj as Prironor.Api.Ufx.Response.Rsp8106003;
                //交易员账户为空时取请求中的账户
                if (string.IsNullOrEmpty(rsp.TradeUnit))
                    rsp.TradeUnit = treq.TradeUnit;
                //trim定位串
                rsp.PositionStr = rsp.PositionStr?.Trim();
                // Because trimming runs first, a position string made only of spaces counts as
                // empty and ends paging. A null position stays null through the ?. operator.
                bool endpage = isEnd;
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    endpage = false;
                    // o is mutated with the trimmed position and queued with this method and the
                    // caller's callback.
                    o.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                }

                // HoldAmount below adds RealCurrentAmount and OldCurrentAmount and truncates to
                // int, so 3 today plus 5 old gives 8. CurrentAmount keeps only the real current
                // part, and EntrustKp is always '1'.
                RspQryHold r = new RspQryHold();
                // The current User is attached to each hold row.
                r.UserInfo = User;
                //期货代码
                r.EntrustCode = rsp.FutuCode;
                //币种
                r.MoneyType = rsp.MoneyType;
                //持仓数量
                r.HoldAmount = (int)(rsp.RealCurrentAmount + rsp.OldCurrentAmount);
                //可用数量
                r.EnableAmount = rsp.EnableAmount;
                //实际持仓
                r.CurrentAmount = (int)rsp.RealCurrentAmount;
                //实际可用数量
                r.RealEnableAmount = rsp.RealEnableAmount;
                //成交方向
                r.EntrustBs = rsp.EntrustBs;
                //开平仓方向
                r.EntrustKp = '1';
                //均价
                r.AveragePrice = rsp.AveragePrice;
                //持仓均价
                r.CostPrice = rsp.AveragePrice;
                //持仓盈亏
                r.HoldIncome = rsp.HoldIncome;
                //浮动盈亏 
                r.HoldIncomeFloat = rsp.HoldIncomeFloat;
                //期货价格 
                r.LastPrice = rsp.FutuLastPrice;
                //持仓保证金
                r.HoldMargin = rsp.HoldMargin;
                //投保类型
                r.Hedge = rsp.HedgeType == ' ' ? '0' : rsp.HedgeType; // hedg为' '时系统报空错误，修正为'投机'
                //定位串
                r.PositionStr = rsp.PositionStr;
                //上海专用-昨持仓
                r.RealOpenBalance = rsp.RealOpenBalance;
                //昨持仓手数
                r.OldCurrentAmount = rsp.OldCurrentAmount;
                //T+A市场均价
                //T+A市场持仓

                //交易所类型
                r.ExchangeType = rsp.ExchangeType;
                //交易员ID
                r.TraderId = rsp.TraderId;
                //经纪公司ID
                r.BrokerId = rsp.BrokerId;
                //产品账号
                r.ProdAccount = rsp.ProdAccount;
                //易盛104账户
                r.FundAccount = rsp.FundAccount;
                //接入平台类型
                r.AccessPlatType = rsp.AccessPlatType;

                // A null callback is tolerated.
                @as?.Invoke(r, endpage);
                
            };
            // The hold request filters on trader, trade unit, exchange, code, direction and hedge
            // flag.
            treq.RequestID = o.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.TraderId = o.TraderId;
            treq.TradeUnit = o.TradeUnit;
            treq.ExchangeType = o.ExchangeType;// 交易所类型
            treq.FutuCode = o.Code;//期货代码

            // Direction filter from the caller, sent unchanged.
            treq.EntrustBs = o.EntrustBs;//方向字段

            treq.SortDirection = o.QueryDirection;// 查询方向
            treq.QueryMode = o.QueryMode;// 查询模式
            // The page size is fixed at 500 rows.
            treq.RequestNum = 500;// 请求条数
            // A HedgeFlag equal to 0, the default char, is sent as '1'; any other value is sent as
            // given.
            treq.HedgeFlag = o.HedgeFlag == 0 ? '1' : o.HedgeFlag; // 投保标志
            // Carries the caller's position on the first call and the trimmed server position on
            // queued follow-ups.
            treq.PositionStr = o.PositionStr;//定位串

            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8106003, Prironor.Api.Ufx.Response.Rsp8106003>(treq, callback, -1, -1).Execute(T2Comm);
        }

        /// <summary>
        /// 查询客户持仓明细
        /// </summary>
        /// <param name="o">持仓明细请求参数</param>
        /// <param name="as">返回持仓明细函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryHoldDetail(ReqQryHoldDetail o, Action<RspFutuQryHoldDetail, bool> @as)
        {
            // Frame-0 capture as in the other paged queries; Method is QryHoldDetail.
            var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8106004 type named in the RequestHelper
                // below; each row becomes one RspFutuQryHoldDetail.
                Prironor.Api.Ufx.Response.Rsp8106004 rsp = obj as Prironor.Api.Ufx.Response.Rsp8106004;
                RspFutuQryHoldDetail rs = new RspFutuQryHoldDetail();
                //请求ID
                rs.RequestID = rsp.RequestID;
                //错误码
                rs.ErrorNo = rsp.ErrorNo;
                //错误提示
                rs.ErrorInfo = rsp.ErrorInfo;
                //建仓日期
                rs.OpenDate = rsp.OpenDate;
                //成交流水号
                rs.SerialNo = rsp.SerialNo;
                //营业部代码
                rs.BranchNo = rsp.BranchNo;
                //易盛104账户
                rs.FundAccount = rsp.FundAccount;
                //交易所类型
                rs.ExchangeType = rsp.ExchangeType;
                //期货代码
                rs.FutuCode = rsp.FutuCode;
                //买卖标志
                rs.EntrustBs = rsp.EntrustBs;
                //投保类型
                rs.HedgeType = rsp.HedgeType;
                //币种
                rs.MoneyType = rsp.MoneyType;
                //期初数
                rs.BeginAmount = rsp.BeginAmount;
                //当前数
                rs.CurrentAmount = rsp.CurrentAmount;
                //成交数量
                rs.BusinessAmount = rsp.BusinessAmount;
                //建仓价格
                rs.FutuOpenPrice = rsp.FutuOpenPrice;
                //平仓价格
                rs.SquarePrice = rsp.SquarePrice;
                //持仓保证金
                rs.HoldMargin = rsp.HoldMargin;
                //持仓盈亏
                rs.HoldIncome = rsp.HoldIncome;
                //浮动盈亏
                rs.HoldIncomeFloat = rsp.HoldIncomeFloat;
                //平仓量
                rs.DropAmount = rsp.DropAmount;
                //平仓盈亏
                rs.DropBalance = rsp.DropBalance;
                //成交编号
                rs.BusinessId = rsp.BusinessId;
                //每手数量
                rs.AmountPerHand = rsp.AmountPerHand;
                //每手保证金
                rs.MarginPerHand = rsp.MarginPerHand;
                //套保编号
                rs.ArbitholdId = rsp.ArbitholdId;
                //定位串
                rs.PositionStr = rsp.PositionStr;
                rs.TraderId = rsp.TraderId;
                rs.ProdAccount = rsp.ProdAccount;
                // The current User is attached to each detail row.
                rs.User = User;
                //PositionStr 有值则需要发出后续包
                bool endpage = isEnd;

                // Here the row is built before the paging decision, but the outcome matches the
                // other paged queries.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    endpage = false;
                    // o is mutated before being queued.
                    o.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                }
                // Called without a null check, so QryHoldDetail needs a non-null callback.
                @as(rs, endpage);
            };

            // The detail request filters only on exchange, code and direction. No trader or trade
            // unit is sent.
            Req8106004 treq = new Req8106004();
            treq.RequestID = o.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.BranchNo = User.BranchNo;
            treq.ExchangeType = o.ExchangeType;
            treq.FutuCode = o.Code;
            treq.EntrustBs = o.EntrustBs;
            // The page size is fixed at 500 rows.
            treq.RequestNum = 500;
            treq.PositionStr = o.PositionStr;
            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8106004, Prironor.Api.Ufx.Response.Rsp8106004>(treq, callback, -1, -1).Execute(T2Comm);
        }
        #endregion

        #region 行情接口
        #region 公用通知
        /// <summary>
        /// 查交易所状态
        /// </summary>
        /// <param name="o">交易所状态请求</param>
        /// <param name="as">交易所状态返回函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int ReqExchangeStatusQry(ReqExchangeStatusQry o, Action<RspFutuExchangeStatusQry, bool> @as)
        {
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8020026 type named in the RequestHelper
                // below. Each reply row gives one exchange and code type with its trading flag.
                ST.Rsp8020026 rsp = obj as ST.Rsp8020026;
                RspFutuExchangeStatusQry rs = new RspFutuExchangeStatusQry();
                //请求ID
                rs.RequestID = rsp.RequestID;
                //错误码
                rs.ErrorNo = rsp.ErrorNo;
                //错误提示
                rs.ErrorInfo = rsp.ErrorInfo;
                //交易所类型
                rs.FutuExchType = rsp.ExchangeType;
                //期货品种类型
                rs.FutuCodeType = rsp.FutucodeType;
                //交易所状态
                rs.EntradeFlag = rsp.EntradeFlag;

                // Called without a null check, so a non-null callback is required.
                @as(rs, isEnd);
            };

            // The request filters by exchange and futures code type from the caller.
            Req8020026 treq = new Req8020026();
            treq.RequestID = o.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = o.ExchangeType;
            treq.FutucodeType = o.FutuCodeType;

            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8020026, ST.Rsp8020026>(treq, callback, -1, -1).Execute(T2Comm);
        }

        /// <summary>
        /// 查交易所时间
        /// </summary>
        /// <param name="o">交易所时间请求</param>
        /// <param name="as">交易所时间返回函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int ReqExchangeTimeQry(ReqExchangeTimeQry o, Action<RspFutuExchangeTimeQry, bool> @as)
        {
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The local clock is read once at the start of the callback. Its date is combined
                // with the time of day from the reply.
                DateTime d = DateTime.Now;
                // The cast assumes the reply is the Rsp8106014 type named in the RequestHelper
                // below.
                ST.Rsp8106014 rsp = obj as ST.Rsp8106014;
                RspFutuExchangeTimeQry rs = new RspFutuExchangeTimeQry();
                //请求ID
                rs.RequestID = rsp.RequestID;
                //错误码
                rs.ErrorNo = rsp.ErrorNo;
                //错误提示
                rs.ErrorInfo = rsp.ErrorInfo;
                //交易所类型
                rs.FutuExchType = rsp.FutuExchType;
                //当前交易所时间
                rs.CurrTime = rsp.CurrTime;
                //当前时间与系统时间的差
                rs.DiffTime = rsp.DiffTime;

                // CurrTime is split as digits HHMMSSmmm. For example, 93015250 gives 250 ms, 15
                // seconds, 30 minutes and hour 9.
                int ms = rs.CurrTime % 1000;
                int miao = (rs.CurrTime / 1000) % 100;
                int minute = (rs.CurrTime / 100000) % 100;
                // The hour is everything above the seventh digit. The DateTime constructor below
                // throws ArgumentOutOfRangeException if any part is out of range, such as an hour
                // of 24 or more.
                int hour = (rs.CurrTime / 10000000);

                //系统时间：
                rs.ServerTime = new DateTime(d.Year, d.Month, d.Day, hour, minute, miao, ms, DateTimeKind.Local);
                //交易所的真实时间：
                rs.ExchangeTime = rs.ServerTime.AddMilliseconds(rs.DiffTime);

                // ExchangeTime is ServerTime plus DiffTime milliseconds; a DiffTime of -1500 gives
                // an exchange time 1.5 seconds before ServerTime. Both values are logged for each
                // reply row.
                NLogger.LogSysInfo("交易类型："+rs.FutuExchType+" 系统时间："+rs.ServerTime.ToLongTimeString()+ " 时间差："+rs.DiffTime
                    +" 交易所时间："+rs.ExchangeTime.ToLongTimeString(), "");

                // Called without a null check, so a non-null callback is required.
                @as(rs, isEnd);
            };

            // Only the request ID is set on this request; no session fields or filters are sent.
            Req8106014 treq = new Req8106014();
            treq.RequestID = o.RequestID;

            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8106014, ST.Rsp8106014>(treq, callback, -1, -1).Execute(T2Comm);
        }

        /// <summary>
        /// 订阅 - 交易所状态 - 委托回报 - 成交回报
        /// </summary>
        /// <param name="o">委托回报函数</param>
        /// <param name="as">成交回报函数</param>
        /// <param name="by">交易所状态函数</param>
        /// <param name="cb">全局通知回调</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int Subscribe(Action<PushOrderRtn> o, Action<PushTradeRtn> @as, Action<RspExchangeStatus> by, Action<RspClientNotice> cb)
        {
            //委托回报
            Action<IApiRsp> orderRtn = (rsppush) =>
            {
                // Servers of the FENROFEN and BOCOMTEST versions push the extended order layout.
                // Every other server pushes the base Push10000 layout. Which one is used must
                // match the type subscribed below.
                if (_server.Version == ServerVersion.FENROFEN || _server.Version == ServerVersion.BOCOMTEST)
                {
                    // Extended layout for the two listed versions. A push of any other type
                    // becomes null and is dropped without calling the callback.
                    ST.Push10000Ext push = rsppush as ST.Push10000Ext;
                    if (push == null) { return; }
                    // ToPushOrderRtn takes Push10000, so only base-layout members of the extended
                    // push are mapped.
                    var r = ToPushOrderRtn(push);
                    // The order callback is optional.
                    if (o != null) { o(r); }
                    return;
                }
                // Base layout for all other versions, with the same drop when the push has another
                // type.
                Prironor.Api.Ufx.Response.Push10000 rsp = rsppush as Prironor.Api.Ufx.Response.Push10000;
                if (rsp == null) { return; }
                var pr = ToPushOrderRtn(rsp);
                if (o != null) { o(pr); }
                return;
            };
            //成交回报
            Action<IApiRsp> tradeRtn = (rsppush) =>
            {
                // The cast assumes the push is the Push10001 type subscribed for this handler
                // further down.
                Prironor.Api.Ufx.Response.Push10001 rsp = rsppush as Prironor.Api.Ufx.Response.Push10001;

                // Each trade push becomes a new PushTradeRtn, copied field by field with the names
                // noted.
                PushTradeRtn r = new PushTradeRtn();
                r.TopicName = rsp.TopicName;
                r.IssueType = rsp.IssueType;
                r.InitDate = rsp.InitDate;
                r.TraderId = rsp.TraderId;
                r.BrokerId = rsp.BrokerId;
                r.ProdAccount = rsp.ProdAccount;
                r.FundAccount = rsp.FundAccount;
                r.AccessPlatType = rsp.AccessPlatType;
                //营业部代码
                r.BranchNo = rsp.BranchNo;
                //期货代码
                r.Code = rsp.FutuCode;
                //期货名称
                r.CodeName = rsp.FutuName;
                //委托状态
                r.EntrustStatus = rsp.EntrustStatus;
                //成交笔数
                r.BusinessAmountTot = rsp.BusinessAmountTot;
                //买卖方向
                r.EntrustBs = rsp.EntrustBs;
                //投保标志
                r.HedgeType = rsp.HedgeType;
                //开平仓方向
                r.FuturesDirection = rsp.FuturesDirection;
                //委托编号
                r.EntrustNo = rsp.EntrustNo;
                //成交编号
                r.BusinessId = rsp.BusinessId;
                //成交时间
                r.BusinessTime = rsp.BusinessTime;
                //当前日期
                r.CurrDate = rsp.CurrDate;
                //当前时间
                r.CurrTime = rsp.CurrTime;
                r.EntrustAmount = rsp.EntrustAmount;
                //委托价格
                r.EntrustPrice = rsp.FutuEntrustPrice;
                //成交价格
                r.BusinessPrice = rsp.FutuBusinessPrice;
                //成交数量
                r.BusinessAmount = rsp.BusinessAmount;
                //成交手续费
                r.BusinessFare = rsp.BusinessFare;
                //成交保证金
                r.BusinessMargin = rsp.BusinessMargin;
                //期货代码类型
                r.CodeType = rsp.FutucodeType;
                //流水号
                r.SerialNo = rsp.SerialNo;
                //币种
                r.MoneyType = rsp.MoneyType;
                //成交金额
                r.BusinessBalance = rsp.BusinessBalance;
                //交易所类型
                r.ExchangeType = rsp.ExchangeType;
                //投资者帐号
                r.PtinvestAccount = rsp.PtinvestAccount;
                //操作员代码
                r.OperatorNo = rsp.OperatorNo;
                //法人性质
                r.OrganProp = rsp.OrganProp;
                //错误码
                r.ErrorNo = rsp.ErrorNo;
                //错误信息
                r.ErrorInfo = rsp.ErrorInfo;
                //请求编号
                r.RequestID = rsp.RequestID;
                //上海报单
                r.EntrustReference = rsp.PtEntrustReference;
                //成交流水号
                r.BusinessSerialNo = rsp.BusinessSerialNo;
                //上海报单
                r.SessionNo = rsp.PtSessionNo;
                // The entrust serial number and combination are copied last.
                r.EntrustSerialNo = rsp.EntrustSerialNo;
                r.CombiNo = rsp.CombiNo;

                // The trade callback is optional.
                if (@as != null) { @as(r); }
                return;
            };
            //交易所状态
            Action<IApiRsp> exchStatusRtn = (rsppush) =>
            {
                // A direct cast, unlike the as-casts above: a push of another type throws
                // InvalidCastException instead of being dropped.
                ST.Push10012 rsp = (ST.Push10012)rsppush;

                // Only the trading flag, status, code type, exchange and product type are carried
                // into RspExchangeStatus.
                RspExchangeStatus r = new RspExchangeStatus()
                {
                    EnTradeFlag = rsp.EntradeFlag,
                    ExchStatus = rsp.ExchStatus,
                    CodeType = rsp.FutucodeType,
                    ExchangeType = rsp.ExchangeType,
                    ProductType = rsp.FutuProductType
                };

                // The exchange-status callback is optional.
                if (by != null) { by(r); }
            };
            // Without a subscriber connection nothing is subscribed and -1 is returned at once.
            if (T2Suber == null)
            {
                return -1;
            }

            // c receives each Subscriber result; zero or less is treated as failure.
            int c = 0;
            //委托回报
            Prironor.Api.Ufx.Request.Sub10000 req10000 = new Prironor.Api.Ufx.Request.Sub10000();
            // The order-push subscription carries the session credentials and token from User.
            req10000.BranchNo = User.BranchNo;
            req10000.OpBranchNo = User.OpBranchNo;
            req10000.OpEntrustWay = User.OpEntrustWay;
            req10000.Password = User.Password;
            req10000.UserToken = User.UserToken;
            req10000.OperatorNo = User.OperatorNo;

            // The push type subscribed here must match the cast in orderRtn, and both use the same
            // version test.
            if (_server.Version == ServerVersion.FENROFEN || _server.Version == ServerVersion.BOCOMTEST)
            {
                c = T2Suber.Subscriber<ST.Push10000Ext>(req10000, orderRtn, true);
            }
            else
            {
                c = T2Suber.Subscriber<Prironor.Api.Ufx.Response.Push10000>(req10000, orderRtn, true);
            }
            // Stops at the first failed topic, so the trade and exchange-status topics are
            // subscribed only after the order topic succeeds.
            if (c <= 0)
            {
                return -1;
            }

            //成交回报
            Prironor.Api.Ufx.Request.Sub10001 req10001 = new Prironor.Api.Ufx.Request.Sub10001();
            // The trade-push subscription carries the same User fields as the order subscription.
            req10001.BranchNo = User.BranchNo;
            req10001.OpBranchNo = User.OpBranchNo;
            req10001.OpEntrustWay = User.OpEntrustWay;
            req10001.Password = User.Password;
            req10001.UserToken = User.UserToken;
            req10001.OperatorNo = User.OperatorNo;

            // Trade pushes use the base Push10001 layout for every server version.
            c = T2Suber.Subscriber<Prironor.Api.Ufx.Response.Push10001>(req10001, tradeRtn, true);
            if (c <= 0)
            {
                return -1;
            }

            //交易所状态
            Sub10012 req10012 = new Sub10012();
            // The exchange-status subscription request carries no user fields.
            c = T2Suber.Subscriber<ST.Push10012>(req10012, exchStatusRtn, true);
            if (c <= 0)
            {
                return -1;
            }
            // Returns 0 only after all three topics have subscribed.
            return 0;
        }

        /// <summary>
        /// 委托回报转换
        /// </summary>
        /// <param name="rsp">委托回报推送</param>
        /// <returns>委托回报</returns>
        protected PushOrderRtn ToPushOrderRtn(Prironor.Api.Ufx.Response.Push10000 rsp)
        {
            // Builds an order push from the base layout. Used for both push layouts, since the
            // extended push is passed in as Push10000.
            PushOrderRtn r = new PushOrderRtn();
            r.TopicName = rsp.TopicName;
            r.IssueType = rsp.IssueType;
            r.InitDate = rsp.InitDate;
            r.TraderId = rsp.TraderId;
            r.BrokerId = rsp.BrokerId;
            r.ProdAccount = rsp.ProdAccount;
            r.FundAccount = rsp.FundAccount;
            r.AccessPlatType = rsp.AccessPlatType;
            //营业部代码
            r.BranchNo = rsp.BranchNo;
            //委托编号
            r.EntrustNo = rsp.EntrustNo;
            //币种
            r.MoneyType = rsp.MoneyType;
            //开平仓方向
            r.FuturesDirection = rsp.FuturesDirection;
            //买卖方向
            r.EntrustBs = rsp.EntrustBs;
            //投保标志
            r.HedgeType = rsp.HedgeType;
            //委托状态
            r.EntrustStatus = rsp.EntrustStatus;
            r.EntrustType = rsp.EntrustType;
            r.ForcedropReason = rsp.ForcedropReason;
            r.VolumeCondition = rsp.VolumeCondition;
            r.TimeCondition = rsp.TimeCondition;
            r.BatchNo = rsp.BatchNo;
            r.OrigEntrustNo = rsp.OrigEntrustNo;
            //委托时间
            r.EntrustTime = rsp.EntrustTime;
            r.ReportTime = rsp.ReportTime;
            r.FeedbackTime = rsp.FeedbackTime;
            r.EntrustMargin = rsp.EntrustMargin;
            r.EntrustFare = rsp.EntrustFare;
            r.ExchEntrustMargin = rsp.ExchEntrustMargin;
            r.CurrEntrustMargin = rsp.CurrEntrustMargin;
            r.CurrEntrustFare = rsp.CurrEntrustFare;
            r.CurrExchEntrustMargin = rsp.CurrExchEntrustMargin;
            //委托价格
            r.EntrustPrice = rsp.FutuEntrustPrice;
            r.BusinessBalance = rsp.BusinessBalance;
            r.EntrustPrice2 = rsp.EntrustPrice2;
            r.EntrustAmount = rsp.EntrustAmount;
            //成交数量
            r.BusinessAmount = rsp.BusinessAmount;
            //撤单数量
            r.WithdrawAmount = rsp.WithdrawAmount;
            r.FexMinVolume = rsp.FexMinVolume;
            r.OperatorNo = rsp.OperatorNo;
            r.ExchangeType = rsp.ExchangeType;
            r.PtinvestAccount = rsp.PtinvestAccount;
            //期货代码
            r.Code = rsp.FutuCode;
            //期货名称
            r.CodeName = rsp.FutuName;
            r.EntrustProp = rsp.EntrustProp;
            r.ConfirmId = rsp.ConfirmId;
            r.ErrorMessage = rsp.ErrorMessage;
            r.OrganProp = rsp.OrganProp;
            r.DirectNo = rsp.DirectNo;
            r.WeaveType = rsp.WeaveType;
            r.ArbitCode = rsp.ArbitCode;
            r.SecondCode = rsp.SecondCode;
            r.SpringPrice = rsp.SpringPrice;
            r.ValidData = rsp.ValidData;
            r.RealMode = rsp.RealMode;
            r.ErrorNo = rsp.ErrorNo;
            r.ErrorInfo = rsp.ErrorInfo;
            r.RequestID = rsp.RequestID;
            r.EntrustReference = rsp.PtEntrustReference;
            r.SessionNo = rsp.PtSessionNo;
            // SerialNo is taken from the push's EntrustSerialNo.
            r.SerialNo = rsp.EntrustSerialNo;
            r.CombiNo = rsp.CombiNo;
            r.CurrDate = rsp.CurrDate;
            // As in ToRspQryOrder, r.OrderCommand is set only when TransToCommand recognises the
            // property and condition pair.
            OrderCommand cmd = OrderCommand.Limit;
            if (OrderCommandExtTable.TransToCommand(rsp.EntrustProp, (VolumeCondition)(int)rsp.VolumeCondition, (TimeCondition)(int)rsp.TimeCondition, ref cmd))
            {
                r.OrderCommand = (int)cmd;
            }
            // Returns a new PushOrderRtn for each push.
            return r;
        }
        #endregion
        #region 行情查询

        /// <summary>
        /// 行情pkg处理
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private HQRP.RspQryHQSnapshot ToHqSnapshot(ST.Rsp8020022 o) {
            // The best bid and ask are stored twice: as BuyPx/BuyAmount and SalePx/SaleAmount, and
            // again as the first entries of the five-level lists. OpenInterest and HoldAmount both
            // come from BearAmount, the latter cast to long.
            HQRP.RspQryHQSnapshot r = new HQRP.RspQryHQSnapshot()
            {
                //交易所类型
                ExchangeType = o.ExchangeType,
                //期货代码
                Code = o.FutuCode,
                //涨停板价格
                UpPx = o.UplimitedPrice,
                //跌停板价格
                DownPx = o.DownlimitedPrice,
                //前结算价格
                PrevSettlement = o.PreSquarePrice,
                //结算价格
                Settlement = o.SquarePrice,
                //开盘价格
                OpenPx = o.FutuOpenPrice,
                //最新价格
                LastPx = o.FutuLastPrice,
                //申买价1
                BuyPx = o.HighBuyPrice,
                //申买量1
                BuyAmount = (double)o.HighBuyAmount,
                //申卖价1
                SalePx = o.LowSellPrice,
                //申卖量1
                SaleAmount = (double)o.LowSellAmount,
                //最高价格
                HighPx = o.FutuHighPrice,
                //最低价格
                LowPx = o.FutuLowPrice,
                //收盘价格
                ClosePx = o.FutuClosePrice,
                //昨收盘价格
                PreClosePx = o.PreClosePrice,
                //成交总量
                BusinessAmount = (double)o.BusinessAmount,
                //持仓总量
                OpenInterest = o.BearAmount,
                //当前持仓
                HoldAmount = (long)o.BearAmount,
                //前仓数
                PreOpenInterest = o.PreBearAmount,
                //成交金额
                BusinessBalance = o.BusinessBalance,
                //昨日虚实度
                PreDelta = o.PreDelta,
                //今日虚实度
                CurrDelta = o.CurrDelta,
                //更新时间
                UpdateTime = o.UpdateTime,
                BidGrd = new List<HQRP.FiveRangeHQ>(),
            };
            // BidGrd is filled from level 1 to level 5 in order, so index 0 is the best bid.
            r.BidGrd.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.HighBuyPrice,
                EntrustCount = (uint)o.HighBuyAmount
            });
            r.BidGrd.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.BuyPrice2,
                EntrustCount = (uint)o.BuyAmount2
            });
            r.BidGrd.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.BuyPrice3,
                EntrustCount = (uint)o.BuyAmount3
            });
            r.BidGrd.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.BuyPrice4,
                EntrustCount = (uint)o.BuyAmount4
            });
            r.BidGrd.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.BuyPrice5,
                EntrustCount = (uint)o.BuyAmount5
            });
            // OfferGrp is created here, outside the initializer; index 0 is the best ask.
            r.OfferGrp = new List<HQRP.FiveRangeHQ>();
            r.OfferGrp.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.LowSellPrice,
                EntrustCount = (uint)o.LowSellAmount
            });
            r.OfferGrp.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.SalePrice2,
                EntrustCount = (uint)o.SaleAmount2
            });
            r.OfferGrp.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.SalePrice3,
                EntrustCount = (uint)o.SaleAmount3
            });
            r.OfferGrp.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.SalePrice4,
                EntrustCount = (uint)o.SaleAmount4
            });
            r.OfferGrp.Add(new HQRP.FiveRangeHQ()
            {
                EntrustPx = o.SalePrice5,
                EntrustCount = (uint)o.SaleAmount5
            });
            // Always returns two five-entry lists, whatever the reply holds.
            return r;
        }

        /// <summary>
        /// 查询行情
        /// </summary>
        /// <param name="o">行情查询请求</param>
        /// <param name="as">行情返回函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryCodeQuote(ReqQryField o, Action<HQRP.RspQryHQSnapshot, bool> @as)
        {
            // Both version branches build the same Req8020022 from o.Code and map replies through
            // ToHqSnapshot, so the server version does not change this query.
            if (_server.Version == ServerVersion.FENROFEN || _server.Version == ServerVersion.BOCOMTEST)
            {
                //处理返回结果
                Action<object, bool> callback = (obj, isEnd) =>
                {
                    // Each reply row becomes one snapshot; isEnd is passed through with no paging.
                    var rs = ToHqSnapshot(obj as ST.Rsp8020022);
                    @as?.Invoke(rs, isEnd);

                };
                // Only the code filter from o and the session fields from User are sent.
                var treq = new Req8020022();
                //请求ID
                treq.RequestID = o.RequestID;
                //操作站点
                treq.OpBranchNo = User.OpBranchNo;
                //委托方式
                treq.OpEntrustWay = User.OpEntrustWay;
                //操作员代码
                treq.OperatorNo = User.OperatorNo;
                //操作员密码
                treq.Password = User.Password;
                //登录产生的令牌
                treq.UserToken = User.UserToken;
                //期货代码
                treq.FutuCode = o.Code;

                // Returns the submit result; snapshots arrive later through the callback.
                return new RequestHelper<Req8020022, ST.Rsp8020022>(treq, callback, -1, -1).Execute(T2Comm);
            }
            else
            {
                //处理返回结果
                Action<object, bool> callback = (obj, isEnd) =>
                {
                    // Same mapping as the other branch.
                    var rs = ToHqSnapshot(obj as ST.Rsp8020022);
                    @as?.Invoke(rs, isEnd);

                };
                // Same request as the other branch.
                var treq = new Req8020022();
                //请求ID
                treq.RequestID = o.RequestID;
                //操作站点
                treq.OpBranchNo = User.OpBranchNo;
                //委托方式
                treq.OpEntrustWay = User.OpEntrustWay;
                //操作员代码
                treq.OperatorNo = User.OperatorNo;
                //操作员密码
                treq.Password = User.Password;
                //登录产生的令牌
                treq.UserToken = User.UserToken;
                //期货代码
                treq.FutuCode = o.Code;

                // Returns the submit result.
                return new RequestHelper<Req8020022, ST.Rsp8020022>(treq, callback, -1, -1).Execute(T2Comm);
            }

            
        }
        
        /// <summary>
        /// 查询组合行情
        /// </summary>
        /// <param name="o">组合行情查询请求</param>
        /// <param name="as">行情返回函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryCombineCodeQuote(ReqQryField o, Action<HQRP.RspQryHQSnapshot, bool> @as)
        {
            // Sends the same Req8020022 as QryCodeQuote, with the combination code given in o.Code
            // as FutuCode. The version test does not change the request or the mapping.
            if (_server.Version == ServerVersion.FENROFEN || _server.Version == ServerVersion.BOCOMTEST)
            {
                Action<object, bool> callback = (obj, isEnd) =>
                {
                    // Each reply row becomes one snapshot; isEnd is passed through with no paging.
                    var rs = ToHqSnapshot(obj as ST.Rsp8020022);
                    @as?.Invoke(rs, isEnd);

                };
                // Only the code filter and the session fields are sent.
                var treq = new Req8020022();
                //请求ID
                treq.RequestID = o.RequestID;
                //操作站点
                treq.OpBranchNo = User.OpBranchNo;
                //委托方式
                treq.OpEntrustWay = User.OpEntrustWay;
                //操作员代码
                treq.OperatorNo = User.OperatorNo;
                //操作员密码
                treq.Password = User.Password;
                //登录产生的令牌
                treq.UserToken = User.UserToken;
                //期货代码
                treq.FutuCode = o.Code;

                // Returns the submit result.
                return new RequestHelper<Req8020022, ST.Rsp8020022>(treq, callback, -1, -1).Execute(T2Comm);
            }
            else
            {
                Action<object, bool> callback = (obj, isEnd) =>
                {
                    // Same mapping as the other branch.
                    var rs = ToHqSnapshot(obj as ST.Rsp8020022);
                    @as?.Invoke(rs, isEnd);

                };
                // Same request as the other branch.
                var treq = new Req8020022();
                //请求ID
                treq.RequestID = o.RequestID;
                //操作站点
                treq.OpBranchNo = User.OpBranchNo;
                //委托方式
                treq.OpEntrustWay = User.OpEntrustWay;
                //操作员代码
                treq.OperatorNo = User.OperatorNo;
                //操作员密码
                treq.Password = User.Password;
                //登录产生的令牌
                treq.UserToken = User.UserToken;
                //期货代码
                treq.FutuCode = o.Code;

                // Returns the submit result.
                return new RequestHelper<Req8020022, ST.Rsp8020022>(treq, callback, -1, -1).Execute(T2Comm);
            }
            
        }
        #region 资金-持仓-代码
        /// <summary>
        /// 代管账户资金查询
        /// </summary>
        /// <param name="o">代管账户资金请求参数</param>
        /// <param name="as">返回代管账户委托函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryMainAccountFund(ReqQryField o, Action<RspFutuQryFund, bool> @as)
        {
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8106010 type named in the RequestHelper
                // below. The fields map one for one, except BranchNo, which comes from User.
                ST.Rsp8106010 rsp = obj as ST.Rsp8106010;
                RspFutuQryFund rs = new RspFutuQryFund();
                //请求ID
                rs.RequestID = rsp.RequestID;
                //错误码
                rs.ErrorNo = rsp.ErrorNo;
                //错误提示
                rs.ErrorInfo = rsp.ErrorInfo;
                //交易员id
                rs.TraderId = rsp.TraderId;
                //易盛104账户
                rs.FundAccount = rsp.FundAccount;
                //币种
                rs.MoneyType = rsp.MoneyType;
                //当前余额
                rs.CurrentBalance = rsp.CurrentBalance;
                //可用资金
                rs.EnableBalance = rsp.EnableBalance;
                //可取资金
                rs.FetchBalance = rsp.FetchBalance;
                //冻结资金
                rs.FrozenBalance = rsp.FrozenBalance;
                //解冻资金
                rs.UnFrozenBalance = rsp.UnfrozenBalance;
                //期货市值
                rs.MarketBalance = rsp.MarketBalance;
                //持仓盈亏
                rs.HoldIncome = rsp.HoldIncome;
                //浮动盈亏
                rs.HoldIncomeFloat = rsp.HoldIncomeFloat;
                //年初权益
                rs.BeginEquityBalance = rsp.BeginEquityBalance;
                //交易权益
                rs.EquityBalance = rsp.EquityBalance;
                //平仓盈亏
                rs.DropIncome = rsp.DropIncome;
                //逐日平仓盈亏
                rs.DropIncomeFloat = rsp.DropIncomeFloat;
                //当日成交费用
                rs.BusinessFare = rsp.BusinessFare;
                //持仓保证金
                rs.HoldMargin = rsp.HoldMargin;
                //风险度
                rs.ClientRiskRate = rsp.ClientRiskRate;
                //出金金额
                rs.OutBalance = rsp.OutBalance;
                //入金金额
                rs.InBalance = rsp.InBalance;
                //质押资金
                rs.FutuImpawnBalance = rsp.FutuImpawnBalance;
                //营业部
                rs.BranchNo = User.BranchNo;
                // Called without a null check, so a non-null callback is required.
                @as(rs, isEnd);
            };

            // The caller's TradeUnit is sent as TraderAccount. Unlike QryFund, no trader ID is
            // sent.
            Req8106010 treq = new Req8106010();
            //请求编号
            treq.RequestID = o.RequestID;
            //币种
            treq.MoneyType = o.MoneyType;
            //交易帐号
            treq.TraderAccount = o.TradeUnit;
            //操作员编号
            treq.OperatorNo = User.OperatorNo;
            //操作站点
            treq.OpBranchNo = User.OpBranchNo;
            //委托方式
            treq.OpEntrustWay = User.OpEntrustWay;
            //站点地址
            treq.OpStation = User.FrontAddress;
            //营业部代码
            treq.BranchNo = User.BranchNo;
            //操作员密码
            treq.Password = User.Password;
            // The request carries the session token from User.
            treq.UserToken = User.UserToken;


            // Returns the submit result; the row arrives later through the callback.
            return new RequestHelper<Req8106010, ST.Rsp8106010>(treq, callback, -1, -1).Execute(T2Comm);
        }

        /// <summary>
        /// 查询组合代码
        /// </summary>
        /// <param name="o">组合代码请求</param>
        /// <param name="as">组合代码返回函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryFutuCombineCode(ReqCombineCodeQry o, Action<HQRP.RspQryHQSnapshot, bool> @as)
        {
            // Frame-0 capture as in the other paged queries; Method is QryFutuCombineCode.
            var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8106012 type named in the RequestHelper
                // below.
                ST.Rsp8106012 rsp = obj as ST.Rsp8106012;

                // Each combination becomes a snapshot keyed by its combination code. TickSize and
                // PriceStep share the same price step, and a minimum limit of 0 becomes 1 while 5
                // stays 5. ProductType is '3' and the business type is futures.
                var rg = new HQRP.RspQryHQSnapshot()
                {
                    Code = rsp.ArbitCode,
                    TickSize = rsp.FutuPriceStep,
                    PriceStep = rsp.FutuPriceStep,
                    MaxLimitedAmount = rsp.MaxLimitAmount,
                    MinLimitedAmount = rsp.MinLimitAmount == 0 ? 1 : rsp.MinLimitAmount,


                    //交易所类型
                    ExchangeType = rsp.ExchangeType,
                    OriginalExchangeType = rsp.ExchangeType,
                    ProductType = '3',
                    BusiType = Prironor.DataModel.Common.BusiType.BusiFutu
                };

                // CodeName is chosen by a substring search of the exchange type, the SHFE constant
                // first, then CZCE. If neither matches, or the exchange type is empty, CodeName
                // stays unset.
                if (!string.IsNullOrEmpty(rsp.ExchangeType) && rsp.ExchangeType.IndexOf(ClientTradeApiUfxVELMENIAImpl.CONST_SHFE_EXCHANGE) != -1)
                {
                    rg.CodeName = ClientTradeApiUfxVELMENIAImpl.CONST_COMBINE_SHFE;
                }
                else if (!string.IsNullOrEmpty(rsp.ExchangeType) && rsp.ExchangeType.IndexOf(ClientTradeApiUfxVELMENIAImpl.CONST_CZCE_EXCHANGE) != -1)
                {
                    rg.CodeName = ClientTradeApiUfxVELMENIAImpl.CONST_COMBINE_CZCE;
                }

                // CombiCodeCount counts every row received, including rows later delivered as
                // null, and is only used in the log line below.
                CombiCodeCount++;

                //处理结束标记
                bool endpage = isEnd;

                // The same paging rule as QryHisOrder, with the final log also giving the count of
                // combination codes.
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        endpage = false;
                        //PositionStr 有值则需要发出后续包
                        o.PositionStr = rsp.PositionStr;
                        // o is mutated and queued with this method and the caller's callback.
                        PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                    }
                    else
                    {
                        endpage = true;
                        // The final log reports the running CombiCodeCount.
                        NLogger.LogSysInfo("分页查询逻辑处理完毕" + Method.ToString() + "组合代码总量" + CombiCodeCount, "");
                    }
                }

                // Only rows with ArbitStatus 'N' are delivered as snapshots. Other rows deliver
                // null with the same end flag, so the caller must accept null rows and still read
                // the end flag from them.
                if (rsp.ArbitStatus == 'N')
                {
                    @as?.Invoke(rg, endpage);
                }
                else
                {
                    @as?.Invoke(null, endpage);
                }
            };
            // The request filters by exchange and combination code.
            Req8106012 treq = new Req8106012();
            treq.RequestID = o.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = o.ExchangeType;
            treq.ArbitCode = o.ArbitCode;
            // The caller's RequestNum is sent unchanged, with no default page size.
            treq.RequestNum = o.RequestNum;
            treq.PositionStr = o.PositionStr;


            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8106012, ST.Rsp8106012>(treq, callback, -1, -1).Execute(T2Comm);
        }
        #endregion
        #region 查询交易员用户风险参数相关方法
        /// <summary>
        /// 查询交易员资金风控
        /// </summary>
        /// <param name="o"></param>
        /// <param name="as"></param>
        /// <returns></returns>
        public override int ReqQryOperatorLimit(ReqOperatorLimitQry o, Action<RspOperatorLimitQry, bool> @as)
        {
            // Each reply row becomes one RspOperatorLimitQry.
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // The cast assumes the reply is the Rsp8302400 type named in the RequestHelper
                // below.
                ST.Rsp8302400 rsp = obj as ST.Rsp8302400;
                // TraderId comes from the reply's DimId. TradeLimit is the threshold, and
                // EnanbleLimit is the threshold minus the warning value, so 100000 and 20000 give
                // 80000.
                RspOperatorLimitQry r = new RspOperatorLimitQry
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    TraderId=rsp.DimId,
                    TradeLimit= rsp.ThresholdValue,
                    EnanbleLimit =rsp.ThresholdValue- rsp.RiskWarnValue
                };

                // Called without a null check, so a non-null callback is required.
                @as(r,isEnd);
                
            };

            // The request fixes DimLevel, DimType and RiskQryFlag and takes DimId from the
            // caller's TraderId. No session fields from User are set.
            var treq = new Req8302400
            {
                RequestID = o.RequestID,
                DimLevel = 1,
                DimType = '3',
                DimId = o.TraderId,
                RiskQryFlag = '0'
            };

            // Returns the submit result; rows arrive later through the callback.
            return new RequestHelper<Req8302400, ST.Rsp8302400>(treq, callback, -1, -1).Execute(T2Comm);
           
        }
        #endregion
        #endregion
        #endregion
    }
}
