/*
 * Backs a WPF editor for one user-defined combination code made of buy legs and sale legs, held as
 * rows in BuyLst and SaleLst and bound to two grids. Both constructors fill the choice lists and
 * load AllCode for symbol lookup. The editing constructor also keeps the combination id in code
 * and splits the stored strings back into rows through InitModify. Commands add and remove rows,
 * resolve a typed symbol against AllCode, and apply column and hedge choices from the view.
 * SaveCombiCommand joins the valid rows into '-' and '&' delimited strings, the same layout
 * InitModify reads. It then updates the entry with the same id or adds a new one, and queues a
 * database write in both cases.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Holds the edit state for one combination at a time; BuyLst and SaleLst are the working rows,
    /// and only SaveCombiCommand turns them into a stored combination.
    /// </summary>
    public class FreeCombVm : ViewModelBase
    {
        /// <summary>
        /// Subscriber identity passed to the quote subscription requests made while saving.
        /// </summary>
        private readonly Prironor.DataModel.Hq.QuoteSubscriber quoteSubscriber = new Prironor.DataModel.Hq.QuoteSubscriber { Subscriber = "FreeCombVm" };

        /// <summary>
        /// Starts a blank combination. code stays empty, so a later save creates a new id. Three
        /// trade types are offered, and the first becomes the default on both sides.
        /// </summary>
        public FreeCombVm()
        {
            code = string.Empty;
            BuyLst = new ObservableCollection<RspQryHQSnapshot>();
            SaleLst = new ObservableCollection<RspQryHQSnapshot>();
            // Lookup source for rows. InitModify and CodeEditCommand search it by Code, and
            // SaveCombiCommand searches it by CombCodeId.
            AllCode = PublicDataService.GetInstance().GetAllMarketCode();

            CombCodeTypeLst = new ObservableCollection<CombType>();
            TradeTypeLst = new ObservableCollection<CTradeType>();
            BuyDefaultType = new CTradeType();
            SaleDefaultType = new CTradeType();

            // These TypeId values are what a save stores in CombTye. Only '3' shows the extra grid
            // column and sets EntrustKp on loaded rows.
            CombCodeTypeLst.Add(new CombType() { TypeName = ResourceUtility.LoadString("STR_FREECOMB_STOCK"), TypeId = '1' });
            CombCodeTypeLst.Add(new CombType() { TypeName = ResourceUtility.LoadString("STR_FREECOMB_ARB"), TypeId = '2' });
            CombCodeTypeLst.Add(new CombType() { TypeName = ResourceUtility.LoadString("STR_FREECOMB_SPREAD"), TypeId = '3' });

            TradeTypeLst.Add(new CTradeType() { TypeName = ResourceUtility.LoadString("STR_HEDG"), TypeId = '0' });
            TradeTypeLst.Add(new CTradeType() { TypeName = ResourceUtility.LoadString("STR_SPECULATE"), TypeId = '1' });
            TradeTypeLst.Add(new CTradeType() { TypeName = ResourceUtility.LoadString("STR_EB_ARB"), TypeId = '2' });
            DefaultCombType = CombCodeTypeLst.First();
            HKpVisib = Visibility.Collapsed;
            HKpVisib = Visibility.Collapsed;
            SaleDefaultType = TradeTypeLst.First();
            BuyDefaultType = TradeTypeLst.First().AutoCopy();
            code = string.Empty;
        }
        /// <summary>
        /// 编辑已有组合码
        /// </summary>
        public FreeCombVm(RspQryHQSnapshot shot)
        {
            code = string.Empty;
            // Keeping the existing id in code makes a save reuse that id, and it lets the
            // duplicate check skip the entry being edited.
            code = shot.CombCodeId;
            BuyLst = new ObservableCollection<RspQryHQSnapshot>();
            SaleLst = new ObservableCollection<RspQryHQSnapshot>();
            AllCode = PublicDataService.GetInstance().GetAllMarketCode();

            CombCodeTypeLst = new ObservableCollection<CombType>();
            TradeTypeLst = new ObservableCollection<CTradeType>();
            BuyDefaultType = new CTradeType();
            SaleDefaultType = new CTradeType();

            CombCodeTypeLst.Add(new CombType() { TypeName = ResourceUtility.LoadString("STR_FREECOMB_STOCK"), TypeId = '1' });
            CombCodeTypeLst.Add(new CombType() { TypeName = ResourceUtility.LoadString("STR_FREECOMB_ARB"), TypeId = '2' });
            CombCodeTypeLst.Add(new CombType() { TypeName = ResourceUtility.LoadString("STR_FREECOMB_SPREAD"), TypeId = '3' });

            // Only two trade types are offered when editing, against three in the blank
            // constructor.
            TradeTypeLst.Add(new CTradeType() { TypeName = ResourceUtility.LoadString("STR_HEDG"), TypeId = '0' });
            TradeTypeLst.Add(new CTradeType() { TypeName = ResourceUtility.LoadString("STR_SPECULATE"), TypeId = '1' });

            DefaultCombType = CombCodeTypeLst.First();
            HKpVisib = Visibility.Collapsed;
            HKpVisib = Visibility.Collapsed;
            SaleDefaultType = TradeTypeLst.First();
            BuyDefaultType = TradeTypeLst.First().AutoCopy();
            // Runs last because it adds rows to BuyLst and SaleLst and looks names up in AllCode,
            // which must already exist.
            InitModify(shot);
        }
        /// <summary>
        /// 载入已有组合码的买卖腿
        /// </summary>
        /// <param name="e"></param>
        private void InitModify(RspQryHQSnapshot e)
        {
            // A null snapshot leaves both lists empty and the name unset.
            if (e == null)
                return;
            CombCodeName = e.CodeName;
            string[] lstBuy = e.Code.Split('&');
            string[] lstHedge = e.SpOrArb.Split('&');
            string[] lstbhedge = e.SpOrArb.Split('&');
            string[] lstEntrust = e.OriginalExchangeType.Split('&');
            string[] buySnap = lstBuy[0]?.Split('-');
            string[] saleSnap = lstBuy[1]?.Split('-');
            string[] buyHedge = lstHedge[0]?.Split('-');
            string[] saleHedge = lstbhedge[1]?.Split('-');
            string[] buyentrust = lstEntrust[0]?.Split('-');
            string[] saleentrust = lstEntrust[1]?.Split('-');
            for (int i = 0; i < buySnap.Count(); i++)
            {
                RspQryHQSnapshot snap = new RspQryHQSnapshot();
                snap.Code = buySnap[i];
                snap.ExchangeType = buyentrust[i];
                char buyEnt = '0';
                // char.TryParse succeeds only for a one-character string, so an empty or longer
                // hedge entry leaves the row's Hedge unchanged.
                if (char.TryParse(buyHedge[i], out buyEnt))
                    snap.Hedge = buyEnt;
                // For combination type '3', buy rows get EntrustKp '1'. Other types leave it
                // unset.
                if (e.CombTye == '3')
                {
                    snap.EntrustKp = '1';
                }
                // A code missing from AllCode leaves the row without a CodeName. If several
                // entries share the code, the first one wins.
                IEnumerable<RspQryHQSnapshot> itemsCode = AllCode.Where(o => o.Code == snap.Code);
                if (itemsCode.Any())
                {
                    snap.CodeName = itemsCode.FirstOrDefault().CodeName;
                }
                BuyLst.Add(snap);
            }
            for (int i = 0; i < saleSnap.Count(); i++)
            {
                RspQryHQSnapshot snap = new RspQryHQSnapshot();
                snap.Code = saleSnap[i];
                snap.ExchangeType = saleentrust[i];
                char saleEnt = '0';
                if (char.TryParse(saleHedge[i], out saleEnt))
                    snap.Hedge = saleEnt;
                if (e.CombTye == '3')
                {
                    // For type '3', sale rows get '2', the counterpart of the buy side's '1'.
                    snap.EntrustKp = '2';
                }
                IEnumerable<RspQryHQSnapshot> itemsCode = AllCode.Where(o => o.Code == snap.Code);
                if (itemsCode.Any())
                {
                    snap.CodeName = itemsCode.FirstOrDefault().CodeName;
                }
                SaleLst.Add(snap);
            }
        }

        /// <summary>
        /// 卖单选中项
        /// </summary>
        public RspQryHQSnapshot saleSelectItem
        {
            // Row selected in the sale grid. DelCommand removes it, and CodeEditCommand writes the
            // resolved symbol into it.
            get { return GetValue(() => saleSelectItem); }
            set { SetValue(() => saleSelectItem, value); }
        }

        /// <summary>
        /// 买单选中项
        /// </summary>
        public RspQryHQSnapshot buySelectItem
        {
            // Row selected in the buy grid, used the same way as saleSelectItem for the buy side.
            get { return GetValue(() => buySelectItem); }
            set { SetValue(() => buySelectItem, value); }
        }
        /// <summary>
        /// 用于下拉列表绑定
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return GetValue(() => AllCode); }
            set { SetValue(() => AllCode, value); }
        }

        /// <summary>
        /// 买单集合项
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> BuyLst
        {
            get { return GetValue(() => BuyLst); }
            set { SetValue(() => BuyLst, value); }
        }
        /// <summary>
        /// 卖单集合项
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> SaleLst
        {
            get { return GetValue(() => SaleLst); }
            set { SetValue(() => SaleLst, value); }
        }
        /// <summary>
        /// 用于绑定交易方向
        /// </summary>
        public ObservableCollection<CTradeType> TradeTypeLst
        {
            get { return GetValue(() => TradeTypeLst); }
            set { SetValue(() => TradeTypeLst, value); }
        }
        /// <summary>
        /// 用于绑定组合类型
        /// </summary>
        public ObservableCollection<CombType> CombCodeTypeLst
        {
            get { return GetValue(() => CombCodeTypeLst); }
            set { SetValue(() => CombCodeTypeLst, value); }
        }

        /// <summary>
        /// 默认卖单交易方向
        /// </summary>
        public CTradeType SaleDefaultType
        {
            get { return GetValue(() => SaleDefaultType); }
            set { SetValue(() => SaleDefaultType, value); }
        }
        /// <summary>
        /// 默认买单交易方向
        /// </summary>
        public CTradeType BuyDefaultType
        {
            get { return GetValue(() => BuyDefaultType); }
            set { SetValue(() => BuyDefaultType, value); }
        }


        /// <summary>
        /// 组合码名称
        /// </summary>
        public string CombCodeName
        {
            get { return GetValue(() => CombCodeName); }
            set { SetValue(() => CombCodeName, value); }
        }

        /// <summary>
        /// 套保/投机
        /// </summary>
        public Visibility HKpVisib
        {
            get { return GetValue(() => HKpVisib); }
            set { SetValue(() => HKpVisib, value); }
        }
        /// <summary>
        /// 套利/跨期
        /// </summary>
        public Visibility HTypeVisib
        {
            get { return GetValue(() => HTypeVisib); }
            set { SetValue(() => HTypeVisib, value); }
        }

        /// <summary>
        /// 默认组合类型
        /// </summary>
        public CombType DefaultCombType
        {
            get { return GetValue(() => DefaultCombType); }
            set { SetValue(() => DefaultCombType, value); }
        }
        /// <summary>
        /// Empty for a new combination, otherwise the id being edited. SaveCombiCommand uses it to
        /// pick the saved id and to leave this entry out of the duplicate check.
        /// </summary>
        private string code;

        private string _AllowLoss;

        /// <summary>
        /// Kept in a plain field instead of GetValue/SetValue like the other properties. Its value
        /// is copied into the saved snapshot as it stands.
        /// </summary>
        public string AllowLoss
        {
            get { return _AllowLoss; }
            set { _AllowLoss = value; }
        }

        /// <summary>
        /// 增加行
        /// </summary>
        public ICommand AddCommand
        {
            get
            { 
                // Each read of the property builds a new command. The parameter names the side:
                // "BuyAdd" or "SaleAdd" appends an empty row, and any other value does nothing.
                return new RelayCommand<string>(e =>
                {
                    if (e == "BuyAdd")
                    {
                        RspQryHQSnapshot snap = new RspQryHQSnapshot();
                        BuyLst.Add(snap);
                    }
                    else if (e == "SaleAdd")
                    {
                        RspQryHQSnapshot snap = new RspQryHQSnapshot();
                        SaleLst.Add(snap);
                    }
                });
            }
        }
        /// <summary>
        /// 减少行
        /// </summary>
        public ICommand DelCommand
        {
            get
            {
                return new RelayCommand<string>(e =>
                {
                    // Takes the same "BuyAdd"/"SaleAdd" parameters as AddCommand and removes only
                    // the selected row. With no selection, or one not in the list, Remove finds
                    // nothing and the list is unchanged.
                    if (BuyLst.Count != 0 && e == "BuyAdd")
                    {
                        BuyLst.Remove(buySelectItem);
                    }
                    else if (SaleLst.Count != 0 && e == "SaleAdd")
                    {
                        SaleLst.Remove(saleSelectItem);
                    }
                });
            }
        }
        /// <summary>
        /// 保存组合码
        /// </summary>
        public ICommand SaveCombiCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // With both lists empty the command does nothing, not even the name check.
                    if (BuyLst.Count != 0 || SaleLst.Count != 0)
                    {
                        RspQryHQSnapshot temp = new RspQryHQSnapshot();
                        string BuyCode = "";
                        string SaleCode = "";
                        string BuyEntrusr = "";
                        string SaleEntrust = "";
                        string BuyHedge = "";
                        string SaleHedge = "";
                        // A missing name stops the save before any string is built or any request
                        // is sent.
                        if (string.IsNullOrEmpty(CombCodeName))
                        {
                            NLogger.LogBusiWarn(ResourceUtility.LoadString("STR_FREERCOMW_NULLNAME"), "");
                            HsMessageBox.Show(ResourceUtility.LoadString("STR_FREERCOMW_NULLNAME"), ResourceUtility.LoadString("STR_MESSBOX_TITLE"));
                            return;
                        }
                        foreach (RspQryHQSnapshot item in BuyLst)
                        {
                            // Rows lacking a code or an exchange type are skipped, so blank rows
                            // added by AddCommand never reach the stored strings.
                            if (!string.IsNullOrEmpty(item.Code) && !string.IsNullOrEmpty(item.ExchangeType))
                            {
                                BuyCode += item.Code + "-";
                                BuyEntrusr += item.ExchangeType + "-";
                                BuyHedge += item.Hedge + "-";
                            }
                        }
                        // Drops the trailing '-' from all three strings at once. They grow in
                        // step, so one length test covers them all.
                        if (BuyCode.Length > 0)
                        {
                            BuyCode = BuyCode.Substring(0, BuyCode.Length - 1);
                            BuyEntrusr = BuyEntrusr.Substring(0, BuyEntrusr.Length - 1);
                            BuyHedge = BuyHedge.Substring(0, BuyHedge.Length - 1);
                        }

                        foreach (RspQryHQSnapshot item in SaleLst)
                        {
                            if (!string.IsNullOrEmpty(item.Code) && !string.IsNullOrEmpty(item.ExchangeType))
                            {
                                SaleCode += item.Code + "-";
                                SaleEntrust += item.ExchangeType + "-";
                                SaleHedge += item.Hedge + "-";
                            }
                        }
                        if (SaleCode.Length > 0)
                        {
                            SaleCode = SaleCode.Substring(0, SaleCode.Length - 1);
                            SaleEntrust = SaleEntrust.Substring(0, SaleEntrust.Length - 1);
                            SaleHedge = SaleHedge.Substring(0, SaleHedge.Length - 1);
                        }
                        #region 组装完成  下发
                        // Example: buy rows A (X, '1') and B (Y, '0') with sale row C (Z, '1')
                        // give Code "A-B&C", OriginalExchangeType "X-Y&Z" and SpOrArb "1-0&1",
                        // which InitModify can split again. An empty side still keeps its '&', as
                        // in "A&".
                        temp.Code = BuyCode + "&" + SaleCode;
                        // The combination itself has an empty ExchangeType; the exchange of each
                        // leg is kept in OriginalExchangeType.
                        temp.ExchangeType = "";
                        temp.OriginalExchangeType = BuyEntrusr + "&" + SaleEntrust;
                        temp.CodeName = CombCodeName;
                        temp.CombTye = DefaultCombType.TypeId;
                        temp.AllowLoss = AllowLoss;
                        temp.SpOrArb = BuyHedge + "&" + SaleHedge;

                        //若组合码已经存在
                        if (PublicDataService.GetInstance().Market.ContainsKey("NoMarket")&& PublicDataService.GetInstance().Market["NoMarket"].Where(o => o.Code == temp.Code && o.ExchangeType == temp.ExchangeType && o.CombCodeId != code).Count() != 0)
                        {
                            NLogger.LogBusiInfo(ResourceUtility.LoadString("STR_FREERCOMW_EXISTCOMB"), "");
                            HsMessageBox.Show(ResourceUtility.LoadString("STR_FREERCOMW_EXISTCOMB"));
                            return;
                        }
                        else
                        {
                            List<ReqEntrustField> buyLegs, saleLegs;

                            buyLegs = new List<ReqEntrustField>();
                            // Each valid row becomes a leg and triggers a quote query for its
                            // symbol. The subscription call passes the whole list again for every
                            // valid row it meets.
                            foreach (RspQryHQSnapshot buy in BuyLst)
                            {
                                ReqEntrustField leg = new ReqEntrustField();
                                if (!string.IsNullOrEmpty(buy.Code) && !string.IsNullOrEmpty(buy.ExchangeType))
                                {
                                    leg.EntrustCode = buy.Code;
                                    leg.ExchangeType = buy.ExchangeType;
                                    leg.Hedge = buy.Hedge;
                                    buyLegs.Add(leg);
                                    ClientService.GetInstance().ReqQuoteQry(buy.Code, buy.ExchangeType);
                                    ClientService.GetInstance().ReqSubHqList(quoteSubscriber, BuyLst.ToList());
                                }
                            }
                            saleLegs = new List<ReqEntrustField>();
                            foreach (RspQryHQSnapshot sale in SaleLst)
                            {
                                ReqEntrustField leg = new ReqEntrustField();
                                if (!string.IsNullOrEmpty(sale.ExchangeType) && !string.IsNullOrEmpty(sale.Code))
                                {
                                    leg.EntrustCode = sale.Code;
                                    leg.ExchangeType = sale.ExchangeType;
                                    leg.Hedge = sale.Hedge;
                                    saleLegs.Add(leg);
                                    ClientService.GetInstance().ReqQuoteQry(sale.Code, sale.ExchangeType);
                                    ClientService.GetInstance().ReqSubHqList(quoteSubscriber, SaleLst.ToList());
                                }
                            }
                            temp.LeftLst = buyLegs;
                            temp.RigthLst = saleLegs;
                            // A new combination gets a 12-character id from the local clock:
                            // two-digit year, then month, day, hour, minute and second. Two saves
                            // within the same second therefore get the same id.
                            if (code == string.Empty)
                            {
                                temp.CombCodeId = DateTime.Now.ToString("yyMMddHHmmss").ToString();
                            }
                            else
                            {
                                temp.CombCodeId = code;
                            }
                            // If AllCode already holds this id, the save is an update and a modify
                            // operation is queued. Otherwise the combination is added as new and
                            // an insert is queued.
                            var lstItem = AllCode.Where(o => o.CombCodeId == temp.CombCodeId);
                            if (lstItem.Count() != 0)
                            {
                                // Only the name, code, hedge, exchange, type and AllowLoss fields
                                // are written onto the existing entry. The leg lists and the id
                                // stay on temp, and temp is what the queued operation carries.
                                RspQryHQSnapshot shot = lstItem.ToList()[0];
                                shot.CodeName = CombCodeName;
                                shot.Code = temp.Code;
                                shot.SpOrArb = temp.SpOrArb;
                                shot.ExchangeType = temp.ExchangeType;
                                shot.OriginalExchangeType = temp.OriginalExchangeType;
                                shot.CombTye = temp.CombTye;
                                shot.AllowLoss = temp.AllowLoss;
                                lstItem.ToList()[0] = temp;
                                //统一修改为修改数据库
                                IUserMgrBase userInfo = ClientService.GetInstance().CurUserMgrBase;
                                SqlOperation sql = new SqlOperation()
                                {
                                    account = userInfo.MainOperatorNo,
                                    flagtype = SqlType.修改,
                                    obj = temp,
                                    OperationType = ObjType.自由组合
                                };
                                // The write goes through SqlQueueService instead of straight to
                                // the database, tagged with the current operator's number.
                                SqlQueueService.GetInstance().AddSqlObj(sql);
                            }
                            else
                            {
                                // Registers the new combination in the shared market data under
                                // "NoMarket". The duplicate check of later saves looks there.
                                PublicDataService.GetInstance().SetMarket("NoMarket", temp, 0);
                                NLogger.LogBusiInfo("增加组合码", "");
                                IUserMgrBase UserInfo = ClientService.GetInstance().CurUserMgrBase; ;
                                SqlOperation sqlo = new SqlOperation();
                                sqlo.account = UserInfo.MainOperatorNo;
                                sqlo.flagtype = SqlType.增加;
                                sqlo.obj = temp;
                                sqlo.OperationType = ObjType.自由组合;
                                SqlQueueService.GetInstance().AddSqlObj(sqlo);
                            }
                        }
                        #endregion

                    }
                });
            }
        }
        /// <summary>
        /// 编辑合约
        /// </summary>
        public ICommand CodeEditCommand
        {
            get
            {
                return new RelayCommand<object>((e) =>
                {
                    // Bound to a grid's cell-edit-ending event through ExCommandParameter: the
                    // sender is the grid, and the event args describe the edited cell. Only the
                    // first displayed column, the symbol, is handled.
                    ExCommandParameter exargs = e as ExCommandParameter;
                    DataGridCellEditEndingEventArgs args = exargs.EventArgs as DataGridCellEditEndingEventArgs;
                    HsDataGrid hdg = exargs.Sender as HsDataGrid;
                    if (args.Column.DisplayIndex == 0)
                    {
                        TextBox tbx = args.EditingElement as TextBox;
                        string Code = tbx.Text;
                        // Matching ignores case through ToUpper, and the text box is rewritten
                        // with the stored spelling, so typing "abc" for a listed "ABC" shows
                        // "ABC". An unknown symbol leaves the row as typed.
                        IEnumerable<RspQryHQSnapshot> items = AllCode.Where(o => o.Code.ToUpper() == Code.ToUpper());
                        if (items.Count() != 0)
                        {
                            var child = items.ToList()[0];
                            tbx.Text = child.Code;
                            RspQryHQSnapshot selItem = null;
                            // The grid named "gridszb" edits the sale selection and sets EntrustKp
                            // '1'. Any other grid edits the buy selection and sets '2'. The
                            // selection must be the edited row and must not be null.
                            if (((FrameworkElement)hdg).Name == "gridszb")
                            {
                                selItem = saleSelectItem;
                                selItem.EntrustKp = '1';
                            }
                            else
                            {
                                selItem = buySelectItem;
                                selItem.EntrustKp = '2';
                            }
                            selItem.Code = child.Code;
                            selItem.CodeName = child.CodeName;
                            selItem.ExchangeType = child.ExchangeType;
                            // Once a symbol resolves, both default trade types go back to the
                            // first entry of TradeTypeLst.
                            SaleDefaultType = TradeTypeLst.First().AutoCopy();
                            BuyDefaultType = TradeTypeLst.First().AutoCopy();
                        }

                    }
                });
            }
        }
        /// <summary>
        /// 组合类型选择
        /// </summary>

        public ICommand CombTypeSelectCommand
        {
            get
            {
                return new RelayCommand<object>((e) =>
                {
                    // Expects a list holding the buy grid first and the sale grid second, each
                    // with at least five columns.
                    List<object> items = e as List<object>;
                    HsDataGrid buyGrid = items[0] as HsDataGrid;
                    HsDataGrid saleGrid = items[1] as HsDataGrid;
                    // Column index 4 is shown only for combination type '3', the type for which
                    // InitModify fills EntrustKp.
                    if (DefaultCombType.TypeId != '3')
                    {
                        buyGrid.Columns[4].Visibility = Visibility.Collapsed;
                        saleGrid.Columns[4].Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        buyGrid.Columns[4].Visibility = Visibility.Visible;
                        saleGrid.Columns[4].Visibility = Visibility.Visible;
                    }
                });
            }
        }

        /// <summary>
        /// 套保套利 组合类型选择
        /// </summary>
        public ICommand CobxSelectedType
        {
            get
            {
                return new RelayCommand<object>((e) =>
                {
                    char hedge = '0';
                    HsComboBox cob = e as HsComboBox;
                    // A null selection, or one whose text is not a single character, falls back to
                    // '0'.
                    hedge = (cob.SelectedValue != null && char.TryParse(cob.SelectedValue.ToString(), out hedge)) ? hedge : '0';
                    // Only the first row of the chosen side receives the hedge, so that side must
                    // hold at least one row or indexing throws ArgumentOutOfRangeException. Combo
                    // boxes with any other name change nothing.
                    if (((FrameworkElement)cob).Name == "CobBuyType")
                    {
                        BuyLst[0].Hedge = hedge;

                    }
                    else if (((FrameworkElement)cob).Name == "CobSaleType")
                    {
                        SaleLst[0].Hedge = hedge;

                    }
                });
            }
        }


    }
}
