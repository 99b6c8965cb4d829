/*
 * Carries a dialog's nullable result plus the quote codes picked for rows and for columns.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public class CorrelationVarietyResult
    {
        /// <summary>
        /// 设置关联品种需要对话框的DialogResult，对话框可用
        /// </summary>
        public bool? DialogResult { get; set; }

        public List<QuoteCode> RowVarieties { get; set; }

        public List<QuoteCode> ColumnVarieties { get; set; }
    }
}
