/*
 * Backs a quick order-entry panel: it tracks a selected account and a selected quote snapshot,
 * shows prices derived from that snapshot along with the net hold and floating profit, and sends
 * buy or sell requests through the client service. Assigning CurHQ drives most of the work. When
 * the code changes it moves the quote subscription, re-runs InitTradeTypeVisable to reset which
 * order options are offered, re-queries holds, and then recomputes prices and net volume. Quote
 * pushes for the selected code are fed back through the same CurHQ setter. OrderCommand builds a
 * ReqEntrustField from the current flags and prices and hands it to Order, which validates it,
 * optionally asks for confirmation, and submits it; replies come back through EntrustNotice,
 * matched by _requestID, and Close detaches both event handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.ViewModel;

public partial class OrderInsertFastVm : ViewModelBase, IQuoteSubscriber
{
    /// <summary>
    /// Request ID stamped on every request this panel sends; EntrustNotice ignores notices carrying
    /// any other RequestID. The constructor sets it to a constant, so all instances share the same
    /// value.
    /// </summary>
    private readonly int _requestID;

    /// <summary>
    /// Hold returned by Query for the '1' flag; IntitNetVolume adds its amount to NetVolume. It is
    /// null when no user or contract is selected or when no hold matches.
    /// </summary>
    private RspQryHold _hold;

    /// <summary>
    /// Hold returned by Query for the '2' flag; IntitNetVolume subtracts its amount from NetVolume
    /// but adds its floating profit.
    /// </summary>
    private RspQryHold _movingHold;

    /// <summary>
    /// Offset-flag entries whose Value is the display label from EntrustConverter.GetKp.
    /// OrderCommand turns the selected label back into a code with GetKpFromName, and
    /// InitCloseTodayFlag adds or removes _closeToday by instance.
    /// </summary>
    private StringObject _open;

    private StringObject _close;

    private StringObject _closeToday;

    private StringObject _closeYesterday;

    /// <summary>
    /// Price-type entries holding localized labels. InitPrice compares PriceType.Value against
    /// these labels to pick which snapshot fields fill the ask and bid, and the Price setter
    /// refuses any of these labels as a price.
    /// </summary>
    private StringObject _marketPrice;

    private StringObject _limitPrice;

    private StringObject _bestPrice;

    /// <summary>
    /// Static, so the contract list is loaded by the first instance and reused by every later one
    /// in the process.
    /// </summary>
    private static ObservableCollection<RspQryHQSnapshot> _allHQ;

    private ObservableCollection<UserBase> _bindUserBases;

    private ObservableCollection<StringObject> _offsetFlags;

    private ObservableCollection<StringObject> _priceTypes;

    private QuoteSubscriber _quoteSubscriber;

    public OrderInsertFastVm()
    {
        _requestID = -100088;
        _open = new StringObject { Value = EntrustConverter.GetKp('1').ToString() };
        _close = new StringObject { Value = EntrustConverter.GetKp('2').ToString() };
        _closeToday = new StringObject { Value = EntrustConverter.GetKp('4').ToString() };
        _closeYesterday = new StringObject { Value = EntrustConverter.GetKp('A').ToString() };
        _marketPrice = new StringObject { Value = ResourceUtility.LoadString("IDS_MarketPrice") };
        _limitPrice = new StringObject { Value = ResourceUtility.LoadString("IDS_LimitPrice") };
        _bestPrice = new StringObject { Value = ResourceUtility.LoadString("IDS_BestPrice") };
        // Runs before CurHQ is first assigned; with no snapshot selected it only zeroes AskPx,
        // BidPx, LastPrice and Change.
        InitTradeTypeVisable();

        QuoteSubscriber = new QuoteSubscriber { Subscriber = nameof(OrderInsertFastVm) };
        // The two handlers attached here stay attached until Close is called.
        QuoteSubscriber.QuotePushReceived += QuotePushReceived;
        ClientService.GetInstance().RspEntrustNotice += EntrustNotice;

        PriceTypes = new ObservableCollection<StringObject>();
        PriceTypes.Add(_marketPrice);
        PriceTypes.Add(_limitPrice);
        PriceTypes.Add(_bestPrice);
        // Defaults to the first entry, market price. The PriceType setter calls InitPrice, which
        // changes nothing while CurHQ is unset.
        PriceType = PriceTypes.FirstOrDefault();

        OffsetFlags = new ObservableCollection<StringObject>();
        OffsetFlags.Add(_open);
        OffsetFlags.Add(_close);
        OffsetFlag = OffsetFlags.FirstOrDefault();

        BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
        // Prefers the service's current user when it has a non-empty AccountID, otherwise the
        // first known user, or null if there are none.
        var curUserBase = ClientService.GetInstance().CurUserBase;
        if (curUserBase != null && curUserBase.AccountID != "")
        {
            // CurUser is set before CurHQ, so the Query call made by its setter finds no contract
            // and clears the holds; they are loaded once CurHQ is assigned below.
            CurUser = curUserBase;
        }
        else
        {
            CurUser = BindUserBases.FirstOrDefault();
        }

        if (AllHQ == null)
        {
            AllHQ = PublicDataService.GetInstance().GetAllMarketCode();
        }

        // Assigning the first contract goes through the CurHQ setter, which subscribes quotes for
        // it and queries holds; if AllHQ is empty, CurHQ stays null.
        CurHQ = AllHQ.FirstOrDefault();
        IsHedge = false;
        IsArbitrage = false;
        IsComboShift = false;
        IsCovered = false;
        // The refresh steps run again here so prices, holds and net volume are in place even when
        // the CurHQ setter took no branch.
        InitPrice();
        Query();
        IntitNetVolume();
    }

    public static ObservableCollection<RspQryHQSnapshot> AllHQ {
        get { return _allHQ; }
        set { _allHQ = value; }
    }

    public RspQryHQSnapshot CurHQ {
        get { return GetValue(() => CurHQ); }
        set {
            // Null to contract: subscribe first, then store the snapshot, so InitTradeTypeVisable
            // and Query see the new contract.
            if (CurHQ == null && value != null)
            {
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, value);
                SetValue(() => CurHQ, value);
                InitTradeTypeVisable();
                Query();
            }
            else if (CurHQ != null && value == null)
            {
                // Contract to null: the subscription is cancelled with the old snapshot before it
                // is overwritten, and Query then clears both holds.
                ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, CurHQ);
                SetValue(() => CurHQ, value);
                InitTradeTypeVisable();
                Query();
            }
            else if (CurHQ != null && value != null)
            {
                // Only a different code changes the subscription: cancel the old one, store the
                // new snapshot, refresh options and holds, then subscribe the new code. With the
                // same code the stored snapshot is not replaced, and only InitPrice and
                // IntitNetVolume below run.
                if (value.Code != CurHQ.Code)
                {
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, CurHQ);
                    SetValue(() => CurHQ, value);
                    InitTradeTypeVisable();
                    Query();
                    ClientService.GetInstance().ReqSubHq(QuoteSubscriber, value);
                }
            }

            // Runs for every assignment, including null and same-code ones; after
            // InitTradeTypeVisable has zeroed the display prices, this refills them from CurHQ.
            InitPrice();
            IntitNetVolume();
        }
    }

    public ObservableCollection<UserBase> BindUserBases {
        get { return _bindUserBases; }
        set { _bindUserBases = value; }
    }

    public UserBase CurUser {
        get { return GetValue(() => CurUser); }
        set {
            // SetValue runs before Query, so the holds and net volume follow the new CurUser.
            var changed = value != CurUser;
            SetValue(() => CurUser, value);
            // Assigning the same user again skips the hold query.
            if (changed)
            {
                Query();
                IntitNetVolume();
            }
        }
    }

    public HedgeModelType HEBusType {
        get { return GetValue(() => HEBusType); }
        set { SetValue(() => HEBusType, value); }
    }

    public bool IsHedge {
        get { return GetValue(() => IsHedge); }
        set {
            // Hedge and arbitrage exclude each other: turning this on clears IsArbitrage first.
            // IsCovered is not touched here; if both IsHedge and IsCovered are set, OrderCommand
            // gives IsHedge priority.
            if (IsArbitrage && value)
            {
                IsArbitrage = false;
            }

            SetValue(() => IsHedge, value);
        }
    }

    public Visibility IsHedgeVisiable {
        get { return GetValue(() => IsHedgeVisiable); }
        set { SetValue(() => IsHedgeVisiable, value); }
    }

    public bool IsArbitrage {
        get { return GetValue(() => IsArbitrage); }
        set {
            // Mirror of IsHedge: turning arbitrage on clears hedge.
            if (IsHedge && value)
            {
                IsHedge = false;
            }

            SetValue(() => IsArbitrage, value);
        }
    }

    public bool IsCovered {
        get { return GetValue(() => IsCovered); }
        set { SetValue(() => IsCovered, value); }
    }

    public Visibility IsCoveredVisiable {
        get { return GetValue(() => IsCoveredVisiable); }
        set { SetValue(() => IsCoveredVisiable, value); }
    }

    public Visibility IsArbVisiable {
        get { return GetValue(() => IsArbVisiable); }
        set { SetValue(() => IsArbVisiable, value); }
    }

    public bool IsComboShift {
        get { return GetValue(() => IsComboShift); }
        set { SetValue(() => IsComboShift, value); }
    }

    public Visibility IsShiftVisiable {
        get { return GetValue(() => IsShiftVisiable); }
        set { SetValue(() => IsShiftVisiable, value); }
    }

    public double LastPrice {
        get { return GetValue(() => LastPrice); }
        set { SetValue(() => LastPrice, value); }
    }

    public double Change {
        get { return GetValue(() => Change); }
        set {
            SetValue(() => Change, value);
            // StrChange is computed, so its binding is notified by hand whenever Change is set.
            OnPropertyChanged("StrChange");
        }
    }

    public string StrChange {
        get {
            // Decimal places follow the contract's PriceStep. A step of 0.2 gives one decimal, so
            // a Change of 1.5 shows "+1.5" and -1.5 shows "-1.5"; with no contract, two decimals
            // are used.
            int decimals = 2;
            if (CurHQ != null)
            {
                decimals = GetDecimals(CurHQ.PriceStep);
            }

            // Changes within 1e-6 of zero show as "--" rather than as a signed zero.
            if (Math.Abs(Change) <= 1e-6)
            {
                return "--";
            }

            if (Change > 0)
            {
                return "+" + Change.ToString(@"F" + decimals);
            } else {
                return Change.ToString(@"F" + decimals);
            }
        }
    }

    public double AskPrice {
        get { return GetValue(() => AskPrice); }
        set { SetValue(() => AskPrice, value); }
    }

    public double AskVolume {
        get { return GetValue(() => AskVolume); }
        set { SetValue(() => AskVolume, value); }
    }

    public double BidPrice {
        get { return GetValue(() => BidPrice); }
        set { SetValue(() => BidPrice, value); }
    }

    public double BidVolume {
        get { return GetValue(() => BidVolume); }
        set { SetValue(() => BidVolume, value); }
    }

    public double AskPx {
        get { return GetValue(() => AskPx); }
        set { SetValue(() => AskPx, value); }
    }

    public double BidPx {
        get { return GetValue(() => BidPx); }
        set { SetValue(() => BidPx, value); }
    }

    public ObservableCollection<StringObject> OffsetFlags {
        get { return _offsetFlags; }
        set { _offsetFlags = value; }
    }

    public StringObject OffsetFlag {
        get { return GetValue(() => OffsetFlag); }
        set { SetValue(() => OffsetFlag, value); }
    }

    public ObservableCollection<StringObject> PriceTypes {
        get { return _priceTypes; }
        set { _priceTypes = value; }
    }

    public StringObject PriceType {
        get { return GetValue(() => PriceType); }
        set {
            SetValue(() => PriceType, value);
            InitPrice();
        }
    }

    public string Price {
        get { return GetValue(() => Price); }
        set {
            // The price box can receive one of the price-type labels; those are dropped so Price
            // keeps only typed values.
            if (value == _marketPrice.Value || value == _bestPrice.Value || value == _limitPrice.Value)
            {
                return;
            }

            SetValue(() => Price, value);
            // A numeric entry overrides both sides: "3500.5" sets AskPrice and BidPrice to 3500.5
            // and zeroes both volumes. Text that does not parse is stored in Price but leaves
            // AskPrice and BidPrice unchanged. Parsing follows the current culture.
            if (Double.TryParse(value, out var dv))
            {
                AskPrice = dv;
                BidPrice = dv;
                AskVolume = 0;
                BidVolume = 0;
            }
        }
    }

    public int Volume {
        get { return GetValue(() => Volume); }
        set { SetValue(() => Volume, value); }
    }

    public int NetVolume {
        get { return GetValue(() => NetVolume); }
        set {
            SetValue(() => NetVolume, value);
            OnPropertyChanged("StrNetVolume");
        }
    }

    public string StrNetVolume {
        get {
            // Positive values get an explicit plus, so 6 shows "+6"; zero and negatives use plain
            // ToString.
            if (NetVolume > 0)
            {
                return "+" + NetVolume;
            }

            return NetVolume.ToString();
        }
    }

    public double HoldProfit {
        get { return GetValue(() => HoldProfit); }
        set {
            SetValue(() => HoldProfit, value);
            OnPropertyChanged("StrHoldProfit");
        }
    }

    public string StrHoldProfit {
        get {
            // Same sign rule as StrNetVolume; the number uses double's default formatting.
            if (HoldProfit > 0)
            {
                return "+" + HoldProfit;
            }

            return HoldProfit.ToString();
        }
    }

    private void QuotePushReceived(RspQryHQSnapshot sender, bool arg2)
    {
        // Only pushes for the selected code are used. They go through the CurHQ setter, whose
        // same-code branch keeps the subscription and still re-runs InitPrice and IntitNetVolume.
        if (CurHQ != null)
        {
            if (sender.Code == CurHQ.Code)
            {
                CurHQ = sender;
            }
        }
    }

    private void Query()
    {
        // Both holds need a user and a contract; FirstOrDefault keeps only the first match of each
        // query, or null.
        if (CurUser != null && CurHQ != null)
        {
            _hold = ClientService.GetInstance().GetHoldByUserBaseAndCodeBs(CurUser, CurHQ.Code, '1', ' ').FirstOrDefault();
            _movingHold = ClientService.GetInstance().GetHoldByUserBaseAndCodeBs(CurUser, CurHQ.Code, '2', ' ').FirstOrDefault();
        }
        else
        {
            _hold = null;
            _movingHold = null;
        }
    }

    private void IntitNetVolume()
    {
        // Net volume is the '1' hold minus the '2' hold, so amounts of 10 and 4 give +6, while
        // floating profit adds both. A hold with a null CodeName counts as absent.
        var vl = 0;
        var holdProfit = 0.0;
        if (_hold != null && _hold.CodeName != null)
        {
            vl += _hold.HoldAmount;
            holdProfit += _hold.HoldIncomeFloat;
        }

        if (_movingHold != null && _movingHold.CodeName != null)
        {
            vl -= _movingHold.HoldAmount;
            holdProfit += _movingHold.HoldIncomeFloat;
        }

        NetVolume = vl;
        HoldProfit = holdProfit;
    }

    private void InitPrice()
    {
        if (PriceType != null && CurHQ != null)
        {
            // Limit price: both sides start at the last traded price, with the last traded amount
            // as volume.
            if (PriceType.Value == @_limitPrice.Value)
            {
                AskPrice = CurHQ.LastPx;
                BidPrice = CurHQ.LastPx;
                AskVolume = CurHQ.LastAmount;
                BidVolume = CurHQ.LastAmount;
            }
            else if (PriceType.Value == @_marketPrice.Value)
            {
                // Market price: the ask shows the best offer and the bid the best bid, each with
                // its queued amount.
                AskPrice = CurHQ.SalePx;
                AskVolume = CurHQ.SaleAmount;
                BidPrice = CurHQ.BuyPx;
                BidVolume = CurHQ.BuyAmount;
            }
            else if (PriceType.Value == @_bestPrice.Value)
            {
                // Best price: the ask uses UpPx and the bid DownPx, and a volume is shown only
                // when the quote sits at that limit. UpPx 105 and SalePx 105 differ by 0, so
                // SaleAmount is shown; with SalePx 104 they differ by 1, so 0 is shown.
                AskPrice = CurHQ.UpPx;
                AskVolume = CurHQ.UpPx - CurHQ.SalePx < 1.0e-6 ? CurHQ.SaleAmount : 0;
                BidPrice = CurHQ.DownPx;
                BidVolume = CurHQ.BuyPx - CurHQ.DownPx < 1.0e-6 ? CurHQ.BuyAmount : 0;
            }
        }

        // These display fields follow the snapshot whatever PriceType is, and stay at the zeros
        // set by InitTradeTypeVisable when there is no contract.
        if (CurHQ != null)
        {
            AskPx = CurHQ.SalePx;
            BidPx = CurHQ.BuyPx;
            LastPrice = CurHQ.LastPx;
            Change = CurHQ.PxChange;
        }
    }

    public ICommand OrderCommand {
        get {
            // A new command object is built on every get; the string parameter chooses the side.
            return new RelayCommand<string>(
                obj =>
                {
                    // With no contract selected, EntrustCode is null, which Order rejects.
                    var req = new ReqEntrustField
                    {
                        RequestID = _requestID, EntrustCode = CurHQ?.Code, ExchangeType = CurHQ?.ExchangeType, EntrustAmount = Volume, CombiNo = "", EntrustProp = "--"
                    };

                    // Only one hedge code is sent. The checks run in the order hedge, arbitrage,
                    // covered, and '0' is sent when none of them is set.
                    if (IsHedge)
                    {
                        req.Hedge = '1';
                    }
                    else if (IsArbitrage)
                    {
                        req.Hedge = '2';
                    }
                    else if (IsCovered)
                    {
                        req.Hedge = '4';
                    }
                    else
                    {
                        req.Hedge = '0';
                    }

                    if (IsComboShift)
                    {
                        // Weave_type is assigned only for combo shift; otherwise it keeps the
                        // request's default.
                        req.Weave_type = '6';
                    }

                    // Buy is priced at AskPrice and Sell at BidPrice; for any other parameter,
                    // neither the price nor EntrustBs is assigned.
                    if (obj == "Buy")
                    {
                        req.EntrustPrice = AskPrice;
                        req.EntrustBs = '1';
                    }
                    else if (obj == "Sell")
                    {
                        req.EntrustPrice = BidPrice;
                        req.EntrustBs = '2';
                    }

                    // With no offset flag selected, the order is dropped silently, before any of
                    // Order's validation messages.
                    if (OffsetFlag == null)
                    {
                        return;
                    }

                    // Converts the selected label back to its code, the reverse of the GetKp calls
                    // that built the labels.
                    req.EntrustKp = (char)EntrustConverter.GetKpFromName(OffsetFlag.Value);
                    Order(req);
                }
            );
        }
    }

    private void Order(ReqEntrustField field)
    {
        // Checks run in this order and each one stops the order: a zero amount and a missing code
        // are only logged, while a missing user shows a message box.
        if (field.EntrustAmount == 0)
        {
            NLogger.LogBusiError("请输入下单目数.");
            return;
        }

        if (string.IsNullOrEmpty(field.EntrustCode))
        {
            NLogger.LogBusiError("请先选择合约.");
            return;
        }

        if (CurUser == null)
        {
            HsMessageBox.Show(ResourceUtility.LoadString("IDS_MessageCurrentTradeIsNull"), ResourceUtility.LoadString("IDS_MessageNotification"));
            return;
        }

        // When prompting is on, a confirmation listing account, code, side, price, quantity and
        // hedge is shown before the order is sent.
        if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
        {
            var busiType = PublicDataService.GetInstance().GetCodeType(field.EntrustCode, field.ExchangeType);
            var bs = EntrustConverter.GetBs(field.EntrustBs) as string;
            var hedge = EntrustConverter.GetHedge(field.Hedge) as string;

            var message = ResourceUtility.LoadString("IDS_LabelOrderType") + @": " + CurUser?.AccountID + "\n"
                          + ResourceUtility.LoadString("IDS_LabelCodeName") + @": " + field.EntrustCode + "\n"
                          + ResourceUtility.LoadString("IDS_EntrustBS") + @": " + bs + "\n"
                          + ResourceUtility.LoadString("IDS_LabelOrderPrice") + @": " + field.EntrustPrice + "\n";
            // The offset-flag line is left out for BusiSopt contracts; the quantity line is shown
            // either way.
            if (busiType != BusiType.BusiSopt)
            {
                message = message + ResourceUtility.LoadString("IDS_Label_OffsetFlag") + @": " + EntrustConverter.GetKp(field.EntrustKp) + "\n";
                message = message + ResourceUtility.LoadString("IDS_Label_Count") + @": " + field.EntrustAmount + "\n";
            }
            else
            {
                message = message + ResourceUtility.LoadString("IDS_Label_Count") + @": " + field.EntrustAmount + "\n";
            }

            message = message + ResourceUtility.LoadString("IDS_Label_Hedge") + @": " + hedge + "\n";

            var shangQi = "";
            // Only BusiSopt contracts get the extra warnings, built from the latest snapshot for
            // the code.
            var lastHq = busiType == BusiType.BusiSopt ? PublicDataService.GetInstance().GetLastHQ(field.EntrustCode, field.ExchangeType) : null;
            if (lastHq != null)
            {
                // The window ends seven calendar days after the trade date, written back as a
                // yyyyMMdd integer so it compares in date order with ExeEndDate and ExeDate. An
                // expiry inside the window is reported; failing that, an exercise date inside it
                // is.
                var today = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                var endDate = int.Parse(today.AddDays(7).ToString("yyyyMMdd"));
                if (lastHq.ExeEndDate <= endDate)
                {
                    shangQi += ResourceUtility.LoadString("IDS_ExpireDate") + lastHq.ExeEndDate + "\n";
                }
                else if (lastHq.ExeDate <= endDate)
                {
                    shangQi += ResourceUtility.LoadString("IDS_ExerciseDate") + lastHq.ExeDate + "\n";
                }

                // Any OptionUpdatedStatus other than 'M' is shown as-is.
                if (lastHq.OptionUpdatedStatus != 'M')
                {
                    shangQi += ResourceUtility.LoadString("IDS_UpdateStatus") + lastHq.OptionUpdatedStatus + "\n";
                }

                // A TradeStatus containing P or Q adds a strategy line; P decides the label when
                // both appear.
                if (lastHq.TradeStatus != null && (lastHq.TradeStatus.Contains("P") || lastHq.TradeStatus.Contains("Q")))
                {
                    shangQi += ResourceUtility.LoadString("IDS_Optionstrategy") + (lastHq.TradeStatus.Contains("P") ? ResourceUtility.LoadString("IDS_Knockin") : ResourceUtility.LoadString("IDS_Knockout")) + "\n";
                }
            }

            var orderDialog = new MTOrderConfirmDialog(Application.Current.FindResource("IDS_Note").ToString(), message, shangQi);
            // Cancelling the dialog drops the order.
            if (!orderDialog.ShowModal())
            {
                return;
            }

            // Unticking the prompt-again option turns NewOrderPrompt off in the shared config, so
            // later orders skip the dialog.
            if (!orderDialog.promptAgain)
            {
                ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
            }
        }

        // Pt is set to Market for every order whatever PriceType is selected; the chosen price
        // travels in EntrustPrice.
        field.Pt = Prironor.DataModel.Common.PriceType.Market;
        NLogger.LogBusiBasic(string.Format("批量下单-- 工具栏下单-- {0}[{1}] 价格:{2} {3}目数:{4} 买卖:{5} 开平:{6} 投保:{7}", ResourceUtility.LoadString("IDS_MessageOrderInsert")
                                  , ResourceUtility.LoadString("IDS_BusiType")
                                  , field.EntrustCode
                                  , ResourceUtility.LoadString("IDS_MessagePrice")
                                  , field.EntrustPrice
                                  , ResourceUtility.LoadString("IDS_MessageVolume")
                                  , Volume
                                  , ResourceUtility.LoadString("IDS_OffsetFlag")
                                  , EntrustConverter.GetBs(field.EntrustBs)
                                  , ResourceUtility.LoadString("IDS_Note_EntrustKp")
                                  , EntrustConverter.GetKp(field.EntrustKp)
                                  , ResourceUtility.LoadString("IDS_Label_Hedge")
                                  , EntrustConverter.GetHedge(field.Hedge)));

        // Volume is cleared only when Entrust reports success and the
        // ResetAmountAfterEntrustSucceed setting is on; otherwise the quantity stays for the next
        // order.
        if (ClientService.GetInstance().Entrust(field, CurUser) && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
        {
            Volume = 0;
        }
    }

    public ICommand GotFocusCommand {
        get { return new RelayCommand(GotFocus); }
    }

    public QuoteSubscriber QuoteSubscriber {
        get { return _quoteSubscriber; }
        set { _quoteSubscriber = value; }
    }

    private void GotFocus()
    {
    }

    public void Close()
    {
        // Detaches the handlers added in the constructor; until this runs, the client service and
        // quote subscriber hold references to this instance and keep calling it.
        QuoteSubscriber.QuotePushReceived -= QuotePushReceived;
        ClientService.GetInstance().RspEntrustNotice -= EntrustNotice;
    }

    private void EntrustNotice(RspEntrust obj)
    {
        if (obj == null)
        {
            return;
        }

        // Only replies carrying this panel's request ID are handled. ErrorNo 0 is logged as
        // success; anything else plays the failure sound and logs ErrorInfo. ArbitCode is
        // preferred over EntrustCode when it is not blank.
        if (obj.RequestID == _requestID)
        {
            if (obj.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("批量下单-- 工具栏下单-- 委托成功-- " + (string.IsNullOrWhiteSpace(obj.ArbitCode) ? obj.EntrustCode : obj.ArbitCode) + ",委托号:" + obj.EntrustNo);
            }
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError("批量下单-- 工具栏下单-- 错单号 " + (string.IsNullOrWhiteSpace(obj.ArbitCode) ? obj.EntrustCode : obj.ArbitCode) + "：" + obj.ErrorInfo);
            }
        }
    }

    private int GetDecimals(double d)
    {
        // Counts the digits after the dot in the default string form: 0.05 becomes "0.05", giving
        // length 4 minus dot index 1 minus 1 = 2, while a whole number such as 1 has no dot and
        // gives 0.
        string decimalsStr = d.ToString();
        if (decimalsStr.IndexOf(@".") == -1)
        {
            return 0;
        }

        return decimalsStr.Length - decimalsStr.IndexOf(@".") - 1;
    }

    private void InitTradeTypeVisable()
    {
        if (CurHQ != null)
        {
            // The contract's hedge model decides which order-type boxes are shown, and a hedge,
            // arbitrage or covered flag whose box is hidden is cleared so OrderCommand cannot send
            // it.
            HEBusType = CurHQ.HQHedgeModelType();
            switch (HEBusType)
            {
                case HedgeModelType.Hedge:
                    IsHedgeVisiable = Visibility.Visible;
                    IsArbVisiable = Visibility.Collapsed;
                    IsCoveredVisiable = Visibility.Collapsed;
                    IsArbitrage = false;
                    IsCovered = false;
                    break;
                // Hedge and arbitrage both stay available; their setters keep them from being on
                // together.
                case HedgeModelType.HedgeArbitrage:
                    IsHedgeVisiable = Visibility.Visible;
                    IsArbVisiable = Visibility.Visible;
                    IsCoveredVisiable = Visibility.Collapsed;
                    IsCovered = false;
                    break;
                case HedgeModelType.Covered:
                    IsCoveredVisiable = Visibility.Visible;
                    IsArbVisiable = Visibility.Collapsed;
                    IsHedgeVisiable = Visibility.Collapsed;
                    IsArbitrage = false;
                    IsHedge = false;
                    break;
                default:
                    IsHedgeVisiable = Visibility.Collapsed;
                    IsArbVisiable = Visibility.Collapsed;
                    IsCoveredVisiable = Visibility.Collapsed;
                    IsArbitrage = false;
                    IsHedge = false;
                    IsCovered = false;
                    break;
            }

            // Codes containing '&' outside ShangHaiOption offer combo shift, which starts
            // unticked.
            if (CurHQ.Code.Contains("&") && CurHQ.ExchangeType != ShangHaiOption)
            {
                IsShiftVisiable = Visibility.Visible;
                IsComboShift = false;
            }
            else
            {
                IsShiftVisiable = Visibility.Collapsed;
            }

            // Which offset choices are offered depends on the exchange.
            InitCloseTodayFlag(CurHQ);
        }

        // Display prices are zeroed here and refilled by InitPrice, which the CurHQ setter calls
        // afterwards.
        AskPx = 0.0;
        BidPx = 0.0;
        LastPrice = 0.0;
        Change = 0;
    }

    //不同交易所 平方选项可用
    private void InitCloseTodayFlag(RspQryHQSnapshot rspHq)
    {
        // The Contains checks keep _closeToday from being added twice or removed when absent.
        // Matching is by instance, so the shared field object must be the one used.
        if (ExchangeConvert.IsSupportCloseToday(rspHq.ExchangeType))
        {
            if (!_offsetFlags.Contains(_closeToday))
            {
                _offsetFlags.Add(_closeToday);
            }
        }
        else if (_offsetFlags.Contains(_closeToday))
        {
            _offsetFlags.Remove(_closeToday);
        }
    }
}
