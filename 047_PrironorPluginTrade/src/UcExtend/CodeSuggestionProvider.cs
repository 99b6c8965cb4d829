/*
 * Offers market codes as suggestions for typed text. The constructor loads every market snapshot
 * once from PublicDataService, sorts the snapshots with CodeComparer and keeps them in AllCode.
 * GetSuggestions then filters that list by Code, first as a case-insensitive regex and, if that
 * finds nothing, as a plain substring. Codes added after construction are not seen.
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
    internal class CodeSuggestionProvider : ISuggestionProvider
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
        public CodeSuggestionProvider()
        {
            var a = PublicDataService.GetInstance().GetAllMarketCode().ToList();
            a.Sort(new Common.Comparer.CodeComparer());
            AllCode = new ObservableCollection<RspQryHQSnapshot>(a);
        }

        #endregion

        #region 成员方法
        public IEnumerable GetSuggestions(string filter)
        {
            const MatchMode DefaultSearchMode = MatchMode.Normal;
            bool revealMatch = true;

            try
            {
                // The regex is built only to test that the filter parses, and a leading '*' is
                // stripped, so '*50' becomes '.*50.*'. A parse failure, or a null filter that
                // throws at TrimStart, sets revealMatch to false.
                var regex = new System.Text.RegularExpressions.Regex(string.Format(".*{0}.*", filter.TrimStart('*')), 
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            catch
            {
                revealMatch = false;
            }

            // Blank, null or unparsable filters return the first ten sorted codes.
            if (string.IsNullOrWhiteSpace(filter) || !revealMatch)
            {
                return this.AllCode.Take(10).ToList();
            }

            var filteredResults = this.AllCode.Where(x => IsMatch(x.Code, filter, MatchMode.Revealed)).Take(15).ToList();
            if (filteredResults.Count ==0)
            {
                // The fallback uses the filter as typed, including any '*', and ignores case under
                // the current culture.
                filteredResults = this.AllCode.Where(x => IsMatch(x.Code, filter, DefaultSearchMode)).Take(15).ToList();
            }
            return filteredResults;
        }


        private bool IsMatch(string inputStr, string filter, MatchMode mode = MatchMode.Normal)
        {
            // A snapshot with a null Code never matches in either mode.
            if (inputStr == null || filter == null)
            {
                return false;
            }
            if (mode == MatchMode.Revealed)
            {
                // A new Regex is built for every code checked, once per snapshot until fifteen
                // matches are found.
                var regex = new System.Text.RegularExpressions.Regex(string.Format(".*{0}.*", filter.TrimStart('*')), 
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase);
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
