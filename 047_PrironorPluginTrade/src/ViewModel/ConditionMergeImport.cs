/*
 * WPF multi-value converter that builds the one-line summary text for a row on the condition-order
 * batch import screen. It reads only values[0], as a ConditionImportInfo, and produces text only
 * when the binding parameter equals "attachedRate"; in every other case it returns null.
 * ConvertBack throws NotSupportedException, so the binding can only run one way.
 */
using Prironor.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.Model;
using System;
using System.Windows.Data;


namespace Prironor.Plugin.Trade.ViewModel
{
    public class ConditionMergeImport : IMultiValueConverter
    {
        #region 转换方法
        /// <summary>
        /// 只在条件单批量录入界面使用
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ConditionImportInfo importInfo = values[0] as ConditionImportInfo;
            string displayString = null;
            // A missing row or a missing parameter returns null before any text is built.
            if (importInfo == null || parameter == null)
            {
                return displayString;
            }
            //批量录入
            if (parameter.Equals("attachedRate"))
            {
                if (importInfo.CoditionType == ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType0"))
                {//价格触发
                    // For a price trigger the localized prefix is followed directly by the
                    // operator text and then the price text, with no separators.
                    displayString = ResourceUtility.LoadString("ForceCloseOrdersWindow_Comment11") + importInfo.LastExpress + importInfo.LastPriceEx;
                }
                else if (importInfo.CoditionType == ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType1"))
                {//时间触发
                    displayString = ResourceUtility.LoadString("ForceCloseOrdersWindow_Comment13") + importInfo.TriggerTime;
                }
                else if (importInfo.CoditionType == ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType2"))
                {//立即触发
                    displayString = ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType2");
                }
                else if (importInfo.CoditionType == ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType3"))
                {//映射触发
                    displayString = ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType3");
                }
                //公共部分-追价
                if (importInfo.AddPriceEx != string.Empty && importInfo.AddPriceEx != "attachedRate" && importInfo.CoditionType != ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType3"))
                {
                    // The additional price is appended after ";" unless AddPriceEx is empty,
                    // equals "attachedRate", or the row has the fourth condition type. If no
                    // condition type matched, displayString is still null, so the result starts
                    // with ";".
                    displayString = displayString + ";" + importInfo.AddPriceExpress + importInfo.AddPriceEx;
                }
                return displayString;
            }
            else
            {
                return displayString;
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
