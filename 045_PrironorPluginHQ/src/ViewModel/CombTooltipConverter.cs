/*
 * Decides whether a tooltip shows for a text block bound to a quote row, and as a side effect
 * writes the tooltip text into the block's Tag. The block's DataContext must be a DisplayHqCode
 * with a loaded snapshot. For exchange type "SC" snapshots that are user combination data, the
 * text lists the combination code, the spread formula and one line per leg. For any other exchange
 * type it lists the code and one entrust limit. Convert returns Visible when Tag was set, null
 * when there is no snapshot, and Collapsed otherwise.
 */
using Prironor.Common.Converters;
using Prironor.Common.Models;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Enums;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using Prironor.Plugin.HQ.Model;
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.HQ.ViewModel
{
    public class CombTooltipConverter : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The bound value is the TextBlock itself, not data. A value that is not a
                // TextBlock leaves displayComb null through the null-conditional, so the result is
                // Collapsed.
                TextBlock stackPanelText = value as TextBlock;
                DisplayHqCode displayComb = stackPanelText?.DataContext as DisplayHqCode;
                if (displayComb != null)
                {
                    RspQryHQSnapshot HQdata = displayComb.GetHQSnapshot();
                    if (HQdata == null)
                    {
                        return null;
                    }
                    if (HQdata.ExchangeType == "SC")
                    {
                        // An "SC" snapshot that is not user combination data gets no Tag and falls
                        // through to Collapsed.
                        UserCombContractMarketData userCombHQ = HQdata as UserCombContractMarketData;
                        if (userCombHQ != null)
                        {
                            UserCombContractModel contractModel = userCombHQ.GetUserCombContract();
                            string toolTipContent = ResourceUtility.LoadString("Comp_Code") + ":" + contractModel.CombCode;
                            toolTipContent += "\n" + ResourceUtility.LoadString("Formula") + ":" + contractModel.SpreadFormula;
                            

                            // Each leg adds a line "contract,direction,EntrustQty label:BaseSize".
                            // When a latest quote exists for the leg, the single-order limit is
                            // appended to that line.
                            foreach (UserCombLegModel leg in contractModel.GetUserCombLegList())
                            {
                                string errorMsg = "";
                                int withDrawLimit = 0;
                                // The latest quote supplies the HqTypeCode that the limit lookup
                                // needs. Without it no limit is queried and only the base size is
                                // shown.
                                var tmpHQ = PublicDataService.GetInstance().GetLastHQ(leg.Contract, leg.ExchangeType);
                                if (tmpHQ == null)
                                {
                                    if (leg.Mode == (int)EntrustOpenCloseMode.OPEN)
                                    {
                                        toolTipContent += "\n" + leg.Contract + "," + EntrustConverter.GeDirection(leg.Direction) + "," + ResourceUtility.LoadString("EntrustQty") + ":" +
                                        leg.BaseSize ;
                                    }
                                    else
                                    {
                                        toolTipContent += "\n" + leg.Contract + "," + EntrustConverter.GeDirection(leg.Direction) + "," + ResourceUtility.LoadString("EntrustQty") + ":" +
                                        leg.BaseSize ;
                                    }
                                }
                                else
                                {
                                    // withDrawLimit starts at 0 and is filled through ref. The
                                    // text shows whatever value it holds after the call, which is
                                    // 0 if the call leaves it unchanged.
                                    PublicDataService.GetInstance().IsWithdrawLimit(leg.ExchangeType, tmpHQ.HqTypeCode, leg.Contract, ref errorMsg, ref withDrawLimit, null);

                                    if (leg.Mode == (int)EntrustOpenCloseMode.OPEN)
                                    {
                                        toolTipContent += "\n" + leg.Contract + "," + EntrustConverter.GeDirection(leg.Direction) + "," + ResourceUtility.LoadString("EntrustQty") + ":" +
                                        leg.BaseSize + "," + ResourceUtility.LoadString("SingleCanEntrustQty") + ":" +
                                         withDrawLimit;
                                    }
                                    else
                                    {
                                        toolTipContent += "\n" + leg.Contract + "," + EntrustConverter.GeDirection(leg.Direction) + "," + ResourceUtility.LoadString("EntrustQty") + ":" +
                                        leg.BaseSize + "," + ResourceUtility.LoadString("SingleCanEntrustQty") + ":" +
                                         withDrawLimit ;
                                    }
                                }
                                
                            }

                            // Tag carries the text out to the view, while the return value only
                            // toggles visibility.
                            stackPanelText.Tag = toolTipContent;
                            return Visibility.Visible;
                        }
                    }
                    else
                    {
                        string errorMsg = "";
                        int drawLimit = 0;
                        // For a non-"SC" contract the text has two lines: its code and the
                        // single-order limit from the same lookup.
                        PublicDataService.GetInstance().IsWithdrawLimit(HQdata.ExchangeType, HQdata.HqTypeCode, HQdata.Code, ref errorMsg, ref drawLimit, null);
                        string stdHQTooltip = ResourceUtility.LoadString("Comp_Code") + ":" + HQdata.Code + "\n" + ResourceUtility.LoadString("SingleCanEntrustQty") + ":" + drawLimit;
                        
                        stackPanelText.Tag = stdHQTooltip;
                        return Visibility.Visible;
                    }


                }
            }
            return Visibility.Collapsed;
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
        #endregion
    }
}
