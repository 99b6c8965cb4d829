using ICSharpCode.AvalonEdit.CodeCompletion;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace QUABERIX.Tool.CodeEditor.StockWizard
{
    /// <summary>
    /// 股票代码补全：typing the digits of a stock code offers the codes that start with them, shown with the
    /// stock name. The code → name table comes from the plugin's configuration items (key: code, value:
    /// name), as shipped in its plugin list or set with CodeEditor.SetPluginConfig; once the quote source has
    /// loaded its code table, the codes it finds for the typed digits join the table.
    /// </summary>
    public partial class StockWizardPlugin
    {
        public override void Initialize(CodeEditor owner)
        {
            editor = owner;
            var items = PluginInfo?.Configuration?.PluginConfigurations ?? new List<PluginConfigurationItem>();
            lock (tokenPattern)
            {
                if (lookupTable == null)
                {
                    lookupTable = new Dictionary<string, string>();
                }
                foreach (var item in items.Where(i => !string.IsNullOrEmpty(i.Key) && tokenPattern.IsMatch(i.Key)))
                {
                    lookupTable[item.Key] = item.Value;
                }
                completionItems = lookupTable.Keys.OrderBy(k => k, StringComparer.Ordinal).ToList();
            }
            enabled = true;
            IsEnabled = true;
        }

        public override void UnInitialize()
        {
            enabled = false;
            IsEnabled = false;
            editor = null;
        }

        /// <summary>
        /// The languages are the ones its plugin list names.
        /// </summary>
        public override bool Supportlanguage(string language)
        {
            return PluginInfo?.SupportLanguage?.Language?.Contains(language) == true;
        }

        /// <summary>
        /// Line and column are 0-based; the word left of the caret must be all digits.
        /// </summary>
        public override IEnumerable<ICompletionData> GetCompletions(string source, int line, int column, CancellationToken token)
        {
            var lines = (source ?? string.Empty).Split('\n');
            if (!enabled || line < 0 || line >= lines.Length)
            {
                return Enumerable.Empty<ICompletionData>();
            }
            string text = lines[line].TrimEnd('\r');
            int end = Math.Max(0, Math.Min(column, text.Length));
            int start = end;
            while (start > 0 && char.IsLetterOrDigit(text[start - 1]))
            {
                start--;
            }
            string word = text.Substring(start, end - start);
            if (!tokenPattern.IsMatch(word))
            {
                return Enumerable.Empty<ICompletionData>();
            }
            lock (tokenPattern)
            {
                AddQuoteCodes(word);
                return completionItems.Where(code => code.StartsWith(word, StringComparison.Ordinal))
                    .Select(code => (ICompletionData)new StockCompletionData(code, lookupTable[code]))
                    .ToList();
            }
        }

        /// <summary>
        /// The codes (all digits) that the quote source's keyboard wizard finds for word go into the table.
        /// </summary>
        private void AddQuoteCodes(string word)
        {
            var quote = QuaberixContext.QuoteAdapter;
            if (quote.Status != QuoteAdapterStatus.DataInitialized)
            {
                return;
            }
            int count = lookupTable.Count;
            foreach (var snapshot in quote.GetKeyboradWizard(word) ?? new List<QuoteSnapshot>())
            {
                if (!string.IsNullOrEmpty(snapshot.ProdCode) && tokenPattern.IsMatch(snapshot.ProdCode))
                {
                    lookupTable[snapshot.ProdCode] = snapshot.Name;
                }
            }
            // The sorted code list is rebuilt only when the table gained a code.
            if (lookupTable.Count != count)
            {
                completionItems = lookupTable.Keys.OrderBy(k => k, StringComparer.Ordinal).ToList();
            }
        }
    }
}
