/*
 * Supplies market code suggestions to a combo control. It keeps one sorted snapshot list loaded at
 * construction, and that list serves both the full list and the filtered suggestions. A filter is
 * tried first as a case-insensitive regex with leading stars stripped, then as a plain substring
 * if the regex finds nothing, and at most fifteen codes are returned in sorted order.
 */
using Prironor.Business.Core.Services;
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Hq.Rsponse;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prironor.Plugin.Trade.UcExtend
{
    /// <summary>
    /// 目前实现2种提示方式，带*的可以提示代码的任意位置
    /// </summary>
    public class ComboCodeSuggestionProvider : IComboSuggestionProvider
    {
        #region 成员变量定义
        ObservableCollection<RspQryHQSnapshot> allCode;

        #endregion

        #region 属性

        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return allCode; }
            private set { allCode = value; }
        }

        #endregion

        #region 构造函数

        public ComboCodeSuggestionProvider()
        {
            var a = PublicDataService.GetInstance().GetAllMarketCode().ToList();
            a.Sort(new Common.Comparer.CodeComparer());
            AllCode = new ObservableCollection<RspQryHQSnapshot>(a);
        }

        #endregion

        #region 成员方法

        /// <summary>
        /// 获取原集合元素（可以替代正常数据绑定）
        /// </summary>
        /// <returns></returns>
        public IEnumerable GetFullCollection()
        {
            // Returns a copy of AllCode as a List, so a caller that changes the copy does not
            // alter the provider's collection.
            return AllCode.ToList();
        }


        public IEnumerable GetSuggestions(string filter)
        {
            const MatchMode DefaultSearchMode = MatchMode.Normal;
            bool revealMatch = true;

            try
            {
                // This Regex is constructed only to check that the filter parses; a parse error,
                // or a null filter throwing at TrimStart, clears revealMatch.
                var regex = new System.Text.RegularExpressions.Regex(string.Format(".*{0}.*", filter.TrimStart('*')), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            catch
            {
                revealMatch = false;
            }

            // Blank, null or unparsable filters return the first fifteen codes, five more than
            // CodeSuggestionProvider gives.
            if (string.IsNullOrWhiteSpace(filter) || !revealMatch)
            {
                return this.AllCode.Take(15).ToList();
            }

            // For example, the filter '*6001' loses its star and becomes '.*6001.*', which matches
            // any code containing 6001 anywhere.
            var filteredResults = this.AllCode.Where(x => IsMatch(x.Code, filter, MatchMode.Revealed)).Take(15).ToList();
            if (filteredResults.Count == 0)
            {
                // This step runs only when the regex pass found no code, and it compares the
                // untrimmed filter text case-insensitively.
                filteredResults = this.AllCode.Where(x => IsMatch(x.Code, filter, DefaultSearchMode)).Take(15).ToList();
            }
            return filteredResults;
        }

        /// <summary>
        /// 匹配方式，正常模式为包含匹配，Revealed模式为正则匹配
        /// </summary>
        /// <param name="inputStr"></param>
        /// <param name="filter"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private bool IsMatch(string inputStr, string filter, MatchMode mode = MatchMode.Normal)
        {
            // A null Code or null filter means no match instead of an exception.
            if (inputStr == null || filter == null)
            {
                return false;
            }
            if (mode == MatchMode.Revealed)
            {
                var regex = new System.Text.RegularExpressions.Regex(string.Format(".*{0}.*", filter.TrimStart('*')), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                return regex.IsMatch(inputStr);
            }
            else
            {
                return (inputStr.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) > -1);
            }
        }
        #endregion

        private enum MatchMode
        {
            Normal = 0,
            Revealed = 1
        }
    }

}
