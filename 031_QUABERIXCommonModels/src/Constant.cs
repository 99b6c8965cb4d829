using System.Collections.Generic;
using QUABERIX.Common.Models.Common;


namespace QUABERIX.Common.Models
{
    #region K线周期

    /// <summary>
    /// K线周期
    /// </summary>
    public enum KLinePeriod
    {
        /// <summary>
        /// 1分钟
        /// </summary>
        Minute1 = 1,
        /// <summary>
        /// 5分钟
        /// </summary>
        Minute5,
        /// <summary>
        /// 15分钟
        /// </summary>
        Minute15,
        /// <summary>
        /// 30分钟
        /// </summary>
        Minute30,
        /// <summary>
        /// 60分钟
        /// </summary>
        Minute60,
        /// <summary>
        /// 日线
        /// </summary>
        [EnumHeader(Header = "日线")]
        Day,
        /// <summary>
        /// 周线
        /// </summary>
        [EnumHeader(Header = "周线")]
        Week,
        /// <summary>
        /// 月线
        /// </summary>
        [EnumHeader(Header = "月线")]
        Month,
        /// <summary>
        /// 年线
        /// </summary>
        [EnumHeader(Header = "年线")]
        Year,
        /// <summary>
        /// 10秒
        /// </summary>
        Second10,
        /// <summary>
        /// 3分钟
        /// </summary>
        Minute3,
        /// <summary>
        /// 10分钟
        /// </summary>
        Minute10,
        /// <summary>
        /// 120分钟
        /// </summary>
        Minute120,
        /// <summary>
        /// 240分钟
        /// </summary>
        Minute240
    }
    #endregion

    /// <summary>
    /// 查询快捷键的委托
    /// </summary>
    /// <returns></returns>
    public delegate List<KeyboardWizardShortCuts> QueryKeyBoardWizardShortCutsHandler();

    /// <summary>
    /// A static hook that callers assign. It is a single field, so assigning it again replaces the
    /// earlier handler, and while it is unassigned it stays null.
    /// </summary>
    public static class KeyBoardWizardShortCutsHandler
    {
        /// <summary>
        /// 将所有用户livercode附加上快捷键信息
        /// </summary>
        public static QueryKeyBoardWizardShortCutsHandler OnQueryKeyBoardWizardShortCutsHandler;
    }
}
