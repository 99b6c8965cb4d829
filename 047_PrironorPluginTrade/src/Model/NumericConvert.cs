/*
 * Holds width constants for the entrust panel and two WPF converters for trade entry.
 * DropConverter turns a holding's available amount into a quick-fill quantity label. It splits the
 * amount by the number given as the converter parameter and reads the latest quote through
 * PublicDataService to apply a product-type minimum. EntrustKPEnableConverter checks
 * BusinessUtility.HQIsKpEnable against the latest quote for an entrust code. As a side effect, it
 * also changes the selection of the HsComboBox passed as its second value.
 */
using System;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using System.Linq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using HSUCF.WPF.Controls;
using System.Windows.Data;
using Prironor.Common.Utilities;
using System.Windows;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// ComboWidth is BasicWidth plus 80, the extra room for the order-type selector.
    /// </summary>
    public class OrderSizeConst
    {
        //委托界面基本界面长度
        public const int BasicWidth = 300;
        //委托界面基本界面+选择下单长度
        public const int ComboWidth = 380;
        // 五档行情宽度
        public const int FivthWidth = 215;
    }

    public class DropConverter : IValueConverter
    {
        /// <summary>
        /// 按比例显示剩余锁定数量
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter is the divisor (1, 2 or 3 in the branches below); an unparsable
            // parameter falls back to 1.
            var num = 1;
            if (!int.TryParse(parameter.ToString(), out num))
            {
                num = 1;
            }
            // With no holding bound, only divisors 1, 2 and 3 produce a label. 3 and 2 give the
            // StrMaxBuy format with an empty amount, and 1 gives StrMinBuy. Any other divisor
            // falls through and returns null.
            if (null == value)
            {
                if (3 == num)
                {
                    if(ClientService.GetInstance().CurUserMgrBase?.BusiType == DataModel.Common.BusiType.LePort || ClientService.GetInstance().CurUserBase?.BusiType == DataModel.Common.BusiType.LePort)
                    { 
                       return string.Format(ResourceUtility.LoadString("StrMaxBuy"), "");
                    }
                    return string.Format(ResourceUtility.LoadString("StrMaxBuy"),"");
                }
                else if (2 == num)
                {
                    if (ClientService.GetInstance().CurUserMgrBase?.BusiType == DataModel.Common.BusiType.LePort || ClientService.GetInstance().CurUserBase?.BusiType == DataModel.Common.BusiType.LePort)
                    { 
                        return string.Format(ResourceUtility.LoadString("StrMaxBuy"), "");
                    }
                    return string.Format(ResourceUtility.LoadString("StrMaxBuy"), "");
                }
                else if (1 == num)
                {
                    if (ClientService.GetInstance().CurUserMgrBase?.BusiType == DataModel.Common.BusiType.LePort || ClientService.GetInstance().CurUserBase?.BusiType == DataModel.Common.BusiType.LePort)
                    { 
                        return ResourceUtility.LoadString("StrMinBuy");
                    }
                    return ResourceUtility.LoadString("StrMinBuy");
                }
            }
            else
            {
                var rh = value as RspQryHold;
                // The quote is fetched only when the value is an RspQryHold; any other non-null
                // value is returned unchanged at the end.
                var hq = null == rh ? null : PublicDataService.GetInstance().GetLastHQ(rh.EntrustCode, rh.ExchangeType);
                if (null != rh)
                {
                    var totalNum = rh.EnableAmount;
                    // Example: EnableAmount 300 with parameter 3 gives 100. A positive amount that
                    // divides to zero is raised to 1, so a non-empty holding never shows zero.
                    var tmp = totalNum / num;
                    if(totalNum >0 && tmp == 0)
                    {
                        tmp = 1;
                    }
                    // For product type '6' the quantity is raised to at least 100 and then capped
                    // at EnableAmount. For example, 150 / 3 = 50 becomes 100, while an amount of 2
                    // goes 1, then 100, then 2.
                    if(null != hq && hq.ProductType=='6')
                    {
                        if(tmp <100)
                        {
                            tmp = 100;
                        }
                        if(tmp >rh.EnableAmount)
                        {
                            tmp = rh.EnableAmount;
                        }
                    }
                    // Zero here implies EnableAmount is not positive. Divisors 1 to 3 then get the
                    // same labels as the unbound case, while other divisors go on to format 0.
                    if(0 == tmp)
                    {
                        if(3 == num)
                        {
                            if (null != hq && hq.ProductType == '6')
                            {
                                return string.Format(ResourceUtility.LoadString("StrMaxBuy"), "");
                            }
                            return string.Format(ResourceUtility.LoadString("StrMaxBuy"), "");
                        }
                        else if(2 == num)
                        {
                            if (null != hq && hq.ProductType == '6')
                            {
                                return string.Format(ResourceUtility.LoadString("StrMaxBuy"), "");
                            }
                            return string.Format(ResourceUtility.LoadString("StrMaxBuy"), "");
                        }
                        else if(1 == num)
                        {
                            if (null != hq && hq.ProductType == '6')
                            {
                                return ResourceUtility.LoadString("StrMinBuy");
                            }
                            return ResourceUtility.LoadString("StrMinBuy");
                        }
                    }
                    if (null != hq && hq.ProductType == '6')
                    {
                        return string.Format(ResourceUtility.LoadString("StrMaxBuy"),tmp);
                    }
                    // The computed quantity fills the StrMaxBuy resource format.
                    return string.Format(ResourceUtility.LoadString("StrMaxBuy"),tmp);
                }
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class EntrustKPEnableConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unresolved or missing inputs leave the target enabled.
            if (null == values || values.Contains(System.Windows.DependencyProperty.UnsetValue))
            {
                return true;
            }
            if (values.Length == 2)
            {
                if (null != values[0])
                {
                    var entrustCode = values[0].ToString();
                    // The quote is looked up by entrust code alone, with an empty exchange type.
                    var hq = PublicDataService.GetInstance().GetLastHQ(entrustCode,"");
                    HsComboBox hsBox = values[1] as HsComboBox;
                    // When a quote exists and HQIsKpEnable is false, the selection is cleared and
                    // false disables the target. With no quote the check is skipped and the target
                    // stays enabled.
                    if (null != hq && !BusinessUtility.HQIsKpEnable(hq))
                    {
                        hsBox.SelectedIndex = -1;
                        return false;
                    }
                    else
                    {
                        // The first item is restored only if the selection had been cleared, so an
                        // existing choice is kept.
                        if (hsBox.SelectedIndex == -1)
                        {
                            //不可开平，默是有效，可度开平，恢复之前状态
                            hsBox.SelectedIndex = 0;
                        }
                    }
                }

                
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
