/*
 * Builds, once at construction, a table of option quote rows grouped by expiry label, where each
 * row pairs the call and put product codes sharing one strike price. SetData then copies the rows
 * of chosen labels into a flat working list, which GetData pages through and TotalRecordCount
 * measures. SetData must run before GetData returns anything, and ClearAll empties every
 * collection; nothing refills them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class FixedQuoteTBoardDataProvider : IQuoteTBoardDataProvider
    {
        //依照排序後的報價資訊
        readonly List<TQuotationModel> _filterQuoteTemp;
        //期權到期日 及 日期
        readonly Dictionary<string, DateTime> _optionExDateGroup;
        //key=到期日  依履約價排序後報價資訊
        readonly Dictionary<string,List<TQuotationModel>> _optionExPriceGroup;
        /// <summary>
        /// Counts only rows selected by the last SetData, so it is zero after construction or
        /// ClearAll.
        /// </summary>
        public int TotalRecordCount { get { return _filterQuoteTemp.Count; } }

        /// <summary>
        /// 選擇權報價的解構建構方法
        /// </summary>
        /// <param name="quotation"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FixedQuoteTBoardDataProvider(List<TTypeQuotation> quotation)
        {
            _filterQuoteTemp = new List<TQuotationModel>();
            _optionExDateGroup = new Dictionary<string, DateTime>();
            _optionExPriceGroup = new Dictionary<string, List<TQuotationModel>>();
            if (quotation != null)
            {
                foreach (var tQuotation in quotation)
                {
                    // Groups with nonzero OptionIsExrights come before those with zero, each set
                    // by ascending ExerciseDate, which fixes the order in which expiry labels are
                    // first added.
                    foreach (var optionGroup in tQuotation.OptionGroups.OrderByDescending(a => a.OptionIsExrights).ThenBy(a => a.ExerciseDate))
                    {
                        DateTime exerciseDate;
                        // The numeric ExerciseDate must read as eight digits in year-month-day
                        // order; a group that fails to parse is skipped entirely.
                        if (!DateTime.TryParseExact(optionGroup.ExerciseDate.ToString(), "yyyyMMdd",
                            CultureInfo.CurrentCulture, DateTimeStyles.None, out exerciseDate))
                        {
                            continue;
                        }
                        string expireDate = exerciseDate.ToString("yyyy-MM-dd");
                        string expireDateKey = expireDate;
                        // A zero OptionIsExrights gets a " Mini" suffix on its label, so a mini
                        // and a regular series expiring the same day stay in separate lists.
                        if (optionGroup.OptionIsExrights == 0)
                        {
                            expireDateKey = expireDate + " Mini";
                        }
                        if (!_optionExDateGroup.ContainsKey(expireDateKey))
                        {
                            _optionExDateGroup[expireDateKey] = exerciseDate;
                        }

                        // Several groups can map to the same label, and their rows then share one
                        // list.
                        List<TQuotationModel> list;
                        if (_optionExPriceGroup.ContainsKey(expireDateKey))
                            list = _optionExPriceGroup[expireDateKey];
                        else
                            list = new List<TQuotationModel>();

                        foreach (var detail in optionGroup.OptionDetailGroup)
                        {
                            // Matching on strike merges a call from one group and a put from
                            // another into a single row when they share a label and strike.
                            var quote = list.FirstOrDefault(a =>
                                                a.ExpireDate == expireDate &&
                                                a.ExercisePrice == detail.ExercisePrice);
                            if (quote == null)
                            {
                                quote = new TQuotationModel();
                                quote.ExercisePrice = detail.ExercisePrice;
                                quote.StrExercisePrice = detail.ExercisePrice.ToString();
                                quote.ExpireDate = expireDate;
                                list.Add(quote);
                                // Both sides start as empty OptionVM objects so the assignments
                                // below never touch null; a side with no product code stays empty.
                                quote.COptionCode = new OptionVM();
                                quote.POptionCode = new OptionVM();
                            }
                            if(!string.IsNullOrEmpty(detail.CallOptionProdCode))
                            {
                                quote.COptionCode.ProdCode = detail.CallOptionProdCode;
                                quote.COptionCode.MarketCode = optionGroup.OptionMic;
                            }
                            if (!string.IsNullOrEmpty(detail.PutOptionProdCode))
                            {
                                quote.POptionCode.ProdCode = detail.PutOptionProdCode;
                                quote.POptionCode.MarketCode = optionGroup.OptionMic;
                            }
                        }

                        // Re-sorting after each group keeps strikes ascending even when a later
                        // group appends rows to an existing list.
                        list = list.OrderBy(a => a.ExercisePrice).ToList();

                        _optionExPriceGroup[expireDateKey] = list;
                    }
                }
            }
        }

        /// <summary>
        /// 依照指定的起始點與筆數，取出該段落的報價資訊
        /// </summary>
        /// <param name="start">起始點索引</param>
        /// <param name="count">筆數</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<TQuotationModel>> GetData(int start, int count)
        {
            // A range past the end yields a shorter or empty list; a negative start is treated as
            // zero by Skip.
            var result = _filterQuoteTemp.Skip(start).Take(count).ToList();
            return result;
        }

        /// <summary>
        /// 設定查詢年/月後，取出的報價資訊
        /// </summary>
        /// <param name="exerciseMonth"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task SetData(List<string> exerciseMonth)
        {
            // The working list holds references to the grouped rows, not copies.
            _filterQuoteTemp.Clear();
            // A null request selects every label in dictionary key order.
            if (exerciseMonth == null)
            {
                foreach (var exrights in _optionExDateGroup.Keys)
                {
                    _filterQuoteTemp.AddRange(_optionExPriceGroup[exrights]);
                }
            }
            else
            {
                // Rows follow the requested order; unknown labels are ignored, and a label listed
                // twice adds its rows twice.
                foreach (var exrights in exerciseMonth)
                {
                    if(_optionExDateGroup.ContainsKey(exrights))
                        _filterQuoteTemp.AddRange(_optionExPriceGroup[exrights]);
                }
            }
        }

        /// <summary>
        /// 取出目前所有可以的到期月份資訊
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetExpireMonth()
        {
            // Returns a new list of the labels, such as the date text with or without " Mini".
            if (_optionExDateGroup != null && _optionExDateGroup.Keys.Count > 0)
                return _optionExDateGroup.Keys.ToList();

            return new List<string>();
        }

        /// <summary>
        /// 清除所有資訊
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task ClearAll()
        {
            // Since groups are built only in the constructor, SetData finds nothing to add after
            // this.
            _filterQuoteTemp.Clear();
            _optionExPriceGroup.Clear();
            _optionExDateGroup.Clear();
        }
    }
}
