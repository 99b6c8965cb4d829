/*
 * Private state of a completion service: a static lookup table and digit pattern shared by every
 * instance, plus per-instance items, editor and enabled flag.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace QUABERIX.Tool.CodeEditor.StockWizard
{
    public partial class StockWizardPlugin : ICompletionService
    {
        #region 私有变量

        private static Dictionary<string, string> lookupTable;
        /// <summary>
        /// Anchored at both ends, so it matches only whole strings of one or more digits, such as
        /// "123" but not "12a".
        /// </summary>
        private static Regex tokenPattern = new Regex(@"^\d+?$");
        private List<string> completionItems = new List<string>(2600);
        private CodeEditor editor = null;
        private bool enabled = false;

        #endregion
    }
}
