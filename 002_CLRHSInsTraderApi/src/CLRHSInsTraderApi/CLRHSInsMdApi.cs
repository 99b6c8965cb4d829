using System.Security;

namespace CLRHSInsTraderApi
{
    /// <summary>
    /// 行权委托响应包
    /// </summary>
    public class TALBERIAInsRspExerciseOrderInsertField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托代码
        /// </summary>
        public string BrokerOrderID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托编号
        /// </summary>
        public string ExerciseOrderSysID
        {
            get;
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID
        {
            // The session under which the exercise was placed. Keep it, because a later cancel
            // identifies the order by SessionID plus ExerciseRef.
            get;
            set;
        }

        /// <summary>
        /// 用户自定义域
        /// </summary>
        public string ExerciseRef
        {
            // Caller-chosen reference, echoed back so the response can be matched to the request
            // that placed it.
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double OrderVolume
        {
            // Quantities are carried as double throughout these packets, even though they count
            // whole units.
            get;
            set;
        }

        /// <summary>
        /// 行权类型
        /// </summary>
        public sbyte ExerciseType
        {
            get;
            set;
        }

        /// <summary>
        /// 备兑类型
        /// </summary>
        public sbyte HedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public sbyte OrderStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 委托时间，自1970年开始的毫秒数，utc时间
        /// </summary>
        public int InsertTime
        {
            // Read this as milliseconds since 1970 in UTC, not local time. Convert with the UTC
            // epoch before display.
            get;
            set;
        }

        /// <summary>
        /// 开平标志,期权自平仓使用
        /// </summary>
        public sbyte OffsetFlag
        {
            // Used only for option self-close. Other exercises leave it at its default.
            get;
            set;
        }
    }

    /// <summary>
    /// 行权撤单请求包
    /// </summary>
    public class TALBERIAInsReqExerciseOrderActionField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托代码
        /// </summary>
        public string BrokerOrderID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托编号
        /// </summary>
        public string ExerciseOrderSysID
        {
            // The exchange-side number taken from the exercise response; it identifies the order
            // to cancel.
            get;
            set;
        }

        /// <summary>
        /// 用户自定义域
        /// </summary>
        public string ExerciseRef
        {
            get;
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID
        {
            // Pair this with ExerciseRef: the reference is only unique within the session that
            // placed the exercise.
            get;
            set;
        }

        /// <summary>
        /// 撤单用户自定义域
        /// </summary>
        public string ExecOrderActionRef
        {
            // A separate caller reference for the cancel itself, distinct from ExerciseRef, so the
            // cancel response can be matched to this request.
            get;
            set;
        }
 
    }

  
    /// <summary>
    /// 行权撤单响应包
    /// </summary>
    public class TALBERIAInsRspExerciseOrderActionField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托代码
        /// </summary>
        public string BrokerOrderID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托编号
        /// </summary>
        public string ExerciseOrderSysID
        {
            get;
            set;
        }

        /// <summary>
        /// 用户自定义域
        /// </summary>
        public string ExerciseRef
        {
            get;
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public sbyte OrderStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 撤单用户自定义域
        /// </summary>
        public string ExecOrderActionRef
        {
            get;
            set;
        }
 
    }

    /// <summary>
    /// 锁定股份查询请求包
    /// </summary>
    public class TALBERIAInsReqQueryLockVolumeField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get;
            set;
        }

        /// <summary>
        /// 锁定类型
        /// </summary>
        public sbyte LockType
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 锁定股份查询响应包
    /// </summary>
    public class TALBERIAInsRspQueryLockVolumeField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get;
            set;
        }

        /// <summary>
        /// 锁定类型
        /// </summary>
        public sbyte LockType
        {
            get;
            set;
        }

        /// <summary>
        /// 可锁定数量
        /// </summary>
        public double AvailablePositionVolume
        {
            // This is the quantity still available to lock. Size a lock request's OrderVolume
            // against it.
            get;
            set;
        }

    }

    /// <summary>
    /// 锁定股份请求包
    /// </summary>
    public class TALBERIAInsReqLockInsertField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 用户自定义域
        /// </summary>
        public string LockRef
        {
            // Caller-chosen reference, echoed back in the lock response.
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get;
            set;
        }

        /// <summary>
        /// 锁定类型
        /// </summary>
        public sbyte LockType
        {
            get;
            set;
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double OrderVolume
        {
            // The quantity to lock. Keep it within AvailablePositionVolume from the lock-volume
            // query.
            get;
            set;
        }

    }


    /// <summary>
    /// 锁定股份响应包
    /// </summary>
    public class TALBERIAInsRspLockInsertField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托编号
        /// </summary>
        public string LockOrderSysID
        {
            get;
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID
        {
            get;
            set;
        }

        /// <summary>
        /// 用户自定义域
        /// </summary>
        public string LockRef
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get;
            set;
        }

        /// <summary>
        /// 锁定类型
        /// </summary>
        public sbyte LockType
        {
            get;
            set;
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double OrderVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 标的资金账户
        /// </summary>
        public string UnderlyingAccountID
        {
            // The account on the underlying side, which may differ from AccountID, the option fund
            // account.
            get;
            set;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public sbyte OrderStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 委托时间，自1970年开始的毫秒数，utc时间
        /// </summary>
        public int InsertTime
        {
            // Same clock as the exercise response: milliseconds since 1970, UTC.
            get;
            set;
        }
    }

    /// <summary>
    /// 组合持仓查询请求包
    /// </summary>
    public class TALBERIAInsReqQryCombVolumeField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合策略ID
        /// </summary>
        public string CombStrategyID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合持仓ID
        /// </summary>
        public string CombPositionID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合方向
        /// </summary>
        public sbyte CombDirection
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 组合持仓查询响应包
    /// </summary>
    public class TALBERIAInsRspQryCombVolumeField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合策略ID
        /// </summary>
        public string CombStrategyID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合持仓ID
        /// </summary>
        public string CombPositionID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合方向
        /// </summary>
        public sbyte CombDirection
        {
            get;
            set;
        }

        /// <summary>
        /// 最大可委托份数,*10000
        /// </summary>
        public double MaxOrderVolumeUnit
        {
            // The value is scaled by 10000, so a maximum of 3 combination units arrives as 30000;
            // divide by 10000 before comparing it with OrderVolume in a combination request.
            get;
            set;
        }

    }

    /// <summary>
    /// 组合操作委托录入请求包
    /// </summary>
    public class TALBERIAInsReqCombActionInsertField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合委托引用
        /// </summary>
        public string ComOrderRef
        {
            // Caller-chosen reference, echoed back as ComOrderRef in the response.
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合策略ID
        /// </summary>
        public string CombStrategyID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合持仓ID
        /// </summary>
        public string CombPositionID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合方向
        /// </summary>
        public sbyte CombDirection
        {
            get;
            set;
        }

        /// <summary>
        /// 委托份数
        /// </summary>
        public double OrderVolume
        {
            // Counted in combination units, not scaled. This differs from MaxOrderVolumeUnit in
            // the query response, which is multiplied by 10000.
            get;
            set;
        }

        /// <summary>
        /// 备兑类型
        /// </summary>
        public sbyte HedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 组合委托方向
        /// </summary>
        public sbyte Direction
        {
            get;
            set;
        }

        /// <summary>
        /// 第二备兑类型
        /// </summary>
        public sbyte SecondHedgeType
        {
            // A combination has two legs; this covered type applies to the second leg, and
            // HedgeType applies to the first.
            get;
            set;
        }

    }

    /// <summary>
    /// 组合操作委托录入响应包
    /// </summary>
    public class TALBERIAInsRspCombActionInsertField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合委托引用
        /// </summary>
        public string ComOrderRef
        {
            get;
            set;
        }

        /// <summary>
        /// 组合委托编号
        /// </summary>
        public string CombOrderSysID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合策略ID
        /// </summary>
        public string CombStrategyID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合持仓ID
        /// </summary>
        public string CombPositionID
        {
            get;
            set;
        }

        /// <summary>
        /// 组合方向
        /// </summary>
        public sbyte CombDirection
        {
            get;
            set;
        }

        /// <summary>
        /// 委托份数
        /// </summary>
        public double OrderVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 备兑类型
        /// </summary>
        public sbyte HedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public sbyte OrderStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 委托时间，自1970年开始的毫秒数，utc时间
        /// </summary>
        public int InsertTime
        {
            // Same clock as the other responses: milliseconds since 1970, UTC.
            get;
            set;
        }

        /// <summary>
        /// 组合委托方向
        /// </summary>
        public sbyte Direction
        {
            get;
            set;
        }

        /// <summary>
        /// 第二备兑类型
        /// </summary>
        public sbyte SecondHedgeType
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 询价录入请求包
    /// </summary>
    public class TALBERIAInsReqForQuoteInsertField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 询价录入响应包
    /// </summary>
    public class TALBERIAInsRspForQuoteInsertField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public sbyte OrderStatus
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 报价录入请求包
    /// </summary>
    public class TALBERIAInsReqQuoteInsertField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价开平标志
        /// </summary>
        public sbyte BidOffsetFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价备兑类型
        /// </summary>
        public sbyte BidHedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价价格
        /// </summary>
        public double BidOrderPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价数量
        /// </summary>
        public double BidOrderVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价引用
        /// </summary>
        public string BidOrderRef
        {
            // Each side of a two-sided quote carries its own reference, so the bid and ask legs
            // can be tracked separately.
            get;
            set;
        }

        /// <summary>
        /// 卖报价开平标志
        /// </summary>
        public sbyte AskOffsetFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 卖报价备兑类型
        /// </summary>
        public sbyte AskHedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 卖报价价格
        /// </summary>
        public double AskOrderPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 卖报价数量
        /// </summary>
        public double AskOrderVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 卖报价引用
        /// </summary>
        public string AskOrderRef
        {
            // The ask leg's own reference, separate from BidOrderRef and QuoteRef.
            get;
            set;
        }

        /// <summary>
        /// 询价编号
        /// </summary>
        public string ForQuoteSysID
        {
            // Links the quote to an earlier quote request. It is copied back in the response so
            // the two can be matched.
            get;
            set;
        }

        /// <summary>
        /// 用户自定义域
        /// </summary>
        public string QuoteRef
        {
            get;
            set;
        }

        /// <summary>
        /// 上证所报价标识
        /// </summary>
        public sbyte TopOrderType
        {
            // This flag marks a quote under the Shanghai exchange's quoting rules. It is echoed
            // back in the quote response.
            get;
            set;
        }

        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteSysID
        {
            // Carries the quote number. Cancelling a quote with the quote action request needs
            // this value, together with SessionID and QuoteRef.
            get;
            set;
        }

    }

    /// <summary>
    /// 报价录入响应包
    /// </summary>
    public class TALBERIAInsRspQuoteInsertField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价开平标志
        /// </summary>
        public sbyte BidOffsetFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价备兑类型
        /// </summary>
        public sbyte BidHedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价价格
        /// </summary>
        public double BidOrderPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价数量
        /// </summary>
        public double BidOrderVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 买报价引用
        /// </summary>
        public string BidOrderRef
        {
            get;
            set;
        }

        /// <summary>
        /// 卖报价开平标志
        /// </summary>
        public sbyte AskOffsetFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 卖报价备兑类型
        /// </summary>
        public sbyte AskHedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 卖报价价格
        /// </summary>
        public double AskOrderPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 卖报价数量
        /// </summary>
        public double AskOrderVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 卖报价引用
        /// </summary>
        public string AskOrderRef
        {
            get;
            set;
        }

        /// <summary>
        /// 询价编号
        /// </summary>
        public string ForQuoteSysID
        {
            get;
            set;
        }

        /// <summary>
        /// 用户自定义域
        /// </summary>
        public string QuoteRef
        {
            get;
            set;
        }

        /// <summary>
        /// 经纪公司编号
        /// </summary>
        public string QuoteBrokerID
        {
            get;
            set;
        }

        /// <summary>
        /// 买单委托编号
        /// </summary>
        public string BidOrderSysID
        {
            // The exchange number of the bid leg as an individual order.
            get;
            set;
        }

        /// <summary>
        /// 卖单委托编号
        /// </summary>
        public string AskOrderSysID
        {
            // The exchange number of the ask leg as an individual order.
            get;
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托时间，自1970年开始的毫秒数，utc时间
        /// </summary>
        public int InsertTime
        {
            // Milliseconds since 1970, UTC, matching the other order responses.
            get;
            set;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public sbyte OrderStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 上证所报价标识
        /// </summary>
        public sbyte TopOrderType
        {
            get;
            set;
        }

        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteSysID
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 报价操作请求包
    /// </summary>
    public class TALBERIAInsReqQuoteActionField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteSysID
        {
            // Together with SessionID and QuoteRef, this identifies which quote the action
            // targets.
            get;
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID
        {
            // The session number from the quote response. Combined with QuoteRef, it identifies a
            // quote when QuoteSysID is not yet known.
            get;
            set;
        }

        /// <summary>
        /// 用户自定义域
        /// </summary>
        public string QuoteRef
        {
            get;
            set;
        }

        /// <summary>
        /// 撤单用户自定义域
        /// </summary>
        public string QuoteActionRef
        {
            // The caller's reference for the cancel itself, separate from QuoteRef.
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 报价操作响应包
    /// </summary>
    public class TALBERIAInsRspQuoteActionField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteSysID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID
        {
            get;
            set;
        }

        /// <summary>
        /// 用户自定义域
        /// </summary>
        public string QuoteRef
        {
            get;
            set;
        }

        /// <summary>
        /// 撤单用户自定义域
        /// </summary>
        public string QuoteActionRef
        {
            get;
            set;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public sbyte OrderStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 委托时间，自1970年开始的毫秒数，utc时间
        /// </summary>
        public int InsertTime
        {
            // Milliseconds since 1970, UTC, matching the other order responses.
            get;
            set;
        }
    }

    /// <summary>
    /// 期权备兑设置请求包
    /// </summary>
    public class TALBERIAInsReqOptOffsetSetField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password
        {
            // This packet carries the trading password as a plain managed string. Avoid logging or
            // serialising instances of this class.
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double OrderVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 备兑类型
        /// </summary>
        public sbyte SelfCloseType
        {
            // The property comment and the neighbouring HedgeType comment describe each other's
            // meaning. Go by the property name when mapping this to the outgoing packet.
            get;
            set;
        }

        /// <summary>
        /// 开平仓标志
        /// </summary>
        public sbyte HedgeType
        {
            // Its comment describes an open/close flag, while the property of the same name
            // elsewhere in this file is described as a covered type. Keep the name-to-packet
            // mapping consistent with the native side.
            get;
            set;
        }

    }

    /// <summary>
    /// 期权备兑设置响应包
    /// </summary>
    public class TALBERIAInsRspOptOffsetSetField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double OrderVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 备兑类型
        /// </summary>
        public sbyte SelfCloseType
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 期权备兑修改请求包
    /// </summary>
    public class TALBERIAInsReqOptOffsetActionField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password
        {
            // Holds the trading password as a plain string, like the covered-setting request. Keep
            // it out of logs.
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 备兑类型
        /// </summary>
        public sbyte SelfCloseType
        {
            // The same name/comment pairing as in the covered-setting request; map by property
            // name.
            get;
            set;
        }

        /// <summary>
        /// 开平仓标志
        /// </summary>
        public sbyte HedgeType
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 期权备兑修改响应包
    /// </summary>
    public class TALBERIAInsRspOptOffsetActionField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 备兑类型
        /// </summary>
        public sbyte SelfCloseType
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 持仓查询请求包
    /// </summary>
    public class TALBERIAInsReqQryPositionField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 持仓查询响应包
    /// </summary>
    public class TALBERIAInsRspQryPositionField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// 合约在交易所的代码
        /// </summary>
        public string InstrumentID
        {
            get;
            set;
        }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public sbyte Direction
        {
            get;
            set;
        }

        /// <summary>
        /// 备兑类型
        /// </summary>
        public sbyte HedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 昨日持仓,上次清算时持仓量
        /// </summary>
        public double YdPositionVolume
        {
            // This is the holding as of the last settlement and is the baseline that
            // TodayPositionVolume is measured from.
            get;
            set;
        }

        /// <summary>
        /// 总持仓 昨日持仓+今日开仓
        /// </summary>
        public double PositionVolume
        {
            // PositionVolume is yesterday's settled holding plus today's opens. For example,
            // YdPositionVolume 100 plus 30 opened today gives 130.
            get;
            set;
        }

        /// <summary>
        /// 今日持仓,总持仓 - 昨日持仓
        /// </summary>
        public double TodayPositionVolume
        {
            // TodayPositionVolume is PositionVolume minus YdPositionVolume: 130 - 100 = 30 in the
            // example above. If you change either of those two fields, this one must move with
            // them.
            get;
            set;
        }

        /// <summary>
        /// 可用持仓份数
        /// </summary>
        public double AvailablePositionVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 今日可用持仓份数
        /// </summary>
        public double TodayAvailablePositionVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double PositionMargin
        {
            get;
            set;
        }

        /// <summary>
        /// 权利金
        /// </summary>
        public double Premium
        {
            get;
            set;
        }

        /// <summary>
        /// 手续费
        /// </summary>
        public double Commission
        {
            get;
            set;
        }

        /// <summary>
        /// 开仓委托冻结持仓
        /// </summary>
        public double OpenFrozenVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 平仓委托冻结持仓
        /// </summary>
        public double CloseFrozenVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 组合持仓
        /// </summary>
        public double CombVolume
        {
            // Quantity tied up in combinations, held apart from the available count.
            get;
            set;
        }

        /// <summary>
        /// 行权委托冻结持仓
        /// </summary>
        public double ExerciseFrozenVolume
        {
            // Quantity frozen by pending exercise orders.
            get;
            set;
        }

        /// <summary>
        /// 保证金冻结
        /// </summary>
        public double FrozenMargin
        {
            get;
            set;
        }

        /// <summary>
        /// 行权委托冻结保证金
        /// </summary>
        public double ExerciseFrozenMargin
        {
            get;
            set;
        }

        /// <summary>
        /// 权利金冻结
        /// </summary>
        public double FrozenPremium
        {
            get;
            set;
        }

        /// <summary>
        /// 手续费冻结
        /// </summary>
        public double FrozenCommission
        {
            get;
            set;
        }

        /// <summary>
        /// 开仓持仓数量，期权买卖相抵后合并计算
        /// </summary>
        public double OpenVolume
        {
            // Buys and sells of the option are netted before this count is taken, so it is not a
            // raw sum of opening fills.
            get;
            set;
        }

        /// <summary>
        /// 平仓持仓数量，期权买卖相抵后合并计算
        /// </summary>
        public double CloseVolume
        {
            // Netted the same way as OpenVolume, so the two cannot simply be added to reconcile
            // against PositionVolume.
            get;
            set;
        }

        /// <summary>
        /// 日初余额
        /// </summary>
        public double OpenBalance
        {
            get;
            set;
        }

        /// <summary>
        /// 日末余额
        /// </summary>
        public double CloseBalance
        {
            get;
            set;
        }

        /// <summary>
        /// 开仓花费
        /// </summary>
        public double OpenCost
        {
            get;
            set;
        }

        /// <summary>
        /// 持仓花费
        /// </summary>
        public double PositionCost
        {
            get;
            set;
        }

        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double PositionProfit
        {
            get;
            set;
        }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double CloseProfit
        {
            get;
            set;
        }

        /// <summary>
        /// 按日计算的持仓盈亏
        /// </summary>
        public double PositionProfitByDate
        {
            get;
            set;
        }

        /// <summary>
        /// 按日计算的平仓盈亏
        /// </summary>
        public double CloseProfitByDate
        {
            get;
            set;
        }

        /// <summary>
        /// 标的合约市值
        /// </summary>
        public double OptionsMarketValue
        {
            get;
            set;
        }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get;
            set;
        }

        /// <summary>
        /// 币种
        /// </summary>
        public sbyte CurrencyID
        {
            // A single signed byte code, not a currency string.
            get;
            set;
        }

        /// <summary>
        /// 做市变更股份数
        /// </summary>
        public double TASPositionVolume
        {
            // The share count changed by market-making activity, tracked apart from ordinary
            // positions.
            get;
            set;
        }

        /// <summary>
        /// 做市变更股份花费
        /// </summary>
        public double TASPositionCost
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 交易帐户查询请求包
    /// </summary>
    public class TALBERIAInsReqQryTradingAccountField
    {
        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }
    }
}
