using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;

namespace OptionsCommonLibs
{
    /// <summary>
    /// Order window for the contracts of a SingleEnturstTableModel: one row per contract with
    /// its direction, a price (the opposite best quote to start with) and an amount; the orders
    /// open positions and go out together.
    /// </summary>
    public class OptionOrderView : HsWindow
    {
        public const string CurrentHandleId = "OptionOrderView";

        private readonly SingleEnturstTableModel model;

        private readonly List<TextBox> priceBoxes = new List<TextBox>();

        private readonly List<TextBox> amountBoxes = new List<TextBox>();

        public OptionOrderView(SingleEnturstTableModel model)
        {
            this.model = model;
            Title = "期权委托";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var rows = new StackPanel { Margin = new Thickness(10) };
            string[] codes = model.OptionCodes ?? new string[0];
            for (int i = 0; i < codes.Length; i++)
            {
                CommonMarketInfo info = TradeUtility.getInstance().GetSingleMarketInfo(codes[i]);
                bool buy = IsBuy(i);
                var price = new TextBox { Width = 80, Margin = new Thickness(4, 0, 4, 0), Text = (buy ? info.SalePrice1 : info.BuyPrice1).ToString("0.0000") };
                var amount = new TextBox { Width = 60, Margin = new Thickness(4, 0, 4, 0), Text = "1" };
                priceBoxes.Add(price);
                amountBoxes.Add(amount);
                var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 2) };
                row.Children.Add(new TextBlock { Text = codes[i], Width = 90, VerticalAlignment = VerticalAlignment.Center });
                row.Children.Add(new TextBlock { Text = buy ? "买入开仓" : "卖出开仓", Width = 70, VerticalAlignment = VerticalAlignment.Center });
                row.Children.Add(new TextBlock { Text = "价格", VerticalAlignment = VerticalAlignment.Center });
                row.Children.Add(price);
                row.Children.Add(new TextBlock { Text = "数量", VerticalAlignment = VerticalAlignment.Center });
                row.Children.Add(amount);
                rows.Children.Add(row);
            }
            var send = new Button { Content = "下单", Width = 80, Margin = new Thickness(0, 8, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            send.Click += (s, e) => Send();
            rows.Children.Add(send);
            Content = rows;
        }

        private bool IsBuy(int index)
        {
            return model.DirectionTypes != null && model.DirectionTypes.Length > index && model.DirectionTypes[index] == "2";
        }

        private void Send()
        {
            TradeLoginOperator login = CommonFields.currentTradeLoginOperator();
            if (login == null)
            {
                HsMessageBox.Show(this, "请先登录期权账户！");
                return;
            }
            Dictionary<string, CommonOptionInfo> options = TradeUtility.getInstance().GetOptionData();
            string time = DateTime.Now.ToString("yyMMddHHmmss");
            var orders = new List<CommonEntrustInfo>();
            for (int i = 0; i < priceBoxes.Count; i++)
            {
                string code = model.OptionCodes[i];
                int amount = HSWinnerUtils.StringToInt(amountBoxes[i].Text);
                double price = HSWinnerUtils.StringToDouble(priceBoxes[i].Text);
                if (amount <= 0 || price <= 0)
                {
                    HsMessageBox.Show(this, code + "的委托价格和数量必须大于0！");
                    return;
                }
                CommonOptionInfo option;
                string exchangeType = options.TryGetValue(code, out option) ? option.exchange_type : "1";
                string reference = (model.IsStrategicSupplement ? model.StrategicNo.ToString() : "single") + time + (1001 + i);
                orders.Add(new CommonEntrustInfo(login.OperatorNo, code, amount, price, IsBuy(i) ? '1' : '2', 'O', exchangeType, reference));
            }
            string pageId = model.IsStrategicSupplement ? CurrentHandleId + "_" + model.StrategicNo : "";
            Dictionary<string, CommonEntrustReturn> result = TradeUtility.getInstance().sendEntrust(orders, null, false, pageId);
            KeyValuePair<string, CommonEntrustReturn> failed = result.FirstOrDefault(r => r.Value.ErroNo != 0);
            if (failed.Value != null)
            {
                HsMessageBox.Show(this, failed.Key + "委托提交失败:" + failed.Value.ErroInfo);
                return;
            }
            HsMessage.Show(Owner, "委托已提交！");
            Close();
        }
    }
}
