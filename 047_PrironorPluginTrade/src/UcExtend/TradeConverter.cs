/*
 * Converts trading codes, with the parameter choosing the mapping. Some keys turn a char code into
 * a bool for check-style controls and back. Others turn a hedge flag, trade direction, bool or row
 * flag into a localized string or style from ResourceUtility. Unknown keys and unlisted codes give
 * null.
 */
using System;
using Prironor.Common.Utilities;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.UcExtend
{
  public class TradeConverter : IValueConverter
  {
    public TradeConverter()
    {

    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The parameter must be non-null. The value must be a boxed char for every key except
      // Body_FrancePirce, which needs a bool; a wrong type throws on the cast.
      if (parameter.ToString() == "HedgeFlag_0")
      {
        // HedgeFlag_0 and Hedge_0 both test '1', and HedgeFlag_1 and Hedge_1 both test '2', so
        // each pair behaves the same; only Hedge_2 tests '4'.
        if ((char)value == '1')
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (parameter.ToString() == "HedgeFlag_1")
      {
        if ((char)value == '2')
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (parameter.ToString() == "Hedge_0")
      {
        if ((char)value == '1')
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (parameter.ToString() == "Hedge_1")
      {
        if ((char)value == '2')
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (parameter.ToString() == "Hedge_2")
      {
        if ((char)value == '4')
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (parameter.ToString() == "HedgeFlag")
      {
        // A hedge flag outside '0' to '3', or a trade action other than '1' or '2', leaves the
        // chain and returns null.
        if ((char)value == '0')
        {
          return ResourceUtility.LoadString("HeDgeFlag_Positive");
        }
        else if ((char)value == '1')
        {
          return ResourceUtility.LoadString("HedgeFlag_Speculation");
        }
        else if ((char)value == '2')
        {
          return ResourceUtility.LoadString("HedgeFlag_Match");
        }
        else if ((char)value == '3')
        {
          return ResourceUtility.LoadString("HedgeFlag_ArbitRage");
        }
      }
      else if (parameter.ToString() == "Body_TradeAction_0")
      {
          if ((char)value == '1')
          {
            return ResourceUtility.LoadString("StockBuy");
          }
          else if ((char)value == '2')
          {
            return ResourceUtility.LoadString("StockSale");
          }
      }
      else if (parameter.ToString() == "Body_FrancePirce")
      {
        if ((bool)value)
        {
          return ResourceUtility.LoadString("ResourceAvaiBond");
        }
        else
        {
          return ResourceUtility.LoadString("ResourceAvaiFund");
        }
      }
      else if(parameter.ToString()=="Switch")
      {
        if((char)value=='1')
        {
          return true;
        }
        return false;
      }
      else if (parameter.ToString() == "RowBgcolor")
      {
        // Row flag '1' selects the sell button style; any other value selects the background
        // style.
        if ((char)value == '1')
        {
          return ResourceUtility.LoadResource<System.Windows.Style>("Button_TradeSellStyle");
        }
        else
        {
          return ResourceUtility.LoadResource<System.Windows.Style>("Button_BackgroundSytle");
        }
      }
      return null;

    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Only a true value maps back to the key's code, for example Hedge_2 with true gives '4'.
        // False values and other keys return null.
        if (parameter.ToString() == "HedgeFlag_0")
        {
            if ((bool)value)
            {
              return '1';
            }
        }
        else if (parameter.ToString() == "HedgeFlag_1")
        {
            if ((bool)value)
            {
                return '2';
            }
        }
        else if (parameter.ToString() == "Hedge_0")
        {
            if ((bool)value)
            {
                return '1';
            }
        }
        else if (parameter.ToString() == "Hedge_1")
        {
            if ((bool)value)
            {
                return '2';
            }
        }
        else if (parameter.ToString() == "Hedge_2")
        {
            if ((bool)value)
            {
                return '4';
            }
        }
        return null;
    }
  }
}
