/*
 * Holds the numbers of a tag-based quote protocol as public compile-time constants in one class
 * with no methods or state. Message numbers are grouped by thousands: 1xxx session traffic, 2xxx
 * reference data, 3xxx snapshot queries, 4xxx subscriptions, 5001 sort, 6xxx trends and candles,
 * 7001, 8xxx blocks, 9xxx and 10xxx fund flow and selection, 11xxx session housekeeping and 12xxx
 * signals. Header tags such as business ID, packet type and function ID follow, then the field
 * tags used in message bodies, each sometimes trailed by the small set of values its field takes.
 * Because every member is const, C# copies each value into every calling assembly at compile time,
 * so changing a number also means rebuilding those assemblies.
 */
using System.Runtime.CompilerServices;


namespace Alnonex.H5.SDK
{
    /*
    命名规则:头文件_业务_功能_字段含义
    H5SDK_TAG_USER_NAME                 头文件_业务_tag_字段含义
    H5SDK_MSG_LOGIN                     头文件_业务_msg_功能号
    */

    public class H5TagDef
    {
        /* 消息号定义  */
        //信息头
        public const int H5PROTO_HEAD_INFO                  =       0;   //信息头
        //公共通讯消息
        public const int H5SDK_MSG_LOGIN                    =   1001;   //登录
        /// <summary>
        /// Session-level message numbers occupy 1001 to 1014, with 1013 unassigned in this class;
        /// only the value identifies a message, so where a constant sits in the block carries no
        /// meaning.
        /// </summary>
        public const int H5SDK_MSG_LOGOUT                   =   1002;   //退出
        public const int H5SDK_MSG_HEARTBEAT                =   1003;   //心跳包
        public const int H5SDK_SERVER_INFO                  =   1004;   //服务器状态
        /// <summary>
        /// Batch is 1006 yet is declared before register at 1005, so source order here is not
        /// numeric order; when choosing a new number, scan the values rather than trusting the
        /// constant just above.
        /// </summary>
        public const int H5SDK_MSG_BATCH                    =   1006;   //合包消息
        public const int H5SDK_MSG_REGISTER                 =   1005;   //注册
        public const int H5SDK_MSG_CHANGE_USER_INFO         =   1007;   //改用户信息
        /// <summary>
        /// Kick-off and the two push-user messages (1008 to 1010) are named MSG_ like the requests
        /// around them; nothing in this class records which direction each one travels.
        /// </summary>
        public const int H5SDK_MSG_USER_KICK_OFF            =   1008;   //被踢下线
        public const int H5SDK_MSG_PUSH_USER_AUTH           =   1009;   //推人机认证
        public const int H5SDK_MSG_PUSH_USER_REQ            =   1010;   //推人机请求
        public const int H5SDK_MSG_CLIENT_INFO              =   1011;   //上报客户端上下文信息
        public const int H5SDK_MARKET_STATUS_INFO           =   1012;   //闭市提示
        /// <summary>
        /// H5SDK_SERVER_INFO (1004), H5SDK_MARKET_STATUS_INFO (1012) and this 1014 constant drop
        /// the MSG_ infix that their neighbours carry. They are still message numbers of the same
        /// 1xxx block, so a search by the prefix H5SDK_MSG_ would miss them.
        /// </summary>
        public const int H5SDK_SECTYPE_SERVER_INFO          =   1014;   //服务器状态
        
        //行情通用谦求
        public const int H5SDK_MSG_FILE                     =   2001;   //文件下载
        /// <summary>
        /// Reference-data messages run from 2001 to 2026 with gaps: 2010, 2011, 2013, 2014, 2017 to
        /// 2021 and 2023 to 2025 are not assigned here. File download at 2001 shares its name stem
        /// with the file-type, file-name, offset and length tags declared among the body tags.
        /// </summary>
        public const int H5SDK_MSG_MARKET_TYPES             =   2002;   //市场类型
        public const int H5SDK_MSG_MARKET_REFERENCE         =   2003;   //参考数据
        public const int H5SDK_MSG_UNDERLYING_CODE          =   2004;   //标的证券代码
        public const int H5SDK_MSG_EXER                     =   2005;   //除权数据
        public const int H5SDK_MSG_F10_INDEX                =   2006;   //F10目录
        public const int H5SDK_MSG_F10_TXT                  =   2007;   //F10正文
        public const int H5SDK_MSG_CODE_PROPERTY            =   2008;   //代码属性查询
        /// <summary>
        /// Ex-rights by date (2009) sits beside the plain ex-rights query (2005). The class ties
        /// neither message to a fixed set of body tags; ex-rights field tags appear later at 51 to
        /// 54 and 20118.
        /// </summary>
        public const int H5SDK_MSG_EXER_BY_DATE             =   2009;   //根据日期进行除权数据查询
        public const int H5SDK_MSG_NEWS                     =   2012;   //快讯
        public const int H5SDK_MSG_UNDERLYING_QUERY         =   2015;   //标的证券查询
        public const int H5SDK_MSG_OPTIONS_QUOTE            =   2016;   //期权报价代码查询
        public const int H5SDK_MSG_NEEQ_ISSUE               =   2022;   //新三板增发信息
        /// <summary>
        /// 2026 is the highest reference-data number and names the by-market variant of underlying
        /// code (2004). No other constant in the class has the value 2026.
        /// </summary>
        public const int H5SDK_MSG_UNDERLYING_CODE_BY_MARKET =   2026;  //标的证券代码(小市值产品版)

        //快照查询
        public const int H5SDK_MSG_SNAPSHOT                 =   3001;   //快照查询
        /// <summary>
        /// Keyboard wizard (3002) omits the MSG_ infix like the server-info constants, but by value
        /// it belongs to the 3xxx snapshot-query block.
        /// </summary>
        public const int H5SDK_KEYBOARD_WIZARD              =   3002;   //动态键盘精灵
        public const int H5SDK_MSG_L2_TRANSCATION           =   3003;   //逐笔成交
        public const int H5SDK_MSG_L2_ORDER                 =   3004;   //委托明细
        public const int H5SDK_MSG_NEEQ_XYZRSB              =   3005;   //新三板协议转让深度
        public const int H5SDK_MSG_HK_BROKER_QUEUE          =   3006;   //港股报价
        public const int H5SDK_MSG_HK_VCM                   =   3007;   //港股VCM
        public const int H5SDK_MSG_HK_CAS                   =   3008;   //港股CAS
        /// <summary>
        /// The three thousand-level quote messages take consecutive numbers 3009, 3010 and 3011 and
        /// share the same trailing note. Only the name suffix (plain, detail entrust, detail
        /// entrust range) separates them, so choose by the constant, not by the note.
        /// </summary>
        public const int H5SDK_MSG_THOUSAND_LEVEL_QUOTES_SNAPSHOT   = 3009; //千档行情
        public const int H5SDK_MSG_THOUSAND_LEVEL_QUOTES_DETAIL_ENTRUST_SNAPSHOT = 3010; //千档行情
        public const int H5SDK_MSG_THOUSAND_LEVEL_QUOTES_DETAIL_ENTRUST_RANGE_SNAPSHOT = 3011; //千档行情
        /// <summary>
        /// Static snapshot is 3013. Numbers 3012 and 3014 are not assigned in the 3xxx block, which
        /// continues with the L1 pair at 3015 and 3016.
        /// </summary>
        public const int H5SDK_MSG_STATIC_SNAPSHOT          =  3013;   //静态数据查询
        /// <summary>
        /// The L1 trade and order queries sit 12 above their L2 twins (3003 + 12 = 3015, 3004 + 12
        /// = 3016). The spacing is not shared elsewhere: the L2 subscriptions 4002/4003 and the L1
        /// subscriptions 4019/4020 differ by 17, so mapping L2 to L1 needs both constants named,
        /// not arithmetic.
        /// </summary>
        public const int H5SDK_MSG_L1_TRANSCATION           =   3015;   //L1逐笔成交
        public const int H5SDK_MSG_L1_ORDER                 =   3016;   //L1委托明细
        /// <summary>
        /// Pre/post-market snapshot query is 3017; the matching subscriptions are 4021 and the
        /// by-market 4022, and the pre and post field tags are grouped near the end of the class.
        /// </summary>
        public const int H5SDK_MSG_SNAPSHOT_PREPOST         =   3017;   //盘前盘后快照

        //行情订阅
        public const int H5SDK_MSG_SUBSCRIBE                =  4001;    //快照订阅
        /// <summary>
        /// Subscription numbers do not sit a fixed 1000 above the matching query. Snapshot query
        /// 3001 pairs by name with subscription 4001, but L2 trade query 3003 pairs with 4002 and
        /// L2 order query 3004 with 4003.
        /// </summary>
        public const int H5SDK_MSG_SUBSCRIBE_L2_TRANSCATION =  4002;    //L2逐笔订阅
        public const int H5SDK_MSG_SUBSCRIBE_L2_ORDER       =  4003;    //L2委托明细订阅
        public const int H5SDK_MSG_SUBSCRIBE_NEEQ_XYZRSB    =  4004;    //新三板协议转让订阅
        public const int H5SDK_MSG_SUBSCRIBE_HK_BQ          =  4005;    //港股报价订阅
        public const int H5SDK_MSG_SUBSCRIBE_HK_VCM         =  4006;    //港股VCM订阅
        public const int H5SDK_MSG_SUBSCRIBE_HK_CAS         =  4007;    //港股CAS订阅
        /// <summary>
        /// The by-market numbers 4008 to 4011 and 4013 to 4016 widen the per-code subscriptions
        /// 4001 to 4007 and the US realtime 4012. They all carry the same note, so only the name
        /// tells which one each widens; for example, 4011 widens snapshot 4001 and 4016 widens
        /// 4012.
        /// </summary>
        public const int H5SDK_MSG_SUBSCRIBE_L2_TRANSCATION_BY_MARKET     = 4008;  //按市场订阅
        public const int H5SDK_MSG_SUBSCRIBE_L2_ORDER_BY_MARKET           = 4009;  //按市场订阅
        public const int H5SDK_MSG_SUBSCRIBE_NEEQ_XYZRSB_BY_MARKET        = 4010;  //按市场订阅
        public const int H5SDK_MSG_SUBSCRIBE_BY_MARKET                    = 4011;  //按市场订阅
        public const int H5SDK_MSG_SUBSCRIBE_US_REALTIME    =  4012;    //api美股订阅
        public const int H5SDK_MSG_SUBSCRIBE_HK_BQ_BY_MARKET = 4013;    //按市场订阅
        public const int H5SDK_MSG_SUBSCRIBE_HK_VCM_BY_MARKET = 4014;   //按市场订阅
        public const int H5SDK_MSG_SUBSCRIBE_HK_CAS_BY_MARKET = 4015;   //按市场订阅
        public const int H5SDK_MSG_SUBSCRIBE_US_REALTIME_BY_MARKET = 4016; //按市场订阅
        /// <summary>
        /// The L1 subscriptions jump to 4019 and 4020; 4017 and 4018 are not assigned in this
        /// class.
        /// </summary>
        public const int H5SDK_MSG_SUBSCRIBE_L1_TRANSCATION =  4019;    //L1逐笔订阅
        public const int H5SDK_MSG_SUBSCRIBE_L1_ORDER       =  4020;    //L1委托明细订阅
        public const int H5SDK_MSG_SUBSCRIBE_PREPOST        =  4021;    //盘前盘后快照订阅
        public const int H5SDK_MSG_SUBSCRIBE_PREPOST_BY_MARKET = 4022;   //按市场订阅
        //排序查询
        public const int H5SDK_MSG_SORT                     =   5001;   //排序查询

        //走势图查询
        public const int H5SDK_MSG_TREND                    =   6001;   //分时K线查询
        /// <summary>
        /// Candles are queried by offset (6002) and by range (6003). The trend-query tags below
        /// include a direction with a data count and a start/end date pair, which match those two
        /// shapes by name.
        /// </summary>
        public const int H5SDK_MSG_CANDLE_BY_OFFSET         =   6002;   //按偏移查询K线
        public const int H5SDK_MSG_CANDLE_BY_RANGE          =   6003;   //按范围偏移K线
        public const int H5SDK_MSG_TICK_MIN                 =   6004;   //Tick分钟
        public const int H5SDK_MSG_TICK_DIRECTION           =   6005;   //tick分笔方向
        public const int H5SDK_MSG_CANDLE_BY_RANGE_MAINTAIN =   6006;   //维护接口
        public const int H5SDK_MSG_DAY5_TREND               =   6007;   //5日走势查询
        public const int H5SDK_MSG_TICK_SNAPSHOT            =   6008;   //历史Tick查询
        public const int H5SDK_MSG_HISTICK_SNAPSHOT_DATETIME=   6009;   //根据时间来查询当日历史分笔走势
        public const int H5SDK_MSG_TICK_SNAPSHOT_DIRECTION  =   6010;   //根据快照的最新价来判断，若最新价减去上一次的最新价是正的，则为买入方向,反之为卖出方向
        public const int H5SDK_MSG_HISTICK_SNAPSHOT_TRADE  	=   6011;   //用于根据快照的最新价是买入方向还是卖出方向
        public const int H5SDK_MSG_OCALLTICK_TRADEDAY 		=   6012;   //用于根据查询交易时间段内分笔走势
        /// <summary>
        /// Settlement candles have their own range (6013) and offset (6014) queries, the reverse of
        /// the ordinary order where offset is 6002 and range 6003. Their period uses a separate tag
        /// (20045), whose only value here, 106, lies outside the 0 to 14 span of the ordinary
        /// periods.
        /// </summary>
        public const int H5SDK_MSG_SETTLE_CANDLE_BY_RANGE   =   6013;   //按范围偏移查询交割K线
        public const int H5SDK_MSG_SETTLE_CANDLE_BY_OFFSET  =   6014;   //按偏移查询交割K线
        public const int H5SDK_MSG_HISTICK_TRADE            =   6015;
        public const int H5SDK_MSG_REALTIME_TREND           =   6016;   //实时分时K线查询
        /// <summary>
        /// 6018 closes this run. 6017 is declared later in the class as the IV trend message, so
        /// counting it, the 6xxx numbers are contiguous from 6001 to 6018.
        /// </summary>
        public const int H5SDK_MSG_TICK_BY_RANGE            =   6018;   //筛选301详细逐笔成交
        //维护
        public const int H5SDK_MAINTAIN_RETURN              =   7001;   //心跳返回原内容

        //板块
        public const int H5SDK_MSG_BLOCK_SORT               =   8001;   //板块排序
        /// <summary>
        /// Block messages use only 8001 and 8002; block-related body tags such as the children flag
        /// (20075) and the block product list (55101) live in other ranges.
        /// </summary>
        public const int H5SDK_MSG_STOCK_BLOCKS             =   8002;   //证券查所属的板块

        /// <summary>
        /// The 9xxx numbers run from 9001 to 9016 with no gap. They have no heading of their own,
        /// so they are grouped only by value.
        /// </summary>
        public const int H5SDK_MSG_ORDER_FUNDFLOW_SNAPSHOT  =   9001;   //订单快照
        public const int H5SDK_MSG_SNAPSHOT_INDEX_CODESELECT  =   9002;   //指标选股查询
        public const int H5SDK_MSG_SNAPSHOT_SHAPE_CODESELECT  =   9003;   //形态选股查询
        public const int H5SDK_MSG_SNAPSHOT_INDEXRESONANCE_CODESELECT  =   9004;   //指标共振选股
        public const int H5SDK_MSG_QUERY_MA_INFLEXION  =   9005;   //均线拐点查询
        public const int H5SDK_MSG_MAX_WIN_RATE  =   9006;   //盈利最大化策略查询
        public const int H5SDK_MSG_MA_INFLEXION_TRADE_LIST  =   9007;   //均线拐点交易列表
        public const int H5SDK_MSG_BLOCK_ORDER_FUNDFLOW_RANK_SNAPSHOT  =   9008;   //板块大单资金流排名
        public const int H5SDK_MSG_TRANS_FUNDFLOW_SNAPSHOT  =   9009;   //成交资金流快照
        public const int H5SDK_MSG_BLOCK_TRANS_FUNDFLOW_RANK_SNAPSHOT  =   9010;   //板块成交资金流排名
        public const int H5SDK_MSG_ORDER_FUNDFLOW_RANK_BY_CLASSIFY_SNAPSHOT  =   9011;   //个股-个股订单按单量分类数据
        public const int H5SDK_MSG_TRANS_FUNDFLOW_RANK_BY_CLASSIFY_SNAPSHOT  =   9012;   //个股逐笔成交按成交量分类数据
        public const int H5SDK_MSG_QPLUS_MARKET_EXT_INFO  = 9013;     //qplus-市场信息
        public const int H5SDK_MSG_QPLUS_MARKET_EXT_TREND = 9014;      //qplus市场走势
        public const int H5SDK_MSG_MARKET_CHG_DIAGRAM = 9015;      //市场涨跌图
        public const int H5SDK_MSG_SNAPSHOT_RISE_FALL_COUNT  =   9016;   //快照涨跌家数统计

        // 日周月分钟查询 
        public const int H5SDK_MSG_FUNDFLOW_MIN_ORDER  =   10001;   //日周月分钟陌生单
        /// <summary>
        /// Fund-flow and backtest queries fill 10001 to 10015 without a gap. The minute set 10001
        /// to 10003 and the day set 10004 to 10006 each come as order, trade and DDE triples,
        /// repeated by offset at 10010 to 10012, with the three backtest queries at 10007 to 10009
        /// between them.
        /// </summary>
        public const int H5SDK_MSG_FUNDFLOW_MIN_TRANS  =   10002;   //日周月分钟成交
        public const int H5SDK_MSG_FUNDFLOW_MIN_DDE  =   10003;     //日周月分钟dde
        public const int H5SDK_MSG_FUNDFLOW_DAY_ORDER  =   10004;   //日周月按偏移陌生单
        public const int H5SDK_MSG_FUNDFLOW_DAY_TRANS  =   10005;   //日周月按偏移成交
        public const int H5SDK_MSG_FUNDFLOW_DAY_DDE  =   10006;     //日周月按偏移dde
        public const int H5SDK_MSG_INDEX_HIS_BACKTEST  =   10007;   //历史回测查询
        public const int H5SDK_MSG_INDEXRESONANCE_HIS_BACKTEST  =   10008;   //历史回测查询
        public const int H5SDK_MSG_KLINESHAPE_HIS_CODESELECT  =   10009;   //历史回测查询
        public const int H5SDK_MSG_FUNDFLOW_DAY_ORDER_BY_OFFSET  =   10010;   //日周月按偏移陌生单
        public const int H5SDK_MSG_FUNDFLOW_DAY_TRANS_BY_OFFSET  =   10011;   //日周月按偏移成交
        public const int H5SDK_MSG_FUNDFLOW_DAY_DDE_BY_OFFSET  =   10012;     //日周月按偏移dde
        public const int H5SDK_MSG_INDEX_BUY_SELL_POINT_LIST  = 10013;     //指标买卖点点列表查询
        /// <summary>
        /// The DAY5 pair 10014/10015 has order and trade members but no DDE member, unlike the
        /// triples above.
        /// </summary>
        public const int H5SDK_MSG_FUNDFLOW_DAY5_MIN_ORDER = 10014;  //日周月5分钟陌生单
        public const int H5SDK_MSG_FUNDFLOW_DAY5_MIN_TRANS = 10015;  //日周月5分钟成交

        // 5026-6000  公共API保留段


        public const int H5SDK_REQ_SUBCRIBE_LIST            =   11001;   //退订列表
        /// <summary>
        /// The housekeeping numbers 11001 to 11004 mix the REQ_ and MSG_ prefixes. The
        /// unsubscribe-list request 11001 is a separate constant from the body tag 22004 further
        /// down, which shares its name stem.
        /// </summary>
        public const int H5SDK_MSG_CHECK_SESSION            =   11002;   //检查session列表
        public const int H5SDK_MSG_DEL_SESSION              =   11003;   //删除session列表中一条session记录，解决登录时候两个重名的问题
        public const int H5SDK_REQ_BACK_SERVER_INFO         =   11004;   //查询备用服务器状态

        // 用户交易信号
        public const int H5SDK_MSG_SUPPORT_SIGNAL_LIST      =   12001;   //查询支持交易信号的用户列表
        /// <summary>
        /// Signal messages run from 12001 to 12010. The last three (12008 to 12010) have no notes
        /// and are named as a subscribe, unsubscribe and push set.
        /// </summary>
        public const int H5SDK_MSG_SUBSCRIBE_SIGNAL_BY_CODE =   12002;   //根据代码订阅交易信号
        public const int H5SDK_MSG_SUBSCRIBE_SIGNAL_BY_MARKET =   12003; //根据市场类型订阅交易信号
        public const int H5SDK_MSG_SUBSCRIBE_SIGNAL_BY_BLOCK =   12004; //根据板块代码订阅交易信号
        public const int H5SDK_MSG_QUERY_SIGNAL_BY_TIME =   12005; //根据时间查询交易信号
        public const int H5SDK_MSG_QUERY_SIGNAL_BY_OFFSET =   12006; //根据偏移查询交易信号
        public const int H5SDK_MSG_SIGNAL_RESULT_FORMAT_MAPPING =   12007;  //交易信号结果格式化值
        public const int H5SDK_MSG_MONITORING_SUBSCRIBE = 12008;
        public const int H5SDK_MSG_MONITORING_UNSUBSCRIBE = 12009;
        public const int H5SDK_MSG_MONITORING_PUSH = 12010;





        //IV走势查询
        public const int H5SDK_MSG_IVTREND                  =   6017;   //IV走势查询
        //业务id tag值

        public const int H5PROTO_TAG_BUSINESS_ID            =       1;   //业务ID
        /// <summary>
        /// BIZ_H5PROTO is a value, not a tag: it is named as what the business-ID tag (1) holds.
        /// Its value 3 equals the packet-type tag number declared next, so swapping the two still
        /// compiles to the same number and the compiler cannot catch the mix-up.
        /// </summary>
        public const int BIZ_H5PROTO                        =       3;   //业务

        //报文类型tag值
        public const int H5PROTO_TAG_PACKET_TYPE            =       3;   //报文类型
        /// <summary>
        /// The packet-type values are 0, 1 and 4. No constant here names 2 or 3, so a received
        /// value of 2 or 3 has no symbolic name in this class.
        /// </summary>
        public const int REQUEST                            =       0;   //请求
        public const int ANSWER                             =       1;   //应答
        public const int PUSH                               =       4;   //推送

        /// <summary>
        /// Header tags are small numbers, not declared in ascending order: 5, 7, 8, 19 and 20, then
        /// 100, 52, 21, 22 and 23. The header error number and info (19/20) have same-named body
        /// tags at 20016/20017.
        /// </summary>
        public const int H5PROTO_TAG_FUNCTION_ID            =       5;   //功能ID
        public const int H5PROTO_TAG_USER_KEY               =       7;   //终端登陆用户标识
        public const int H5PROTO_TAG_SESSION_ID             =       8;   //会话标识
        public const int H5PROTO_TAG_ERROR_NO               =       19;  //错误号
        public const int H5PROTO_TAG_ERROR_INFO             =       20;  //错误信息

        public const int H5PROTO_TAG_SEND_INFO_ARRAY        =       100; //自定义信息
        public const int H5PROTO_TAG_TIME_STAMP_ARRAY       =       52;  //时间戳
        public const int H5PROTO_TAG_BATCH_NO               =       21;  //合包号
        public const int H5PROTO_TAG_SYNC_NO                =       22;  //请求序列号
        public const int H5PROTO_TAG_SERIAL_INFO            =       23;  //请求描述


        //公共通讯消息
        public const int H5SDK_TAG_USER_NAME                =   20001;   //用户名
        /// <summary>
        /// The login credentials use 20001 to 20003, and 20004 is not assigned. These open the
        /// 20xxx range that most H5SDK_TAG_ constants share, with some low numbers mixed in.
        /// </summary>
        public const int H5SDK_TAG_PASSWORD                 =   20002;   //密码
        public const int H5SDK_TAG_DYNMIC_PASSWORD          =   20003;   //别名密码
        /// <summary>
        /// Original content (96) and heartbeat interval (108) break the 20xxx run with low numbers.
        /// The maintain-return message is 7001, and a separate maintain-return value tag sits at
        /// 767.
        /// </summary>
        public const int H5SDK_TAG_ORGINAL_DATA             =   96;   //原内容
        public const int H5SDK_TAG_HEARTBEAT_INTERVAL       =   108;   //心跳间隔
        public const int H5SDK_TAG_SDK_VERSION              =   20005;   //SDK版本
        public const int H5SDK_TAG_OS_VERSION               =   20006;   //操作系统
        public const int H5SDK_TAG_SERVER_NAME              =   20007;   //服务器名
        public const int H5SDK_TAG_SERVER_TIME              =   20008;   //服务器时间
        public const int H5SDK_TAG_CURR_ONLINE_COUNT        =   20009;   //当前在线数
        public const int H5SDK_TAG_MAX_ONLINE_COUNT         =   20010;   //最大在线数
        public const int H5SDK_TAG_HQ_FILE_TYPE             =   20011;   //行情文件类型
        /// <summary>
        /// The file-type values 0 to 10 belong to tag 20011 just above. They overlap other
        /// constants, for example 3 equals the packet-type tag and 8 the session-ID tag, so a bare
        /// value does not show which constant it came from.
        /// </summary>
        public const int H5SDK_ENUM_FT_COMMON_FILE                =   0;   //一般行情文件
        public const int H5SDK_ENUM_FT_FINDATA_FILE               =   1;   //财务数据
        public const int H5SDK_ENUM_FT_EXRIGHT_FILE               =   2;   //除权数据
        public const int H5SDK_ENUM_FT_INFO_CONFIG_FILE           =   3;   //资讯配置
        public const int H5SDK_ENUM_FT_WELCOME_FILE               =   4;   //欢迎页数据
        public const int H5SDK_ENUM_FT_DYNAMIC_NEWS_FILE          =   5;   //金融滚动
        public const int H5SDK_ENUM_FT_SYS_BLOCK_FILE             =   6;   //系统板块
        public const int H5SDK_ENUM_FT_USR_BLOCK_FILE             =   7;   //用户板块
        public const int H5SDK_ENUM_FT_BLOCK_CODE_FILE            =   8;   //板块代码
        public const int H5SDK_ENUM_FT_MARKET_MONITOR_CONFIG_FILE =   9;   //市场分组
        public const int H5SDK_ENUM_FT_CALL_AUCTION_TIME_FILE     =  10;   //集触合法时间段数据

        /// <summary>
        /// File name is the only tag in the 16xxx range. Offset (20012) and length (20013) follow
        /// it, and the class sets no unit or limit for either.
        /// </summary>
        public const int H5SDK_TAG_HQ_FILE_NAME             =       16001;   //行情文件名
        public const int H5SDK_TAG_FILE_OFFSET              =       20012;   //文件偏移
        public const int H5SDK_TAG_FILE_LENGTH              =       20013;   //文件长度
        /// <summary>
        /// The notes limit business time and CRC to a set of tags, but which tags those are is not
        /// recorded in this class.
        /// </summary>
        public const int H5SDK_TAG_BUSINESS_TIME            =       20014;   //数据处理时间(仅支持有限Tag)
        public const int H5SDK_TAG_CRC                      =       20015;   //CRC校验码(仅支持有限Tag)
        public const int H5SDK_TAG_ERROR_NO                 =       20016;   //错误号
        public const int H5SDK_TAG_ERROR_INFO               =       20017;   //错误信息
        public const int H5SDK_TAG_FINANCE_MIC              =       20018;   //金融产品代码
        public const int H5SDK_TAG_FINANCE_NAME             =       20019;   //金融产品名称
        /// <summary>
        /// Market date (230) and init date (75) are low numbers among the 200xx market-type tags.
        /// Several fields here are numbered far from their neighbours, so the source groups tags by
        /// topic, not by value.
        /// </summary>
        public const int H5SDK_TAG_MARKET_DATE              =       230;   //当前交易日
        public const int H5SDK_TAG_INIT_DATE                =       75;    //初始日期
        public const int H5SDK_TAG_TIMEZONE                 =   20020;   //时区
        public const int H5SDK_TAG_DST_FLAG                 =   20021;   //是否启用夏令时
        public const int H5SDK_TAG_TYPE_GRP                 =   20022;   //市场类型列表
        public const int H5SDK_TAG_SORT_TYPE_GRP            =   20071;   //市场类型排序结果列表
        public const int H5SDK_TAG_HQ_TYPE_CODE             =   167;   //行情类型代码
        public const int H5SDK_TAG_HQ_TYPE_NAME             =   20023;   //行情类型名称
        /// <summary>
        /// Price scale is declared only as a tag; unlike the level tag below, it has no value
        /// constants.
        /// </summary>
        public const int H5SDK_TAG_PRICE_SCALE              =   20024;   //价格精度0.x
        public const int H5SDK_TAG_TRADE_SECTION_GRP        =   20025;   //交易时间段列表
        public const int H5SDK_TAG_OPEN_TIME                =   20026;   //开盘时间
        public const int H5SDK_TAG_CLOSE_TIME               =   20027;   //休盘时间
        public const int H5SDK_TAG_PRECLOSE_PX              =   140;   //昨收价
        public const int H5SDK_TAG_UP_PRICE                 =   20028;   //涨停价
        public const int H5SDK_TAG_DOWN_PRICE               =   20029;   //跌停价
        public const int H5SDK_TAG_HQ_LEVEL                 =   61;   //行情级别
        /// <summary>
        /// The level values are typed byte, whereas many value sets here are int. In C#, a byte
        /// constant passed to an API overloaded for byte and int picks the byte overload, so
        /// changing this type can change which overload runs.
        /// </summary>
        public const byte H5SDK_ENUM_LEVEL_1              =   1;          //L1
        public const byte H5SDK_ENUM_LEVEL_2              =   2;          //L2
        //证券信息
        public const int H5SDK_TAG_PROD_GRP                 =   20030;   //证券列表
        /// <summary>
        /// Sorted results have their own list tags: 20070 for products and 20071 for market types.
        /// Both sit beside the unsorted lists 20030 and 20022 but out of numeric order.
        /// </summary>
        public const int H5SDK_TAG_SORT_PROD_GRP            =   20070;   //证券排序结果列表
        /// <summary>
        /// Product code is tag 48 and product name is 55, declared much later. Between them lie
        /// average price 49, weighted average 50 and the ex-rights tags 51 to 54.
        /// </summary>
        public const int H5SDK_TAG_PROD_CODE                =   48;    //证券代码
        public const int H5SDK_TAG_INDUSTRY_CODE            =   20031;   //行业分类
        public const int H5SDK_TAG_MONEY_TYPE               =   20032;   //货币类型
        /// <summary>
        /// Timestamp and trade status use 10xxx numbers, as do open price (10018), close price
        /// (10204), the entrust totals (10043/10044) and the bid/offer lists (10068/10069). These
        /// are interleaved with two- and three-digit tags such as last price 31 and high/low
        /// 332/333.
        /// </summary>
        public const int H5SDK_TAG_DATA_TIMESTAMP           =   10178;   //数据时间戳
        public const int H5SDK_TAG_TRADE_STATUS             =   10135;   //交易状态
        public const int H5SDK_TAG_OPEN_PX                  =   10018;   //开盘价
        public const int H5SDK_TAG_LAST_PX                  =   31;     //最新价
        public const int H5SDK_TAG_HIGH_PX                  =   332;     //最高价
        public const int H5SDK_TAG_LOW_PX                   =   333;     //最低价
        public const int H5SDK_TAG_CLOSE_PX                 =   10204;   //收盘价
        public const int H5SDK_TAG_AVG_PX                   =   49;     //均价
        public const int H5SDK_TAG_WAVG_PX                  =   50;     //加权平均价
        public const int H5SDK_TAG_BUSINESS_COUNT           =   8503;   //成交笔数
        /// <summary>
        /// Volume is noted in shares and turnover in ten-thousands. The after-market counterparts
        /// at 55263 and 55264 are noted with the same units.
        /// </summary>
        public const int H5SDK_TAG_BUSINESS_AMOUNT          =   387;   //成交量（股）
        public const int H5SDK_TAG_BUSINESS_BALANCE         =   8504;   //成交额（万）
        public const int H5SDK_TAG_LAST_BUSINESS_BALANCE    =   173;   //昨日成交额
        public const int H5SDK_TAG_CONTRIBUTOR_NAME         =   176;   //数据提供商
        public const int H5SDK_TAG_CURRENT_AMOUNT           =   30;   //流通量(股)
        public const int H5SDK_TAG_BUSINESS_AMOUNT_IN       =   20033;   //上一成交量(外盘)
        public const int H5SDK_TAG_BUSINESS_AMOUNT_OUT      =   20034;   //上一成交量(内盘)
        public const int H5SDK_TAG_TOTAL_BUY_AMOUNT         =   10043;   //委托买入总量
        public const int H5SDK_TAG_TOTAL_SELL_AMOUNT        =   10044;   //委托卖出总量
        public const int H5SDK_TAG_WAVG_BID_PX              =   10039;   //加权平均买价(债券)
        public const int H5SDK_TAG_WAVG_OFFER_PX            =   10040;   //加权平均卖价(债券)
        public const int H5SDK_TAG_BID_GRP                  =   10068;   //买档列表
        public const int H5SDK_TAG_OFFER_GRP                =   10069;   //卖档列表
        public const int H5SDK_TAG_ENTRUST_GRP              =   73;     //委托列表
        public const int H5SDK_TAG_HQ_PRICE                 =   44;     //申买卖价格
        public const int H5SDK_TAG_TOTAL_ENTRUST_AMOUNT     =   39;     //合计委托量
        //委托档
        public const int H5SDK_TAG_ENTRUST_PX               =   20067;   //委托价格
        /// <summary>
        /// Entrust price is in the 20xxx range (20067) while entrust amount is 38, so the two are
        /// declared together but numbered far apart.
        /// </summary>
        public const int H5SDK_TAG_ENTRUST_AMOUNT           =   38;   //委托数量
        //快照通用
        public const int H5SDK_TAG_WEEK52_LOW_PX            =   20035;   //52周最低价
        /// <summary>
        /// The 52-week low and high are 20035 and 20036, low first. Change and change rate follow
        /// at 20037/20038, so 20035 to 20040 form one unbroken run.
        /// </summary>
        public const int H5SDK_TAG_WEEK52_HIGH_PX           =   20036;   //52周最高价
        public const int H5SDK_TAG_PX_CHANGE                =   20037;   //涨跌额
        public const int H5SDK_TAG_PX_CHANGE_RATE           =   20038;   //涨跌幅
        public const int H5SDK_TAG_POPC_PX                  =   20039;   //盘后成交价
        public const int H5SDK_TAG_SESSION_VOLUMUE          =   20040;   //时间段成交量
        //走势查询
        public const int H5SDK_TAG_DATE                     =   20041;   //日期
        /// <summary>
        /// Date (20041) and date offset (20042) are separate tags, followed in sequence by trend
        /// list 20043 and candle period 20044.
        /// </summary>
        public const int H5SDK_TAG_DATE_OFFSET              =   20042;   //日期差
        public const int H5SDK_TAG_TREND_GRP                =   20043;   //走势列表
        public const int H5SDK_TAG_CANDLE_PEROID            =   20044;   //K线类型
        /// <summary>
        /// The period values are not in order of length. Values 1 to 9 run from one minute up to a
        /// year, then 10 is ten seconds, 11 three minutes, 12 ten minutes, and 13 and 14 are two
        /// and four hours. Sorting by value therefore does not sort by duration: 10 (ten seconds)
        /// comes after 9 (a year).
        /// </summary>
        public const int H5SDK_ENUM_PERIOD_NONE           =   0;          //空
        public const int H5SDK_ENUM_PEROID_1MIN           =   1;          //1分钟
        public const int H5SDK_ENUM_PEROID_5MIN           =   2;          //5分钟
        public const int H5SDK_ENUM_PEROID_15MIN          =   3;          //15分钟
        public const int H5SDK_ENUM_PEROID_30MIN          =   4;          // 30分钟
        public const int H5SDK_ENUM_PEROID_60MIN          =   5;          //60分钟
        public const int H5SDK_ENUM_PEROID_DAY            =   6;          // 日K
        public const int H5SDK_ENUM_PEROID_WEEK           =   7;          //周K
        public const int H5SDK_ENUM_PEROID_MONTH          =   8;          //月K
        public const int H5SDK_ENUM_PEROID_YEAR           =   9;          //年K
        public const int H5SDK_ENUM_PEROID_10SEC          =   10;          //10秒
        public const int H5SDK_ENUM_PEROID_3MIN           =   11;          // 3分
        public const int H5SDK_ENUM_PEROID_10MIN          =   12;          // 10分
        public const int H5SDK_ENUM_PEROID_120MIN         =   13;          // 120分钟
        public const int H5SDK_ENUM_PEROID_240MIN         =   14;          // 240分钟
        /// <summary>
        /// Settlement period has its own tag (20045), separate from the candle period tag (20044).
        /// Its only value, 106, does not overlap the ordinary periods 0 to 14, though it does equal
        /// the tick-list tag number.
        /// </summary>
        public const int H5SDK_TAG_SETTLE_CANDLE_PEROID     =   20045;   //交割图类型
        public const int H5SDK_ENUM_PEROID_SETTLEMENT_DAY = 106;   // 交割k线
        public const int H5SDK_TAG_DIRECTION                =   20046;   //方向
        /// <summary>
        /// The direction values are bytes 1 and 2 with no 0, so a default byte of 0 names neither
        /// direction.
        /// </summary>
        public const byte H5SDK_ENUM_FORWARD              =   1;          //前向
        public const byte H5SDK_ENUM_BACKWARD             =   2;          //后向
        /// <summary>
        /// Count, start date and end date (20047 to 20049) close the trend-query run before the
        /// candle list at 20050.
        /// </summary>
        public const int H5SDK_TAG_DATA_COUNT               =   20047;   //数据条数
        public const int H5SDK_TAG_START_DATE               =   20048;   //开始日期
        public const int H5SDK_TAG_END_DATE                 =   20049;   //结束日期
        public const int H5SDK_TAG_CANDLE_GRP               =   20050;   // K线集合
        /// <summary>
        /// HQ token (20051), finance list (20052) and quit reason (20053) follow in sequence; 20054
        /// is not assigned before the batch list at 20055.
        /// </summary>
        public const int H5SDK_TAG_HQ_TOKEN                 =   20051;   //行情周期
        public const int H5SDK_TAG_FINANCE_GRP              =   20052;   // 金融产品列表
        public const int H5SDK_TAG_QUIT_REASON              =   20053;   // 退市整理期说明
        /// <summary>
        /// The batch list and sub-packet tags (20055, 20056) are consecutive and share a name stem
        /// with batch message 1006 and header batch number 21.
        /// </summary>
        public const int H5SDK_TAG_BATCH_GRP                =   20055;   //合并列表
        public const int H5SDK_TAG_SUB_PACKET               =   20056;   //子报文
        public const int H5SDK_TAG_FIELD_GRP                =   20057;   //字段列表
        /// <summary>
        /// Field names (20058) and field IDs (20069) are both defined, each with a sort counterpart
        /// (20066 and 20068), so a field can be referred to either way.
        /// </summary>
        public const int H5SDK_TAG_FIELD_NAME               =   20058;   //字段名称
        public const int H5SDK_TAG_PROD_NAME                =   55;     //证券名称
        public const int H5SDK_TAG_DATA_NAME                =   166;     //行情名称
        public const int H5SDK_TAG_DATA_NAME_EXT            =   172;     //行情扩展名称
        public const int H5SDK_TAG_ENTRUST_COUNT            =   10067;   //委托笔数
        public const int H5SDK_TAG_TRADE_MINS               =   20059;   //周期分钟数
        public const int H5SDK_TAG_TRADE_SECTION            =   20060;   //交易时间段
        public const int H5SDK_TAG_CANDLE_MODE              =   20061;   //真实/前复权/后复权
        /// <summary>
        /// The candle-mode bytes 0 to 2 reuse the numbers of the direction bytes 1 and 2 under a
        /// different tag, so a bare literal 1 is ambiguous; use the constant name.
        /// </summary>
        public const byte H5SDK_ENUM_CANDLE_ORIGINAL      =   0;          //原始
        public const byte H5SDK_ENUM_CANDLE_FORWARD       =   1;          //前复权
        public const byte H5SDK_ENUM_CANDLE_BACKWARD      =   2;          //后复权
        //国际化字段
        public const int H5SDK_TAG_MAX_VALUE                =   20062;   //资金超总市值最大数
        public const int H5SDK_TAG_TOTAL_SHARES             =   20063;   //总股本(万)
        public const int H5SDK_TAG_PE_RATE                  =   20064;   //市盈率
        /// <summary>
        /// Dynamic PE is at 55271, far from PE at 20064. The MIC list that follows is the only
        /// 30xxx number and has no TAG_ infix.
        /// </summary>
        public const int H5SDK_TAG_TTM_PE_RATE              =   55271;   //动态市盈率
        public const int H5SDK_FINANCE_MIC_GRP              =   30065;   //品种代码列表
        //增量快照新增Tag
        public const int H5SDK_TAG_SUB_TYPE                 =   13;      //子类型
        /// <summary>
        /// The sub-type values 0 to 2 belong to tag 13. Because 0 carries its own noted meaning, a
        /// zero sub-type is a real value and does not mean the field is unset.
        /// </summary>
        public const int HSUB_ENUM_SUB_OVER               =   0;          //数据已经被订阅完成
        public const int HSUB_ENUM_SUB                    =   1;          //订阅
        public const int HSUB_ENUM_UNSUB                  =   2;          //退订
        /// <summary>
        /// Start position is 50002, the only 50xxx number in the class. The sort result count (501)
        /// and requested sort count (504) have no notes, and 502 and 503 are not assigned.
        /// </summary>
        public const int H5SDK_TAG_START_POS                =   50002;   //起始位置
        public const int H5SDK_TAG_SORT_FIELD_NAME          =   20066;   //排序字段名
        public const int H5SDK_TAG_SORT_RESULT_COUNT        =   501;
        public const int H5SDK_TAG_REQUEST_SORT_COUNT       =   504;
        //新增快照Tag
        public const int H5SDK_TAG_VOL_RATIO                =   34;     //量比
        public const int H5SDK_TAG_DAY5_VOL                 =   35;     //五日成交量
        public const int H5SDK_TAG_AMPLITUDE                =   46;     //振幅
        public const int H5SDK_TAG_AMOUNT                   =   95;     //总市值
        public const int H5SDK_TAG_TURNOVER_RATIO           =   97;     //换手率
        public const int H5SDK_TAG_ENTRUST_RATE             =   99;     //委比
        public const int H5SDK_TAG_ENTRUST_DIFF             =   101;     //委差

        /// <summary>
        /// Sort type is tag 102, with byte values 0 and 1. The separate order-by-field tag 55014
        /// has no value constants of its own.
        /// </summary>
        public const int H5SDK_TAG_SORT_TYPE                =   102;    //排序方式
        public const byte HSUB_ENUM_SORT_ASC              =   0;          //升序
        public const byte HSUB_ENUM_SORT_DESC             =   1;          //降序
        public const int H5SDK_TAG_MIC_ABBR                 =   103;     //证券英文缩略名
        public const int H5SDK_TAG_START_MIN                =   104;     //交易开始分钟
        public const int H5SDK_TAG_END_MIN                  =   105;     //交易结束分钟
        /// <summary>
        /// Tick list (106) and business number (107) are followed by direction at 109. The number
        /// 108 between them is the heartbeat-interval tag declared with the session tags.
        /// </summary>
        public const int H5SDK_TAG_TICK_GRP                 =   106;     //分笔列表
        public const int H5SDK_TAG_BUSINESS_NO              =   107;     //成交序号

        public const int H5SDK_TAG_BUSINESS_DIRECTION       =   109;     //成交方向

        //主数据新增Tag
        public const int H5SDK_TAG_SHARES_PER_HAND          =   72;      //每手股数
        /// <summary>
        /// Shares per hand (72) is declared before price precision (71). Circulation amount and
        /// circulation value take 110 and 111, next to total market value at 91.
        /// </summary>
        public const int H5SDK_TAG_PX_PRECISION             =   71;      //价格精度
        public const int H5SDK_TAG_CIRCULATION_AMOUNT       =   110;      //流通股数
        public const int H5SDK_TAG_MARKET_VALUE             =   91;      //总市值
        public const int H5SDK_TAG_CIRCULATION_VALUE        =   111;      //流通市值
        /// <summary>
        /// These tags use the HSSDK_ prefix instead of H5SDK_, as do previous amount through
        /// settlement further down, so a search by prefix must include both spellings.
        /// </summary>
        public const int HSSDK_TAG_EPS                      =   112;      //EPS
        public const int HSSDK_TAG_BPS                      =   94;      //BPS
        public const int HSSDK_TAG_DYN_PB_RATE              =   45;      //市净率
        public const int HSSDK_TAG_FIN_QUARTER              =   113;     //报告期
        public const int HSSDK_TAG_FIN_END_DATE             =   114;      //最新财报日期
        public const int HSSDK_TAG_ALL_DATA_FLAG            =   115;      //数据是否全更新
        public const int HSSDK_TAG_RISE_COUNT               =   124;      //上涨家数
        public const int HSSDK_TAG_FALL_COUNT               =   125;      //下跌家数
        public const int HSSDK_TAG_MEMBER_COUNT             =   126;      //成员家数
        /// <summary>
        /// The rise-first and fall-first lists are tags 1009 and 1010, the same values as the
        /// push-user auth and request message numbers. A number alone does not separate message
        /// numbers from tags, so code that maps numbers back to names must know which space the
        /// number comes from.
        /// </summary>
        public const int H5SDK_TAG_RISE_FIRST_GRP           =   1009;     //领涨股列表
        public const int H5SDK_TAG_FALL_FIRST_GRP           =   1010;     //领跌股列表
        public const int H5SDK_TAG_TIMEZONE_CODE            =   128;     //时区区域代码
        public const int H5SDK_TAG_MIN_TIME                 =   10014;    //时间

        public const int H5SDK_TAG_SORT_FIELD_ID            =   20068;   //排序字段ID
        public const int H5SDK_TAG_FIELD_ID                 =   20069;   //字段ID
        /// <summary>
        /// Previous amount and amount delta (122, 123) come just before the rise, fall and member
        /// counts at 124 to 126, which are declared above; together they form one run, 122 to 126,
        /// split across two places in the source.
        /// </summary>
        public const int HSSDK_TAG_PREV_AMOUNT              =   122;   //前日成交量（股）
        public const int HSSDK_TAG_AMOUNT_DELTA             =   123;   //量差
        public const int HSSDK_TAG_IOPV                     =   29;   //净值
        public const int HSSDK_TAG_DEBT_FUND_VALUE          =   90;   //债券收益权总价值
        public const int HSSDK_TAG_PREV_SETTLEMENT          =   28;   //昨结算价（期货）
        public const int HSSDK_TAG_SETTLEMENT               =   27;   //结算价（期货）

        /// <summary>
        /// Sub kind (676) and maintain-return value (767) are isolated three-digit tags with no
        /// neighbours in value.
        /// </summary>
        public const int H5SDK_TAG_SUB_KIND                 =   676;       //子类别
        public const int H5SDK_TAG_MAINTAIN_RETURN_VALUE    =   767;

        /// <summary>
        /// App name, phone number, MAC address and block children flag take 20072 to 20075,
        /// directly after the sort lists at 20070 and 20071.
        /// </summary>
        public const int H5SDK_TAG_APP_NAME                 =   20072; //App名称
        public const int H5SDK_TAG_PHONE_NUMBER             =   20073; //手机号
        public const int H5SDK_TAG_MAC_ADDRESS              =   20074; //Mac地址
        public const int H5SDK_TAG_BLOCK_CHILDREN_FLAG      =   20075; //板块子节点标志


        /// <summary>
        /// The product static fields run from 20100 to 20117 without a gap, ending with the
        /// underlying list. Five-minute change (47), open minute (74) and close minute (76) are low
        /// numbers declared among them.
        /// </summary>
        public const int H5SDK_TAG_SPECIAL_MARKER           =   20100;   //证券特殊标记
        public const int H5SDK_TAG_UNDERLYING               =   20101;   //标的证券代码
        public const int H5SDK_TAG_EXERCISE_DATE            =   20102;   //行权日期
        public const int H5SDK_TAG_EXERCISE_PRICE           =   20103;   //行权价
        public const int H5SDK_TAG_CONTRACT_UNIT            =   20104;   //合约单位
        public const int H5SDK_TAG_CONTRACT_CODE            =   20105;   //期权代码
        public const int H5SDK_TAG_EXERCISE_TYPE            =   20106;   //行权方式
        public const int H5SDK_TAG_CALL_PUT                 =   20107;   //认购或认沽
        public const int H5SDK_TAG_START_TRADE_DATE         =   20108;   //启动交易日
        public const int H5SDK_TAG_END_TRADE_DATE           =   20109;   //终止交易日
        public const int H5SDK_TAG_EXPIRE_DATE              =   20110;   //到期日
        public const int H5SDK_TAG_SECURITY_STATUS_FLAG     =   20111;   //证券状态标志位
        public const int H5SDK_TAG_TICK_SIZE                =   20112;   //价格档位
        public const int H5SDK_TAG_TRADING_PHASE_CODE       =   20113;   //交易阶段代码
        public const int H5SDK_TAG_AUCTION_PRICE            =   20114;   //虚拟匹配价格
        public const int H5SDK_TAG_MATCHED_QTY              =   20115;   //虚拟匹配量
        public const int H5SDK_TAG_MIN5_CHGPCT              =   47;   //5分钟涨跌快
        public const int H5SDK_TAG_OPEN_MIN                 =   74;     //开盘分钟
        public const int H5SDK_TAG_CLOSE_MIN                =   76;     //收盘分钟
        public const int H5SDK_TAG_UNDERLYING_TYPE          =   20116;   //标的类型
        /// <summary>
        /// The underlying-type values 0 to 8 belong to tag 20116. Values 5 and 6 share one note, as
        /// do 7 and 8, and only the C/P suffix of the names separates each pair.
        /// </summary>
        public const int H5SDK_ENUM_UNDERLYING_A          =   0;          //A股
        public const int H5SDK_ENUM_UNDERLYING_B          =   1;          //B股
        public const int H5SDK_ENUM_UNDERLYING_H          =   2;          //H股
        public const int H5SDK_ENUM_UNDERLYING_F          =   3;          //期货
        public const int H5SDK_ENUM_UNDERLYING_OPT        =   4;          //投资期权(如白银主力合约)
        public const int H5SDK_ENUM_UNDERLYING_DW_C       =   5;          //窝轮，购买牛熊证
        public const int H5SDK_ENUM_UNDERLYING_DW_P       =   6;          //窝轮，购买牛熊证
        public const int H5SDK_ENUM_UNDERLYING_CBBC_C     =   7;          //牛熊证，提前到期行权价
        public const int H5SDK_ENUM_UNDERLYING_CBBC_P     =   8;          //牛熊证，提前到期行权价
        public const int H5SDK_TAG_UNDERLYING_GRP           =   20117;   //标的证券列表

        /// <summary>
        /// The ex-rights list (20118) follows the underlying list directly; the ex-rights ratios
        /// and prices at 51 to 54 come next in the source but not in value.
        /// </summary>
        public const int H5SDK_TAG_EXER_GREP                =   20118;   //除权日列表
        //除权除息数据Tag
        public const int H5SDK_TAG_ALLOTTED_PS              =   51;     //配股比例
        public const int H5SDK_TAG_RATIONED_PS              =   52;     //配股数
        public const int H5SDK_TAG_RATIONED_PX              =   53;     //配股价
        public const int H5SDK_TAG_BONUS_PS                 =   54;     //送股比例

        /// <summary>
        /// Chinese spelling, issue date, IPO price and spelling list run from 20119 to 20122, and
        /// 20123 and 20124 carry user info and app key.
        /// </summary>
        public const int H5SDK_TAG_CHI_SPELLING             =   20119;   //证券中文缩略
        public const int H5SDK_TAG_ISSUE_DATE               =   20120;   //发行时间
        public const int H5SDK_TAG_IPO_PRICE                =   20121;   //新股发行价格
        public const int H5SDK_TAG_CHI_SPELLING_GRP         =   20122;   //缩略语列表

        public const int H5SDK_TAG_USER_INFO                =   20123;   //用户名+clientId+clientType
        public const int H5SDK_TAG_APP_KEY                  =   20124;   //appKey

        /// <summary>
        /// Gamma, delta, real leverage and option price run from 20130 to 20133, ahead of the
        /// transaction list at 20134. Numbers 20125 to 20129 are not assigned here.
        /// </summary>
        public const int H5SDK_TAG_GAMMA_INDEX              =   20130;   //"绝对溢价杠杆",
        public const int H5SDK_TAG_DELTA_INDEX              =   20131;   //溢价杠杆
        public const int H5SDK_TAG_REAL_LEVERAGE            =   20132;   //实际杠杆
        public const int H5SDK_TAG_OPTION_PRICE             =   20133;   //估算价
        public const int H5SDK_TAG_TRANSCATION_GRP          =   20134;   //"逐笔成交列表"

        public const int H5SDK_TAG_TRANS_KIND               =   20135;   //"逐笔成交类型"
        /// <summary>
        /// The auth string is tag 1095, while the routing block later has its own auth ID and auth
        /// string at 22023 and 22024.
        /// </summary>
        public const int H5SDK_TAG_AUTH_STRING              =   1095;     //认证串

        /// <summary>
        /// The F10 tags run from 20136 to 20149, with the best bid/offer price and quantity tags
        /// (20140 to 20143) inside the run. The F10 type at 20149 takes values 1 to 3, so 0 names
        /// no type.
        /// </summary>
        public const int H5SDK_TAG_MARKET_MIN               =   20136;   // "市场开收盘信息"
        public const int H5SDK_TAG_F10_INDEX_GRP            =   20137;   // "F10目录列表"
        public const int H5SDK_TAG_F10_GROUP                =   20138;   //"F10目录名"
        public const int H5SDK_TAG_F10_MARKET               =   20139;   //证券代码类型-普通股、基金、可转债、权证、所有类型等
        public const int H5SDK_TAG_BID_PRICE1               =   20140;
        public const int H5SDK_TAG_OFFER_PRICE1             =   20141;
        public const int H5SDK_TAG_BID_QTY1                 =   20142;
        public const int H5SDK_TAG_OFFER_QTY1               =   20143;
        public const int H5SDK_TAG_F10_TILTLE               =   20144;
        public const int H5SDK_TAG_F10_FILEPK               =   20145;   //正文RID.(新版目录HID)
        public const int H5SDK_TAG_TIME                     =   20146;   // 时间
        public const int H5SDK_TAG_F10_FILEPK_GRP           =   20147;
        public const int H5SDK_TAG_F10_TXT_GRP              =   20148;
        public const int H5SDK_TAG_F10_TYPE                 =   20149;   //区分是RID还是HID还是F10
        public const int H5SDK_ENUM_TYPE_F10              =   1;          //F10
        public const int H5SDK_ENUM_TYPE_RID              =   2;          //RID
        public const int H5SDK_ENUM_TYPE_HID              =   3;          //HID

        /// <summary>
        /// Turnover scale (20150) and record status (20151) come before the status values 0 and 1.
        /// The valid value is declared with the H6SDK_ prefix, so a search by H5SDK_ misses it, but
        /// it is still a value for tag 20151.
        /// </summary>
        public const int H5SDK_TAG_BUSINESS_BALANCE_SCALE   =   20150;   // 成交额精度
        public const int H5SDK_TAG_RECORD_STATUS            =   20151;   //0:无效数据
        public const int H5SDK_ENUM_RECORD_STATUS_INVALID    =  0;     //无效数据
        public const int H6SDK_ENUM_RECORD_STATUS_VALID      =  1;     //有活数据
        /// <summary>
        /// Maker count through relative code run from 20152 to 20156; code property model (20155)
        /// has no TAG_ infix.
        /// </summary>
        public const int H5SDK_TAG_NEEQ_MAKER_COUNT         =   20152;
        public const int H5SDK_TAG_SPREAD_LEVEL             =   20153;    //价差档位
        public const int H5SDK_TAG_FINANCE_UNITNAME         =   20154;    //产品单位
        public const int H5SDK_CODE_PROPERTY_MODEL          =   20155;    //代码属性模型
        public const int H5SDK_TAG_RELATIVECODE             =   20156;

        /// <summary>
        /// Symbol detail is 20177 but is declared before 20159. The 201xx product-detail tags are
        /// scattered in the source, so check the whole class before reusing any number between
        /// 20157 and 20190.
        /// </summary>
        public const int H5SDK_TAG_SYMBOL_DETAIL = 20177;

        /// <summary>
        /// Enable and can-trade are 20159 and 20160; 20157 and 20158 are not assigned.
        /// </summary>
        public const int H5SDK_TAG_ENABLE = 20159;
        public const int H5SDK_TAG_CAN_TRADE = 20160;

        /// <summary>
        /// Min move, big point value and bid/ask depth are 20174 to 20176; the min-move scale at
        /// 20288 is declared much later.
        /// </summary>
        public const int H5SDK_TAG_MIN_MOVE = 20174;
        public const int H5SDK_TAG_BIG_POINT_VALUE = 20175;
        public const int H5SDK_TAG_BID_ASK_DEPTH = 20176;

        /// <summary>
        /// The order volume limits and margin settings take 20161 to 20165, directly after enable
        /// and can-trade.
        /// </summary>
        public const int H5SDK_TAG_MAX_MARKET_ORDER_VOLUME = 20161;
        public const int H5SDK_TAG_LIMIT_MARKET_ORDER_VOLUME = 20162;
        public const int H5SDK_TAG_MAX_LIMIT_SHARES = 20163;
        public const int H5SDK_TAG_MARGIN_RATE = 20164;
        public const int H5SDK_TAG_MARGIN_MODEL = 20165;

        /// <summary>
        /// The contract description tags run from 20166 to 20172, and price-scale unit at 20173
        /// ends the sequence just before min move at 20174.
        /// </summary>
        public const int H5SDK_TAG_CODE_TYPE = 20166;
        public const int H5SDK_TAG_CONTRACT_YEAR = 20167;
        public const int H5SDK_TAG_CONTRACT_MONTH = 20168;
        public const int H5SDK_TAG_IS_SERIES = 20169;
        public const int H5SDK_TAG_OP_TYPE = 20170;
        public const int H5SDK_TAG_OP_STYLE = 20171;
        public const int H5SDK_TAG_BROKER_CODE = 20172;

        public const int H5SDK_TAG_PRICE_SCALE_UNIT = 20173;

        /// <summary>
        /// Total offer/bid quantity and offer/bid turnover are 20179 to 20182, with offer before
        /// bid in each pair.
        /// </summary>
        public const int H5SDK_TAG_TOTAL_OFFERQTY = 20179;
        public const int H5SDK_TAG_TOTAL_BIDQTY = 20180;
        public const int H5SDK_TAG_TOTAL_OFFER_TURNOVER = 20181;
        public const int H5SDK_TAG_TOTAL_BID_TURNOVER = 20182;

        /// <summary>
        /// Start and end date-time (20286, 20287) are separate from start/end date (20048, 20049)
        /// and start/end time (20292, 20293), so there are three tag pairs for ranges.
        /// </summary>
        public const int H5SDK_TAG_START_DATE_TIME = 20286;
        public const int H5SDK_TAG_END_DATE_TIME = 20287;
        public const int H5SDK_TAG_MIN_MOVE_SCALE = 20288;

        /// <summary>
        /// The HK status values 0 to 2 belong to tag 20289. Values 1 and 2 carry the VCM and CAS
        /// names that are also used by messages 3007 and 3008 and subscriptions 4006 and 4007.
        /// </summary>
        public const int H5SDK_TAG_HK_STATUS = 20289;
        public const int H5SDK_ENUM_HK_NORMAL_STATUS = 0;
        public const int H5SDK_ENUM_HK_VCM_STATUS = 1;
        public const int H5SDK_ENUM_HK_CAS_STATUS = 2;

        /// <summary>
        /// Imbalance direction and reference price (20290, 20291) sit between HK status and the
        /// start/end time pair.
        /// </summary>
        public const int H5SDK_TAG_ORD_IMB_DIRECTION = 20290;
        public const int H5SDK_TAG_REFERENCE_PX = 20291;

        public const int H5SDK_TAG_START_TIME = 20292;
        public const int H5SDK_TAG_END_TIME = 20293;

        /// <summary>
        /// Accumulated turnover is 20190, declared after the 202xx tags that surround it in the
        /// source.
        /// </summary>
        public const int H5SDK_TAG_ACCUMULATE_TURNOVER = 20190;
        //行权价数据,按前复权、后复权，分别给出A,B股行权价，其中无除权数据的为和现价相同
        public const int H5SDK_TAG_EXER_FORWARD_A = 20294;
        public const int H5SDK_TAG_EXER_FORWARD_B = 20295;
        public const int H5SDK_TAG_EXER_BACKWARD_A = 20296;
        public const int H5SDK_TAG_EXER_BACKWARD_B = 20297;
        //消费偏移排序Tag
        public const int H5SDK_TAG_BUSINESS_AMOUNT_DIFF = 20298;    //成交量偏移
        public const int H5SDK_TAG_BUSINESS_BALANCE_DIFF = 20299;   //金额偏移
        public const int H5SDK_TAG_BUSINESS_COUNT_DIFF = 20300;     //笔数偏移

        /// <summary>
        /// DDX, DDY and DDZ are 55000 to 55002 and open the 55xxx range that most later tags use.
        /// </summary>
        public const int H5SDK_TAG_FUNDFLOW_DDX = 55000;
        public const int H5SDK_TAG_FUNDFLOW_DDY = 55001;
        public const int H5SDK_TAG_FUNDFLOW_DDZ = 55002; 
        public const int H5SDK_TAG_RISEDAYS_PAST10_DDX = 55003; 
        public const int H5SDK_TAG_RISEDAYS_CONTINUES = 55004;
        public const int H5SDK_TAG_FUNDFLOW_INDEX_EXT_GRP = 55005;

        //大单资金流指标 5日，10日
        public const int H5SDK_TAG_FUNDFLOW_INDEX_TYPE = 55006;
        /// <summary>
        /// The index-type values 0 and 1 are ints for tag 55006, while the selection-type values
        /// further down are bytes.
        /// </summary>
        public const int H5SDK_ENUM_FUNDFLOW_FIVE_TYPE = 0;
        public const int H5SDK_ENUM_FUNDFLOW_TEN_TYPE = 1;

        //市场资金大单流入分类数据-个股订单
        public const int H5SDK_TAG_CLASSIFY_ORDER_BID_GRP = 55007;
        /// <summary>
        /// The classify lists come as an order pair (55007, 55008) and a trade pair (55009, 55010),
        /// each with bid before offer.
        /// </summary>
        public const int H5SDK_TAG_CLASSIFY_ORDER_OFFER_GRP = 55008;
        public const int H5SDK_TAG_CLASSIFY_TRANS_BID_GRP = 55009;
        public const int H5SDK_TAG_CLASSIFY_TRANS_OFFER_GRP = 55010;

        //01 选股使用
        //选股查询支持的选股选择器类型
        public const int H5SDK_TAG_SELECTCODE_TYPE = 55011;
        /// <summary>
        /// The selection-type byte values 0 to 2 belong to tag 55011; the list tag 55049 carries a
        /// group of them.
        /// </summary>
        public const byte H5SDK_ENUM_SELECTCODE_INDEX_TYPE = 0;
        public const byte H5SDK_ENUM_SELECTCODE_INDEX_RESONNACE_TYPE = 1;
        public const byte H5SDK_ENUM_SELECTCODE_SHAPE_TYPE = 2;

        //指标类型
        public const int H5SDK_TAG_SELECTCODE_PARAM_TYPE = 55012;
        /// <summary>
        /// The param-type bytes 0 and 1 belong to tag 55012, and its list form is 55048.
        /// </summary>
        public const byte H5SDK_ENUM_SELECTCODE_PARAM_DEF = 0;
        public const byte H5SDK_ENUM_SELECTCODE_PARAM_OPT = 1;


        //返回证券代码数量
        public const int H5SDK_TAG_RETURN_CODE_COUNT = 55013;

        //排序方式
        public const int H5SDK_TAG_ORDER_BY_FIELD = 55014;

        //指标列表
        public const int H5SDK_TAG_INDEX_LIST_GRP = 55015;

        //技术指标种类
        public const int H5SDK_TAG_INDEX_TYPE = 55016;
        /// <summary>
        /// The indicator-type bytes 0 to 4 belong to tag 55016; an indicator outside these five has
        /// no value here.
        /// </summary>
        public const byte H5SDK_ENUM_INDEX_MACD_TYPE = 0;
        public const byte H5SDK_ENUM_INDEX_KDJ_TYPE = 1;
        public const byte H5SDK_ENUM_INDEX_RSI_TYPE = 2;
        public const byte H5SDK_ENUM_INDEX_MA_TYPE = 3;
        public const byte H5SDK_ENUM_INDEX_BOLL_TYPE = 4;

        //指标历史选股返回证券代码结果集
        public const int H5SDK_TAG_SELECTCODE_RESULT_GRP = 55017;

        //指标历史选股返回交易次数
        public const int H5SDK_TAG_TRADE_COUNT = 55018;
        //指标历史选股返回盈利次数
        public const int H5SDK_TAG_WIN_COUNT = 55019;
        //指标历史选股返回胜率
        public const int H5SDK_TAG_WIN_RATE = 55020;
        //指标历史选股返回期望值
        public const int H5SDK_TAG_EXP_REVENUE = 55021;
        //指标历史选股返回交易操作
        public const int H5SDK_TAG_TRADE_OPERATOR = 55022;
        /// <summary>
        /// The trade-operator values 0 to 4 are ints for tag 55022 and its group tag 55054. Buy is
        /// 0, so an int field left at its C# default reads as buy.
        /// </summary>
        public const int H5SDK_ENUM_BUY_OPERATOR = 0;
        public const int H5SDK_ENUM_SELL_OPERATOR = 1;
        public const int H5SDK_ENUM_CASH_OPERATOR = 2;
        public const int H5SDK_ENUM_STOCK_OPERATOR = 3;
        public const int H5SDK_ENUM_NOBS_OPERATOR = 4;


        //历史回测相关tag
        public const int H5SDK_TAG_INDEXRESONANCE_SCORE = 55023;

        /// <summary>
        /// The backtest-years values 0 to 2 belong to tag 55024; the class gives no year count for
        /// any of them.
        /// </summary>
        public const int H5SDK_TAG_BACKTEST_YEARS = 55024;

        public const int H5SDK_ENUM_BACKTEST_SHORT_YEARS = 0;
        public const int H5SDK_ENUM_BACKTEST_MID_YEARS = 1;
        public const int H5SDK_ENUM_BACKTEST_LONG_YEARS = 2;

        /// <summary>
        /// Backtest date and time (55025, 55026) come before the metric tags 55027 to 55035, which
        /// run without a gap.
        /// </summary>
        public const int H5SDK_TAG_BACKTEST_DATE = 55025;
        public const int H5SDK_TAG_BACKTEST_TIME = 55026;

        public const int H5SDK_TAG_TOTAL_REVENUE = 55027;//总收益率

        public const int H5SDK_TAG_YEARLY_REVENUE = 55028;//年度化收益率

        public const int H5SDK_TAG_BENCHMARK_REVENUE = 55029;//基准收益率

        public const int H5SDK_TAG_SORTINO = 55030; //索丁诺比率 

        public const int H5SDK_TAG_INFO_RATIO = 55031; // 信息比率

        public const int H5SDK_TAG_ALGO_VOLATILITY = 55032; //算法的波动率

        public const int H5SDK_TAG_BENCHMARK_VOLATILITY = 55033; //基准的波动率 

        public const int H5SDK_TAG_TURNOVER_RATE = 55034; //账户平均换手率

        public const int H5SDK_TAG_MAX_DRAWDOWN = 55035; //最大回撤率


        //形态
        public const int H5SDK_TAG_SHAPE_LIST = 55036; //形态list
        /// <summary>
        /// The shape-type bytes 0 to 11 belong to tag 55037.
        /// </summary>
        public const int H5SDK_TAG_SHAPE_TYPE = 55037; //形态 type

        /// <summary>
        /// The shape values are written with leading zeros. C# has no octal literals, so 08 and 09
        /// below are decimal 8 and 9 and compile as byte constants like the rest.
        /// </summary>
        public const byte H5SDK_ENUM_SHAPE_SJZX = 00; //射击之星
        public const byte H5SDK_ENUM_SHAPE_SDX = 01; //实底线
        public const byte H5SDK_ENUM_SHAPE_HHZX = 02; //红黑星线
        public const byte H5SDK_ENUM_SHAPE_MBX = 03; //锚杯型
        public const byte H5SDK_ENUM_SHAPE_WYGD = 04; //圆顶形
        public const byte H5SDK_ENUM_SHAPE_TMXT = 05; //探明线图
        public const byte H5SDK_ENUM_SHAPE_SZWY = 06; //上升尾线
        public const byte H5SDK_ENUM_SHAPE_CTX = 07; //赤头线
        public const byte H5SDK_ENUM_SHAPE_ZCZX = 08; //中穿之星
        public const byte H5SDK_ENUM_SHAPE_SGCX = 09;//双鸽穿线
        public const byte H5SDK_ENUM_SHAPE_CTXT = 10; //乘胜追击图
        public const byte H5SDK_ENUM_SHAPE_HSB = 11; //海上花

        /// <summary>
        /// Five- and ten-day win counts and expected revenues are 55038 to 55041. The shape revenue
        /// type tag 55051 has values 0 and 1 named for five-day and ten-day revenue.
        /// </summary>
        public const int H5SDK_TAG_5DAY_WIN_COUNT = 55038;
        public const int H5SDK_TAG_5DAY_EXP_REVENUE = 55039;
        public const int H5SDK_TAG_10DAY_WIN_COUNT = 55040;
        public const int H5SDK_TAG_10DAY_EXP_REVENUE = 55041;

        //均线拐点返回证券代码结果集
        public const int H5SDK_TAG_DATE_GRP = 55042;
        /// <summary>
        /// This MSG_-named constant is numbered 55043 inside the 55xxx tag range, next to date list
        /// 55042, and does not match any message number by value; 55046 further down follows the
        /// same pattern.
        /// </summary>
        public const int H5SDK_MSG_MA_INFLEXTION_GRP = 55043;
        public const int H5SDK_TAG_SELECTCODE_TIME = 55044;
        public const int H5SDK_TAG_INDEX_VALUE = 55045;


        public const int H5SDK_MSG_DAY_REVENUE_GRP = 55046;
        public const int H5SDK_TAG_DAY_PROFIT_LOSS = 55047;

        /// <summary>
        /// The param-type list (55048) and selection-type list (55049) are the group forms of the
        /// byte sets for tags 55012 and 55011.
        /// </summary>
        public const int H5SDK_TAG_SELECTCODE_PARAM_TYPE_GRP = 55048;


        //选股返回参数类型集
        public const int H5SDK_TAG_SELECTCODE_TYPE_GRP = 55049;

        //BS类型
        public const int H5SDK_TAG_BS_GRP = 55050;


        //形态回测图类型
        public const int H5SDK_TAG_SHAPE_REVENUE_TYPE = 55051;
        public const byte H5SDK_ENUM_SHAPE_FIVE_DAY_REVENUE = 0;
        public const byte H5SDK_ENUM_SHAPE_TEN_DAY_REVENUE = 1;

        //形态NAME
        public const int H5SDK_TAG_SHAPE_NAME = 55052;

        //均线拐点策略相关TAG
        public const int H5SDK_TAG_CONTINUOUS_DAY = 55053; //连续盈亏标志位
        public const int H5SDK_TAG_TRADE_OPERATOR_GRP = 55054;//交易操作集合

        //额外返回每日结果
        public const int H5SDK_TAG_SELECT_RETURN_DAILY = 55055;//额外返回每日结果
        /// <summary>
        /// The return-daily values are ints 0 and 1 for tag 55055. Net-turnover tags then resume at
        /// 55057, and 55056 is not assigned.
        /// </summary>
        public const int H5SDK_ENUM_RETURN_DAILY_NO = 0;
        public const int H5SDK_ENUM_RETURN_DAILY_YES = 1;

        //	订单资金大单流入净额
        public const int H5SDK_TAG_ORDER_LARGER_NET_TURNOVER = 55057;
        //	市场资金大单流入分类数据-个股成交净额 市场
        public const int H5SDK_TAG_CLASSIFY_ORDER_NET_TURNOVER = 55058;
        //	市场资金大单流入-市场数据
        public const int H5SDK_TAG_NET_TURNOVER = 55059;
        //	成交大单流入净额
        public const int H5SDK_TAG_TRANS_LARGER_NET_TURNOVER = 55060;
        //	市场资金大单流入分类数据-个股成交净额
        public const int H5SDK_TAG_CLASSIFY_TRANS_NET_TURNOVER = 55061;
        //调整记录日期
        public const int H5SDK_TAG_RECORD_TIME = 20228;
        //	日开盘时间
        public const int H5SDK_TAG_OPEN_VOL = 20229;

        //	日收盘时间
        public const int H5SDK_TAG_CLOSE_VOL = 20230;

        //改主标志
        public const int H5SDK_TAG_CHANGE_MAIN_FLAG = 20231;

        //新股申购日期
        public const int H5SDK_TAG_STOCK_CREATE_DATE = 20332;

        //新股上市日期
        public const int H5SDK_TAG_STOCK_LIST_DATE = 20334;

        //客户端ip
        public const int H5SDK_TAG_CLIENT_IP = 20335;

        /// <summary>
        /// The past-5 and past-10 tags run from 55062 to 55065 with bid before offer, followed by
        /// order ext data at 55066.
        /// </summary>
        public const int H5SDK_TAG_CLASSIFY_ORDER_BID_PAST5 = 55062;//当天前5秒买单净额
        public const int H5SDK_TAG_CLASSIFY_ORDER_OFFER_PAST5 = 55063;//当天前5秒卖单净额
        public const int H5SDK_TAG_CLASSIFY_ORDER_BID_PAST10 = 55064;//当天前10秒买单净额
        public const int H5SDK_TAG_CLASSIFY_ORDER_OFFER_PAST10 = 55065;//当天前10秒卖单净额
        public const int H5SDK_TAG_ORDER_EXT_DATA = 55066;

        /// <summary>
        /// The inflow tags 55067 to 55075 are contiguous; 55076 is not assigned before the limit
        /// counts at 55077 and 55078.
        /// </summary>
        public const int H5SDK_TAG_CONTINUE_IN_DAYS = 55067;//连续净流入天数
        public const int H5SDK_TAG_TURNOVER_IN_COUNT     =55068; //流入次数
        public const int H5SDK_TAG_TURNOVER_OUT_COUNT    =55069; //流出次数
        /// <summary>
        /// Main and retail each use three tags in the same in/out/net order: 55070 to 55072 for
        /// main and 55073 to 55075 for retail.
        /// </summary>
        public const int H5SDK_TAG_MAIN_TOTAL_IN    =55070;   
        public const int H5SDK_TAG_MAIN_TOTAL_OUT    =55071; 
        public const int H5SDK_TAG_MAIN_NET_IN    =55072; 
        public const int H5SDK_TAG_RETAIL_TOTAL_IN    =55073; 
        public const int H5SDK_TAG_RETAIL_TOTAL_OUT    =55074; 
        public const int H5SDK_TAG_RETAIL_NET_IN    =55075; 


        /// <summary>
        /// These up/down limit counts (55077, 55078) are separate tags from the 20372 to 20379
        /// limit-count set declared later.
        /// </summary>
        public const int H5SDK_TAG_UPLIMIT_COUNT = 55077; //今日涨停家数
        public const int H5SDK_TAG_DOWNLIMIT_COUNT = 55078;//今日跌停家数

        public const int H5SDK_TAG_CHG_LEVEL = 55079;//指数展示

        public const int H5SDK_TAG_TRANS_TOTAL_NET_TURNOVER = 55080;
        public const int H5SDK_TAG_FLAT_COUNT = 55081;//平盘数量

        /// <summary>
        /// Several tags carry a level: 61, 20336, 22014, 22026 and 22027; each has its own number
        /// and none shares a value with another.
        /// </summary>
        public const int H5SDK_TAG_MARKET_LEVEL = 20336;  // 行情级别

        public const int H5SDK_TAG_MARKET_DELAY_MINS = 20337; //行情延时时长


        //基金基本信息
        public const int H5SDK_TAG_FUND_T1_DATE = 20338;
        /// <summary>
        /// The fund T1/T2 tags alternate date then value across 20338 to 20341. The fund details
        /// continue to 20347, 20348 is not assigned, and share value resumes at 20349.
        /// </summary>
        public const int H5SDK_TAG_FUND_T1_VALUE = 20339;
        public const int H5SDK_TAG_FUND_T2_DATE = 20340;
        public const int H5SDK_TAG_FUND_T2_VALUE = 20341;

        public const int H5SDK_TAG_FUND_START_DATE = 20342;
        public const int H5SDK_TAG_FUND_TYPE = 20343;
        public const int H5SDK_TAG_FUND_BUY_STATUS = 20344;
        public const int H5SDK_TAG_FUND_SELL_STATUS = 20345;
        public const int H5SDK_TAG_FUND_ASSESS_CHANGE = 20346;
        public const int H5SDK_TAG_FUND_REAL_CHANGE = 20347;
        /// <summary>
        /// The trade-record index, buy and sell order numbers and order number are 20301 to 20304;
        /// they are declared among the fund tags although their numbers come before them.
        /// </summary>
        public const int H5SDK_TAG_TRADE_INDEX = 20301;  //成交记录  记录号
        public const int H5SDK_TAG_BUY_NO = 20302;  //买入委托编号
        public const int H5SDK_TAG_SELL_NO = 20303;  //卖出委托编号
        public const int H5SDK_TAG_ORDER_NO = 20304;  //委托编号


        /// <summary>
        /// Money in, out and net are 20350 to 20352, with net last.
        /// </summary>
        public const int H5SDK_TAG_FUND_UNVT_BASE = 20349; // 份额净值
        public const int H5SDK_TAG_MON_IN = 20350;  // 资金流入
        public const int H5SDK_TAG_MON_OUT = 20351; // 资金流出
        public const int H5SDK_TAG_MON_PUREIN = 20352;  // 净流入

        /// <summary>
        /// Level start/end (20353, 20354), large-order count and entrust side continue to 20356.
        /// Numbers 20357 to 20360 are not assigned before the trend indexes at 20361 and 20362.
        /// </summary>
        public const int H5SDK_TAG_LEVEL_START = 20353;  // 档位起
        public const int H5SDK_TAG_LEVEL_END = 20354;   // 档位终
        public const int H5SDK_TAG_LAGER_ORDER = 20355; // 大单数量
        public const int H5SDK_TAG_ENTRUST_BS_SIDE = 20356; // 委托类型买2、卖2

        public const int H5SDK_TAG_INDEX_RISE_TREND = 20361;              // 涨跌幅指数
        public const int H5SDK_TAG_INDEX_FALL_TREND = 20362;              // 跌幅指数

        //订阅服务
        public const int H5SDK_TAG_LOGIN_FLAG = 22001;  //登录标识
        /// <summary>
        /// The subscription-service tags from 22001 onward mix H5SDK_TAG_ and GW_ROUTE_ names in
        /// one sequence; the GW_ROUTE_ constants are tag numbers too, not a separate number space.
        /// </summary>
        public const int H5SDK_TAG_CONTENT_FLAG = 22002;  //登录/退订保留字段
        public const int H5SDK_TAG_LOGIN_CONTENT = 22003;  //登录消息头+消息体
        public const int H5SDK_TAG_SUBCRIBE_LIST = 22004;  //退订列表
        public const int H5SDK_TAG_CLIENT_SESSION = 22005;  //客户端session
        public const int GW_ROUTE_TEMPLET_CRC = 22006;  //订阅模版CRC
        public const int GW_ROUTE_SERVER_ID = 22007;  //订阅服务编号
        /// <summary>
        /// Session path appears twice, as 22008 under GW_ROUTE_ and as 22011 under H5SDK_TAG_, and
        /// client session likewise as 22005 and 22013; each name has its own number.
        /// </summary>
        public const int GW_ROUTE_SESSION_PATH = 22008;  //订阅session路径: H5, 9102, 9104
        public const int GW_ROUTE_HQ_TYPE_CODE = 22009;  //行情类型代码
        public const int GW_ROUTE_PROD_CODE = 22010;  //证券代码
        public const int H5SDK_TAG_SESSION_PATH = 22011; //session路由
        public const int GW_ROUTE_SERVER_TYPE = 22012; //网关服务器类型
        public const int GW_ROUTE_CLIENT_SESSION = 22013;//客户端sesssion
        public const int GW_ROUTE_HQ_LEVEL = 22014; //客户端行情级别
        public const int GW_ROUTE_ERROR_NO = 22015; //订阅服务获取登录消息头中的错误号
        /// <summary>
        /// Init flag, server ID and the server-info tags follow at 22016 to 22022.
        /// </summary>
        public const int H5SDK_TAG_INIT_FLAG = 22016; //登录初始化标志
        public const int H5SDK_TAG_SERVER_ID = 22017; //服务器ID
        public const int H5SDK_TAG_GW_SERVER_INFO = 22018; //网关服务器信息
        public const int H5SDK_TAG_SERVER_INFO_TYPE = 22019; //服务器信息类型
        public const int H5SDK_TAG_SERVER_INFO_GRP = 22020; //服务器信息列表
        public const int H5SDK_TAG_BACK_SERVER_INFO = 22021; //备用服务器信息
        public const int H5SDK_TAG_SERVER_SATAE = 22022; //服务器状态

        /// <summary>
        /// Auth ID, auth string, user key, fields level and app key finish the routing run at 22023
        /// to 22028. Numbers 22029 and 22030 are not assigned before the option tags.
        /// </summary>
        public const int GW_ROUTE_AUTH_ID = 22023; //认证id
        public const int GW_ROUTE_AUTH_STR = 22024; //认证字符串
        public const int GW_ROUTE_USER_KEY = 22025; //客户端对应的网关服务器的userkey值
        public const int H5SDK_TAG_FIELDS_LEVEL = 22026; // 行情级别
        public const int GW_ROUTE_FIELDS_LEVEL = 22027;
        public const int GW_ROUTE_APP_KEY = 22028;
                                                
        //期权使用
        public const int H5SDK_TAG_OPTION_GRP = 22031; //期权列表
        /// <summary>
        /// The option tags run from 22031 to 22036 and then jump to 22040 for the detail list.
        /// Numbers 22037 to 22039 are not assigned, and 22041 and 22042 at the end of the class
        /// continue from 22040.
        /// </summary>
        public const int H5SDK_TAG_OPTION_HQ_TYPE_CODE = 22032; //期权行情类型
        public const int H5SDK_TAG_UNDERLYING_HQ_TYPE_CODE = 22033; //标的证券行情类型
        public const int H5SDK_TAG_CALL_OPTION_PROD_CODE = 22034; //认购期权证券代码
        public const int H5SDK_TAG_PUT_OPTION_PROD_CODE = 22035; //认沽期权证券代码
        public const int H5SDK_TAG_REMAIN_DAYS = 22036; //离到期日时长
        public const int H5SDK_TAG_OPTION_DETAIL_GRP = 22040; //期权详细列表

        //应异动开发
        public const int H5SDK_TAG_STOCK_RANGE = 55082; //股票范围
        /// <summary>
        /// These constants are named TAG_ but are byte values 0 to 3 for stock range 55082, not tag
        /// numbers.
        /// </summary>
        public const byte H5SDK_TAG_STOCKESA = 0;      //科创板和创业板
        public const byte H5SDK_TAG_WITHOUT_SN = 1;   //除科创板和创业板
        public const byte H5SDK_TAG_STOCKST = 2;     //ST
        public const byte H5SDK_TAG_STOCKNEW = 3;   //新股

        public const int H5SDK_TAG_DIAGRAM_TYPE = 55083; //涨跌图类型
        /// <summary>
        /// The diagram-type bytes 0 and 1 also carry TAG_ names while being values for tag 55083.
        /// </summary>
        public const byte H5SDK_TAG_COMMON_DIAGRAM = 0;    //常规
        public const byte H5SDK_TAG_STOCKEXST = 1;   //剔除ST


        public const int H5SDK_TAG_CODE_RELATE_TYPE = 55084;//代码相关类型
        /// <summary>
        /// The code-relate values 0 to 2 and the full-code values 0 and 1 follow the same pattern:
        /// byte values under TAG_ names, for tags 55084 and 55085.
        /// </summary>
        public const byte H5SDK_TAG_CODE_RELATE_NOMORAL_TYPE = 0;
        public const byte H5SDK_TAG_CODE_RELATE_CONTNO_TYPE = 1;//连续年份
        public const byte H5SDK_TAG_CODE_RELATE_MONCONTN_TYPE = 2;//连续月份

        public const int H5SDK_TAG_CODE_FULL = 55085;//长代码类型
        public const byte H5SDK_TAG_CODE_NOMORAL = 0;
        public const byte H5SDK_TAG_CODE_ALL = 1;//带交易所标识的代码

        /// <summary>
        /// The anomaly-signal tags span 55086 to 55103, with 55088 and 55089 not assigned. Type and
        /// name come first, then the signal list and result list with their key and value tags.
        /// </summary>
        public const int H5SDK_TAG_ANOMALY_SIGNAL_TYPE = 55086;//异动类型 字段42103
        public const int H5SDK_TAG_ANOMALY_SIGNAL_NAME = 55087;//异动名称
        //	异动信号
        public const int H5SDK_TAG_ANOMALY_SIGNAL_GRP = 55090;//异动信号
        //	异动信号结果列表
        public const int H5SDK_TAG_ANOMALY_SIGNAL_RESULT_GRP = 55091;//异动信号结果列表
        //	异动结果key
        public const int H5SDK_TAG_ANOMALY_SIGNAL_RESULT_KEY = 55092;//异动结果key
        //	异动结果value
        public const int H5SDK_TAG_ANOMALY_SIGNAL_RESULT_VALUE = 55093;//异动结果value

        /// <summary>
        /// The direction bytes 0 to 2 for tag 55094 put flat at 0, up at 1 and down at 2. These do
        /// not line up with the forward/backward bytes 1 and 2 used by tag 20046.
        /// </summary>
        public const int H5SDK_TAG_ANOMALY_SIGNAL_DIRECTION = 55094;//方向
        public const byte H5SDK_ENUM_PLAT_DIRECT = 0;
        public const byte H5SDK_ENUM_UP_DIRECT = 1;
        public const byte H5SDK_ENUM_DOWN_DIRECT = 2;

        public const int H5SDK_TAG_VALUE_SCALE = 55095;//精度

        public const int H5SDK_TAG_HQ50_MARKET_TYPE = 55096;
        /// <summary>
        /// The format list 55097 sits directly before the prefix, suffix and decimal-digit tags
        /// 55098 to 55100.
        /// </summary>
        public const int H5SDK_TAG_ANOMALY_SIGNAL_FORMAT_GRP = 55097;//异动结果前后缀值
        public const int H5SDK_TAG_FORMAT_PREFIX = 55098;//前缀
        public const int H5SDK_TAG_FORMAT_SUFFIX = 55099;//后缀
        public const int H5SDK_TAG_FORMAT_DECIMAL_DIGITS = 55100;//小数点位数

        public const int H5SDK_TAG_BLOCK_PROD_CODE_GRP = 55101;//板块证券代码列表
        public const int H5SDK_TAG_MARK_TYPE = 55102;

        public const int H5SDK_TAG_TRANS_FLAG = 55103;//是否进行逐笔成交

        /// <summary>
        /// The transfer flag (55293) and extended product name (55249) are declared here out of
        /// numeric order.
        /// </summary>
        public const int H5SDK_TAG_TRANS_IDENTIFY_AM = 55293;//转融通标识

        public const int H5SDK_TAG_PROD_NAME_EXT = 55249;//证券扩展名称

        public const int H5SDK_TAG_SERVER_DATE = 55104;  // 服务器日期

        /// <summary>
        /// Pre/post date is 20367 and pre/post time is 98, declared together but numbered far
        /// apart.
        /// </summary>
        public const int H5SDK_TAG_PREPOST_DATE = 20367;// -盘前盘后业务交易日期
        public const int H5SDK_TAG_PREPOST_time = 98;

        public const int H5SDK_TAG_HQ40_MARKET_TYPE = 55105;//  独立的40个分类行情 字段42121

        /// <summary>
        /// Cancel flag and signal CRC (55108, 55109) are declared before the factor list and name
        /// (55106, 55107), so the 55104 to 55111 run is out of source order, and 55110 is not
        /// assigned.
        /// </summary>
        public const int H5SDK_TAG_CANCEL_FLAG = 55108;//  快照是否被取消
        public const int H5SDK_TAG_ANOMALY_SIGNAL_CRC = 55109;//  ANOMALY_SIGNAL_CRC

        public const int H5SDK_TAG_ANOMALY_FACTOR_GRP = 55106;   //  因子列表
        public const int H5SDK_TAG_ANOMALY_FACTOR_NAME = 55107;   //  因子名称

        public const int H5SDK_TAG_LEVEL_GRP = 55111;//档列表

        /// <summary>
        /// The limit counts 20372 to 20379 run up limit, touched up limit, ST up and ST touched up,
        /// then the same four for down. Each ST count is its plain count plus two, for example
        /// 20372 and 20374.
        /// </summary>
        public const int H5SDK_TAG_UP_LIMIT_COUNT = 20372; //涨停家数
        public const int H5SDK_TAG_TOUCH_UP_LIMIT_COUNT = 20373; //炸板家数
        public const int H5SDK_TAG_ST_UP_LIMIT_COUNT = 20374; //ST涨停家数
        public const int H5SDK_TAG_ST_TOUCH_UP_LIMIT_COUNT = 20375; //ST炸板家数
        public const int H5SDK_TAG_DOWN_LIMIT_COUNT = 20376; //跌停家数
        public const int H5SDK_TAG_TOUCH_DOWN_LIMIT_COUNT = 20377; //开板家数
        public const int H5SDK_TAG_ST_DOWN_LIMIT_COUNT = 20378; //ST跌停家数
        public const int H5SDK_TAG_ST_TOUCH_DOWN_LIMIT_COUNT = 20379; //ST开板家数

        /// <summary>
        /// The market trade-time list (55252) and its phase index (55253) are followed by market
        /// status at 55256; 55254 and 55255 are not assigned.
        /// </summary>
        public const int H5SDK_TAG_MARKET_TRADE_TIME_GRP = 55252;//市场交易时间列表
        public const int H5SDK_TAG_TRADE_TIME_INX = 55253;//交易阶段

        public const int H5SDK_TAG_BUSINESS_AMOUNT_AFTER_MARKET = 55263;//盘后成交量（股）

        public const int H5SDK_TAG_BUSINESS_BALANCE_AFTER_MARKET = 55264;//盘后成交额（万）
        public const int H5SDK_TAG_MARKET_STATUS = 55256;

        /// <summary>
        /// Stare field, direction, value and user data are 55187 to 55190, and snapshot value 55191
        /// follows directly.
        /// </summary>
        public const int H5SDK_TAG_STARE_FIELD = 55187;   //  异动刷新字段
        public const int H5SDK_TAG_STARE_DIRECTION = 55188;   //  异动刷新方向
        public const int H5SDK_TAG_STARE_VALUE = 55189;   //  异动刷新值
        public const int H5SDK_TAG_STARE_USER_DATA = 55190;   //  异动刷新用户数据

        public const int H5SDK_TAG_SNAPSHOT_VALUE = 55191;   //  快照值
        /// <summary>
        /// The option exercise flag and the Theta, Rho and Vega tags use 21006 to 21009, the 210xx
        /// range shared with the pre/post fields near the end.
        /// </summary>
        public const int H5SDK_TAG_OPTIONISEXRIGHTS = 21006;   //  期权行权标志


        public const int H5SDK_TAG_THETA_INDEX = 21007; //"Theta"
        public const int H5SDK_TAG_RHO_INDEX = 21008; //"Rho"
        public const int H5SDK_TAG_VEGA_INDEX = 21009; //"Vega"

        /// <summary>
        /// PSI, Vanna, Volga and Speed take 55303 to 55306, continuing from theoretical IV and
        /// price at 55301 and 55302, which are declared after them.
        /// </summary>
        public const int H5SDK_TAG_PSI_INDEX = 55303;
        public const int H5SDK_TAG_VANNA_INDEX = 55304;
        public const int H5SDK_TAG_VOLGA_INDEX = 55305;
        public const int H5SDK_TAG_SPEED_INDEX = 55306;


        public const int H5SDK_TAG_THEO_IV = 55301;//理论波动率
        public const int H5SDK_TAG_THEO_PRICE = 55302;//理论价格
        public const int H5SDK_TAG_TIME_VALUE = 55240;//时间价值 field=22012

        /// <summary>
        /// The offer and bid IV lists (55307, 55308) sit between the greeks at 55303 to 55306 and
        /// the ATM code/IV pair at 55309 and 55310.
        /// </summary>
        public const int H5SDK_TAG_OFFER_IV_GRP = 55307;//卖档波动率列表
        public const int H5SDK_TAG_BID_IV_GRP = 55308;//买档波动率列表
        public const int H5SDK_TAG_IMPLIED_VOLATILITY = 55299;//实时隐波

        public const int H5SDK_TAG_ATM_CODE = 55309; // 该到期月平价认沽认购同代码
        public const int H5SDK_TAG_ATM_IV = 55310; // "ATM(至价)隐波";


        /// <summary>
        /// The notices type/list (55313, 55314) and news type/list/content (55315 to 55317) are
        /// consecutive; 55311 and 55312 are not assigned.
        /// </summary>
        public const int H5SDK_TAG_NOTICES_TYPE = 55313; //查询类别
        public const int H5SDK_TAG_NOTICES_GRP = 55314; // 大事提醒

        //东财快讯小市值
        public const int H5SDK_TAG_NEWS_TYPE   = 55315;  //  查询快讯类别
        public const int H5SDK_TAG_NEWS_GRP = 55316; // 快讯列表
        public const int H5SDK_TAG_NEWS_CONTENT = 55317; // 快讯内容

        /// <summary>
        /// The registration and green-mark flags are low tags 215 and 216, while the profit and
        /// voting-right flags are 55295 and 55296.
        /// </summary>
        public const int H5SDK_TAG_REG_FLAG = 215; //  注册制
        public const int H5SDK_TAG_PTCC_FLAG = 216; //  是否绿标
        public const int H5SDK_TAG_PROFIT_FLAG = 55295; //  是否盈利
        public const int H5SDK_TAG_VOTE_RIGHT_FLAG = 55296; //  是否拥有表决权差异安排

        /// <summary>
        /// Final price (149), special close (171), business type (146) and data group (147) are
        /// three-digit tags listed out of value order.
        /// </summary>
        public const int H5SDK_TAG_BUSINESS_FINAL_PX = 149; //  最终成交价格
        public const int H5SDK_TAG_SPECIAL_CLOSE_PX = 171; //  特殊收盘价
        public const int H5SDK_TAG_BUSINESS_TYPE = 146; //  成交类型
        public const int H5SDK_TAG_BUSINESS_DATA_GRP = 147; //  成交数据组


        /// <summary>
        /// The high, low and open timestamps are 179, 156 and 158, and last close date 148 falls
        /// between the business-type and final-price numbers above.
        /// </summary>
        public const int H5SDK_TAG_HIGH_TIMESTAMP = 179; //  最高成交价格时间
        public const int H5SDK_TAG_LOW_TIMESTAMP = 156; //  最低成交价格时间
        public const int H5SDK_TAG_OPEN_TIMESTAMP = 158; //  开盘成交价格时间
        public const int H5SDK_TAG_LAST_CLOSEDATE = 148; //  昨收盘日期

        public const int H5SDK_TAG_LAST_EXT_PX = 55138; //  昨扩展价


        /// <summary>
        /// Term through foreign rate use single three-digit tags between 150 and 189; call and put
        /// are consecutive at 186 and 187, and the native and foreign rates at 188 and 189.
        /// </summary>
        public const int H5SDK_TAG_BUSINESS_TERM = 150; //  成交期限
        public const int H5SDK_TAG_START_REST_DATE = 157; //  开始休息日
        public const int H5SDK_TAG_SWAP_POINT = 170; //  掉期点
        public const int H5SDK_TAG_CONTRACT_TYPE = 178; //  合约类型
        public const int H5SDK_TAG_INTEREST_DAYS = 183; //  计息天数
        public const int H5SDK_TAG_EXCUTION_PX = 184; //  执行价
        public const int H5SDK_TAG_SPOT_PX = 185; //  即期价格
        public const int H5SDK_TAG_RISE_OPT = 186; //看涨期权
        public const int H5SDK_TAG_DROP_OPT = 187; //看跌期权
        public const int H5SDK_TAG_NATIVE_RATE = 188; //本币利率
        public const int H5SDK_TAG_FOREIGN_RATE = 189; //外币利率
        public const int H5SDK_TAG_AVG_PX_RATE = 55241;

        /// <summary>
        /// Data description is 168, next in value to HQ type code 167, which is declared much
        /// earlier.
        /// </summary>
        public const int H5SDK_TAG_DATA_DESCRIPTION = 168; //  数据描述

        public const int H5SDK_TAG_VOLUME_PIECE = 206; //  已发行总数
        /// <summary>
        /// Volatility, fee rate, fee type and portfolio type run contiguously from 162 to 165,
        /// while volume piece (206) and BS type (180) stand apart.
        /// </summary>
        public const int H5SDK_TAG_BS_TYPE = 180; //  BS_TYPE
        public const int H5SDK_TAG_VOLATILITY = 162; //  波动率
        public const int H5SDK_TAG_OPTION_FEE_RATE = 163; //  权证行权费用
        public const int H5SDK_TAG_OPTION_FEE_TYPE = 164; //  权证行权费用类型
        public const int H5SDK_TAG_OPTION_PORTFOLIO_TYPE = 165; //  标的证券对应权证种类

        public const int H5SDK_TAG_SDDS_AVALIABILITY_DATE = 20575;  //  SDVR 上市日期

        /// <summary>
        /// Basis point, duration, convexity, mature rate and ranking use 154, 202, 203, 205 and
        /// 199; 204 is not assigned in this class.
        /// </summary>
        public const int H5SDK_TAG_BASIC_POINT = 154; //  基点价值
        public const int H5SDK_TAG_MODIFIED_DURATION = 202; //  修正久期
        public const int H5SDK_TAG_MODIFIED_CONVEXITY = 203; //  修正凸度
        public const int H5SDK_TAG_MATURE_RATE = 205; //  交收日结算比率
        public const int H5SDK_TAG_RANKING = 199; //  名次

        /// <summary>
        /// Need-fill-kline is 23005, the only 23xxx number here.
        /// </summary>
        public const int H5SDK_TAG_NEED_FILL_KLINE = 23005; //  need fill k line

        /// <summary>
        /// Unmatched quantity (247) sits beside the three auction tags 55361 to 55363, which are
        /// separate from the earlier auction price and matched quantity tags 20114 and 20115.
        /// </summary>
        public const int H5SDK_TAG_UNMATCHED_QTY = 247; //  未匹配数量
        public const int H5SDK_TAG_AUCTION_PX = 55361; //  虚拟匹配价格 对应字段id=210  用于取主数据中虚拟匹配价格(集合竞价价格)
        public const int H5SDK_TAG_AUCTION_VOL = 55362; //  虚拟匹配数量 对应字段id=211 用于取主数据中虚拟匹配数量(集合竞价成交总量，股)
        public const int H5SDK_TAG_AUCTION_VAL = 55363; //  虚拟匹配额 对应字段id=221  用于取主数据中虚拟匹配额(集合竞价成交总额)


        /////用于综合实时报价中id相关业务相关的tag
        public const int H5SDK_TAG_BOND_TRADE_TYPE = 55381; //  债券成交类型
        public const int H5SDK_TAG_QUOTE_ID = 55382; //  报价编号
        public const int H5SDK_TAG_MEMBER_ID = 55383; //  交易参与者
        public const int H5SDK_TAG_INVESTOR_TYPE = 55384; //  报价方投资者类型
        public const int H5SDK_TAG_INVESTOR_ID = 55385; //  报价方投资者代码
        public const int H5SDK_TAG_INVESTOR_NAME = 55386; //  报价方投资者名称
        public const int H5SDK_TAG_TRADE_CODE = 55387; // 标识
        public const int H5SDK_TAG_SETTLE_PERIOD = 55388;  //结算期限
        public const int H5SDK_TAG_SETTLE_TYPE = 55389;  //结算方式
        public const int H5SDK_TAG_PREPOST_TRADE_MIN = 55319; //盘前盘后交易时间

        ////盘前
        public const int H5SDK_TAG_PRE_PRICE = 21014; //  "价格");
        /// <summary>
        /// Each pre-market tag has a post-market twin exactly one higher: price 21014/21015,
        /// previous close 21028/21029, average 21016/21017 and so on. Volume 55401/55402 keeps the
        /// same rule outside the 210xx range.
        /// </summary>
        public const int H5SDK_TAG_PRE_PREVCLOSE = 21028; //  "昨收价（笔）");
        public const int H5SDK_TAG_PRE_AVG = 21016; //  "均价（笔）");
        public const int H5SDK_TAG_PRE_HIGHPRICE = 21026; //  "最高价");
        public const int H5SDK_TAG_PRE_LOWPRICE = 21024; //  "最低价");
        public const int H5SDK_TAG_PRE_CHANGE = 21020; //  "涨跌（笔）");
        public const int H5SDK_TAG_PRE_CHGPERCENT = 21022; //  "涨跌幅（笔）");
        public const int H5SDK_TAG_PRE_VOLUME = 55401; //  "成交量（笔）");
        public const int H5SDK_TAG_PRE_TRADEVALUE = 21018; //  "成交额（笔）");

        ////盘后
        public const int H5SDK_TAG_POST_PRICE = 21015; //  "价格");
        /// <summary>
        /// The pre/post pairs fill 21014 to 21029 completely, with even numbers for pre and odd
        /// numbers for post; a new 210xx number here would have to come from outside that span.
        /// </summary>
        public const int H5SDK_TAG_POST_PREVCLOSE = 21029; //  "昨收价（笔）");
        public const int H5SDK_TAG_POST_AVG = 21017; //  "均价（笔）");
        public const int H5SDK_TAG_POST_HIGHPRICE = 21027; //  "最高价");
        public const int H5SDK_TAG_POST_LOWPRICE = 21025; //  "最低价");
        public const int H5SDK_TAG_POST_CHANGE = 21021; //  "涨跌（笔）");
        public const int H5SDK_TAG_POST_CHGPERCENT = 21023; //  "涨跌幅（笔）");
        public const int H5SDK_TAG_POST_VOLUME = 55402; //  "成交量（笔）");
        public const int H5SDK_TAG_POST_TRADEVALU = 21019; //  "成交额（笔）");

        /// <summary>
        /// Year change rate and year previous close are 60015 and 60016, the only 60xxx tags in the
        /// class.
        /// </summary>
        public const int H5SDK_TAG_YEAR_PXCHANGE_RATE = 60015;     //年对比的涨幅
        public const int H5SDK_TAG_YEAR_PRECLOSE = 60016;  //年对比的昨收价
        /// <summary>
        /// The NEEQ flag, issue list, issue code and issue name use 3096, 3098, 3100 and 3101,
        /// leaving 3097 and 3099 unassigned. These tags lie above the 3001 to 3017 snapshot message
        /// numbers, so none shares a value with a message constant.
        /// </summary>
        public const int H5SDK_TAG_NEEQ_ALL_FLAG = 3101;               //全量订阅返回,对应field：50035
        public const int H5SDK_TAG_ISSUE_GRP = 3100;               //增量数据列表,对应field：5041
        public const int H5SDK_TAG_ISSUE_CODE = 3096;               //发行代码,对应field：35
        public const int H5SDK_TAG_ISSUE_NAME = 3098;               //发行简称,对应field：30

    /// <summary>
    /// The two price bounds 22041 and 22042 continue the option-tag numbers after 22040. Despite
    /// their indentation, they are members of this class like every constant above.
    /// </summary>
    public const int H5SDK_TAG_POS_LOWER_BID_PRICE = 22041;   //不高于价格申报区间下限,对应field：5070
    public const int H5SDK_TAG_POS_UPPER_ASK_PRICE = 22042;   //不低于价格申报区间上限,对应field：5071
    }
}
