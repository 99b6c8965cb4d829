using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb;
using Prironor.DataModel.UserComb.Spread;
using Prironor.Log;
using Prironor.Plugin.UserComb.Providers;

namespace Prironor.Plugin.UserComb.View
{
    /// <summary>
    /// 用户组合管理: lists the user combinations, builds or edits one from legs picked by code,
    /// deletes one, and adds one to the watchlist page the window was opened from.
    /// </summary>
    public partial class UserCombMngWnd : HsWindow
    {
        private readonly UserCombPageModel page;

        /// <summary>
        /// The combination shown in the form; null while a new one is being built.
        /// </summary>
        private UserCombContractModel editing;

        private readonly ObservableCollection<UserCombLegModel> legs = new ObservableCollection<UserCombLegModel>();

        public UserCombMngWnd(UserCombPageModel page)
        {
            InitializeComponent();
            this.page = page;
            txtLegCode.Provider = new AllCodeSuggestionProvider();
            dgLegs.ItemsSource = legs;
            btnAddToPage.IsEnabled = page != null;
            LoadCombs();
        }

        /// <summary>
        /// 显示指定组合
        /// </summary>
        public void ShowComb(UserCombContractModel comb)
        {
            lstCombs.SelectedItem = ((IEnumerable<UserCombContractMarketData>)lstCombs.ItemsSource).FirstOrDefault(c => c.GetUserCombContract() == comb);
            Fill(comb);
        }

        private static List<UserCombContractMarketData> GetCombs()
        {
            return PublicDataService.GetInstance().Market.Values.SelectMany(m => m.ToList()).OfType<UserCombContractMarketData>().Distinct().ToList();
        }

        private void LoadCombs()
        {
            lstCombs.ItemsSource = GetCombs();
        }

        private void Fill(UserCombContractModel comb)
        {
            editing = comb;
            txtCombCode.Text = comb?.CombCode ?? "";
            txtCombName.Text = comb?.CombName ?? "";
            txtFormula.Text = comb?.SpreadFormula ?? "";
            legs.Clear();
            if (comb != null)
            {
                foreach (UserCombLegModel leg in comb.GetUserCombLegList().OrderBy(l => l.SequenceID))
                {
                    legs.Add(leg.Clone());
                }
            }
        }

        private void lstCombs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UserCombContractMarketData md = lstCombs.SelectedItem as UserCombContractMarketData;
            if (md != null)
            {
                Fill(md.GetUserCombContract());
            }
        }

        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            lstCombs.SelectedItem = null;
            Fill(null);
        }

        private void btnAddLeg_Click(object sender, RoutedEventArgs e)
        {
            RspQryHQSnapshot hq = txtLegCode.SelectedItem as RspQryHQSnapshot ?? PublicDataService.GetInstance().GetLastHQ(txtLegCode.Text?.Trim());
            if (hq == null)
            {
                HsMessageBox.Show(this, "合约不存在");
                return;
            }
            double size;
            if (!double.TryParse(txtBaseSize.Text, out size) || size <= 0)
            {
                HsMessageBox.Show(this, "数量必须大于0");
                return;
            }
            char direction = cmbDirection.SelectedIndex == 1 ? '2' : '1';
            // Legs are keyed by contract and direction in the model.
            if (legs.Any(l => l.Contract == hq.Code && l.Direction == direction))
            {
                HsMessageBox.Show(this, "该腿已存在");
                return;
            }
            string formula = SpreadFormula();
            legs.Add(new UserCombLegModel { Contract = hq.Code, ExchangeType = hq.ExchangeType, ProductID = hq.HqTypeCode, Direction = direction, BaseSize = size, SequenceID = legs.Count + 1 });
            // A formula the user has not changed follows the legs.
            if (string.IsNullOrWhiteSpace(txtFormula.Text) || txtFormula.Text == formula)
            {
                txtFormula.Text = SpreadFormula();
            }
        }

        private void btnRemoveLeg_Click(object sender, RoutedEventArgs e)
        {
            UserCombLegModel leg = dgLegs.SelectedItem as UserCombLegModel;
            if (leg == null)
            {
                return;
            }
            string formula = SpreadFormula();
            legs.Remove(leg);
            for (int i = 0; i < legs.Count; i++)
            {
                legs[i].SequenceID = i + 1;
            }
            dgLegs.Items.Refresh();
            if (txtFormula.Text == formula)
            {
                txtFormula.Text = SpreadFormula();
            }
        }

        /// <summary>
        /// Buy legs add and sell legs subtract their price times their quantity; leg n is p{n}.
        /// </summary>
        private string SpreadFormula()
        {
            if (legs.Count == 0)
            {
                return "";
            }
            string expr = "";
            foreach (UserCombLegModel leg in legs)
            {
                string term = (leg.BaseSize == 1 ? "" : leg.BaseSize + " * ") + "p" + leg.SequenceID;
                expr += leg.Direction == '2' ? " - " + term : (expr.Length == 0 ? term : " + " + term);
            }
            return "return " + expr.TrimStart() + ";";
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            string code = txtCombCode.Text.Trim();
            if (string.IsNullOrEmpty(code))
            {
                HsMessageBox.Show(this, "请输入组合代码");
                return;
            }
            // The spread formula takes at most twelve leg prices.
            if (legs.Count < 2 || legs.Count > 12)
            {
                HsMessageBox.Show(this, "组合需要2到12条腿");
                return;
            }
            IUserCombSpreadCalc calc;
            string error;
            if (!new SpreadCalcCompiler().Compile(txtFormula.Text, out calc, out error))
            {
                HsMessageBox.Show(this, "价差公式错误：" + error);
                return;
            }

            UserCombContractModel comb = new UserCombContractModel
            {
                // The store keeps no ids, so a new combination takes the next free local id.
                LocalID = editing != null ? editing.LocalID : GetCombs().Select(c => c.GetUserCombContract().LocalID).DefaultIfEmpty(0).Max() + 1,
                CombCode = code,
                CombName = string.IsNullOrWhiteSpace(txtCombName.Text) ? code : txtCombName.Text.Trim(),
                ProductID = legs[0].ProductID,
                SpreadFormula = txtFormula.Text,
                MinPriceStep = legs.Min(l => PublicDataService.GetInstance().GetStepPrice(l.Contract, l.ExchangeType))
            };
            if (editing != null)
            {
                comb.ExchangeType = editing.ExchangeType;
            }
            foreach (UserCombLegModel leg in legs)
            {
                leg.LocalID = comb.LocalID;
                comb.AddUserCombLeg(leg.Clone());
            }

            try
            {
                bool ok = editing == null
                    ? PublicDataService.GetInstance().AddUserCombContract(comb, true)
                    : PublicDataService.GetInstance().UpdateUserCombContract(editing.CombCode, comb);
                if (!ok)
                {
                    HsMessageBox.Show(this, "保存失败，组合代码可能已存在");
                    return;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "UserCombMngWnd");
                HsMessageBox.Show(this, ex.Message);
                return;
            }
            LoadCombs();
            ShowComb(comb);
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (editing == null)
            {
                return;
            }
            if (HsMessageBox.Show(this, "确定删除组合" + editing.CombCode + "?", "", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            PublicDataService.GetInstance().DelUserCombContract(editing.CombCode);
            LoadCombs();
            Fill(null);
        }

        private void btnAddToPage_Click(object sender, RoutedEventArgs e)
        {
            if (page == null || editing == null)
            {
                return;
            }
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(editing.CombCode, editing.ExchangeType);
            if (hq == null)
            {
                return;
            }
            if (page.UserCustomHqInfos == null)
            {
                page.UserCustomHqInfos = new List<SelfHqInfo>();
            }
            if (page.UserCustomHqInfos.Any(i => i.Code == hq.Code && i.ExchangeType == hq.ExchangeType))
            {
                HsMessageBox.Show(this, "自选中已有该组合");
                return;
            }
            SelfHqInfo info = new SelfHqInfo { Code = hq.Code, ExchangeType = hq.ExchangeType, LocalID = editing.LocalID, DisplayIndex = page.UserCustomHqInfos.Count };
            page.UserCustomHqInfos.Add(info);
            // Saving raises SelfHqChanged, on which the watchlist shows the page again.
            ClientService.GetInstance().AddSelfHQ(info, page.PageID);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
