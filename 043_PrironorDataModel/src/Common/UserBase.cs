/*
 * Holds one account's login session data, local settings and a display name for data binding. An
 * instance is built either empty or from a login response, whose fields are copied and the rest
 * filled with fixed defaults. Remark and BusiName are linked: setting Remark recomputes the
 * display name and raises a change notice, and the BusiName getter always recomputes through the
 * virtual GetBusiName, which subclasses override. A list of fund account strings and an auto-reset
 * event let callers record accounts and block until another thread calls SetEvent.
 */
using System.Collections.Generic;
using System.Linq;
using HSUCF.WPF.Core;
using Prironor.DataModel.Rsponse;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Threading;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Lets XmlSerializer write and read SubUserBase objects where the declared type is UserBase.
    /// </summary>
    [XmlInclude(typeof(SubUserBase))]
    public class UserBase : ViewModelBase
    {
        #region 基础属性 登陆返回

        /// <summary>
        /// 管理员标志
        /// </summary>
        public string Administrator { get; set; }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 交易员
        /// </summary>
        public string TraderID { get; set; }

        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string BrokerID { get; set; }

        /// <summary>
        /// 用户代码
        /// </summary>
        public string AccountID{ get; set; }

        /// <summary>
        /// 账户名称
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get
            { return GetValue(() => Remark); }
            set
            {
                SetValue(() => Remark, value);
                // Passing the recomputed name through the BusiName setter raises its change notice
                // only when the text differs from the last stored name, so bound views refresh
                // after a remark edit.
                BusiName = GetBusiName();
            }
        }
        /// <summary>
        /// 账户状态
        /// </summary>
        public char AccountStatus{ get; set; }

        /// <summary>
        /// 登录口令
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 委托方式 
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点
        /// </summary>
        public string FrontAddress { get; set; }

        /// <summary>
        /// 系统状态 O：正常
        /// </summary>
        public char SysStatus { get; set; }

        /// <summary>
        /// 子系统代码
        /// </summary>
        public int SubsysId { get; set; }

        /// <summary>
        /// 操作营业部号
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 营业部编号 专为UF1.0-融资融券风险度查询使用
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 资金账号资产属性 0:普通 1:机构 2:回报 3:IB 4:个人DMA 5:财富 6:自有 7:专用 9:结算服务账户 A:实盘虚拟出金 B:模拟虚拟出金 E:海外
        /// </summary>
        public char AssetProp { get; set; }


        public char RoleType { get; set; }

        public int InitDate { get; set; }
        public int CurrTime { get; set; }
        public int LastDate { get; set; }

        public string UserToken { get; set; }

        public int SessionID { get; set; }
        public string MaxOrderRef { get; set; }

        /// <summary>
        /// API链接的IP
        /// </summary>
        public string ServiceConfigIP { get; set; }
        #endregion

        #region 本地属性
        /// <summary>
        /// Chooses the prefix in GetBusiName; changing it raises no notice for BusiName.
        /// </summary>
        public BusiType BusiType { get; set; }

        /// <summary>
        /// 系统类型
        /// </summary>
        public SystemType SysType { get; set; }
        public SysAction SysAction { get; set; }
        protected string busiName;
        public string BusiName
        {
            get
            {
                // The getter ignores the busiName field and rebuilds the name on every read. The
                // field only serves the setter's change check.
                return GetBusiName();
            }
            set
            {
                // An equal value is dropped without a notification.
                if (busiName != value)
                {
                    busiName = value;
                    OnPropertyChanged("BusiName");
                }
            }
        }

        public UserStatus Stauts { get; set; }
        public char AccessPlatType { get; set; }

        public bool TabconfirmFlag { get; set; }

        /// <summary>
        /// 资金账户信息--召回无合同数据
        /// 支持2002版本时使用
        /// </summary>
        private List<string> _fundAccountInfo;
        public void SetFundAccountInfo(string fundAccount)
        {
            // An entry is added only if no equal entry is present, so each non-null account string
            // appears at most once.
            if (_fundAccountInfo.FirstOrDefault(x => x == fundAccount) == null)
                _fundAccountInfo.Add(fundAccount);
        }

        public List<string> GetFundAccountInfo()
        {
            // Hands out the list instance this object holds, so changes made by the caller show up
            // here too.
            return _fundAccountInfo;
        }

        public bool IsCheck
        {
            get
            { return GetValue(() => IsCheck); }
            set
            { SetValue(() => IsCheck, value); }
        }

        public bool IsTradeCalc { get; set; }

        /// <summary>
        /// UF2.0配置列表使用,用于服务器标志key
        /// </summary>
        public string ServerKey { get; set; }

        /// <summary>
        /// 测试连接时，服务器唯一标识key
        /// </summary>
        public string ServerMapKey { get; set; }

        /// <summary>
        /// API连接成功后，连接标志
        /// </summary>
        public string ApiMapKey { get{ return AccountID + ServerKey; } }

        /// <summary>
        /// O- 输入内容 C- 密码 B- 可替代密码 P- 可做响应密码
        /// </summary>
        public char InputContent { get; set; }

        /// <summary>
        /// 密码类型 D-交易密码 H-通讯密码 Z-资金密码
        /// </summary>
        public char PasswordType { get; set; }

        public int SysnodeId { get; set; }

        public bool IsServerChanged { get; set; }

        #endregion

        /// <summary>
        /// The list and the event are created here and in the response constructor. The event
        /// starts unsignaled, so WaitEvent blocks until SetEvent or the timeout.
        /// </summary>
        public UserBase()
        {
            _fundAccountInfo = new List<string>();
            theEvent = new AutoResetEvent(false);
            this.SysAction = SysAction.Default;
            IsServerChanged = false;
        }

        /// <summary>
        /// rsp must not be null; the first field read throws otherwise. Several fields are renamed
        /// on the way in: AccountContent becomes AccountID, SessionNo becomes SessionID, OpStation
        /// becomes FrontAddress and BranchNo becomes OpBranchNo.
        /// </summary>
        public UserBase(RspLogin rsp)
        {
            _fundAccountInfo = new List<string>();
            theEvent = new AutoResetEvent(false);

            InitDate = rsp.InitDate;
            OpEntrustWay = rsp.OpEntrustWay;
            AccountName = rsp.AccountName;

            AccountID = rsp.AccountContent;
            AccountStatus = rsp.AccountStatus;
            RoleType = rsp.RoleType;
            SysStatus = rsp.SysStatus;
            UserToken = rsp.UserToken;
            SessionID = rsp.SessionNo;
            MaxOrderRef = rsp.MaxOrderRef;
            FrontAddress = rsp.OpStation;
            OpBranchNo = rsp.BranchNo;
            // These defaults hold until a caller assigns real values. With AssetProp '-',
            // IsOverSeaAccount returns false.
            AssetProp = '-';
            AccessPlatType = '\0';
            BrokerID = "";
            SubsysId = -1;
            this.SysAction = SysAction.Default;
        }

        /// <summary>
        /// An AutoResetEvent releases one waiter per Set and then resets itself.
        /// </summary>
        private AutoResetEvent theEvent;
        public void WaitEvent(int millisecondsTimeout)
        {
            // The result of WaitOne is discarded, so the caller cannot tell a signal from a
            // timeout.
            theEvent.WaitOne(millisecondsTimeout);
        }

        /// <summary>
        /// 是否海外账户
        /// </summary>
        /// <returns></returns>
        public bool IsOverSeaAccount()
        {
            // Only asset property 'E' counts as overseas.
            return AssetProp == 'E';
        }

        /// <summary>
        /// 返回业务显示名称
        /// 子类可重写
        /// </summary>
        /// <returns></returns>
        public virtual string GetBusiName()
        {
            // Remark is used unless it is null or whitespace. With AccountID "1001", AccountName
            // "Demo", an empty Remark and a BusiType outside the three listed, the result is
            // "1001(Demo)". With BusiFutu it becomes the comm_futu resource text, then
            // "-1001(Demo)".
            string name = string.IsNullOrWhiteSpace(Remark) ? AccountName : Remark;
            if (BusiType.BusiFutu == BusiType)
                return string.Format("{0}-{1}({2})", ResourceHelper.LoadString("comm_futu"), AccountID, name);
            else if (BusiType.BusiSecu == BusiType)
                return string.Format("{0}-{1}({2})", ResourceHelper.LoadString("comm_secu"), AccountID, name);
            else if (BusiType.BusiSopt == BusiType)
                return string.Format("{0}-{1}({2})", ResourceHelper.LoadString("comm_sopt"), AccountID, name);
            else
                return string.Format("{0}({1})", AccountID, name);

        }

        public void SetEvent()
        {
            // Wakes one thread blocked in WaitEvent. If no thread is waiting, the signal stays set
            // until the next wait.
            theEvent.Set();
        }
    }

    public class SubUserBase : UserBase
    {
        public override string GetBusiName()
        {
            // Ignores BusiType and uses a dash format. For example, AccountID "1001" with
            // AccountName "Demo" and a blank Remark gives "1001-Demo".
            if (string.IsNullOrWhiteSpace(Remark))
                return AccountID + "-" + AccountName;
            else
                return AccountID + "-" + Remark;

        }
    }

    public class VirtualUserBase : UserBase
    {
        public override string GetBusiName()
        {
            // Shows only the account name, without ID, prefix or remark.
            return AccountName;
        }
    }
}
