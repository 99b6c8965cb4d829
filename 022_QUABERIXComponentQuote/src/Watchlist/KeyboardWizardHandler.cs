using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 键盘精灵: picks made in the global keyboard wizard (a QuaberixQuoteKeyboardWizard with
    /// IsGlobal set) go to every quote view listening here.
    /// </summary>
    public static class KeyboardWizardHandler
    {
        /// <summary>
        /// 键盘精灵选中品种
        /// </summary>
        public static event QuaberixQuoteEventHandler QuaberixQuoteKeyboardWizardSelected;

        /// <summary>
        /// 键盘精灵默认过滤的外盘市场类型 (e.g. F_EX), used by wizards that name none
        /// </summary>
        public static List<string> DefaultOutSideFilterMarketCode { get; set; }

        internal static void OnQuaberixQuoteKeyboardWizardSelected(object sender, QuaberixQuoteEventArgs e)
        {
            QuaberixQuoteKeyboardWizardSelected?.Invoke(sender, e);
        }
    }
}
