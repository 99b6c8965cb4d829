/*
 * Plain data holders for the request and response records of an exchange trading interface. They
 * cover login, password change, orders and their cancellation, option exercise, locks, quote
 * requests, combination actions, and volume and position queries. None has behavior: each class is
 * a set of public auto-properties with no validation, so a new instance holds null strings, zero
 * numbers and '\0' chars until a caller fills it. Most Req classes sit beside a Rsp class whose
 * properties repeat every request property and add account, identifier, status or time fields.
 * Every char property carries MarshalAs U2 on both its getter return and its setter parameter,
 * which is why this using directive is needed.
 */
using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Login result record that only receives values. The session number here is an int, the same
    /// type as the SessionID carried by the order, cancel and exercise records below, so a
    /// maintainer can compare them by value. Nothing in the class links them. All time values,
    /// including the per-exchange clock readings, are bare ints with no conversion, so any
    /// formatting or time arithmetic is left to the reader of the record. The MAC and IP strings
    /// are stored exactly as given.
    /// </summary>
    public class TALBERIARspUserLoginField
    {
        //  分支机构代码
        public int BranchID { get; set; }
        //  资金账户代码
        public string AccountID { get; set; }
        //  用户姓名
        public string UserName { get; set; }
        //  交易日
        public int TradingDay { get; set; }
        //  上一交易日
        public int PreTradingDay { get; set; }
        //  确认标志
        public char BillConfirmFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  会话编号
        public int SessionID { get; set; }
        //  用户端产品类型
        public char UserApplicationType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  用户端产品信息
        public string UserApplicationInfo { get; set; }
        //  风险等级
        public string RiskLevel { get; set; }
        //  Mac地址
        public string LastMacAddress { get; set; }
        //  IP地址
        public string LastIPAddress { get; set; }
        //  最后登陆时间
        public int LastLoginTime { get; set; }
        //  郑州商品交易所时间
        public int CZCETime { get; set; }
        //  大连商品交易所时间
        public int DCETime { get; set; }
        //  上海期货交易所时间
        public int SHFETime { get; set; }
        //  中国金融期货交易所时间
        public int CFFEXTime { get; set; }
        //  上海国际能源交换中心时间
        public int INETime { get; set; }
    }

    /// <summary>
    /// Carries the current and the new password side by side as plain strings, with a one-char
    /// password type that is marshaled as an unsigned 16-bit value. Nothing compares the two
    /// passwords or checks their length or emptiness. Because both values sit in ordinary managed
    /// strings, they stay in memory for as long as the instance is reachable.
    /// </summary>
    public class TALBERIAReqUserPasswordUpdateField
    {
        //  密码类型
        public char PasswordType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  用户密码
        public string Password { get; set; }
        //  用户新密码
        public string NewPassword { get; set; }
    }

    /// <summary>
    /// Has no members at all, so a response of this type can only signal that the password update
    /// answer arrived; it carries no status or account data.
    /// </summary>
    public class TALBERIARspUserPasswordUpdateField { }

    /// <summary>
    /// Order request. Price, volume, minimum volume and stop price are doubles, so whole lot counts
    /// are held exactly. For example, a volume of 5 is stored as 5.0, and comparing it with the int
    /// 5 gives true after the int is widened. OrderCommand is an int while the direction, offset,
    /// hedge and swap flags are single chars. If a new char flag is added, it should carry both U2
    /// attributes as the existing ones do.
    /// </summary>
    public class TALBERIAReqOrderInsertField
    {
        //  报单引用
        public string OrderRef { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        // 合约代码
        public string InstrumentID { get; set; }
        //  买卖方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单价格
        public double OrderPrice { get; set; }
        //  报单数量
        public double OrderVolume { get; set; }
        //  报单类型
        public int OrderCommand { get; set; }
        //  最小成交量
        public double MinVolume { get; set; }
        //  止损价
        public double SpringPrice { get; set; }
        //  互换单标志
        public char SwapOrderFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  组合序号
        public string CombPositionID { get; set; }
    }

    /// <summary>
    /// Order response. It repeats every property of the order request, so its fields can be read
    /// against the request that produced it. It adds the account, two separate string order
    /// numbers, session number, status char, insert time, and exchange trader code. OrderSysID and
    /// BrokerOrderID are independent properties; setting one does not fill the other.
    /// </summary>
    public class TALBERIARspOrderInsertField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  报单编号
        public string OrderSysID { get; set; }
        //  报单编号
        public string BrokerOrderID { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  报单引用
        public string OrderRef { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  买卖方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  组合投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单价格
        public double OrderPrice { get; set; }
        //  报单数量
        public double OrderVolume { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单类型
        public int OrderCommand { get; set; }
        //  委托时间
        public int InsertTime { get; set; }
        //  最小成交量
        public double MinVolume { get; set; }
        //  止损价
        public double SpringPrice { get; set; }
        //  互换单标志
        public char SwapOrderFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  交易所交易员代码
        public string ExchangeAccountID { get; set; }
        //  组合序号
        public string CombPositionID { get; set; }
    }

    /// <summary>
    /// Cancel request. It carries both the order's system number and its session-plus-reference
    /// pair, alongside its own cancel reference. The class marks none of them as required, so an
    /// instance with only some of them set is still valid to construct.
    /// </summary>
    public class TALBERIAReqOrderActionField
    {
        //  报单编号
        public string OrderSysID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  报单引用
        public string OrderRef { get; set; }
        //  撤单编号
        public string OrderActionRef { get; set; }
    }

    /// <summary>
    /// Cancel response. It repeats all five cancel-request properties and adds the account, a
    /// status char and an insert time, so the cancel reference can be matched back to the request
    /// that carried it.
    /// </summary>
    public class TALBERIARspOrderActionField
    { 
        //  资金账户代码
        public string AccountID { get; set; }
        //  报单编号
        public string OrderSysID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  报单引用
        public string OrderRef { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  委托时间
        public int InsertTime { get; set; }
        //  撤单编号
        public string OrderActionRef { get; set; }
    }

    /// <summary>
    /// Exercise request. It mirrors the order request's exchange, instrument, volume, hedge and
    /// offset fields but has no price, and it adds an exercise type char. The volume is again a
    /// double.
    /// </summary>
    public class TALBERIAReqExerciseOrderInsertField
    {
        //  行权引用
        public string ExerciseRef { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  报单数量
        public double OrderVolume { get; set; }
        //  行权类型
        public char ExerciseType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// Exercise response. It repeats all seven request properties and adds the account, session
    /// number, exercise system number, status char and insert time. The properties are in a
    /// different order from the request, which matters only to code that relies on declaration
    /// order.
    /// </summary>
    public class TALBERIARspExerciseOrderInsertField
    {   
        //  资金账户代码
        public string AccountID { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  行权报单编号
        public string ExerciseOrderSysID { get; set; }
        //  行权引用
        public string ExerciseRef { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  报单数量
        public double OrderVolume { get; set; }
        //  行权类型
        public char ExerciseType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  委托时间
        public int InsertTime { get; set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// Request to cancel an exercise. Like the order cancel, it holds both the system number and
    /// the exercise reference together with the session number. The action reference is a string,
    /// as in the order cancel request.
    /// </summary>
    public class TALBERIAReqExerciseOrderActionField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  行权报单编号
        public string ExerciseOrderSysID { get; set; }
        //  行权引用
        public string ExerciseRef { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  撤单交易员代码
        public string ExecOrderActionRef { get; set; }
    }

    /// <summary>
    /// Exercise cancel response. It repeats all five request properties and adds only the account
    /// and a status char. Unlike the order cancel response, it carries no insert time.
    /// </summary>
    public class TALBERIARspExerciseOrderActionField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  行权报单编号
        public string ExerciseOrderSysID { get; set; }
        //  行权引用
        public string ExerciseRef { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  撤单交易员代码
        public string ExecOrderActionRef { get; set; }
    }

    /// <summary>
    /// Lock request keyed by exchange, underlying instrument and a lock type char, with a double
    /// volume.
    /// </summary>
    public class TALBERIAReqLockInsertField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  锁定类型
        public char LockType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  锁定数量
        public double OrderVolume { get; set; }
    }

    /// <summary>
    /// Lock response. It repeats the four request properties and adds the account, a lock system
    /// number, a separate underlying account string, a status char and an insert time.
    /// </summary>
    public class TALBERIARspLockInsertField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  锁定编号
        public string LockOrderSysID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  锁定类型
        public char LockType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  锁定数量
        public double OrderVolume { get; set; }
        //  标的资金账户代码
        public string UnderlyingAccountID { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  委托时间
        public int InsertTime { get; set; }
    }

    /// <summary>
    /// Quote request holding only an exchange and an instrument. It has the same shape as the
    /// exercise volume and position queries below.
    /// </summary>
    public class TALBERIAReqForQuoteInsertField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
    }

    /// <summary>
    /// Quote response. It adds only the account and a status char to the two request properties;
    /// there is no system number or time.
    /// </summary>
    public class TALBERIARspForQuoteInsertField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// Combination action request. It holds two distinct direction chars, CombDirection and
    /// Direction, which are set independently. Swapping them compiles without error because both
    /// are plain char properties.
    /// </summary>
    public class TALBERIAReqCombActionInsertField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  组合代码
        public string CombStrategyID { get; set; }
        //  组合序号
        public string CombPositionID { get; set; }
        //  买卖方向
        public char CombDirection { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  组合数量
        public double OrderVolume { get; set; }
        // 投保
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  组合动作方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// Combination action response. It repeats all eight request properties, including both
    /// direction chars, and adds the account, a combination system number, a status char and an
    /// insert time.
    /// </summary>
    public class TALBERIARspCombActionInsertField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  组合操作报单编号
        public string CombOrderSysID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  组合代码
        public string CombStrategyID { get; set; }
        //  组合序号
        public string CombPositionID { get; set; }
        //  买卖方向
        public char CombDirection { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  组合数量
        public double OrderVolume { get; set; }
        //  投资机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        // 委托时间
        public int InsertTime { get; set; }
        //  组合动作方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// Maximum volume query. It takes the order request's pricing and flag fields but no volume,
    /// minimum volume, stop price or swap flag. The answer itself is the volume being asked for.
    /// </summary>
    public class TALBERIAReqQueryMaxOrderVolumeField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  报单类型
        public int OrderCommand { get; set; }
        //  买卖方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单价格
        public double OrderPrice { get; set; }
        //  组合序号
        public string CombPositionID { get; set; }
    }

    /// <summary>
    /// Answer to the maximum volume query. It echoes all eight query properties and adds the
    /// account plus two doubles, the maximum volume and its unit. The class keeps no relation
    /// between those two numbers.
    /// </summary>
    public class TALBERIARspQueryMaxOrderVolumeField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  最大下单数量
        public double MaxOrderVolume { get; set; }
        //  最大下单数量单位
        public double MaxOrderVolumeUnit { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  报单类型
        public int OrderCommand { get; set; }
        //  买卖方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单价格
        public double OrderPrice { get; set; }
        //  组合序号
        public string CombPositionID { get; set; }
    }

    /// <summary>
    /// Lock volume query keyed by exchange, underlying instrument and lock type; it has no volume
    /// field.
    /// </summary>
    public class TALBERIAReqQryLockVolumeField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  锁定类型
        public char LockType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// Lock volume answer. It echoes the three query keys and adds the account and a double
    /// available volume.
    /// </summary>
    public class TALBERIARspQryLockVolumeField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  锁定类型
        public char LockType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  可用数量
        public double AvailablePositionVolume { get; set; }
    }

    /// <summary>
    /// Exercise volume query holding only an exchange and an instrument.
    /// </summary>
    public class TALBERIAReqQueryExerciseVolumeField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
    }

    /// <summary>
    /// Exercise volume answer. It adds the account and a double unit to the two query keys; unlike
    /// the order volume answer, it has no separate maximum volume.
    /// </summary>
    public class TALBERIARspQueryExerciseVolumeField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  最大行权数量单位
        public double MaxOrderVolumeUnit { get; set; }
        //  交易所
        public string ExchangeID { get; set; }  
        //  合约代码
        public string InstrumentID { get; set; }
    }

    /// <summary>
    /// Position query that filters only by exchange and instrument strings. When a string is left
    /// unset it stays null, because nothing here assigns a default.
    /// </summary>
    public class TALBERIAReqQryPositionField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
    }
}
