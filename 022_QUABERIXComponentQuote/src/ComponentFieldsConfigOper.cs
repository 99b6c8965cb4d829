/*
 * Loads quote display configuration through the component configuration provider into a shared
 * Instance and answers lookups against it. Init reads market categories, base snapshot fields,
 * board fields, snapshot and board layouts, non-indicator market lists and the analysis config,
 * then fills unset layout field properties from the base fields. Market category lookups ask the
 * quote adapter for a type code and match it against the categories, retrying with the part before
 * the first dot. Board layout getters prefer user-customized layouts, then configured ones, then
 * the Default category. SetQuoteBoardLayout replaces a custom entry and writes the whole list
 * back, and the indicator checks consult market blocks by exact code and then by prefix.
 */
using HSUCF.Log;
using QUABERIX.Adapter.Quote;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QUABERIX.Component.Quote
{
    public class ComponentFieldsConfigOper
    {
        #region 字段
        /// <summary>
        /// Categories from MarketCategory.xml, scanned in list order by GetMarketCategory, so the
        /// first category that matches a type code wins.
        /// </summary>
        private List<MarketCategory> m_fieldsMarketCategory;
        /// <summary>
        /// Snapshot layouts whose fields are completed from m_quoteBoardFields and m_snapshotFields
        /// during Init, so later lookups return ready-to-use fields.
        /// </summary>
        private List<QuaberixQuoteSnapshotLayout> m_fieldsQuoteSnapshotLayout;
        /// <summary>
        /// Layouts from QuoteBoardLayout.xml; GetQuoteBoardLayout returns copies with a new field
        /// list, while GetDefaultQuoteBoardLayout returns the stored objects themselves.
        /// </summary>
        private List<QuaberixQuoteBoardLayout> m_configQuoteBoardLayout;
        /// <summary>
        /// User-customized layouts, changed in place by SetQuoteBoardLayout and persisted to
        /// CustomQuoteBoardLayout.xml after every change.
        /// </summary>
        private List<QuaberixQuoteBoardLayout> m_customQuoteBoardLayout;
        /// <summary>
        /// Base field definitions keyed by ID; if Fields.json lists an ID twice, the later entry
        /// overwrites the earlier one.
        /// </summary>
        private Dictionary<string, SnapshotField> m_snapshotFields;
        /// <summary>
        /// Stays null if Init fails before it is read, in which case ExistsIndicator ends in its
        /// catch and returns false.
        /// </summary>
        private NoneIndicatorMarkets m_noneIndicatorMarkets;
        /// <summary>
        /// Initialized here so the AnalyzeSystemConfig property has a value even when Init fails
        /// before AnalyzeSystemConfig.xml is read.
        /// </summary>
        private AnalyzeSystemConfig m_analyzeSystemConfig = new AnalyzeSystemConfig();
        /// <summary>
        /// Empty unless custom fields are supported, and then no layout field takes Source,
        /// Category or CanSort from it.
        /// </summary>
        private List<QuoteBoardField> m_quoteBoardFields;
        #endregion

        #region 属性
        /// <summary>
        /// 分析系统配置
        /// </summary>
        public AnalyzeSystemConfig AnalyzeSystemConfig
        {
            get
            {
                return this.m_analyzeSystemConfig;
            }
        }

        /// <summary>
        /// 行情表所有可用字段
        /// </summary>
        public List<QuoteBoardField> QuoteBoardFields
        {
            get
            {
                return m_quoteBoardFields;
            }
        }
        #endregion

        #region 操作方法

        /// <summary>
        /// Created by the static initializer, so all configuration is loaded the first time the
        /// class is used.
        /// </summary>
        private static readonly ComponentFieldsConfigOper _Instance = new ComponentFieldsConfigOper();

        public static ComponentFieldsConfigOper Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ComponentFieldsConfigOper()
        {
            // All loading happens here, and any exception is logged and swallowed, leaving later
            // fields at their defaults.
            this.Init();
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Init()
        {
            try
            {
                // A missing file becomes an empty list, and GetMarketCategory then returns Default
                // for every code.
                this.m_fieldsMarketCategory = QuaberixContext.ConfigurationManager.GetConfigurationProvider<Core.ComponentConfigurationType>().GetConfig<List<MarketCategory>>("MarketCategory.xml", null) ?? new List<MarketCategory>();
                this.m_snapshotFields = new Dictionary<string, SnapshotField>();
                (QuaberixContext.ConfigurationManager.GetConfigurationProvider<Core.ComponentConfigurationType>().GetConfig<SnapshotFieldsConfig>("Fields.json", null) ?? new SnapshotFieldsConfig()).Fields.ForEach(a => m_snapshotFields[a.ID] = a);
                // The board field list is read only when
                // QuaberixQuoteBoardHelper.SupportCustomFields is set.
                this.m_quoteBoardFields = !QuaberixQuoteBoardHelper.SupportCustomFields ? new List<QuoteBoardField>() : (QuaberixContext.ConfigurationManager.GetConfigurationProvider<Core.ComponentConfigurationType>().GetConfig<QuoteBoardFieldsConfig>("QuoteBoardFields.json", null)?.Fields ?? new List<QuoteBoardField>());

                m_fieldsQuoteSnapshotLayout = QuaberixContext.ConfigurationManager.GetConfigurationProvider<Core.ComponentConfigurationType>().GetConfig<List<QuaberixQuoteSnapshotLayout>>("QuoteSnapshotLayout.xml", null) ?? new List<QuaberixQuoteSnapshotLayout>();

                // Each snapshot layout field first takes Source and Category from a matching board
                // field, then UpdateExceptNameField runs; since that method always copies Source
                // from the base field, a base field's Source replaces the board field's.
                foreach (var item in m_fieldsQuoteSnapshotLayout)
                {
                    foreach (var field in item.Fields)
                    {
                        QuoteBoardField qbf = m_quoteBoardFields.FirstOrDefault(o => o.ID == field.ID);
                        if (qbf != null)
                        {
                            field.Source = qbf.Source;
                            field.Category = qbf.Category;
                        }
                        if (m_snapshotFields.ContainsKey(field.ID))
                            UpdateExceptNameField(m_snapshotFields[field.ID], field);
                    }
                }

                // Configured board layouts get the same enrichment as snapshot layouts, plus
                // CanSort from the board field.
                this.m_configQuoteBoardLayout = QuaberixContext.ConfigurationManager.GetConfigurationProvider<Core.ComponentConfigurationType>().GetConfig<List<QuaberixQuoteBoardLayout>>("QuoteBoardLayout.xml", null) ?? new List<QuaberixQuoteBoardLayout>();
                foreach (var item in m_configQuoteBoardLayout)
                {
                    item.Fields.ForEach(o =>
                    {
                        var qbf = m_quoteBoardFields.FirstOrDefault(w => w.ID == o.ID);
                        if (qbf != null)
                        {
                            o.Source = qbf.Source;
                            o.Category = qbf.Category;
                            o.CanSort = qbf.CanSort;
                        }
                        // Name is filled here only when the layout left it null, so configured
                        // layout names survive.
                        if (m_snapshotFields.ContainsKey(o.ID))
                        {
                            SnapshotField f = this.m_snapshotFields[o.ID];
                            this.UpdateExceptNameField(f, o);
                        }
                    });
                }

                this.m_customQuoteBoardLayout = QuaberixContext.ConfigurationManager.GetConfigurationProvider<Core.ComponentConfigurationType>().GetConfig<List<QuaberixQuoteBoardLayout>>("CustomQuoteBoardLayout.xml", null) ?? new List<QuaberixQuoteBoardLayout>();
                foreach (var item in m_customQuoteBoardLayout)
                {
                    item.Fields.ForEach(o =>
                    {
                        var qbf = m_quoteBoardFields.FirstOrDefault(w => w.ID == o.ID);
                        if (qbf != null)
                        {
                            o.Source = qbf.Source;
                            o.Category = qbf.Category;
                            o.CanSort = qbf.CanSort;
                        }
                        if (m_snapshotFields.ContainsKey(o.ID))
                        {
                            SnapshotField f = this.m_snapshotFields[o.ID];
                            this.UpdateExceptNameField(f, o);
                            // Custom layouts always take the base field's Name, so a name stored
                            // in CustomQuoteBoardLayout.xml is replaced on each load when the ID
                            // is a base field.
                            o.Name = f.Name;
                        }
                    });
                }

                this.m_noneIndicatorMarkets = QuaberixContext.ConfigurationManager.GetConfigurationProvider<Core.ComponentConfigurationType>().GetConfig<NoneIndicatorMarkets>("NoneIndicatorMarkets.xml", null) ?? new NoneIndicatorMarkets();

                this.m_analyzeSystemConfig = QuaberixContext.ConfigurationManager.GetConfigurationProvider<Core.ComponentConfigurationType>().GetConfig<AnalyzeSystemConfig>("AnalyzeSystemConfig.xml", null) ?? new AnalyzeSystemConfig();
            }
            catch (Exception ex)
            {
                // Loading stops at the first failure; every field assigned after the failing step
                // keeps its earlier value.
                QuoteLogger.Logger.LogException(ex, "ComponentFieldsConfigOper -> Init", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 字段，未设置的值从基础字段复制，Source总是复制
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateExceptNameField(AbstractSnapshotField f0, AbstractSnapshotField fb)
        {
            // Each nullable property is copied from the base field f0 only when fb leaves it null,
            // so explicit layout values win; Name is filled the same way.
            if (fb.Name == null)
                fb.Name = f0.Name;
            if (fb.Base == null)
                fb.Base = f0.Base;
            if (fb.ValueBrushType == null)
                fb.ValueBrushType = f0.ValueBrushType;
            if (fb.Precision == null)
                fb.Precision = f0.Precision;
            if (fb.NameSuffix == null)
                fb.NameSuffix = f0.NameSuffix;
            if (fb.ValueSuffix == null)
                fb.ValueSuffix = f0.ValueSuffix;
            if (fb.UseChineseUnit == null)
                fb.UseChineseUnit = f0.UseChineseUnit;
            if (fb.ClearBeforeTrade == null)
                fb.ClearBeforeTrade = f0.ClearBeforeTrade;
            if (fb.ToolTip == null)
                fb.ToolTip = f0.ToolTip;
            if (fb.ShowNullDisplayWhenZero == null)
                fb.ShowNullDisplayWhenZero = f0.ShowNullDisplayWhenZero;
            // Source ends equal to f0.Source in every case, whatever fb held.
            if (fb.Source != f0.Source)
                fb.Source = f0.Source;
        }

        /// <summary>
        /// 获取市场类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public async Task<MarketCategoryType> GetMarketCategory(string prodCode, string marketCode)
        {
            try
            {
                // For a list such as "A,B" only the first entry "A" is used; a null marketCode
                // throws here and the method returns Default.
                if (marketCode.Contains(','))
                {
                    string[] splitMarketCode = marketCode.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    marketCode = splitMarketCode[0];
                }
                // The adapter call runs on the thread pool so callers can await it.
                string marketType = await Task.Run(() => QuaberixContext.QuoteAdapter.GetTypeCode(prodCode, marketCode));

                // First pass matches the full type code against each category.
                foreach (var item in m_fieldsMarketCategory)
                {
                    if (item.Contains(marketType))
                        return item.Category;
                }

                // Second pass uses the part before the first dot, so "A.B" is retried as "A";
                // without a dot mic stays empty.
                string mic = string.Empty;
                if (marketType.Contains('.'))
                    mic = marketType.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries)[0];

                foreach (var item in m_fieldsMarketCategory)
                {
                    if (item.Contains(mic))
                        return item.Category;
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "ComponentFieldsConfigOper -> GetMarketCategory", HSLogLevel.Error);
            }
            // Reached when neither pass matches or any step throws.
            return MarketCategoryType.Default;
        }

        /// <summary>
        /// 获取市场类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public async Task<MarketCategoryEnum> GetMarketCategoryEnum(string prodCode, string marketCode)
        {
            try
            {
                // An empty or null market code short-circuits to Default without consulting the
                // adapter.
                if (string.IsNullOrEmpty(marketCode))
                    return MarketCategoryEnum.Default;

                string marketType = (await GetMarketCategory(prodCode, marketCode)).ToString();

                // The category's string form must be numeric: "12001" gives 12, which is compared
                // with the numeric values of MarketCategoryEnum; a non-numeric string throws and
                // is logged, giving Default.
                int marketTypeNum = int.Parse(marketType) / 1000;
                // Casting each value to int assumes MarketCategoryEnum has an int underlying type.
                foreach (int item in Enum.GetValues(typeof(MarketCategoryEnum)))
                {
                    if (marketTypeNum.ToString().Equals(item.ToString()))
                    {
                        return (MarketCategoryEnum)item;
                    }
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "ComponentFieldsConfigOper -> GetMarketCategoryEnum", HSLogLevel.Error);
            }

            return MarketCategoryEnum.Default;
        }

        /// <summary>
        /// 获取行情快照字段配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public QuaberixQuoteSnapshotLayout GetQuoteSnapshotLayout(MarketCategoryType categoryType)
        {
            // Picks the first layout whose Category list contains the type, then the Default
            // layout, and returns null if neither exists.
            QuaberixQuoteSnapshotLayout layout = this.m_fieldsQuoteSnapshotLayout.Find(a => a.Category.Contains(categoryType));
            if (layout == null)
                layout = this.m_fieldsQuoteSnapshotLayout.Find(a => a.Category.Contains(MarketCategoryType.Default));
            return layout;
        }

        /// <summary>
        /// 获取自定义行情展示字段配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public QuaberixQuoteBoardLayout GetCustomQuoteBoardLayout(MarketCategoryType categoryType)
        {
            // No Default fallback, and the stored instance is returned, so changes made by the
            // caller alter the cached layout.
            return m_customQuoteBoardLayout.Find(a => a.Category.Contains(categoryType));
        }

        /// <summary>
        /// 获取行情展示字段配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public QuaberixQuoteBoardLayout GetQuoteBoardLayout(MarketCategoryType categoryType)
        {
            // A custom layout is returned as stored; configured layouts are copied with a new
            // field list that shares the same field objects, so reordering the copy leaves the
            // configured layout intact.
            var board = m_customQuoteBoardLayout.Find(a => a.Category.Contains(categoryType));
            if (board == null)
            {
                var temp = m_configQuoteBoardLayout.Find(a => a.Category.Contains(categoryType));
                if (temp != null)
                    board = new QuaberixQuoteBoardLayout() { Category = temp.Category, Fields = temp.Fields.ToList(), FrozenColumnCount = temp.FrozenColumnCount };
            }
            if (board == null)
            {
                // Falls back to the configured Default layout when neither a custom nor a
                // configured layout covers the category.
                var temp = m_configQuoteBoardLayout.Find(a => a.Category.Contains(MarketCategoryType.Default));
                if (temp != null)
                    board = new QuaberixQuoteBoardLayout() { Category = temp.Category, Fields = temp.Fields.ToList(), FrozenColumnCount = temp.FrozenColumnCount };
            }
            return board;
        }

        /// <summary>
        /// 保存行情展示字段配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetQuoteBoardLayout(QuaberixQuoteBoardLayout layout)
        {
            // Only the first entry whose Category compares equal with == is removed; any further
            // matches stay in the list.
            int index = m_customQuoteBoardLayout.FindIndex(a => a.Category == layout.Category);
            if (index != -1)
                m_customQuoteBoardLayout.RemoveAt(index);
            // Fields are completed from the base definitions before storing, matching what Init
            // does for layouts loaded from file.
            foreach (var field in layout.Fields)
            {
                if (m_snapshotFields.ContainsKey(field.ID))
                {
                    SnapshotField f = this.m_snapshotFields[field.ID];
                    this.UpdateExceptNameField(f, field);
                }
            }
            // The saved layout is appended, so the order of custom layouts changes after each
            // save.
            m_customQuoteBoardLayout.Add(layout);
            // The full custom list is written back, not only the changed layout.
            QuaberixContext.ConfigurationManager.GetConfigurationProvider<ComponentConfigurationType>().SetConfig<List<QuaberixQuoteBoardLayout>>("CustomQuoteBoardLayout.xml", m_customQuoteBoardLayout);
        }

        /// <summary>
        /// 获取行情展示字段配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public QuaberixQuoteBoardLayout GetDefaultQuoteBoardLayout(MarketCategoryType categoryType)
        {
            // Ignores custom layouts, giving the configured layout or the Default one, and returns
            // the stored instance rather than a copy.
            var board = m_configQuoteBoardLayout.Find(a => a.Category.Contains(categoryType));
            if (board == null)
                board = m_configQuoteBoardLayout.Find(a => a.Category.Contains(MarketCategoryType.Default));
            return board;
        }

        /// <summary>
        /// 是否存在指标
        /// </summary>
        /// <param name="volIndicator">指标</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="prodCode">产品代码</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ExistsIndicator(VolIndicator volIndicator, string marketCode, string prodCode)
        {
            try
            {
                List<NoneIndicatorMarketBlock> noneIndicatorMarkets;
                // Each supported indicator maps to its own block list; any other value throws, and
                // the catch returns false.
                switch (volIndicator)
                {
                    case VolIndicator.Amount: noneIndicatorMarkets = this.m_noneIndicatorMarkets.NoneAmountMarkets; break;
                    case VolIndicator.TurnoverRatio: noneIndicatorMarkets = this.m_noneIndicatorMarkets.NoneTurnoverRatioMarkets; break;
                    case VolIndicator.Balance: noneIndicatorMarkets = this.m_noneIndicatorMarkets.NoneBalanceMarkets; break;

                    default: throw new NotSupportedException($"ComponentFieldsConfigOper -> ExistsIndicator  VolIndicator 枚举类型不支持 = {volIndicator}");
                }

                // The first pass needs an exact market code match.
                var block = noneIndicatorMarkets.Find(a => a.MarketCode.Equals(marketCode));
                if (block != null)
                {
                    // A block with All set hides the indicator for every product in that market;
                    // otherwise only the listed product codes are hidden.
                    if (block.All)
                        return false;
                    if (block.ProdCodes.Exists(a => a.Equals(prodCode)))
                        return false;
                }

                // The second pass takes the part before the first dot and uses a substring
                // Contains on IsMic entries, so a prefix "AB" also matches an entry "XAB".
                if (!string.IsNullOrEmpty(marketCode))
                {
                    var mic = marketCode.Split('.')[0];
                    var blockMic = noneIndicatorMarkets.Find(a => a.IsMic && a.MarketCode.Contains(mic));
                    if (blockMic != null)
                    {
                        if (blockMic.All)
                            return false;
                        if (blockMic.ProdCodes.Exists(a => a.Equals(prodCode)))
                            return false;
                    }
                }

                // True means no block hides the indicator for this market and product.
                return true;
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "ComponentFieldsConfigOper -> ExistsIndicator", HSLogLevel.Error);
                // Any failure, including a missing block list, reports the indicator as absent.
                return false;
            }
        }

        /// <summary>
        /// 成交额  是否显示市场和品种拦截
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ExistsBlock(QUABERIX.Common.Models.QuoteCode quoteCode)
        {
            // Without a market code nothing is treated as blocked.
            if (quoteCode == null || string.IsNullOrEmpty(quoteCode.MarketCode))
                return false;

            var containBlocks = this.m_noneIndicatorMarkets.HasBlockMarkets;
            // When HasBlockMarkets is null or empty, the method falls through to return true for
            // every code.
            if (containBlocks?.Count > 0)
            {
                // An exact market code match returns true whatever the product code is.
                if (containBlocks.Find(o => o.MarketCode.Equals(quoteCode.MarketCode)) != null)
                    return true;

                var mic = quoteCode.MarketCode.Split('.')[0];
                // Unlike ExistsIndicator, the prefix here must equal the entry's MarketCode
                // exactly.
                var blockMic = containBlocks.Find(o => o.IsMic && o.MarketCode.Equals(mic));
                if (blockMic != null)
                {
                    if (blockMic.All)
                        return true;

                    if (!string.IsNullOrEmpty(quoteCode.ProdCode))
                    {
                        // A null ProdCodes list counts as no match.
                        if (blockMic.ProdCodes?.Exists(o => o.Equals(quoteCode.ProdCode)) ?? false)
                            return true;
                    }
                }
                // A non-empty block list that matches neither by market nor by prefix gives false.
                return false;
            }
            return true;
        }
        #endregion
    }
}
