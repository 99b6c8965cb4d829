/*
 * Fills one T2 API response record from an unpacked reply. The caller passes an IT2UnPacker, and
 * Parser copies each named reply field into its matching property with one typed read per
 * property. RequestID is never assigned in Parser, so any value it holds is set outside this
 * method. Nothing is checked or converted beyond the unpacker's typed getters, so the object
 * mirrors the reply as it was read.
 */
using System;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp362015 : IApiRsp
    { 
        /// <summary>
        /// 请求编号[int]
        /// </summary>
        public int RequestID { get; set; } 

        /// <summary>
        /// 错误号[int]
        /// </summary>
        public int ErrorNo { get; set; } 

        /// <summary>
        /// 错误信息[text]
        /// </summary>
        public String ErrorInfo { get; set; } 

        /// <summary>
        /// 交易单元[text]
        /// </summary>
        public String TradeUnit { get; set; } 

        /// <summary>
        /// 营业部代码[int]
        /// </summary>
        public int BranchNo { get; set; } 

        /// <summary>
        /// 客户名称[text]
        /// </summary>
        public String ClientName { get; set; } 

        /// <summary>
        /// 客户属性[char]
        /// </summary>
        public char AssetProp { get; set; } 

        /// <summary>
        /// 证件类别[char]
        /// </summary>
        public char IdKind { get; set; } 

        /// <summary>
        /// 证件号码[text]
        /// </summary>
        public String IdNo { get; set; } 

        /// <summary>
        /// 客户电话[text]
        /// </summary>
        public String Telephone { get; set; } 

        /// <summary>
        /// 客户地址[text]
        /// </summary>
        public String Address { get; set; } 

        /// <summary>
        /// 修改量化账户口令[int]
        /// </summary>
        public int PasswordUpdate { get; set; } 

        /// <summary>
        /// 风险能力等级[int]
        /// </summary>
        public int WfriskLevel { get; set; } 

        /// <summary>
        /// 交易单元权限[text]
        /// </summary>
        public String UnitRight { get; set; } 

        /// <summary>
        /// 交易业务权限[text]
        /// </summary>
        public String PtbusinRight { get; set; } 

        /// <summary>
        /// 账户状态[char]
        /// </summary>
        public char PtunitStatus { get; set; } 

        /// <summary>
        /// 账户权益[money]
        /// </summary>
        public double WfacctRights { get; set; } 

        /// <summary>
        /// 账户类型名称[text]
        /// </summary>
        public String FareKindStr { get; set; } 

        /// <summary>
        /// 量化账户状态[char]
        /// </summary>
        public char WfacctStatus { get; set; } 

        /// <summary>
        /// 开户日期[int]
        /// </summary>
        public int OpenDate { get; set; } 

        /// <summary>
        /// 限制原因描述[text]
        /// </summary>
        public String Remark { get; set; } 

        /// <summary>
        /// 交易预警是否开启[char]
        /// </summary>
        public char WarnlineAllow { get; set; } 

        /// <summary>
        /// 当前风险等级[long]
        /// </summary>
        public int RoomCode { get; set; } 

        /// <summary>
        /// 客户组产品易账户[text]
        /// </summary>
        public String PtinvestAccount { get; set; } 

        /// <summary>
        /// 履约担保物价值折算[money]
        /// </summary>
        public double AssurescaleValue3 { get; set; } 

        /// <summary>
        /// 折算履约保障物价值[money]
        /// </summary>
        public double AssurescaleValue4 { get; set; } 

        /// <summary>
        /// 可用余额[money]
        /// </summary>
        public double EnableBalance { get; set; } 

        /// <summary>
        /// 当前余额[money]
        /// </summary>
        public double CurrentBalance { get; set; } 

        /// <summary>
        /// 解析响应报文，将返回值解析为结构体字段
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">T2数据包封装类，可为null</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        { 
            // Parser never branches on ErrorNo, so every data property below is read the same way
            // whether or not an error number came back. Callers must inspect ErrorNo and ErrorInfo
            // themselves before trusting the data fields.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // Each text read passes an empty string as its second argument. Integer and money
            // reads pass zero there.
            TradeUnit = unPacker.GetStr("trade_unit", "");
            BranchNo = unPacker.GetInt("branch_no", 0);
            ClientName = unPacker.GetStr("client_name", "");
            // Character reads pass a single space as the second argument. When a flag such as
            // AssetProp, IdKind or an account status looks unset, compare it with ' ', not with
            // '\0'.
            AssetProp = unPacker.GetChar("asset_prop", ' ');
            IdKind = unPacker.GetChar("id_kind", ' ');
            IdNo = unPacker.GetStr("id_no", "");
            Telephone = unPacker.GetStr("telephone", "");
            Address = unPacker.GetStr("address", "");
            // PasswordUpdate and WfriskLevel are kept as the raw integers from the reply. No
            // mapping to named levels or flags happens here.
            PasswordUpdate = unPacker.GetInt("password_update", 0);
            WfriskLevel = unPacker.GetInt("wfrisk_level", 0);
            UnitRight = unPacker.GetStr("unit_right", "");
            PtbusinRight = unPacker.GetStr("ptbusin_right", "");
            PtunitStatus = unPacker.GetChar("ptunit_status", ' ');
            // Money fields are stored as double, so amounts such as WfacctRights carry binary
            // floating-point rounding. For example, 0.1 + 0.2 is not exactly 0.3, so sums or
            // comparisons of these values need a tolerance.
            WfacctRights = unPacker.GetDouble("wfacct_rights", 0);
            FareKindStr = unPacker.GetStr("fare_kind_str", "");
            WfacctStatus = unPacker.GetChar("wfacct_status", ' ');
            // OpenDate is read as a plain int, with no date parsing or range check in this method.
            OpenDate = unPacker.GetInt("open_date", 0);
            Remark = unPacker.GetStr("remark", "");
            WarnlineAllow = unPacker.GetChar("warnline_allow", ' ');
            // RoomCode is read with the integer getter and stored in an int property.
            RoomCode = unPacker.GetInt("room_code", 0);
            PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
            AssurescaleValue3 = unPacker.GetDouble("assurescale_value3", 0);
            AssurescaleValue4 = unPacker.GetDouble("assurescale_value4", 0);
            // EnableBalance and CurrentBalance are read independently, and Parser does not relate
            // one to the other. Any check between them, such as available not exceeding current,
            // has to happen in the caller.
            EnableBalance = unPacker.GetDouble("enable_balance", 0);
            CurrentBalance = unPacker.GetDouble("current_balance", 0);
        }
    }  
}
