/*
 * Routes quote requests to back-end IQuoteBase instances chosen by a configuration section, then
 * merges what they return. CallWrapper groups the input models by the back end that ConfigManager
 * picks for each model's code, calls each group once from a task, and flattens the results.
 * GetPrePostSnapshot and GetKeyboradWizard only supply the lambdas for it. GetMarketInfo queries
 * each distinct configured source in the same way. With no callback the methods block and return
 * the result; with one they return default and pass the result to the callback later.
 */
using HSUCF.Log;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QUABERIX.Adapter.Quote
{
    public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
    {
        #region Private Methods
        readonly ConfigManager ConfigManager = (ConfigManager)System.Configuration.ConfigurationManager.GetSection("QUABERIX.Quote.Adapter/ConfigManager");

        private T3 CallWrapper<TResult, TModel, TArg1, T3>(Func<TModel, string> modelToCode, string funcName, IEnumerable<TModel> models, Func<IEnumerable<TModel>, TArg1> codeToModel, Func<TArg1, IQuoteBase, IEnumerable<TResult>> caller, Func<IEnumerable<TResult>, T3> resultToCallback, Action<T3> callback = null)
        {
            Logging<TModel> logger = Logging<TModel>.GetLogger();

            logger.AddContextInfo("Call Caller", funcName);

            // Grouping is by the IQuoteBase instance itself, so all codes that map to the same
            // back end go out in a single call. The query is deferred.
            var groups = from x in models
                         select new Tuple<string, IQuoteBase, TModel>(modelToCode(x), ConfigManager.GetQuoteBase(funcName, modelToCode(x)), x)
                         into o
                         group o by o.Item2;

            // Count enumerates the deferred query, so modelToCode and GetQuoteBase run here and
            // run again when the task enumerates groups.
            logger.AddContextInfo("Quote Caller Count", groups.Count().ToString());
            var resultTask = Task<IEnumerable<TResult>>.Factory.StartNew(() =>
                {
                    var result = groups.SelectMany(
                        group =>
                            caller(codeToModel(group.Select(o => (TModel)o.Item3)), group.Key) ?? Enumerable.Empty<TResult>()
                        );
                    // SelectMany is lazy, so the back-end calls run when resultToCallback
                    // enumerates this sequence, not while the task body runs.
                    return result;
                }
                );

            if (callback == null)
            {
                // Blocks the calling thread until the task finishes.
                return resultToCallback(resultTask.Result);
            }

            resultTask.ContinueWith((task) =>
                {
                    // IsCompleted is also true for faulted tasks. Any exception from Result or
                    // from the conversion leaves value at default, and the callback still receives
                    // it.
                    if (task.IsCompleted)
                    {
                        T3 value = default(T3);
                        try
                        {
                            value = resultToCallback(task.Result);
                        }
                        catch (Exception)
                        {
                        }
                        callback(value);
                    }
                });
            // With a callback, the caller gets default straight away and the real value arrives
            // through the callback.
            return default(T3);
        }

        #endregion

        #region IQuoteBase Members

        public IList<MarketInfo> GetMarketInfo(Action<IList<MarketInfo>> callback = null)
        {
            // Sources sharing one back end (Item2) collapse into one group, so each back end is
            // asked once.
            var groups = from source in ConfigManager.Sources
                         group source by source.Item2 into g
                         select g;
            // ToList runs inside the task, so here the back-end calls do happen on the worker.
            var resultTask = Task<IList<MarketInfo>>.Factory.StartNew(() => groups.SelectMany(x => x.Key.GetMarketInfo()).ToList());

            if (callback == null)
            {
                return resultTask.Result;
            }

            resultTask.ContinueWith((task) =>
                {
                    if (task.IsCompleted)
                    {
                        IList<MarketInfo> value = null;
                        try
                        {
                            value = task.Result;
                        }
                        catch (AggregateException)
                        {
                        }
                        callback(value);
                    }
                });
            return null;
        }

        public IList<QuotePrePostSnapshot> GetPrePostSnapshot(IList<QuoteCode> quoteCodes, IList<string> returnFieldNames, Action<IList<QuotePrePostSnapshot>> callback = null)
        {
            return CallWrapper<QuotePrePostSnapshot, QuoteCode, List<QuoteCode>, IList<QuotePrePostSnapshot>>(
                (o) => o.Code,
                "GetPrePostSnapshot",
                quoteCodes,
                (t) => t.ToList(),
                (t, q) => q.GetPrePostSnapshot(t, returnFieldNames, null),
                (r) => r.ToList(),
                callback
               );
        }

        public IList<QuoteSnapshot> GetKeyboradWizard(string searchCode, int maxValue, IList<string> returnFieldNames, IList<string> outsideMarketTypeCodes, Action<IList<QuoteSnapshot>> callback = null)
        {
            // The routing keys are the entries of returnFieldNames, and each group's entries are
            // what get passed on as t.
            return CallWrapper<QuoteSnapshot, string, List<string>, IList<QuoteSnapshot>>(
                (o) => o,
                "GetKeyboradWizard",
                returnFieldNames,
                (t) => t.ToList(),
                (t, q) => q.GetKeyboradWizard(searchCode, maxValue, t, outsideMarketTypeCodes),
                (r) => r.ToList(),
                callback
               );
        }
        #endregion
    }
}
