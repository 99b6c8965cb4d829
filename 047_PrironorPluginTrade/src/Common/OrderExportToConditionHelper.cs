/*
 * Writes a list of queried orders into an Excel sheet chosen through a save dialog, one row per
 * order that still has quantity left to withdraw, laid out in columns for condition orders.
 * ExportToCondition drives the whole flow: it checks the list, asks for a path, uses FileIsUsed to
 * turn away a file that cannot be opened exclusively, writes two header rows from
 * ExportToConditionConfs and then one row per qualifying order. Orders in a final state, orders on
 * DCE and orders with nothing left to withdraw are logged and left out, so the sheet can end up
 * with only its two header rows.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Prironor.Plugin.Trade.Common
{
    public class OrderExportToConditionHelper
    {
        /// <summary>
        /// Shared instance; the class has an implicit public constructor, so further instances can
        /// still be created.
        /// </summary>
        public static OrderExportToConditionHelper Instance = new OrderExportToConditionHelper();
        private static object Lock = new object();

        /// <summary>
        /// Column layout: each Key is written to row 0 as the column header and each Value, built
        /// from localized resource strings (several joined with "/"), to row 1. Entry order fixes
        /// column order, and itemValues in ExportToCondition must list its 19 cells in the same
        /// order and count. The strings are loaded once, when an instance is constructed.
        /// </summary>
        private List<KeyValuePair<string, string>> ExportToConditionConfs = new List<KeyValuePair<string, string>>()
        {
            { new KeyValuePair<string, string>(ExcelHelper.FundAccount,ResourceHelper.LoadString("R_zhgb_home_select_fundnum")) },
            { new KeyValuePair<string, string>(ExcelHelper.SecuriyCode,ResourceHelper.LoadString("R_zhgb_home_gridview_entruststockcode") )},
            { new KeyValuePair<string, string>(ExcelHelper.TradeType,ResourceHelper.LoadString("R_zhgb_home_text_onekeytaptype") )},
            { new KeyValuePair<string, string>(ExcelHelper.Compensation,ResourceHelper.LoadString("R_zhgb_home_combox_openorclose") )},
            { new KeyValuePair<string, string>(ExcelHelper.PosiPolicy,ResourceHelper.LoadString("R_zhgb_858") )},
            { new KeyValuePair<string, string>(ExcelHelper.Hedge,ResourceHelper.LoadString("R_zhgb_859") )},
            { new KeyValuePair<string, string>(ExcelHelper.EntruPrice,string.Format("{0}/{1}/{2}/{3}",ResourceHelper.LoadString("R_zhgb_home_text_entrustpric"),ResourceHelper.LoadString("R_zhgb_854"),ResourceHelper.LoadString("R_zhgb_855"),ResourceHelper.LoadString("R_zhgb_856")) )},
            { new KeyValuePair<string, string>(ExcelHelper.RealEntruPrice,ResourceHelper.LoadString("R_zhgb_B_863") )},
            { new KeyValuePair<string, string>(ExcelHelper.EntruQua,ResourceHelper.LoadString("R_zhgb_home_combox_entrustnum") )},
            { new KeyValuePair<string, string>(ExcelHelper.MarkedPrice,string.Format("{0}/{1}/{2}/{3}/{4}",ResourceHelper.LoadString("R_zhgb_B_839") ,ResourceHelper.LoadString("R_zhgb_B_857") ,ResourceHelper.LoadString("R_zhgb_B_843") ,ResourceHelper.LoadString("R_zhgb_B_844") ,ResourceHelper.LoadString("R_zhgb_B_845"))) },
            { new KeyValuePair<string, string>(ExcelHelper.CondiingPrice,ResourceHelper.LoadString("R_zhgb_B_846") )},
            { new KeyValuePair<string, string>(ExcelHelper.TriStatus,ResourceHelper.LoadString("R_zhgb_B_847") )},
            { new KeyValuePair<string, string>(ExcelHelper.StatusIsNot,ResourceHelper.LoadString("R_zhgb_B_848") )},
            { new KeyValuePair<string, string>(ExcelHelper.StatusIs,ResourceHelper.LoadString("R_zhgb_B_849") )},
            { new KeyValuePair<string, string>(ExcelHelper.ProfitPrice,ResourceHelper.LoadString("R_zhgb_B_860"))},
            { new KeyValuePair<string, string>(ExcelHelper.StopLossPrice,ResourceHelper.LoadString("R_zhgb_B_861"))},
            { new KeyValuePair<string, string>(ExcelHelper.StopLossOrR,string.Format("{0}/{1}/{2}/{3}/{4}",ResourceHelper.LoadString("R_zhgb_B_850") ,ResourceHelper.LoadString("R_zhgb_B_851") ,ResourceHelper.LoadString("R_zhgb_B_852") ,ResourceHelper.LoadString("R_zhgb_B_853"), ResourceHelper.LoadString("R_zhgb_B_858"))) },
            { new KeyValuePair<string, string>(ExcelHelper.InsertDate,ResourceHelper.LoadString("R_zhgb_857_B") + ResourceHelper.LoadString("R_zhgb_B_833") )},
            { new KeyValuePair<string, string>(ExcelHelper.ExpireTime,ResourceHelper.LoadString("R_zhgb_B_834") + ResourceHelper.LoadString("R_zhgb_B_833") )},
        };

        public void ExportToCondition(List<RspQryOrder> tlist)
        {
            // A null or empty list shows a message and returns before any dialog opens.
            if (tlist == null || tlist.Count == 0)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("R_zhgb_B_862"), ResourceUtility.LoadString("R_zhgb_B_496"));
                return;
            }
            // Defaults to the .xls extension and to ExcelHelper.FileName as the suggested name.
            var sfd = new SaveFileDialog()
            {
                Title = ResourceHelper.LoadString("R_zhgb_B_865"),
                DefaultExt = ".xls",
                Filter = "Excel文件(*.xls)|*.xls",
                RestoreDirectory = true,
                FileName = ExcelHelper.FileName
            };

            // Any result other than OK, such as cancelling, ends the method with nothing written.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Checked before ExcelOperator touches the path, so a file held by another
                    // program is reported by its full name.
                    if (FileIsUsed(sfd.FileName))
                    {
                        HsMessageBox.Show(sfd.FileName + ResourceHelper.LoadString("R_zhgb_map_occupied"));
                        return;
                    }
                    //初始化Excel操作类
                    ExcelOperator excelHelper = new ExcelOperator(sfd.FileName);
                    string msg = string.Empty;
                    // Open reports failure only through msg, which is shown as returned.
                    if (!excelHelper.Open(ExcelOperatorAccess.ReadWrite, ref msg))
                    {
                        HsMessageBox.Show(msg);
                        return;
                    }
                    // rowStart is zero-based; after the two header rows it is 2, so the first
                    // exported order lands in row 2, and skipped orders do not use up a row.
                    int rowStart = 0;
                    List<string> values = ExportToConditionConfs.Select(x => x.Key).ToList();
                    excelHelper.WriteRow(rowStart++, 0, values);

                    List<string> remarks = ExportToConditionConfs.Select(x => x.Value).ToList();
                    excelHelper.WriteRow(rowStart++, 0, remarks);

                    foreach (RspQryOrder item in tlist)
                    {
                        // Final-state and DCE orders are skipped with the same info log, which
                        // includes the converted entrust status.
                        if (item.IsFinalState)
                        {
                            NLogger.LogSysInfo("订单 " + item.EntrustNo + " " + item.EntrustCode + " 状态：" + EntrustConverter.GetStatus(item.EntrustStatus), "");
                            continue;
                        }
                        else if (item.ExchangeType == "DCE")
                        {
                            NLogger.LogSysInfo("订单 " + item.EntrustNo + " " + item.EntrustCode + " 状态：" + EntrustConverter.GetStatus(item.EntrustStatus), "");
                            continue;
                        }
                        //初始化订单可撤回数量
                        var enableRepealQty = item.EntrustAmount - item.BusinessAmount - item.WithdrawAmount;
                        // Remaining quantity is EntrustAmount minus BusinessAmount minus
                        // WithdrawAmount: 10 - 3 - 2 = 5 is written as the order quantity, while
                        // 10 - 6 - 4 = 0 is skipped with a warning log.
                        if (enableRepealQty <= 0)
                        {
                            NLogger.LogBusiWarn("订单 " + item.EntrustNo + " " + item.EntrustCode + " 数量：" + enableRepealQty,"");
                            continue;
                        }
                        // The condition-specific columns get fixed values here and read no order
                        // field: price-entrust condition type, zero mark prices and mark price
                        // types, empty profit and stop-loss prices, zero real entrust price,
                        // LimitLoss, Forever expiry, and the current time as insert date.
                        CoditionType coditionType = CoditionType.PriceEntrust;
                        string profitPrice = "";
                        double profitMarkPrice = 0;
                        int realEntrustPrice = 0;
                        string stopLossPrice = "";
                        double stopLossMarkPrice = 0;
                        DateTime InsertDate = DateTime.Now;
                        TimeType ExpireTime = TimeType.Forever;
                        StopLossType StopLossOrR = StopLossType.LimitLoss;
                        double profitTriggerMarkPriceType = 0;
                        double lossTriggerMarkPriceType = 0;

                        // Cells are written in this list's order, which follows the key order in
                        // ExportToConditionConfs.
                        List<string> itemValues = new List<string>()
                        {
                             item.FundAccount,//资金账号
                              item.EntrustCode,//证券代码
                              EntrustConverter.GetBs(item.EntrustBs).ToString(),//交易方向
                              EntrustConverter.GetKp(item.EntrustKp).ToString(),//开平标志
                              EntrustConverter.GetWeaveType(item.WeaveType).ToString(),//投机套保标志
                              EntrustConverter.GetHedge(item.Hedge).ToString(),//对锁标志
                              item.EntrustPrice.ToString(),//委托价格
                              realEntrustPrice.ToString(),//实际委托价格
                              enableRepealQty.ToString(),//委托数量
                              ConditionModel.GetDescriByEnumValue(coditionType),//条件方式
                              profitMarkPrice.ToString(),//止盈标记价
                              profitTriggerMarkPriceType.ToString(),//止盈标记价类型
                              stopLossMarkPrice.ToString(),//止损标记价
                              lossTriggerMarkPriceType.ToString(),//止损标记价类型
                              profitPrice.ToString(),//止盈价
                              stopLossPrice.ToString(),//止损价
                              ConditionModel.GetDescriByEnumValue(StopLossOrR),//条件单类型
                              InsertDate.ToString(),//当前日期
                              ConditionModel.GetDescriByEnumValue(ExpireTime)//过期时间
                        };
                        // Each written row advances rowStart by one, keeping rows contiguous.
                        excelHelper.WriteRow(rowStart++, 0, itemValues);
                    }
                    //关闭操作
                    excelHelper.Close();

                    // The success message is reached only after every row is written and the
                    // workbook is closed.
                    HsMessageBox.Show(ResourceHelper.LoadString("R_zhgb_small_hand_operation_success"));
                }
                catch (Exception ex)
                {
                    // Any exception while opening, writing or closing is only logged; the user
                    // sees no message.
                    NLogger.LogSysError("导出限价委托条件文件发生异常:" + ex.Message + " 堆栈：" + ex.StackTrace, "");
                }

            }



        }

        /// <summary>
        /// Returns true when the file exists but cannot be opened with read/write access and no
        /// sharing; a path that does not exist returns false so a new file can be created there.
        /// </summary>
        public bool FileIsUsed(string fileFullName)
        {
            bool result = false;
            //文件不存在
            if (!File.Exists(fileFullName))
            {
                result = false;
            }
            else
            {
                FileStream fileStream = null;
                try
                {
                    // FileShare.None makes this open fail while any other handle to the file is
                    // open.
                    fileStream = File.Open(fileFullName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    result = false;
                }
                catch (IOException)
                {
                    // IOException covers a file held open by another process.
                    result = true;//文件已被其它程序打开或占用
                }
                catch (Exception)
                {
                    // Any other exception, such as denied access, is also treated as the file
                    // being in use.
                    result = true;//文件已被其它程序打开或占用
                }
                finally
                {
                    //关闭fileStream
                    if (fileStream != null)
                    {
                        // The probe stream is closed so the check itself does not keep the file
                        // locked for the export that follows.
                        fileStream.Close();
                    }
                }
            }
            return result;
        }

    }


}
