/*
 * Window hosting the order form: it builds a SheetModel from a quote and parm and shows the panel
 * that matches the order kind.
 */
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.Plugin.KLines.Mode;
using System.Windows;

namespace Prironor.Plugin.KLines.View
{
    /// <summary>
    /// SheetView.xaml 的交互逻辑
    /// </summary>
    public partial class SheetView : HsWindow
    {
        private SheetModel SheetModel;
        public SheetView()
        {
            this.InitializeComponent();
               
        }

        /// <summary>
        /// 显示属性
        /// </summary>
        public SheetView(string parm, Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot Quota)
        {
            this.InitializeComponent();
            SheetModel = new SheetModel(Quota, parm);
            this.DataContext = SheetModel;
            // "0" reveals ConditionSheet and "1" reveals StopSheet, matching the order kind the
            // model chose from the same parm.
            if (parm == "0")
            {
                ConditionSheet.Visibility = Visibility.Visible;
            }
            else  if (parm == "1")
            {
                StopSheet.Visibility = Visibility.Visible;
            }
           
            // BusiSopt codes get no preset side from the model, so the side selectors are enabled
            // for the user.
            if (PublicDataService.GetInstance().GetCodeType(Quota.Code, Quota.ExchangeType) == BusiType.BusiSopt)
            {
                CondBs.IsEnabled = true;
                StopBs.IsEnabled = true;
            }
        
        }

        /// <summary>
        /// Must be called after the quote-taking constructor, so the model can close this window
        /// after a button click.
        /// </summary>
        public void CurrObject(SheetView obj)
        {
            SheetModel.CurrObject(obj);
        }
       
    }
}
