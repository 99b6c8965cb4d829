/*
 * View model for the quick-order window. The constructor puts the code, exchange type, parsed
 * price and direction into Data; when parsing fails, it disables confirmation and sets an error
 * tip. When the static isCheck is set and the input is valid, it submits at once and closes the
 * window. Otherwise Loaded fills the default amount and flag and focuses the amount box.
 * SureEntrust then gives the order a fresh reference and submits it as confirmed, so the user's
 * amount is kept.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.KLines
{
  public class KEntrustMode : HSUCF.WPF.Core.ViewModelBase
  {
    KLineEntrust entrustWindow;
    public static bool IsUserKTrade { get; set; }
    //是否需要确认
    public static bool isCheck { get; set; }
    /// <summary>
    /// 确认命令
    /// </summary>
    public System.Windows.Input.ICommand ISureEntrust
    {
      get
      {
        // A new command object is created on every read of the property.
        return new HSUCF.WPF.Core.RelayCommand(SureEntrust);
      }
    }
    public string tipInfo
    {
      get { return GetValue(() => tipInfo); }
      set { SetValue(() => tipInfo, value); }
    }
    /// <summary>
    /// 确认按钮是否可用
    /// </summary>
    public bool isEnble
    {
      get { return GetValue(() => isEnble); }
      set { SetValue(() => isEnble, value); }
    }
    public KEntrustData Data
    {
      get { return GetValue(() => Data); }
      set { SetValue(() => Data, value); }
    }

    public KEntrustMode(KLineEntrust d, string code, string exchangtype, string price, string bs)
    {
      KTrade = new Prironor.DataModel.KLines.KTradeCmd();
      entrustWindow = d;
      Data = new KEntrustData();
      tipInfo = Prironor.Common.Utilities.ResourceUtility.LoadString("KTradeCmdControl_ExceptionInfo");
      //可用性 true可用 false不可用
      isEnble = true;
      double pr = 0;
      Data.EntrustCode = code;

      // On a parse failure pr stays 0, and that 0 is still stored as the price.
      if (!double.TryParse(price, out pr))
      {
        isEnble = false;
        tipInfo = Prironor.Common.Utilities.ResourceUtility.LoadString("KTradeCmdControl_PriceValueError");
      }
      Data.ExchangType = exchangtype;
      Data.EntrustPrice = pr;
      // Matched by containment of the resource key text: text containing
      // "KTradeCmdControl_EntrustBuy" gives '1'. Any text matching neither key leaves ' ' and
      // disables confirmation.
      if (bs.Contains("KTradeCmdControl_EntrustBuy"))
      {
        Data.EntrustBs = '1';
      }
      else if (bs.Contains("KTradeCmdControl_EntrustSell"))
      {
        Data.EntrustBs = '2';
      }
      else
      {
        isEnble = false;
        tipInfo = Prironor.Common.Utilities.ResourceUtility.LoadString("KTradeCmdControl_EntrustOperationError");
      }
      // With isCheck set, the order goes out immediately without user confirmation, provided price
      // and direction were accepted above.
      if (isCheck && isEnble)
      {
        Data.isSure = false;
        KCoreModel.EntrustKTrade(Data);
        // DialogResult is set only while the window is visible, because WPF throws when it is set
        // on a window not shown as a dialog.
        if (entrustWindow.Visibility == System.Windows.Visibility.Visible)
        {
          entrustWindow.DialogResult = true;
        }
      }
    }
    public System.Windows.Input.ICommand ILoaded
    {
      get
      {
        return new HSUCF.WPF.Core.RelayCommand(Loaded);
      }
    }
    void Loaded()
    {
      // Defaults are filled when the window loads, so the user sees and can edit them before
      // confirming.
      KCoreModel.GetKAmount(Data);
      if (entrustWindow.Amount.Focusable == true)
      {
        entrustWindow.Amount.Focus();
        entrustWindow.Amount.SelectAll();
      }
    }
    /// <summary>
    /// 执行确认命令
    /// </summary>
    void SureEntrust()
    {
      // Each confirmation gets a new unique reference, so its dic entry in KCoreModel is separate
      // from earlier orders.
      Data.Refex = Prironor.Common.Extend.Util.GenerateUniqueText();
      Data.isSure = true;
      KCoreModel.EntrustKTrade(Data);
      if (entrustWindow.Visibility == System.Windows.Visibility.Visible)
      {
        entrustWindow.DialogResult = true;
      }
    }
    /// <summary>
    /// K线图交易命令
    /// </summary>
    public Prironor.DataModel.KLines.KTradeCmd KTrade
    {
      get { return GetValue(() => KTrade); }
      set { SetValue(() => KTrade, value); }
    }
  }
}
