namespace QUABERIX.Adapter.Quote
{
    using System;
    using System.Collections.Generic;
    using QUABERIX.QuoteAdapter.QuoteCommon;
    using QUABERIX.Common.Models;

    /// <summary>
    /// 业务接口
    /// </summary>
    public interface IQuoteBase
    {
        #region 获取数据

        #region K线数据

        /// <summary>
        /// 根据游标获取主线K线
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="period">K线周期，参考KLinePeriod</param>
        /// <param name="date">起始日期；格式YYYYMMDD</param>
        /// <param name="time">此日起始时间(分钟)，仅分钟K线类型有效。取值时间范围为0-1440Hi 为8小时；取值时间范围为0-1320</param>
        /// <param name="count">记录条数</param>
        /// <param name="direction">查询方向，参考SearchDirection，暂不使用</param>
        /// <param name="mode">0不复权1除权2除息</param>
        /// <returns> K线列表</returns>
        IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Backward, Action<string, string, IList<KLineInfo>> callback = null);

        /// <summary>
        /// 根据游标获取主线K线(期权)
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="relateType">关联类型，参考RelateType</param>
        /// <param name="period">K线周期，参考KLinePeriod</param>
        /// <param name="date">起始日期；格式YYYYMMDD</param>
        /// <param name="time">此日起始时间(分钟)，仅分钟K线类型有效。取值时间范围为0-1440Hi 为8小时；取值时间范围为0-1320</param>
        /// <param name="count">记录条数</param>
        /// <param name="direction">查询方向，参考SearchDirection</param>
        /// <param name="mode">0不复权1除权2除息</param>
        /// <returns> K线列表</returns>
        IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, RelateType relateType, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Backward, Action<string, string, IList<KLineInfo>> callback = null);

        /// <summary>
        /// 根据游标获取主线K线(含用多个计算类型。）
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="businessType">计算类型</param>
        /// <param name="period">K线周期，参考KLinePeriod</param>
        /// <param name="date">起始日期；格式YYYYMMDD</param>
        /// <param name="time">此日起始时间(分钟)，仅分钟K线类型有效。取值时间范围为0-1440Hi 为8小时；取值时间范围为0-1320</param>
        /// <param name="count">记录条数</param>
        /// <param name="direction">查询方向，参考SearchDirection</param>
        /// <param name="mode">0不复权1除权2除息</param>
        /// <returns> K线列表</returns>
        IList<KLineInfo> GetKLineByOffsetWithType(string prodCode, string marketCode, BusinessType businessType = BusinessType.None, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Backward, Action<string, string, IList<KLineInfo>> callback = null);

        /// <summary>
        /// 根据游标获取主线K线
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="fillKlineType">K线补全方式</param>
        /// <param name="period">K线周期，参考KLinePeriod</param>
        /// <param name="date">起始日期；格式YYYYMMDD</param>
        /// <param name="time">此日起始时间(分钟)，仅分钟K线类型有效。取值时间范围为0-1440Hi 为8小时；取值时间范围为0-1320</param>
        /// <param name="count">记录条数</param>
        /// <param name="direction">查询方向，参考SearchDirection，暂不使用</param>
        /// <param name="mode">0不复权1除权2除息</param>
        /// <returns> K线列表</returns>
        IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, FillKlineType fillKlineType, KLinePeriod period = KLinePeriod.Minute1, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Backward, Action<string, string, IList<KLineInfo>> callback = null);

        /// <summary>
        /// 获取指定日期范围的K线数据
        /// 注：L1及指数K线根据区间获取数据，内存有区间限制，L1超过区间2000限制可以使用GetKLineByOffset方式获取；指数K线区间最大500，GetKLineByOffset一次返回最大500，但不能跨月获取。
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="startDateTime">起始日期，格式：YYYYMMDDHHmmSS</param>
        /// <param name="endDateTime">结束日期，格式：YYYYMMDDHHmmSS</param>
        /// <param name="period">K线周期，参考KLinePeriod</param>
        /// <param name="mode">是否复权，参考RightRecoveryMode</param>
        /// <returns>主线K线</returns>
        IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDateTime, long endDateTime, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Original, Action<string, string, IList<KLineInfo>> callback = null);

        /// <summary>
        /// 获取指定日期范围的K线数据(期权)
        /// 注：L1及指数K线根据区间获取数据，内存有区间限制，L1超过区间2000限制可以使用GetKLineByOffset方式获取；指数K线区间最大500，GetKLineByOffset一次返回最大500，但不能跨月获取。
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="startDateTime">起始日期，格式：YYYYMMDDHHmmSS</param>
        /// <param name="endDateTime">结束日期，格式：YYYYMMDDHHmmSS</param>
        /// <param name="relateType">关联类型，参考RelateType</param>
        /// <param name="period">K线周期，参考KLinePeriod</param>
        /// <param name="mode">是否复权，参考RightRecoveryMode</param>
        /// <returns>主线K线</returns>
        IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDateTime, long endDateTime, RelateType relateType, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Original, Action<string, string, IList<KLineInfo>> callback = null);

        /// <summary>
        /// 获取指定日期范围的K线数据
        /// 注：L1及指数K线根据区间获取数据，内存有区间限制，L1超过区间2000限制可以使用GetKLineByOffset方式获取；指数K线区间最大500，GetKLineByOffset一次返回最大500，但不能跨月获取。
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="startDateTime">起始日期，格式：YYYYMMDDHHmmSS</param>
        /// <param name="endDateTime">结束日期，格式：YYYYMMDDHHmmSS</param>
        /// <param name="fillKlineType">K线补全方式</param>
        /// <param name="period">K线周期，参考KLinePeriod</param>
        /// <param name="mode">是否复权，参考RightRecoveryMode</param>
        /// <returns>主线K线</returns>
        IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDateTime, long endDateTime, FillKlineType fillKlineType, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Original, Action<string, string, IList<KLineInfo>> callback = null);
        #endregion

        #region 分时/走势

        /// <summary>
        /// 获取走势分时
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="date">日期值，此参数分时使用。格式：YYYYMMDD。当出现跨天数据（k线、成交明细）、五日分时时，此参数有效</param>
        /// <param name="dateOffset">日期偏移，非分时行情使用。用于表示当前行情数据在该市场的基准日期上，向左偏移的交易日个数。例如：基准交易日20151120，偏移1则返回20151119的数据</param>
        /// <param name="minTime">时间值，此参数分时使用，若需要小于当日所有数据的走势查询最早交易日数据，则传入当日8：00之前分钟例如：传入当日3：00</param>
        /// <param name="callback"></param>
        /// <returns>走势信息内容</returns>
        IList<TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null);

        /// <summary>
        /// 获取走势分时
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="date">日期值，此参数分时使用。格式：YYYYMMDD。当出现跨天数据（k线、成交明细）、五日分时时，此参数有效</param>
        /// <param name="dateOffset">日期偏移，非分时行情使用。用于表示当前行情数据在该市场的基准日期上，向左偏移的交易日个数。例如：基准交易日20151120，偏移1则返回20151119的数据</param>
        /// <param name="minTime">时间值，此参数分时使用，若需要小于当日所有数据的走势查询最早交易日数据，则传入当日8：00之前分钟例如：传入当日3：00</param>
        /// <param name="callback"></param>
        /// <returns>走势信息内容</returns>
        /// <remarks>与GetTrend的区别是，日期为空时默认返回当天(Trend接口默认返回最新交易日的)</remarks>
        IList<TrendInfo> GetTrendRealTime(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null);

        /// <summary>
        /// 获取5日走势数据
        /// 必须做社区认证才能获得5日分时数据1底层不返回数据2，沪深分钟,对于选择所要的市场对应客户端不返回数据3，其它市场直接返回客户端权限
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <returns>走势信息内容</returns>
        IList<TrendInfo> GetTrendDay5(string prodCode, string marketCode, Action<string, string, IList<TrendInfo>> callback = null);
        #endregion

        #region 逐笔

        /// <summary>
        /// 根据索引获取逐笔成交数据
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="date">成交日期；格式YYYYMMDD.用于对应交易日转换，当其他接口未使用该参数时可设置为空</param>
        /// <param name="startIndex">开始索引</param>
        /// <param name="direction">逐笔方向成交0向上取数据 1向下取数据 2定位查找请求数据.当向下取数据时，StartIndex建议从０开始</param>
        /// <param name="count">请求记录数</param>
        /// <param name="callback"></param>
        /// <returns>成交明细数据</returns>
        IList<TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Backward, int count = 0, Action<string, string, IList<TickInfo>> callback = null);

        /// <summary>
        /// 根据索引获取逐笔成交数据
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="businessType">数据服务器计算类型</param>
        /// <param name="date">成交日期；格式YYYYMMDD.用于对应交易日转换，当其他接口未使用该参数时可设置为空</param>
        /// <param name="startIndex">开始索引</param>
        /// <param name="direction">逐笔方向成交0向上取数据 1向下取数据 2定位查找请求数据.当向下取数据时，StartIndex建议从０开始</param>
        /// <param name="count">请求记录数</param>
        /// <returns>成交明细数据</returns>
        IList<TickInfo> GetTick(string prodCode, string marketCode, BusinessType businessType, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Backward, int count = 0);

        /// <summary>
        /// 根据时间范围获取逐笔成交数据
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="businessType">数据服务器计算类型</param>
        /// <param name="startDate">开始时间，格式：YYYYMMDDHHmmss（具体时分秒）</param>
        /// <param name="endDate"> 查询的记录的结束时间，格式：YYYYMMDDHHmmss（具体时分秒）</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IList<TickInfo> GetTickByRange(string prodCode, string marketCode, BusinessType businessType, long startDate = 0, long endDate = 0, Action<string, string, IList<TickInfo>> callback = null);

        /// <summary>
        /// 根据交易时间范围(主要是分时)获取逐笔成交数据
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="date">交易日期。格式：YYYYMMDD</param>
        /// <param name="startMin">开始交易时间。格式：开始交易时间与当天开始交易时间的时间差，单位：分钟</param>
        /// <param name="endMin">查询的记录的结束时间。格式：查询的记录的结束时间与开始交易时间的时间差，单位：分钟</param>
        /// <param name="count">如果大于0,则最多返回指定数量记录,如果小于0,则最多返回指定数量记录，不足部分使用closeprice补全</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IList<TickInfo> GetTickByMin(string prodCode, string marketCode, int date = 0, int startMin = 0, int endMin = -1, int count = 0, Action<string, string, IList<TickInfo>> callback = null);
        #endregion

        #region 服务器地址相关

        /// <summary>
        /// 获取服务器状态信息
        /// </summary>
        /// <param name="microcode">微市代码,用于获取指定服务器状态信息。输入空则返回所有服务器状态</param>
        /// <param name="callback"></param>
        /// <returns>MarketInfo</returns>
        MarketInfo GetServerInfo(string mic, Action<MarketInfo> callback = null);

        /// <summary>
        /// 获取指定多个服务器状态信息
        /// </summary>
        /// <param name="microcode">微市代码(List),用于获取指定服务器状态信息。输入空则返回所有服务器状态</param>
        /// <param name="callback"></param>
        /// <returns>MarketInfo</returns>
        IList<MarketInfo> GetServerInfo(List<string> mic, Action<IList<MarketInfo>> callback = null);

        /// <summary>
        /// 获取所有服务器状态信息
        /// </summary>
        /// <param name="callback"></param>
        /// <returns>ServerInfo</returns>
        ServerInfo GetServerInfo(Action<ServerInfo> callback = null);
        #endregion

        #region 组合监控
        /// <summary>
        /// 
        /// 俄罗斯K线曲线组合
        /// </summary>
        /// <param name="codes">商品代码</param>
        /// <param name="period">K线类型</param>
        /// <param name="date">起始日期；格式YYYYMMDD</param>
        /// <param name="time">此日起始时间(分钟)，仅分钟K线类型有效。取值时间范围为0-1440Hi 为8小时；取值时间范围为0-1320</param>
        /// <param name="count">所需要返回的K线记录条数</param>
        /// <param name="direction">查询方向，参考SearchDirection</param>
        /// <param name="mode">0不复权1除权2除息</param>
        /// <returns>K线列表</returns>
        IList<KLineInfo> GetGroupKLineByOffset(List<QuoteCode> codes, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Backward, Action<List<QuoteCode>, IList<KLineInfo>> callback = null);

        /// <summary>
        /// 获取指定期权组合构建监控K线区段的K线数据
        /// 产品编码格式 productCode$marketCode 举例:MS2612Orange$HK_OPTION@999$2020090100000000$A
        /// </summary>
        /// <param name="codes">商品代码</param>
        /// <param name="period">K线周期</param>
        /// <param name="date">起始日期；格式YYYYMMDD</param>
        /// <param name="time">此日起始时间(秒)</param>
        /// <param name="direction">查询方向，暂不使用</param>
        /// <param name="callback"></param>
        /// <returns>K线列表</returns>
        IList<KLineInfo> GetOptionCompositeBuildMonitorKLineByOffset(List<OptionCompositeBuildMonitorModel> codes, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Backward,
            Action<List<QuoteCode>, IList<KLineInfo>> callback = null);
        
        /// <summary>
        /// 清理期权组合构建监控的数据缓存
        /// </summary>
        /// <param name="mic"></param>
        void ClearOptionCompositeBuildMonitorCache(string mic);
        
        /// <summary>
        /// 获取的特殊拼盘走势
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="date">日期值，此参数分时使用。格式：YYYYMMDD</param>
        /// <param name="startIndex">开始走势记录序号</param>
        /// <param name="direction">走势查询方向参考Direction</param>
        /// <param name="count">请求记录数</param>
        /// <param name="callback"></param>
        /// <returns>单笔明细数据</returns>
        IList<TickInfo> GetGroupTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Backward, int count = 0, Action<string, string, IList<TickInfo>> callback = null);

        /// <summary>
        /// 俄罗斯走势组合
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="date">日期值，此参数分时使用。格式：YYYYMMDD</param>
        /// <param name="dateOffset">日期偏移</param>
        /// <param name="minTime">时间参数</param>
        /// <param name="callback"></param>
        /// <returns>走势列表</returns>
        IList<TrendInfo> GetGroupTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null);
        #endregion

        #region 期权
        /// <summary>
        /// 获取期权IV走势数据历史走势图需要单次获取一段时间的隐含波动率的走势图。
        /// </summary>
        /// <param name="prodCode">期权合约代码</param>
        /// <param name="typeCode">期权标的代码</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endData">结束日期</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IList<OptionIVTrendInfo> GetOptionIVTrend(string prodCode, string typeCode, int startDate = 0, int endData = 0, Action<string, string, IList<OptionIVTrendInfo>> callback = null);
        #endregion

        #region 港股期权环境量
        /// <summary>
        /// 获取港股行权相关K线数据
        /// 目前只有期权组合构建监控用
        /// 意义? 在开市前不能获取新的行权相关K线数据 如果时间不够 返回的Vol=-1
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        IList<OcallTickInfo> GetOcallTick(string prodCode, string marketCode, int date = 0);
        #endregion

        #region 港股
        /// <summary>
        /// 获取港股杠杆及空仓比例信息
        /// 返回数据示例：杠杆=2.4 | 空仓=10%
        /// </summary>
        ///  <param name="marketCode">市场标识</param>
        string GetGilCode(string marketCode);
        #endregion

        #region 量比委比
        /// <summary>
        /// 获取L1的买卖数据
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="startIndex">起始位置，从0开始</param>
        /// <param name="direction">查询方向；指定开始索引的查询方向，0向前，1向后</param>
        /// <param name="count">请求数据数目</param>
        /// <param name="date">成交日期；格式YYYYMMDD</param>
        /// <returns> 成交数据</returns>
        IList<TranscationInfo> GetL1Transcation(string prodCode, string marketCode, int startIndex = 0, SearchDirection direction = SearchDirection.Backward, int count = 50, int date = 0);

        /// <summary>
        /// 获取L1委托列表
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="startIndex">起始位置，从0开始</param>
        /// <param name="direction">查询方向0向前，1向后</param>
        /// <param name="count">所需记录条数</param>
        /// <param name="date">日期20161101，用字符串比较日期大小</param>
        /// <returns></returns>
        IList<OrderInfo> GetL1Order(string prodCode, string marketCode, int startIndex = 0, SearchDirection direction = SearchDirection.Backward, int count = 50, int date = 0);
        #endregion

        #region 债券
        /// <summary>
        ///  获取国债盘中快照
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <returns> 成交数据</returns>
        BondGSCJSnapshot GetBondGSCJSnapshot(string prodCode, string marketCode, Action<string, string, BondGSCJSnapshot> callback = null);

        /// <summary>
        /// 获取指定种类某类市场列表的国债成交快照信息
        /// </summary>
        /// <param name="marketCode"> 市场标识</param>
        /// <returns> 国债成交快照数组</returns>
        IList<BondGSCJSnapshot> GetAllBondGSCJSnapshots(string marketCode, Action<string, IList<BondGSCJSnapshot>> callback = null);

        /// <summary>
        ///  获取指定种类某类市场列表的企业债成交快照信息
        /// </summary>
        /// <param name="marketCode"> 市场标识</param>
        /// <param name="callback"></param>
        /// <returns> 企业债成交快照数组</returns>
        IList<BondQDBJSnapshot> GetAllBondQDBJSnapshots(string marketCode, Action<string, IList<BondQDBJSnapshot>> callback = null);

        /// <summary>
        /// 获取企业债快照数据
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="callback"></param>
        /// <returns>T_TQDBJSnapshot</returns>
        BondQDBJSnapshot GetBondQDBJSnapshot(string prodCode, string marketCode, Action<BondQDBJSnapshot> callback = null);

        /// <summary>
        /// 获取一批企业债快照数据
        /// </summary>
        /// <param name="productKeys">商品代码列表</param>
        /// <param name="callback"></param>
        /// <returns>T_TQDBJSnapshot数组</returns>
        IList<BondQDBJSnapshot> GetBondQDBJSnapshots(IList<QuoteCode> productKeys, Action<IList<BondQDBJSnapshot>> callback = null);
        #endregion

        #region 新债
        /// <summary>
        /// 获取市场委托
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="callback"></param>
        /// <returns>NewBondMarketOrder</returns>
        IList<NewBondMarketOrder> GetNewBondMarketOrder(string prodCode, string marketCode, string execType, Action<string, string, string, IList<NewBondMarketOrder>> callback = null);

        /// <summary>
        /// 获取新债成交信息
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="callback"></param>
        /// <returns>NewBondTranscationInfo</returns>
        IList<NewBondTranscationInfo> GetNewBondTranscationInfo(string prodCode, string marketCode, string execType, Action<string, string, string, IList<NewBondTranscationInfo>> callback = null);
        #endregion

        #endregion

        #region 事件

        /// <summary>
        /// 服务器重推行情事件
        /// </summary>
        event OnQuotePublishedEventHandler OnPublished;

        /// <summary>
        /// 期权指标重推事件
        /// </summary>
        event OnOptionIndexPublishedEventHandler OnOptionIndexPublished;

        /// <summary>
        /// 银行柜台重推事件
        /// </summary>
        event OnBankHQPublishedEventHandler OnBankHQPublished;

        /// <summary>
        /// 服务器连接状态变更事件
        /// </summary>
        event OnSessionStatusChangedEventHandler OnSessionStatusChanged;

        /// <summary>
        /// 服务器状态变更事件
        /// </summary>
        event OnServerStatusChangedEventHandler OnServerStatusChanged;

        /// <summary>
        /// 适配器初始化完成事件
        /// </summary>
        event OnQuoteInitializedEventHandler OnQuoteInitialized;

        /// <summary>
        /// 服务器重连时重新初始化市场商品数据
        /// </summary>
        event OnResetInitMarketProductDatasEventHandler OnResetInitMarketProductDatas;

        /// <summary>
        /// 市场数据初始化完成事件
        /// </summary>
        event OnMarketInitializedEventHandler OnMarketInitialized;

        /// <summary>
        /// L2退出登录事件
        /// </summary>
        event OnL2LoginOutEventHandler OnL2LoginOut;

        /// <summary>
        /// L2逐笔重推事件
        /// </summary>
        event OnL2TranscationPublishEventHandler OnL2TranscationPublish;
        /// <summary>
        /// L1逐笔重推事件
        /// </summary>
        event OnL1TranscationPublishEventHandler OnL1TranscationPublish;
        /// <summary>
        /// L2委托逐笔重推事件
        /// </summary>
        event OnL2OrderPublishEventHandler OnL2OrderPublish;

        /// <summary>
        /// L1委托逐笔重推事件
        /// </summary>
        event OnL1OrderPublishEventHandler OnL1OrderPublish;

        /// <summary>
        /// 连接服务器成功事件
        /// </summary>
        event OnServerStatusChangedEventHandler OnConnected;

        /// <summary>
        /// 新闻推送消息
        /// </summary>
        event OnNoticePublishedEventHandler OnNoticePublished;
        /// <summary>
        /// 订阅请求成功事件
        /// </summary>
        event OnReceiveSubscribeResultEventHandler OnReceiveSubscribeResult;
        /// <summary>
        /// 用户认证变更通知
        /// </summary>
        event OnUserAuthChangedEventHandler OnUserAuthChanged;

        /// <summary>
        /// 国债/企业债报价
        /// </summary>
        event OnBondQDBJPublishedEventHandler OnBondQDBJPublished;

        /// <summary>
        /// 国债报价
        /// </summary>
        event OnBondQDBJPublishedEventHandler OnGSQDBJPublished;

        /// <summary>
        /// 国债/企业债成交
        /// </summary>
        event OnBondGSCJPublishedEventHandler OnBondGSCJPublished;

        /// <summary>
        /// 新债实时行情
        /// </summary>
        event OnNewBondMktOrderPublishedEventHandler OnNewBondMktOrderPublished;

        /// <summary>
        /// 剩余数量
        /// </summary>
        event OnRemainAmountPublishedEventHandler OnRemainAmountPublished;

        /// <summary>
        /// 新债成交
        /// </summary>
        event OnNewBondNewBondTranscationInfoHandler OnNewBondTranscationInfoPublished;

        /// <summary>
        /// 盘前盘后报价
        /// </summary>
        event OnPrePostQuotePublishedEventHandler OnPrePostQuotePublished;

        /// <summary>
        /// 大宗商品订单
        /// </summary>
        event OnCommodityOrderPublishedEventHandler OnCommodityOrderPublished;

        /// <summary>
        /// 恒生盘后报价
        /// </summary>
        event OnHSPostQuotePublishedEventHandler OnHSPostQuotePublished;

        /// <summary>
        /// 港股通盘后定价交易深度量
        /// </summary>
        event OnHKVCMQuotePublishedEventHandler OnHKVCMQuotePublished;

        /// <summary>
        /// 港股通盘后定价交易成交量
        /// </summary>
        event OnHKCASQuotePublishedEventHandler OnHKCASQuotePublished;

        /// <summary>
        /// 行情解析出错事件
        /// </summary>
        event OnParsingExceptionOccurredEventHandler OnParsingExceptionOccurred;
        #endregion

        #region 订阅/取消订阅

        /// <summary>
        /// A股L2逐笔成交订阅
        /// </summary>
        /// <param name="subItem"></param>
        /// <param name="targetObj"></param>
        void L2TranscationSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// A股L2逐笔委托订阅
        /// </summary>
        /// <param name="subItem"></param>
        /// <param name="targetObj"></param>
        void L2OrderSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// A股L2逐笔成交快照
        /// </summary>
        /// <param name="productKey"></param>
        /// <param name="startPos"></param>
        /// <param name="dataCount"></param>
        /// <returns></returns>
        List<TranscationInfo> GetL2Transcation(QuoteCode productKey, int startPos, int dataCount);

        /// <summary>
        /// A股L2逐笔委托快照
        /// </summary>
        /// <param name="productKey"></param>
        /// <param name="startPos"></param>
        /// <param name="dataCount"></param>
        /// <returns></returns>
        List<OrderInfo> GetL2Order(QuoteCode productKey, int startPos, int dataCount); 

        /// <summary>
        /// 订阅市场同一批前20个商品的实时行情
        /// </summary>
        /// <param name="marketCode">市场标识</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅期权指标行情
        /// </summary>
        /// <param name="marketCode">期权市场标识</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型</param>
        void SubscribeOptionIndex(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 根据市场代码和商品代码向L0发送 银行柜台 的行情订阅
        /// </summary>
        /// <param name="marketCode">市场代码列表</param>
        /// <param name="themeType">银行柜台 订阅类型</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅类型</param>
        void SubscribeBankHQ(string marketCode, BankSubscribeThemeType themeType, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 根据市场代码和商品代码向L0发送 银行柜台 的行情订阅
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场代码列表</param>
        /// <param name="themeType">银行柜台 订阅类型</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅类型</param>
        void SubscribeBankHQ(string prodCode, string marketCode, BankSubscribeThemeType themeType, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅单品实时行情
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型，默认订阅3 表示时时行情订阅,订阅的行情的类型，可根据需要传相应的订阅类型</param>
        void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅T类型一批商品或 非T类型一批商品（指在同一市场的商品的订阅）
        /// </summary>
        /// <param name="productKeys"></param>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅一批港股行情
        /// </summary>
        /// <param name="productKeys"></param>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        void SubscribeEx(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅一批期权指标（包含两批商品：期权合约和对应的标的）
        /// </summary>
        /// <param name="cacheKeys">通过GetGroupKLineByOffset获取的QuoteCode列表</param>
        /// <param name="productKeys">通过GetGroupKLineByOffset获取的QuoteCode列表</param>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        void SubscribeGroup(IList<QuoteCode> cacheKeys,IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 取消一个或一类商品的订阅
        /// </summary>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        void CancelSubscribe(object targetObj);

        /// <summary>
        /// 取消所有商品的订阅
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="targetObj">target参数为null时，取消订阅默认市场的行情</param>
        void CancelSubscribe(string prodCode, string marketCode, object targetObj);

        /// <summary>
        /// 取消一批商品的订阅
        /// </summary>
        /// <param name="productKey">商品列表</param>
        /// <param name="targetObj"></param>
        void CancelSubscribe(QuoteCode productKey, object targetObj);

        /// <summary>
        /// 取消一批港股商品的订阅
        /// </summary>
        /// <param name="productKeys"></param>
        /// <param name="targetObj"></param>
        void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj);

        /// <summary>
        /// 订阅市场同一批前20个商品的L1实时成交
        /// </summary>
        /// <param name="marketCode">市场标识</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        void L1TranscationSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅市场同一批前20个商品的L1实时委托
        /// </summary>
        /// <param name="marketCode">市场标识</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        void L1OrderSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅指定市场的企业债、地方债实时行情
        /// </summary>
        /// <param name="marketCode">市场标识</param>
        /// <param name="themeType">订阅债券类型::0：订阅所有企业债 1：交易所企业债 2；银行间企业债 3；国债 4：</param>
        /// <param name="targetObj">订阅商品的对象</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        void SubscribeBondBJHQ(string marketCode, BondSubscribeThemeType themeType, object targetObj, SubscribeType subType = SubscribeType.Add);
        
        /// <summary>
        /// 订阅一批商品的国债成交行情
        /// </summary>
        /// <param name="products">产品列表</param>
        /// <param name="targetObj">订阅商品的对象</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        void SubscribeBondGSCJHQ(IList<QuoteCode> products, object targetObj,
                                      SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅一批商品的新债委托行情
        /// </summary>
        /// <param name="products">产品列表</param>
        /// <param name="targetObj">订阅商品的对象</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        /// <returns>0:订阅数正常; -1:订阅数太多</returns>
        int SubscribeNewBondMktOrderHQ(IList<QuoteCode> products, object targetObj,
                                      SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅一批商品的新债成交行情
        /// </summary>
        /// <param name="products">产品列表</param>
        /// <param name="targetObj">订阅商品的对象</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        /// <returns>0:订阅数正常; -1:订阅数太多</returns>
        int SubscribeNewBondTransHQ(IList<QuoteCode> products, object targetObj,
                                    SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅一批商品的剩余数量
        /// </summary>
        /// <param name="products">市场标识</param>
        /// <param name="targetObj">订阅商品的对象</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        void SubscribeRemainAmountHQ(string marketCode, object targetObj,
                                        SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅一批商品的盘前盘后数据
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="targetObj">订阅商品的对象</param>
        /// <param name="subType">订阅的类型，默认为SubscribeType.TOP，表示时时行情订阅,订阅的行情的类型，可根据需要传相应的订阅类型</param>
        void SubscribePrePostHQ(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅单品实时行情
        /// </summary>
        /// <param name="productKey">市场标识+商品代码列表</param>
        /// <param name="targetObj">订阅商品的对象</param>
        /// <param name="subType">订阅的类型，默认为SubscribeType.TOP，表示时时行情订阅,订阅的行情的类型，可根据需要传相应的订阅类型</param>
        void SubscribePrePostHQ(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅指定市场的的大宗商品的商品证券委托订单（大宗商品必须做社区认证才能订阅）
        /// </summary>
        /// <param name="marketCode">市场标识</param>
        /// <param name="targetObj">订阅市场的对象</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        void SubscribeCommodityMarketHQ(string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅单个市场下的港股通的盘后定价委托行情
        /// </summary>
        /// <param name="marketCode">市场标识</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型，参考 SubscribeType</param>
        void SubscribeHSPostQuoteByMarket(string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 根据产品代码订阅指定市场下的港股通的盘后定价成交量
        /// </summary>
        /// <param name="productKey">产品代码</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型</param>
        void SubscribeHKVCM(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅一批商品的港股通的盘后定价成交量
        /// </summary>
        /// <param name="productKeys">产品代码列表</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型</param>
        void SubscribeHKVCM(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 根据产品代码订阅指定市场下的港股通的盘后定价成交量
        /// </summary>
        /// <param name="productKey">产品代码</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型</param>
        void SubscribeHKCAS(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 订阅一批商品的港股通的盘后定价成交量
        /// </summary>
        /// <param name="productKeys">产品代码列表</param>
        /// <param name="targetObj">订阅商品的对象,当targetObj等于null时，取消订阅默认市场的行情</param>
        /// <param name="subType">订阅的类型</param>
        void SubscribeHKCAS(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add);

        #endregion

        #region 服务器切换操作方法

        /// <summary>
        /// 已连接状态的服务器列表
        /// </summary>
        IList<ServerInfo> ConnectedServers { get; }

        /// <summary>
        /// 当前使用的缓存数据，可以序列化保存到文件中，新的进程使用该数据，可快速进入
        /// </summary>
        QuoteData CachedData { get; set; }

        /// <summary>
        /// 报价异常信号
        /// </summary>
        IAnomalySignal AnomalySignal { get; }

        /// <summary>
        /// 网络监控信号
        /// </summary>
        IMonitoringSignal MonitoringSignal { get; }

        /// <summary>
        /// 服务器切换
        /// </summary>
        /// <param name="server">新连接的服务器</param>
        /// <param name="originalServer">原始连接服务器</param>
        /// <returns>切换成功返回true; 否则false </returns>
        bool ServerSwitch(ServerInfo server, ServerInfo originalServer = null);

        /// <summary>
        /// 测试服务器
        /// </summary>
        /// <param name="server">服务器</param>
        /// <param name="callback">测试结果回调onDataReceived(0成功, -1超时，-2其他错误, server)</param>
        void ServerTest(ref ServerInfo server, Action<int, ServerInfo> callback = null);

        /// <summary>
        /// 测试服务器
        /// </summary>
        /// <param name="servers">服务器列表</param>
        /// <param name="callback">测试结果回调onDataReceived(0成功, -1超时，-2其他错误, server)</param>
        void ServerTest(ref List<ServerInfo> servers, Action<int, ServerInfo> callback = null);
        #endregion

        #region 组件初始化相关操作方法

        /// <summary>
        /// 初始化组件
        /// </summary>
        /// <param name="config"></param>
        void Init(AdapterConfig config);

        /// <summary>
        /// 初始化报价异常信号
        /// </summary>
        /// <returns></returns>
        IAnomalySignal InitAnomalySignal();

        /// <summary>
        /// 初始化网络监控信号
        /// </summary>
        /// <returns></returns>
        IMonitoringSignal InitMonitoringSignal();

        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="timeout">超时時間,单位秒</param>
        void Connect(int timeout = 10);

        /// <summary>
        /// 释放资源，每次释放完毕后重新初始化即可使用
        /// </summary>
        void Dispose();
        #endregion

        #region 操作行情本地缓存的方法

        /// <summary>
        /// 获取当前数据
        /// </summary>
        /// <param name="quoteCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        QuoteSnapshot GetSnapshotByCache(string quoteCode, string marketCode);

        /// <summary>
        /// 获取组合监控快照缓存
        /// </summary>
        /// <param name="codes"></param>
        /// <returns></returns>
        QuoteSnapshot GetGroupSnapshotByCache(List<QuoteCode> codes);

        /// <summary>
        /// 获取期权组合构建监控快照缓存
        /// </summary>
        /// <param name="codes"></param>
        /// <returns></returns>
        QuoteSnapshot GetOptionCompositeBuildMonitorSnapshot(List<QuoteCode> codes);

        /// <summary>
        /// 同步获取：商品快照数据、本地市场信息、本地商品静态信息
        /// </summary>
        /// <param name="param1">小于等于0：无效;
        ///                      大于0 : 重试延时执行
        /// </param>
        /// <param name="param2">小于等于0：重试不处理
        ///                      大于0:  重试次数
        /// </param>
        /// <returns></returns>
        object GetCustomMarketInfo(object param1, object param2);

        /// <summary>
        /// 缓存获取标的列表
        /// </summary>
        /// <param name="marketCodes">市场列表</param>
        /// <returns></returns>
        List<QuoteSnapshot> GetUnderlyingList(List<string> marketCodes);

        /// <summary>
        /// 根据市场码获取收盘价计算类型
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        int GetBizType(string marketCode);

        /// <summary>
        /// 根据市场码获取市场名称
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        string GetMarketNameByCode(string marketCode);

        /// <summary>
        /// 根据市场码获取市场名称
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        List<OptionContractVarietyModel> GetOptionContractVarietyList();

        /// <summary>
        /// L0主动获取新闻通告信息
        /// </summary>
        /// <param name="noticeParam">请求参数</param>
        /// <returns>new S_Criteria_Criterias()</returns>
        List<NoticeInfo> GetNoticeList(List<NoticeQueryParam> noticeParam);

        /// <summary>
        /// 获取交易时间段
        /// </summary>
        /// <param name="quoteCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        List<TradeSection> GetTradeSectionsByCache(string quoteCode, string marketCode);

        /// <summary>
        /// 从服务器获取联想词
        /// </summary>
        /// <param name="prodCode">关键字</param>
        /// <param name="maxValue">联想个数</param>
        /// <param name="hqTypeCodeGroup">交易品种列表</param>
        /// <returns></returns>
        List<QuoteSnapshot> GetKeyboradWizardFromServer(string prodCode, int maxValue = 20, IList<string> hqTypeCodeGroup = null);

        /// <summary>
        /// 获取标的信息
        /// </summary>
        /// <param name="micList">市场列表</param>
        /// <returns></returns>
        Dictionary<string, List<UnderlyingInfo>> GetUnderlyingInfo(List<string> micList);

        /// <summary>
        /// 获取T型报价
        /// </summary>
        /// <param name="filterParam">过滤参数</param>
        /// <returns></returns>
        List<TTypeQuotation> GetTTypeQuotation(List<TTypeQuotationFilterParam> filterParam);

        /// <summary>
        /// 根据市场获取标的代码列表
        /// </summary>
        /// <param name="marketCode">市场标识</param>
        /// <param name="underlyingType">标的类型</param>
        /// <returns></returns>
        List<UnderlyingCodeGroup> GetUnderlyingCodesByMarket(string marketCode, UnderlyingType underlyingType);

        /// <summary>
        /// 获取股票首字母简称
        /// </summary>
        /// <param name="key">商品名字/简拼/代码 字符</param>
        /// <returns></returns>
        List<string> GetKeyboradWizardPreName(string key);
        
        
        /// <summary>
        /// 获取联想词
        /// </summary>
        /// <param name="searchCode">关键字</param>
        /// <param name="maxValue">联想个数</param>
        /// <param name="filterTypeCodes">需要过滤的类型</param>
        /// <param name="outsideMarketTypeCodes">外汇交易品种: F_EX</param>
        /// <returns></returns>
        IList<QuoteSnapshot> GetKeyboradWizard(string searchCode, int maxValue = 20,
            IList<string> filterTypeCodes = null, IList<string> outsideMarketTypeCodes = null);

        #endregion

        #region 获取行情数据相关操作方法

        #region L0主动请求数据

        #region 快照
        /// <summary>
        /// 单个合约及市场代码的快照   
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <returns>股票快照数据</returns>
        QuoteSnapshot GetSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuoteSnapshot> callback = null);

        /// <summary>
        /// 一次批量获取的合约在不同市场的快照      
        /// </summary>
        /// <param name="productKeys">商品代码列表</param>
        /// <returns>快照数组</returns>
        IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuoteSnapshot>> callback = null);

        /// <summary>
        /// 获取银行柜台快照
        /// </summary>
        /// <param name="quoteCode">独立报价编号</param>
        /// <returns></returns>
        BankHQRecvModel GetBankHQSnapshot(BankQuoteCode quoteCode, Action<BankHQRecvModel> callback = null);

        /// <summary>
        /// 根据关键字获取外盘期货的商品快照
        /// </summary>
        /// <param name="searchCode">关键字</param>
        /// <param name="maxValue">查询数量</param>
        /// <param name="filterTypeCodes">需要过滤掉的交易品种</param>
        /// <param name="outsideMarketTypeCodes">外汇参数</param>
        /// <param name="outsideFuturesByChars">外盘期货查询首字母缩写</param>
        /// <param name="queryPreName">是否使用拼音查询</param>
        /// <param name="queryShortCuts">是否使用拼音缩写查询</param>
        /// <returns></returns>
        IList<QuoteSnapshot> GetKeyboradWizardForOutsidePartFutures(string searchCode, int maxValue = 20, IList<string> filterTypeCodes = null,
            IList<string> outsideMarketTypeCodes = null, IList<string> outsideFuturesByChars = null, bool queryPreName = false, bool queryShortCuts = false);
            
        #endregion

        #region 详细
        /// <summary>
        /// 静态行情数据
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <returns>静态行情数据</returns>
        StaticSnapshot GetStaticSnapshot(string prodCode, string marketCode, Action<StaticSnapshot> callback = null);

        /// <summary>
        /// 获取分时走势快照（云端分时数据）
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <returns>分时走势列表</returns>
        List<TickSnapshot> GetTickSnapshot(string prodCode, string marketCode, uint startMinute, uint endMinute);

        /// <summary>
        /// 获取商品编码信息中的交易品种
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <returns></returns>
        string GetTypeCode(string prodCode, string marketCode);

        /// <summary>
        /// 获取盘前盘后数据
        /// </summary>
        /// <param name="prodCode">产品的代码</param>
        /// <param name="marketCode">市场的标识</param>
        /// <returns></returns>
        QuotePrePostSnapshot GetPrePostSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuotePrePostSnapshot> callback = null);

        /// <summary>
        /// 获取盘前盘后数据
        /// </summary>
        /// <param name="productKeys">产品代码列表</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IList<QuotePrePostSnapshot> GetPrePostSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuotePrePostSnapshot>> callback = null);

        /// <summary>
        /// 获取港股通盘后定价交易深度量
        /// </summary>
        /// <param name="productKey">产品代码</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        HkvcmSnap GetHKVCMSnapshot(QuoteCode productKey, Action<HkvcmSnap> callback = null);

        /// <summary>
        /// 根据产品代码获港股通盘后定价深度量
        /// </summary>
        /// <param name="productKeys">产品代码</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IList<HkvcmSnap> GetHKVCMSnapshot(IList<QuoteCode> productKeys, Action<IList<HkvcmSnap>> callback = null);

        /// <summary>
        /// 获取港股通盘后定价交易量
        /// </summary>
        /// <param name="productKey">产品代码</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        HkcasSnap GetHKCASSnapshot(QuoteCode productKey, Action<HkcasSnap> callback = null);

        /// <summary>
        /// 根据产品代码获港股通盘后定价交易量
        /// </summary>
        /// <param name="productKeys">产品代码列表</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IList<HkcasSnap> GetHKCASSnapshot(IList<QuoteCode> productKeys, Action<IList<HkcasSnap>> callback = null);

        /// <summary>
        /// 千档快照
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="start">栏位开始档位，笔数序号--大于等于0</param>
        /// <param name="end">栏位结束档位，笔数序号--大于等于0</param>
        /// <returns></returns>
        ThousandLevelSnapshot GetThousandLevelSnapshot(string prodCode, string marketCode, int start = 0, int end = 50);

        /// <summary>
        /// 千档快照-委托明细
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="entrusPrice">委托价</param>
        /// <param name="direction">买卖盘方向</param>
        /// <returns></returns>
        ThousandLevelEntrustDetailInfo GetThousandLevelEntrustDetail(string prodCode, string marketCode, decimal entrustPrice, EntrustDirection direction);

        /// <summary>
        /// 千档快照-委托明细
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="direction">买卖盘方向</param>
        /// <param name="start">明细起始</param>
        /// <param name="end">明细结束</param>
        /// <returns></returns>
        List<ThousandLevelEntrustDetailInfo> GetThousandLevelEntrustDetailByRange(string prodCode, string marketCode, EntrustDirection direction, int start = 0, int end = 10);

        #endregion

        #region 排序

        /// <summary>
        /// 指定商品类型及市场排序
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="sortFieldName">排序字段，参考QuoteFieldName，BlockSortFieldName</param>
        /// <param name="startIndex">开始位置，默认0。从0开始</param>
        /// <param name="count">最大记录数，默认100</param>
        /// <param name="sortType">排序类型，参考SortType</param>
        /// <returns>商品快照数据集</returns>
        IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName,
            int startIndex = 0, int count = 100, SortType sortType = SortType.DESC,
            IList<string> returnFieldNames = null, Action<string,string,IList<QuoteSnapshot>> callback = null);

        /// <summary>
        /// 指定商品类型及市场排序
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场标识</param>
        /// <param name="sortFieldName">排序字段，参考QuoteFieldName，BlockSortFieldName</param>
        /// <param name="startIndex">开始位置，默认0。从0开始</param>
        /// <param name="count">最大记录数，默认100</param>
        /// <param name="sortType">排序类型，参考SortType</param>
        /// <param name="returnFieldNames">抽离的映射字段数量，参考QuotePresetStr</param>
        /// <param name="mode">解析的方向 参考ParseToProductMode</param>
        /// <returns>商品快照数据集</returns>
        IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName, IList<string> returnFieldNames,
            ParseToProductMode parseToProductMode,int startIndex = 0, int count = 100, SortType sortType = SortType.DESC);
        
        /// <summary>
        /// 一批商品排序
        /// </summary>
        /// <param name="prodGrp">商品代码及市场标识的数组</param>
        /// <param name="typeGrp">商品类型数组（传入MarketCode代替TypeCode检索数据）</param>
        /// <param name="sortFieldName">排序字段，参考QuoteFieldName，BlockSortFieldName</param>
        /// <param name="startIndex">开始位置，默认0。从0开始</param>
        /// <param name="count">最大记录数，默认100</param>
        /// <param name="sortType">排序类型，参考SortType</param>
        /// <param name="returnFieldNames">筛选字段</param>
        /// <param name="parseToProductMode">筛选字段是否转换为商品</param>
        /// <param name="callback"></param>
        /// <returns>商品快照数据集</returns>
        IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName,
                                         IList<string> returnFieldNames, int startIndex = 0, int count = 100,
                                         SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null, 
                                         ParseToProductMode mode = ParseToProductMode.AllData);

        /// <summary>
        /// 获取一批商品的快照数据，不用排序。
        /// </summary>
        /// <param name="prodGrp">商品代码及市场标识的数组</param>
        /// <param name="marketGrp">市场标识数组（传入MarketCode代替TypeCode检索数据）</param>
        /// <param name="specialMarker">返回特殊类别商品（主要权利区间行情等），填写None为返回全部商品行情。如果指定，则只返回指定的商品行情。如 权利区间需指定为SpecialMarker.RightsIntervalTypeCode</param>
        /// <param name="sortFieldName"> 排序字段，参考QuoteFieldName，BlockSortFieldName </param>
        /// <param name="returnFieldNames">返回字段，参考QuoteFieldName，BlockSortFieldName</param>
        /// <param name="startIndex">开始位置，默认0。从0开始.</param>
        /// <param name="count">最大记录数，默认100</param>
        /// <param name="sortType">排序类型，参考SortType</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> marketGrp, SpecialMarker specialMarker, string sortFieldName, IList<string> returnFieldNames,
            int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null);

        /// <summary>
        /// 获取沪深或者港股的板块排名
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        IList<BlockInfo> GetStockBlock(QuoteCode code);
        
        /// <summary>
        /// 获取指定商品类型及市场总数，此数据用于排序接口的startIndex
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="sortFieldName"></param>
        /// <param name="sortType"></param>
        /// <returns></returns>
        int GetBlockSortTotalRecordCount(string prodCode, string marketCode, string sortFieldName, SortType sortType = SortType.DESC);
        
        /// <summary>
        /// 获取一批商品类型及市场总数，此数据用于排序接口的startIndex
        /// </summary>
        /// <param name="prodGrp"></param>
        /// <param name="typeGrp"></param>
        /// <param name="sortFieldName"></param>
        /// <param name="sortType"></param>
        /// <returns></returns>
        int GetSortTotalRecordCount(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName, SortType sortType = SortType.DESC);
        #endregion

        #region 市场数据

        /// <summary>
        /// 获取市场商品信息
        /// </summary>
        /// <param name="marketCode">市场标识，如果为空，则返回所有市场的商品信息</param>
        /// <returns>市场信息数组</returns>
        IList<MarketInfo> GetMarketList(string marketCode);
        #endregion

        #region 基础数据
        /// <summary>
        /// 获取市场商品信息
        /// </summary>
        /// <param name="quoteCode">商品代码</param>
        /// <returns>商品列表</returns>
        IList<QuoteSnapshot> GetProductList(QuoteCode quoteCode);


        /// <summary>
        /// 查询期权商品代码
        /// </summary>
        /// <param name="param">期权过滤器参数，将自动组织请求参数成搜索关键字</param>
        /// <returns>商品列表</returns>
        IList<QuoteSnapshot> GetProductList(OptionFilterParam param);

        /// <summary>
        /// 获取单个商品信息
        /// </summary>
        /// <param name="prodCode"></param>
        /// <returns></returns>
        IList<ProductInfo> GetProductInfo(string prodCode,List<string> filterMarketCodes = null);
        
        /// <summary>
        ///  获取一批S_HQ_Snapshot快照
        /// </summary>
        /// <param name="quoteCodes">市场标识</param>
        /// <returns></returns>
        IList<QuoteSnapshot> GetProductList(List<QuoteCode> quoteCodes);
        
        /// <summary>
        /// 获取商品所属板块
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        IList<MarketInfo> GetBelongBlock(string prodCode, string marketCode);
        
        /// <summary>
        /// 获取除权除息信息
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        IList<ExRightsInfo> GetExRights(string prodCode, string marketCode);

        /// <summary>
        /// 获取静态文件,E_ProfileListType为-1时下载股票数据文件
        /// </summary>
        /// <param name="fileType">文件类型：E_ProfileListType；</param>
        /// <param name="fileName">文件标识</param>
        /// <param name="crc">上次请求返回crc值</param>
        /// <param name="fileOffset">文件偏移，首次请求时该位置传-1，返回后，索引需保存和对应的FileType相关联，用于下次请求。其他参数与这个参数类型的数据相关联，用于下次请求.见E_ProfileListType说明</param>
        /// <param name="fileLength">文件长度</param>
        /// <returns></returns>
        StaticFileInfo GetStaticFile(FileType fileType, string fileName = "", int crc = -1, long fileOffset = -1,
            int fileLength = -1);

        /// <summary>
        /// 获取L2的权限
        /// </summary>
        /// <returns></returns>
        string GetUserAuth();

        /// <summary>
        /// 获取权限通过Mic
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        bool HasMarketAuth(string mic);

        /// <summary>
        /// 获取商品的标的列表 
        /// </summary>
        /// <param name="quoteCodes"></param>
        /// <returns></returns>
        IList<UnderlyingCodeGroup> GetUnderlyingCode(List<QuoteCode> quoteCodes);

        /// <summary>
        /// 期权合约对应的权利信息
        /// </summary>
        /// <param name="quoteCodes"></param>
        /// <returns></returns>
        IList<ExeRightGroup> GetExeRights(List<QuoteCode> quoteCodes);

        /// <summary>
        /// 获取6中F10索引
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="hqTypeCode"></param>
        /// <param name="fileType">-1时获取最新需要下载E_ProfileListType</param>
        /// <param name="crc">获取最新设置为-1</param>
        /// <returns></returns>
        F10IndexGroup GetF10Index(string prodCode, string hqTypeCode, FileType fileType, int crc = -1);

        /// <summary>
        /// 获取6种F10数据
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="hqType"></param>
        /// <param name="fileType">-1时获取最新需要下载E_ProfileListType</param>
        /// <param name="f10IndexInfo">F10.GetF10Index 返回的f10数据列表</param>
        /// <returns></returns>
        F10TXTGroup GetF10Txt(string prodCode, string hqType, FileType fileType, List<F10IndexInfo> f10group = null);
        
        /// <summary>
        /// 获取商品的属性类型
        /// </summary>
        /// <param name="quoteCodes"></param>
        /// <returns></returns>
        IList<CodeProperty> GetCodeProperty(List<QuoteCode> quoteCodes);

        /// <summary>
        /// 获取期权合约对应的权利信息
        /// </summary>
        /// <param name="quoteCodes"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        IList<ExeRightGroup> GetExeRightsByDate(List<QuoteCode> quoteCodes, int start = 0, int end = 0);
        #endregion
        #endregion

        #endregion

        #region 辅助

        /// <summary>
        /// 获取L0连接状态，userAction本地状态（用于客户端队列请求）
        /// </summary>
        /// <param name="mic"></param>
        /// <returns>-1失去连接；0 连接：1登录2报价请求交互。</returns>
        int GetQuoteLevel(string mic);

        /// <summary>
        /// 否支持获取快照，支持克隆接口
        /// </summary>
        /// <returns></returns>
        bool IsCloneSnapshot();
        #endregion

        #region 事件委托

        /// <summary>
        /// This is declared as a read/write property, not an event, so any code holding an
        /// IQuoteBase can read it or overwrite it. Assigning it replaces the stored value; it does
        /// not add another subscriber the way the event accessors above do. Callers sharing one
        /// adapter instance should therefore agree on who sets it.
        /// </summary>
        ProductFilterHandler ProductFilterHandler { get; set; }
        #endregion
    }
}
