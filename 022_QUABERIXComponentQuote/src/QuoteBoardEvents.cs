using System;
using QUABERIX.Common.Models;
using System.Windows;
using System.Windows.Controls;


namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Raised when a menu item on the quote board is clicked, with the clicked item carried in the
    /// args.
    /// </summary>
    public delegate void MenuItemClickEventHandler(object sender, MenuItemClickEventArgs args);

    /// <summary>
    /// 报价表格刷新事件
    /// </summary>
    /// <param name="vm"></param>
    /// <param name="product"></param>
    public delegate void QuoteTableUpdateVMHandler(QuoteBoardDetailVM vm, QuoteSnapshot product);

    /// <summary>
    /// Raised when a quote column is sorted, with the sort request carried in the event args.
    /// </summary>
    public delegate void QuaberixQuoteColumnSortEventHandler(object sender, QuaberixQuoteColumnSortEventArgs e);

    /// <summary>
    /// Raised from the individual (watchlist) menu; the args type is named InvidualMenuEventArgs.
    /// </summary>
    public delegate void IndividualMenuEventHandler(object sender, InvidualMenuEventArgs e);

    /// <summary>
    /// 报价表头修改事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void QuaberixQuoteHeaderEditEventHandler(object sender, QuaberixQuoteHeaderEditEventArgs e);

    /// <summary>
    /// Internal, so only this assembly can raise or handle tick filtering.
    /// </summary>
    internal delegate void QuaberixQuoteTickFilterEventHandler(object sender, QuaberixQuoteTickFilterEventArgs e);

    /// <summary>
    /// 信息 显示事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ShowInformationHandler(object sender, EventArgs e);

    /// <summary>
    /// 信息 设置事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void SetInformationConfigHandler(object sender, EventArgs e);

    /// <summary>
    /// Raised while a price is being updated, with the update details carried in the args.
    /// </summary>
    public delegate void QuaberixPriceUpdatingEventHandler(object sender, QuaberixPriceUpdatingArgs args);

    /// <summary>
    /// Raised while a price position is being updated, separately from the plain price update.
    /// </summary>
    public delegate void QuaberixPricePositionUpdatingEventHandler(object sender, QuaberixPricePositionUpdatingArgs args);
}
