/*
 * Multi-binding converter for quote displays. With two values, it returns the first as text and
 * shows "-" for a zero last price. With three values (market id, price, security id) and a mode
 * parameter, it reads the latest quote snapshot from PublicDataService. Depending on the mode, it
 * returns a colour brush from comparison with the previous settlement, a bar width for the order
 * amount at a price level, a bid or offer background brush, or a percentage-change string. Failed
 * checks, a missing snapshot and unknown modes return an empty string.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.Trade.UcExtend
{
  public class HqConverter : IMultiValueConverter
  {
    public HqConverter()
    {

    }
    #region 属性
    /// <summary>
    /// 委托货源长度
    /// </summary>
    private double MaxLength = 65;
    /// <summary>
    /// 向上背景色
    /// </summary>
    private string UpBackColor = "#EE3A3A";
    /// <summary>
    /// 向下背景色
    /// </summary>
    private string DownBackColor = "#5CCD32";
    /// <summary>
    /// 红色
    /// </summary>
    private string Red = "#FF0000";
    /// <summary>
    /// 绿色
    /// </summary>
    private string Green = "#FF008000";
    /// <summary>
    /// 黑色
    /// </summary>
    private string Black = "#FF000000";
    #endregion
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var Last_px = string.Empty;

      // This check runs first, so a two-element binding never reaches the quote lookup. Example:
      // ("0", "Lst_px") gives "-", while ("5", "Lst_px") gives "5".
      if (values != null && values.Length == 2)
      {
        string str1 = values[0].ToString();
        int nstr1;
        // Only integer text is tested, so "0.0" is returned unchanged rather than as "-".
        if (int.TryParse(str1, out nstr1))
        {
          if (values[1].ToString() == "Lst_px" && nstr1 == 0)
          {
            str1 = "-";
          }
        }
        return str1;
      }
      //状体条件
      if (values == null || values.Length < 3 || parameter == null)
        return Last_px;

      if (string.IsNullOrEmpty(values[0].ToString()) || string.IsNullOrEmpty(values[1].ToString()) || string.IsNullOrEmpty(values[2].ToString()))
        return Last_px;

      var Mkt_id = values[0].ToString();
      double price = 0.0;
      if (!double.TryParse(values[1].ToString(), out price))
        return Last_px;
      var Sec_id = values[2].ToString();
      //得到行情数据
      var hqSnap = PublicDataService.GetInstance().GetLastHQ(Mkt_id, Sec_id);

      //如果行情为空则返回
      if (hqSnap == null) return Last_px;
      var openPx = hqSnap.OpenPx;  //今开盘价
      var lastPx = hqSnap.LastPx;  //最新价
      var preSettlement = hqSnap.PrevSettlement;  //昨结算价
      var bidGrd = hqSnap.BidGrd;    //申买
      var offergrd = hqSnap.OfferGrp; //申卖
      string param = parameter.ToString();
      //最新价样式
      if (param == "Lst_px")
      {
        // Lst_px colours the bound price, not the snapshot's last price. With a settlement of 100,
        // a price of 101 gives Red, 99 gives Green and 100 gives Black.
        if (price > preSettlement)
        {
          Last_px = Red;
        }
        else if (price < preSettlement)
        {
          Last_px = Green;
        }
        else
        {
          Last_px = Black;//黑色
        }
        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(Last_px));
      }
      //涨跌比较样式
      if (param == "ChgPct")
      {
        // ChgPct uses the snapshot's last price, and only the sign matters. With a zero
        // settlement, a positive last price gives +infinity (Red), a negative one gives -infinity
        // (Green), and zero gives NaN, which fails both tests and yields Black.
        double cgp = ((lastPx - preSettlement) * 100) / preSettlement;    //涨跌 =（最新价 -昨结算）/ 昨结算
        if (cgp > 0)
        {
          Last_px = Red;
        }
        else if (cgp < 0)
        {
          Last_px = Green;
        }
        else
        {
          Last_px = Black;//黑色
        }

        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(Last_px));
      }

      //委托比例
      if (param == "RateWidth")
      {
        //申卖和申买最大值
        double max = 0.0;
        //价格匹配的值
        double match = 0.0;
        bool bidmatch_flag = false;
        bool offermatch_flag = false;
        // The bid side is searched first. match keeps the amount of the last level whose price
        // equals the bound price within 0.00001, and max keeps the largest bid amount. Example:
        // amounts 20, 50 and 100 with a match on 50 give 50 / 100 * 65 = 32.5.
        foreach (FiveRangeHQ item in bidGrd)
        {
          if (Math.Abs(price - item.EntrustPx) < 0.00001)
          {
            bidmatch_flag = true;
            match = item.TotalEntrustAmount;
          }

          if (item.TotalEntrustAmount > max)
          {
            max = item.TotalEntrustAmount;
          }
        }

        if (bidmatch_flag && max > 0)
        {
          return match / max * MaxLength;

        }

        // max is reset so the offer side is scaled only against its own largest amount. match is
        // read here only after an offer level has overwritten it.
        max = 0;
        foreach (FiveRangeHQ item in offergrd)
        {
          if (Math.Abs(price - item.EntrustPx) < 0.00001)
          {
            offermatch_flag = true;
            match = item.TotalEntrustAmount;
          }

          if (item.TotalEntrustAmount > max)
          {
            max = item.TotalEntrustAmount;
          }
        }

        if (offermatch_flag && max > 0)
        {
          return match / max * MaxLength;

        }

        // This returns int 0 when neither side has a price match together with a positive largest
        // amount.
        return 0;
      }

      //委托样式
      if (param == "WeiTuo")
      {
        // A bid match takes precedence over an offer match at the same price. With no match,
        // WeiTuo falls through and returns the empty string.
        foreach (FiveRangeHQ item in bidGrd)
        {
          if (Math.Abs(price - item.EntrustPx) < 0.00001)
          {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(UpBackColor));

          }
        }

        foreach (FiveRangeHQ item in offergrd)
        {
          if (Math.Abs(price - item.EntrustPx) < 0.00001)
          {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(DownBackColor));

          }
        }
      }

      //相减
      if (param == "FGF")
      {
        // A zero settlement shows "-". Otherwise the change is rounded to two decimals, with
        // midpoints rounded away from zero, and "%" is appended: last 101.234 with settlement 100
        // gives "1.23%".
        if (preSettlement == 0)
        {
          return "-";
        }
        else
        {
          return System.Convert.ToString(Math.Round((lastPx - preSettlement) / preSettlement * 100, 2, MidpointRounding.AwayFromZero) + "%");
        }
      }
      return Last_px;
    }
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
