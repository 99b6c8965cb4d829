using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求列表分页排序行情应答结构
    /// </summary>
    public class Rsp5001
    {
        /// <summary>
        /// 排序类型
        /// </summary>
        public byte sort_type;
        /// <summary>
        /// 行情类别分组信息
        /// </summary>
        public List<Rsp5001_1> sort_type_grp;
        /// <summary>
        /// 请求静态字段编号
        /// </summary>
        public uint sort_field_id;
        /// <summary>
        /// 请求静态字段全，对应的排序的数据条数小于请求的字段数据条数，返回成功，但没有全部返回，客户端需根据此标志处理
        /// </summary>
        public byte all_data_flag;
        /// <summary>
        /// 排序字段名
        /// </summary>
        public string sort_field_name;
        /// <summary>
        /// 重要提示
        /// </summary>
        public Int64 special_marker;
        /// <summary>
        /// 排序结果可能从非0开始
        /// </summary>
        public uint start_pos;
        /// <summary>
        /// 行情详细数据分组信息
        /// </summary>
        public List<Rsp5001_2> sort_prod_grp;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001()
        {
            // Every string and list starts non-null, so a reply with a missing group reads as an
            // empty list and callers can loop over it without a null check.
            this.sort_field_name = "";
            // A reply that carries no category groups leaves this list empty, not null.
            this.sort_type_grp=new List<Rsp5001_1>();
            // Each product row is one Rsp5001_2; the count may be smaller than the requested
            // data_count, and all_data_flag tells the caller when that happens.
            this.sort_prod_grp=new List<Rsp5001_2>();
        }
    }

    /// <summary>
    /// 行情类别分组信息
    /// </summary>
    public class Rsp5001_1
    {
        /// <summary>
        /// 分类代码
        /// </summary>
        public string hq_type_code;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001_1()
        {
            // An absent category code reads as an empty string.
            this.hq_type_code = "";
        }
    }

    /// <summary>
    /// 行情详细数据
    /// </summary>
    public class Rsp5001_2
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code;
        /// <summary>
        /// 产品名称
        /// </summary>
        public string prod_name;
        /// <summary>
        /// 分类代码
        /// </summary>
        public string hq_type_code;
        /// <summary>
        /// 行业代码
        /// </summary>
        public string industry_code;
        /// <summary>
        /// 币种
        /// </summary>
        public string money_type;
        /// <summary>
        /// 数据时间戳
        /// </summary>
        public uint data_timestamp;
        /// <summary>
        /// 交易分钟数 期权分钟数（2分钟）,其他产品填（1分钟）
        /// </summary>
        public uint trade_mins;
        /// <summary>
        /// 交易状态
        /// </summary>
        public string trade_status;
        /// <summary>
        /// 昨收盘价
        /// </summary>
        public Int64 preclose_px;
        /// <summary>
        /// 今开盘价
        /// </summary>
        public Int64 open_px;
        /// <summary>
        /// 最新价
        /// </summary>
        public Int64 last_px;
        /// <summary>
        /// 最高价
        /// </summary>
        public Int64 high_px;
        /// <summary>
        /// 最低价
        /// </summary>
        public Int64 low_px;
        /// <summary>
        /// 收盘价
        /// </summary>
        public Int64 close_px;
        /// <summary>
        /// 均价成交额/当天总成交量
        /// </summary>
        public Int64 avg_px;
        /// <summary>
        /// 加权平均价用于均线指标（最新价）
        /// </summary>
        public Int64 wavg_px;
        /// <summary>
        /// 成交笔数
        /// </summary>
        public uint business_count;
        /// <summary>
        /// 成交数量
        /// </summary>
        public UInt64 business_amount;
        /// <summary>
        /// 成交金额（原始）
        /// </summary>
        public UInt64 business_balance;
        /// <summary>
        /// 成交金额（按交易货币的位数进行缩小）单位：元
        /// </summary>
        public UInt64 business_balance_scale;
        /// <summary>
        /// 涨跌价
        /// </summary>
        public Int64 up_px;
        /// <summary>
        /// 跌价
        /// </summary>
        public Int64 down_px;
        /// <summary>
        /// 现量
        /// </summary>
        public UInt64 current_amount;
        /// <summary>
        /// 内盘成交量
        /// </summary>
        public UInt64 business_amount_in;
        /// <summary>
        /// 外盘成交量
        /// </summary>
        public UInt64 business_amount_out;
        /// <summary>
        /// 加权委买量
        /// </summary>
        public UInt64 tot_buy_amount;
        /// <summary>
        /// 加权委卖量
        /// </summary>
        public UInt64 tot_sell_amount;
        /// <summary>
        /// 加权委买价
        /// </summary>
        public Int64 wavg_bid_px;
        /// <summary>
        /// 加权委卖价
        /// </summary>
        public Int64 wavg_offer_px;
        /// <summary>
        /// 买盘数据分组
        /// </summary>
        public List<Rsp5001_3> bid_grp;
        /// <summary>
        /// 卖盘数据分组
        /// </summary>
        public List<Rsp5001_5> offer_grp;
        /// <summary>
        /// 委比
        /// </summary>
        public int entrust_rate;
        /// <summary>
        /// 委差（实际委差=entrust_diff / 10000）
        /// </summary>
        public Int64 entrust_diff;
        /// <summary>
        /// 52周最低价
        /// </summary>
        public Int64 w52_low_px;
        /// <summary>
        /// 52周最高价
        /// </summary>
        public Int64 w52_high_px;
        /// <summary>
        /// 升跌值
        /// </summary>
        public Int64 px_change;
        /// <summary>
        /// 振幅（N位小数点）
        /// </summary>
        public int amplitude;
        /// <summary>
        /// 升跌幅（N位小数点）
        /// </summary>
        public int px_change_rate;
        /// <summary>
        /// 涨跌平标识
        /// </summary>
        public Int64 popc_px;
        /// <summary>
        /// 盘口状态
        /// </summary>
        public int trade_section;
        /// <summary>
        /// 总手: 期权：合约当前成交量（张）
        /// </summary>
        public UInt64 svol;
        /// <summary>
        /// 实际流通数
        /// </summary>
        public Int64 circulation_amount;
        /// <summary>
        /// 总股本（原：总手本）
        /// </summary>
        public UInt64 total_shares;
        /// <summary>
        /// 市值
        /// </summary>
        public Int64 market_value;
        /// <summary>
        /// 流通市值
        /// </summary>
        public Int64 circulation_value;
        /// <summary>
        /// 量比（n位小数）
        /// </summary>
        public int vol_ratio;
        /// <summary>
        /// 换手率（N位小数点）
        /// </summary>
        public int turnover_ratio;
        /// <summary>
        /// 沪深用-成交额
        /// </summary>
        public Int64 amount;
        /// <summary>
        /// 昨收额（昨收盘价*昨收盘）期权：昨日成交额
        /// </summary>
        public Int64 prev_amount;
        /// <summary>
        /// 额差（macd右上值）
        /// </summary>
        public Int64 amount_delta;
        /// <summary>
        /// 昨结
        /// </summary>
        public Int64 prev_settlement;
        /// <summary>
        /// 今结: 套利指数（套利事务处理器计算）
        /// </summary>
        public Int64 settlement;
        /// <summary>
        /// 投资基金份额参考净值
        /// </summary>
        public Int64 iopv;
        /// <summary>
        /// 可转债折算值
        /// </summary>
        public Int64 debt_fund_value;
        /// <summary>
        /// 基本每股收益
        /// </summary>
        public int eps;
        /// <summary>
        /// 每股净资产
        /// </summary>
        public int bps;
        /// <summary>
        /// 市净率
        /// </summary>
        public int dyn_pb_rate;
        /// <summary>
        /// 市盈率（动态市盈率）
        /// </summary>
        public int pe_rate;
        /// <summary>
        /// 财务报告年份标识
        /// </summary>
        public int fin_quarter;
        /// <summary>
        /// 财务报告截止日期
        /// </summary>
        public int fin_end_date;
        /// <summary>
        /// 每手股数
        /// </summary>
        public int shares_per_hand;
        /// <summary>
        /// 总上涨家数
        /// </summary>
        public int rise_count;
        /// <summary>
        /// 总下跌家数
        /// </summary>
        public int fall_count;
        /// <summary>
        /// 板块成份股票总数
        /// </summary>
        public int member_count;
        /// <summary>
        /// 板块内上涨领先
        /// </summary>
        public List<Rsp5001_7> rise_first_grp;
        /// <summary>
        /// 板块内下跌领先
        /// </summary>
        public List<Rsp5001_8> fall_first_grp;
        /// <summary>
        /// 金融交易平台客户端和行情插件C专用，在具体用户环境的特殊使用之标记，如果客户端不需要本字段则置缺省值，如果需要则取下面对应的取值
        /// </summary>
        public Int64 special_marker;
        /// <summary>
        /// 期权标的代码
        /// </summary>
        public string underlying;
        /// <summary>
        /// 到期日
        /// </summary>
        public uint exercise_date;
        /// <summary>
        /// 行权价
        /// </summary>
        public Int64 exercise_price;
        /// <summary>
        /// 单位合约
        /// </summary>
        public uint contract_unit;
        /// <summary>
        /// 当月合约
        /// </summary>
        public string contract_code;
        /// <summary>
        /// 期权合约的类型: E=欧式期权 A=美式
        /// </summary>
        public string exercise_type;
        /// <summary>
        /// 看涨看跌
        /// </summary>
        public string call_put;
        /// <summary>
        /// 交易起始日
        /// </summary>
        public uint start_trade_date;
        /// <summary>
        /// 交易终止日
        /// </summary>
        public uint end_trade_date;
        /// <summary>
        /// 期权到期日
        /// </summary>
        public uint expire_date;
        /// <summary>
        /// 证券状态
        /// </summary>
        public uint security_status_flag;
        /// <summary>
        /// 各产品或合约的不同报价单位
        /// </summary>
        public int tick_size;
        /// <summary>
        /// 产品的交易状态
        /// </summary>
        public string trading_phase_code;
        /// <summary>
        /// 集合竞价虚拟成交价格
        /// </summary>
        public int auction_price;
        /// <summary>
        /// 集合竞价虚拟成交量
        /// </summary>
        public Int64 matched_qty;
        /// <summary>
        /// 5分钟涨跌幅
        /// </summary>
        public int min5_chgpct;
        /// <summary>
        /// 上市日期
        /// </summary>
        public int issue_date;
        /// <summary>
        /// 前发行价
        /// </summary>
        public Int64 ipo_price;
        /// <summary>
        /// 板块成份股中文拼音分组
        /// </summary>
        public List<Rsp5001_9> chi_spelling_grp;
        /// <summary>
        /// 测试期权greek值phase2
        /// </summary>
        public Int64 gamma_index;
        /// <summary>
        /// These option figures are whole numbers, like the other price fields; the class does no
        /// scaling.
        /// </summary>
        public Int64 delta_index;
        /// <summary>
        /// Like the other Int64 fields here, it holds the raw number from the reply with no
        /// conversion.
        /// </summary>
        public Int64 real_leverage;
        /// <summary>
        /// Like the other price fields here, the option price stays a raw integer.
        /// </summary>
        public Int64 option_price;
        /// <summary>
        /// NEEQ字段
        /// </summary>
        public uint neeq_maker_count;
        /// <summary>
        /// These order totals come after neeq_maker_count and stay 0 when the reply leaves them
        /// out.
        /// </summary>
        public Int64 total_offerqty;
        /// <summary>
        /// A missing bid total leaves the default 0, which cannot be told apart from a real zero.
        /// </summary>
        public Int64 total_bidqty;
        /// <summary>
        /// The turnover totals are whole numbers and use the same scale as the other amount fields
        /// in the reply.
        /// </summary>
        public Int64 total_offer_turnover;
        /// <summary>
        /// A missing value leaves the default 0.
        /// </summary>
        public Int64 total_bid_turnover;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001_2()
        {
            // Every string starts empty, so a sparse reply, such as a stock row without option
            // fields, still gives non-null strings.
            this.prod_code = "";
            // If no name arrives, the product name reads as an empty string.
            this.prod_name = "";
            // An absent category code reads as an empty string.
            this.hq_type_code = "";
            // An absent industry code reads as an empty string.
            this.industry_code = "";
            // An absent currency reads as an empty string.
            this.money_type = "";
            // An absent trade status reads as an empty string.
            this.trade_status = "";
            // Option-only strings stay empty for products that are not options.
            this.underlying = "";
            // For non-option products the contract code stays an empty string.
            this.contract_code = "";
            // For non-option products the exercise type stays an empty string.
            this.exercise_type = "";
            // For non-option products the call/put field stays an empty string.
            this.call_put = "";
            // An absent trading phase reads as an empty string.
            this.trading_phase_code = "";
            // The order-book depth lists start empty, so a row with no bid or offer levels can
            // still be looped over.
            this.bid_grp=new List<Rsp5001_3>();
            // The offer side has its own level types (Rsp5001_5/6), even though they match the bid
            // side field for field.
            this.offer_grp=new List<Rsp5001_5>();
            // The sector leader lists are filled only for sector rows and stay empty for plain
            // products.
            this.rise_first_grp=new List<Rsp5001_7>();
            // For plain products the fall-leader list stays empty.
            this.fall_first_grp=new List<Rsp5001_8>();
            // The pinyin list stays empty unless the row is a sector with constituents.
            this.chi_spelling_grp=new List<Rsp5001_9>();
        }
    }

    /// <summary>
    /// 买盘数据
    /// </summary>
    public class Rsp5001_3
    {
        /// <summary>
        /// 委托价格
        /// </summary>
        public Int64 entrust_px;
        /// <summary>
        /// 总委托量
        /// </summary>
        public UInt64 total_entrust_amount;
        /// <summary>
        /// 委托队列里委托单笔数(2期加)
        /// </summary>
        public uint entrust_count;
        /// <summary>
        /// 委托队列里具体委托数量
        /// </summary>
        public List<Rsp5001_4> entrust_grp;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001_3()
        {
            // The queue of orders at this bid price starts empty; entrust_count may differ from
            // the number of entries the reply includes.
            this.entrust_grp=new List<Rsp5001_4>();
        }
    }

    /// <summary>
    /// 委托队列里具体委托数量
    /// </summary>
    public class Rsp5001_4
    {
        /// <summary>
        /// 某价格的委托量
        /// </summary>
        public uint entrust_amount;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001_4()
        {
        }
    }

    /// <summary>
    /// 卖盘数据
    /// </summary>
    public class Rsp5001_5
    {
        /// <summary>
        /// 委托价格
        /// </summary>
        public Int64 entrust_px;
        /// <summary>
        /// 总委托量
        /// </summary>
        public UInt64 total_entrust_amount;
        /// <summary>
        /// 委托队列里委托单笔数(2期加)
        /// </summary>
        public uint entrust_count;
        /// <summary>
        /// 委托队列里具体委托数量
        /// </summary>
        public List<Rsp5001_6> entrust_grp;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001_5()
        {
            // The queue of orders at this offer price starts empty, mirroring the bid side.
            this.entrust_grp=new List<Rsp5001_6>();
        }
    }

    /// <summary>
    /// 委托队列里具体委托数量
    /// </summary>
    public class Rsp5001_6
    {
        /// <summary>
        /// 某价格的委托量
        /// </summary>
        public uint entrust_amount;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001_6()
        {
        }
    }

    /// <summary>
    /// 板块内上涨领先
    /// </summary>
    public class Rsp5001_7
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code;
        /// <summary>
        /// 产品名称
        /// </summary>
        public string prod_name;
        /// <summary>
        /// 分类代码
        /// </summary>
        public string hq_type_code;
        /// <summary>
        /// 最近成交价
        /// </summary>
        public Int64 last_px;
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public int px_change_rate;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001_7()
        {
            // An absent code or name reads as an empty string.
            this.prod_code = "";
            this.prod_name = "";
            this.hq_type_code = "";
        }
    }

    /// <summary>
    /// 板块内下跌领先
    /// </summary>
    public class Rsp5001_8
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code;
        /// <summary>
        /// 产品名称
        /// </summary>
        public string prod_name;
        /// <summary>
        /// 分类代码
        /// </summary>
        public string hq_type_code;
        /// <summary>
        /// 最近成交价
        /// </summary>
        public Int64 last_px;
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public int px_change_rate;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001_8()
        {
            // An absent code or name reads as an empty string.
            this.prod_code = "";
            this.prod_name = "";
            this.hq_type_code = "";
        }
    }

    /// <summary>
    /// 板块成份股中文拼音
    /// </summary>
    public class Rsp5001_9
    {
        /// <summary>
        /// 板块成份股中文拼音
        /// </summary>
        public string chi_spelling;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp5001_9()
        {
            // An absent pinyin reads as an empty string.
            this.chi_spelling = "";
        }
    }
}
