using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.DAL.OptionCalc;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 期权T型报价查询：经行情适配器查询，并把应答交给 QuotationManager 保存
    /// </summary>
    public class HSProtoAdapter
    {
        private readonly QuotationManager _quotationManager;

        public HSProtoAdapter(QuotationManager quotationManager)
        {
            _quotationManager = quotationManager;
        }

        public List<TTypeQuotation> GetTTypeQuotationList(List<TTypeQuotationFilterParam> filterParam)
        {
            var result = QuaberixContext.QuoteAdapter.GetTTypeQuotation(filterParam);
            _quotationManager.AddAnswer(result);
            return result;
        }
    }

    /// <summary>
    /// 保存已查询到的期权T型报价（按标的），并从中取出某合约所在的行
    /// </summary>
    public class QuotationManager
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, TTypeQuotation> _answers = new Dictionary<string, TTypeQuotation>();

        public void AddAnswer(List<TTypeQuotation> quotations)
        {
            if (quotations == null)
            {
                return;
            }
            lock (_lock)
            {
                foreach (var quotation in quotations.Where(q => q != null))
                {
                    _answers[quotation.Underlying + "." + quotation.UnderlyingHqTypeCode] = quotation;
                }
            }
        }

        /// <summary>
        /// 取合约所在行（同一行权价、到期日的认购与认沽）；行权价、年、月为 0 时不作条件。找不到时返回 null
        /// </summary>
        public TQuotationModel GetOptionModelFromAns(string prodCode, string marketCode, OptionType optionType, decimal exercisePrice, int year, int month)
        {
            lock (_lock)
            {
                foreach (var group in _answers.Values.SelectMany(q => q.OptionGroups ?? new List<OptionGroup>()))
                {
                    if (group.OptionMic != marketCode || group.OptionDetailGroup == null
                        || (year != 0 && group.ExerciseDate / 10000 != year)
                        || (month != 0 && group.ExerciseDate / 100 % 100 != month))
                    {
                        continue;
                    }
                    var detail = group.OptionDetailGroup.FirstOrDefault(d =>
                        (optionType == OptionType.CALL ? d.CallOptionProdCode : d.PutOptionProdCode) == prodCode
                        && (exercisePrice == 0 || d.ExercisePrice == exercisePrice));
                    if (detail == null)
                    {
                        continue;
                    }
                    return new TQuotationModel
                    {
                        ExercisePrice = detail.ExercisePrice,
                        StrExercisePrice = detail.ExercisePrice.ToString(),
                        ExpireDate = string.Format("{0:D4}-{1:D2}-{2:D2}", group.ExerciseDate / 10000, group.ExerciseDate / 100 % 100, group.ExerciseDate % 100),
                        COptionCode = new OptionVM { ProdCode = detail.CallOptionProdCode, MarketCode = group.OptionMic },
                        POptionCode = new OptionVM { ProdCode = detail.PutOptionProdCode, MarketCode = group.OptionMic },
                    };
                }
            }
            return null;
        }
    }

    public static class IndividualManagerOptionExtensions
    {
        /// <summary>
        /// 把一行的认购、认沽合约都加入当前自选；有合约加入时返回 true
        /// </summary>
        public static bool AddAllOption(this IndividualManager manager, TQuotationModel optionModel)
        {
            if (optionModel == null)
            {
                return false;
            }
            var codes = new[] { optionModel.COptionCode, optionModel.POptionCode }
                .Where(o => o != null && !string.IsNullOrEmpty(o.ProdCode) && !manager.ExistIndividualStock(o.ProdCode, o.MarketCode))
                .Select(o => new QuoteCode(o.ProdCode, o.MarketCode))
                .ToList();
            if (codes.Count == 0)
            {
                return false;
            }
            manager.AddIndividualStock(codes);
            return true;
        }
    }
}
