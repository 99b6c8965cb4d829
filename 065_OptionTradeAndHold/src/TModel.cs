/*
 * Holds the quote and contract data for one call and one put that share a single StrikePrice, as
 * bindable properties. It also offers four commands that open an order entry for the row's call or
 * put code, in a buy or a sell direction. Every command gets the row as its command parameter and
 * first checks the IsOpenOrderWin config key. The cached IsDefalutSystem flag then chooses the
 * path. One path shows a modal OptionOrderView owned by the window that is active now, found
 * through user32 and HwndSource. The other publishes the request on UcfContext.EventAggregator.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace OptionTradeAndHold
{
    /// <summary>
    /// Every property here stores its value through the base class's GetValue and SetValue helpers,
    /// keyed by a lambda that names the property. The class has no backing fields and checks no
    /// values, so any string the caller sets is shown as given, empty or null included.
    /// </summary>
    public class TModel : ViewModelBase
    {
        /// <summary>
        /// Read once, when the type is first initialized, and shared by every row. A config value
        /// of exactly "0" makes it true, which routes orders to a modal window. Any other text, or
        /// null, makes it false, because "0".Equals returns false for those, which routes orders to
        /// a published event. Later config edits are not picked up by this field unless code
        /// assigns it again.
        /// </summary>
        public static bool IsDefalutSystem = "0".Equals(CommonFields.ReadConfig("DefalutSystem"));

        #region 事件
        /// <summary>
        /// Takes no arguments and returns the handle of the active window attached to the calling
        /// thread's message queue, or IntPtr.Zero when the thread has none.
        /// SuppressUnmanagedCodeSecurity skips the runtime's security stack walk on each call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Security.SecurityCritical]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Returns false for IntPtr.Zero or for a handle whose window no longer exists.
        /// GetWindowOwner checks this before asking WPF for a source.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Security.SecurityCritical]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern bool IsWindow(IntPtr hWnd);

        #endregion

        #region 绑定属性
        /// <summary>
        /// Index and the two ids below are plain strings; nothing in this class derives or checks
        /// them, so their values come entirely from whoever fills the row.
        /// </summary>
        public string Index
        {
            // The expression form lets the base class take the property name from the lambda, so
            // renaming a property updates its key with it; each property below repeats this same
            // getter and setter pair.
            get { return GetValue(() => Index); }
            set { SetValue(() => Index, value); }
        }

        public string CallId
        {
            get { return GetValue(() => CallId); }
            set { SetValue(() => CallId, value); }
        }

        public string PutId
        {
            get { return GetValue(() => PutId); }
            set { SetValue(() => PutId, value); }
        }

        /// <summary>
        /// The call and put codes are what the order commands read; the four commands send
        /// CallOptionCode or PutOptionCode, and no other field of the row, as the order's option
        /// code.
        /// </summary>
        public string CallOptionCode
        {
            get { return GetValue(() => CallOptionCode); }
            set { SetValue(() => CallOptionCode, value); }
        }

        public string PutOptionCode
        {
            get { return GetValue(() => PutOptionCode); }
            set { SetValue(() => PutOptionCode, value); }
        }

        public string CallOptionName
        {
            get { return GetValue(() => CallOptionName); }
            set { SetValue(() => CallOptionName, value); }
        }

        public string PutOptionName
        {
            get { return GetValue(() => PutOptionName); }
            set { SetValue(() => PutOptionName, value); }
        }

        public string CallOptionMonth
        {
            get { return GetValue(() => CallOptionMonth); }
            set { SetValue(() => CallOptionMonth, value); }
        }

        public string PutOptionMonth
        {
            get { return GetValue(() => PutOptionMonth); }
            set { SetValue(() => PutOptionMonth, value); }
        }

        public string CategoryName
        {
            get { return GetValue(() => CategoryName); }
            set { SetValue(() => CategoryName, value); }
        }

        public string CategoryCode
        {
            get { return GetValue(() => CategoryCode); }
            set { SetValue(() => CategoryCode, value); }
        }

        /// <summary>
        /// The call-side fields from here to CallNowPrice, then StrikePrice, then the put-side
        /// fields from PutNowPrice to PutHoldAmount, mirror each other roughly in declaration
        /// order; that order does not affect binding, which goes by name.
        /// </summary>
        public string CallHoldAmount
        {
            get { return GetValue(() => CallHoldAmount); }
            set { SetValue(() => CallHoldAmount, value); }
        }

        public string CallDealAmount
        {
            get { return GetValue(() => CallDealAmount); }
            set { SetValue(() => CallDealAmount, value); }
        }

        /// <summary>
        /// The sensitivities are strings like the prices, so any number formatting is done by
        /// whoever sets them, before they reach the row.
        /// </summary>
        public string CallTheta
        {
            get { return GetValue(() => CallTheta); }
            set { SetValue(() => CallTheta, value); }
        }

        public string CallGamma
        {
            get { return GetValue(() => CallGamma); }
            set { SetValue(() => CallGamma, value); }
        }

        public string CallVega
        {
            get { return GetValue(() => CallVega); }
            set { SetValue(() => CallVega, value); }
        }

        public string CallRho
        {
            get { return GetValue(() => CallRho); }
            set { SetValue(() => CallRho, value); }
        }

        public string CallDelta
        {
            get { return GetValue(() => CallDelta); }
            set { SetValue(() => CallDelta, value); }
        }

        public string CallYinBo
        {
            get { return GetValue(() => CallYinBo); }
            set { SetValue(() => CallYinBo, value); }
        }

        /// <summary>
        /// The call quote prices are text; their numeric differences from the previous square price
        /// are kept separately in the double properties at the end of the region and are not
        /// computed here.
        /// </summary>
        public string CallSellOnePrice
        {
            get { return GetValue(() => CallSellOnePrice); }
            set { SetValue(() => CallSellOnePrice, value); }
        }

        public string CallBuyOnePrice
        {
            get { return GetValue(() => CallBuyOnePrice); }
            set { SetValue(() => CallBuyOnePrice, value); }
        }

        public string CallNowPrice
        {
            get { return GetValue(() => CallNowPrice); }
            set { SetValue(() => CallNowPrice, value); }
        }

        /// <summary>
        /// The only strike field shared by both sides; the row has no call or put copy of it.
        /// </summary>
        public string StrikePrice
        {
            get { return GetValue(() => StrikePrice); }
            set { SetValue(() => StrikePrice, value); }
        }

        /// <summary>
        /// A second strike string set independently of StrikePrice; this class never copies one
        /// into the other.
        /// </summary>
        public String StrikePriceA
        {
            get { return GetValue(() => StrikePriceA); }
            set { SetValue(() => StrikePriceA, value); }
        }

        public string PutNowPrice
        {
            get { return GetValue(() => PutNowPrice); }
            set { SetValue(() => PutNowPrice, value); }
        }

        public string PutBuyOnePrice
        {
            get { return GetValue(() => PutBuyOnePrice); }
            set { SetValue(() => PutBuyOnePrice, value); }
        }

        public string PutSellOnePrice
        {
            get { return GetValue(() => PutSellOnePrice); }
            set { SetValue(() => PutSellOnePrice, value); }
        }

        public string PutYinBo
        {
            get { return GetValue(() => PutYinBo); }
            set { SetValue(() => PutYinBo, value); }
        }

        public string PutDelta
        {
            get { return GetValue(() => PutDelta); }
            set { SetValue(() => PutDelta, value); }
        }

        public string PutVega
        {
            get { return GetValue(() => PutVega); }
            set { SetValue(() => PutVega, value); }
        }

        public string PutGamma
        {
            get { return GetValue(() => PutGamma); }
            set { SetValue(() => PutGamma, value); }
        }

        public string PutRho
        {
            get { return GetValue(() => PutRho); }
            set { SetValue(() => PutRho, value); }
        }

        public string PutTheta
        {
            get { return GetValue(() => PutTheta); }
            set { SetValue(() => PutTheta, value); }
        }

        public string PutDealAmount
        {
            get { return GetValue(() => PutDealAmount); }
            set { SetValue(() => PutDealAmount, value); }
        }

        public string PutHoldAmount
        {
            get { return GetValue(() => PutHoldAmount); }
            set { SetValue(() => PutHoldAmount, value); }
        }

        /// <summary>
        /// One visibility-style bool per quote price and side; setting a price here does not change
        /// its flag, and setting a flag does not change its price.
        /// </summary>
        public bool CallSellOneFlag
        {
            get { return GetValue(() => CallSellOneFlag); }
            set { SetValue(() => CallSellOneFlag, value); }
        }

        public bool CallBuyOneFlag
        {
            get { return GetValue(() => CallBuyOneFlag); }
            set { SetValue(() => CallBuyOneFlag, value); }
        }

        public bool CallNowPriceFlag
        {
            get { return GetValue(() => CallNowPriceFlag); }
            set { SetValue(() => CallNowPriceFlag, value); }
        }

        public bool PutSellOneFlag
        {
            get { return GetValue(() => PutSellOneFlag); }
            set { SetValue(() => PutSellOneFlag, value); }
        }

        public bool PutBuyOneFlag
        {
            get { return GetValue(() => PutBuyOneFlag); }
            set { SetValue(() => PutBuyOneFlag, value); }
        }

        public bool PutNowPriceFlag
        {
            get { return GetValue(() => PutNowPriceFlag); }
            set { SetValue(() => PutNowPriceFlag, value); }
        }

        /// <summary>
        /// Per-side contract size strings; AmountPerHandFlag further down is a single flag for both
        /// sides.
        /// </summary>
        public string CallAmountPerHand
        {
            get { return GetValue(() => CallAmountPerHand); }
            set { SetValue(() => CallAmountPerHand, value); }
        }

        public string PutAmountPerHand
        {
            get { return GetValue(() => PutAmountPerHand); }
            set { SetValue(() => PutAmountPerHand, value); }
        }

        public string CallOptionType
        {
            get { return GetValue(() => CallOptionType); }
            set { SetValue(() => CallOptionType, value); }
        }

        public string PutOptionType
        {
            get { return GetValue(() => PutOptionType); }
            set { SetValue(() => PutOptionType, value); }
        }

        /// <summary>
        /// The previous square price per side; the ...DiffWithPreSquarePrice doubles at the end are
        /// kept separately from these strings and must be set by the caller to stay in step with
        /// them.
        /// </summary>
        public string CallPreSquarePrice
        {
            get { return GetValue(() => CallPreSquarePrice); }
            set { SetValue(() => CallPreSquarePrice, value); }
        }

        public string PutPreSquarePrice
        {
            get { return GetValue(() => PutPreSquarePrice); }
            set { SetValue(() => PutPreSquarePrice, value); }
        }

        /// <summary>
        /// ExchangeType and StockCode are single values for the whole row, shared by the call and
        /// the put.
        /// </summary>
        public string ExchangeType
        {
            get { return GetValue(() => ExchangeType); }
            set { SetValue(() => ExchangeType, value); }
        }

        public string StockCode
        {
            get { return GetValue(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }

        public String CallOptionPrice
        {
            get { return GetValue(() => CallOptionPrice); }
            set { SetValue(() => CallOptionPrice, value); }
        }

        public String PutOptionPrice
        {
            get { return GetValue(() => PutOptionPrice); }
            set { SetValue(() => PutOptionPrice, value); }
        }

        public String CallLever
        {
            get { return GetValue(() => CallLever); }
            set { SetValue(() => CallLever, value); }
        }

        public String PutLever
        {
            get { return GetValue(() => PutLever); }
            set { SetValue(() => PutLever, value); }
        }

        /// <summary>
        /// From here to TrueLeverFlag the fields follow one pattern: a call string, a put string,
        /// then one bool flag that serves both sides, unlike the per-side price flags above.
        /// </summary>
        public String CallOverflowPrice
        {
            get { return GetValue(() => CallOverflowPrice); }
            set { SetValue(() => CallOverflowPrice, value); }
        }

        public String PutOverflowPrice
        {
            get { return GetValue(() => PutOverflowPrice); }
            set { SetValue(() => PutOverflowPrice, value); }
        }

        public bool OverflowPriceFlag
        {
            get { return GetValue(() => OverflowPriceFlag); }
            set { SetValue(() => OverflowPriceFlag, value); }
        }
        public String CallAmplitude
        {
            get { return GetValue(() => CallAmplitude); }
            set { SetValue(() => CallAmplitude, value); }
        }

        public String PutAmplitude
        {
            get { return GetValue(() => PutAmplitude); }
            set { SetValue(() => PutAmplitude, value); }
        }

        public String CallOptionMargin
        {
            get { return GetValue(() => CallOptionMargin); }
            set { SetValue(() => CallOptionMargin, value); }
        }

        public String PutOptionMargin
        {
            get { return GetValue(() => PutOptionMargin); }
            set { SetValue(() => PutOptionMargin, value); }
        }

        public bool OptionMarginFlag
        {
            get { return GetValue(() => OptionMarginFlag); }
            set { SetValue(() => OptionMarginFlag, value); }
        }

        public String CallOptexchStatus
        {
            get { return GetValue(() => CallOptexchStatus); }
            set { SetValue(() => CallOptexchStatus, value); }
        }

        public String PutOptexchStatus
        {
            get { return GetValue(() => PutOptexchStatus); }
            set { SetValue(() => PutOptexchStatus, value); }
        }

        public bool OptexchStatusFlag
        {
            get { return GetValue(() => OptexchStatusFlag); }
            set { SetValue(() => OptexchStatusFlag, value); }
        }

        public String CallRiseAndFallValue
        {
            get { return GetValue(() => CallRiseAndFallValue); }
            set { SetValue(() => CallRiseAndFallValue, value); }
        }

        public String PutRiseAndFallValue
        {
            get { return GetValue(() => PutRiseAndFallValue); }
            set { SetValue(() => PutRiseAndFallValue, value); }
        }

        public bool RiseAndFallValueFlag
        {
            get { return GetValue(() => RiseAndFallValueFlag); }
            set { SetValue(() => RiseAndFallValueFlag, value); }
        }

        public String CallRiseAndFallRange
        {
            get { return GetValue(() => CallRiseAndFallRange); }
            set { SetValue(() => CallRiseAndFallRange, value); }
        }

        public String PutRiseAndFallRange
        {
            get { return GetValue(() => PutRiseAndFallRange); }
            set { SetValue(() => PutRiseAndFallRange, value); }
        }

        public bool RiseAndFallRangeFlag
        {
            get { return GetValue(() => RiseAndFallRangeFlag); }
            set { SetValue(() => RiseAndFallRangeFlag, value); }
        }

        public String CallInwardValue
        {
            get { return GetValue(() => CallInwardValue); }
            set { SetValue(() => CallInwardValue, value); }
        }

        public String PutInwardValue
        {
            get { return GetValue(() => PutInwardValue); }
            set { SetValue(() => PutInwardValue, value); }
        }

        public bool InwardValueFlag
        {
            get { return GetValue(() => InwardValueFlag); }
            set { SetValue(() => InwardValueFlag, value); }
        }

        public String CallTimeValue
        {
            get { return GetValue(() => CallTimeValue); }
            set { SetValue(() => CallTimeValue, value); }
        }

        public String PutTimeValue
        {
            get { return GetValue(() => PutTimeValue); }
            set { SetValue(() => PutTimeValue, value); }
        }

        public bool TimeValueFlag
        {
            get { return GetValue(() => TimeValueFlag); }
            set { SetValue(() => TimeValueFlag, value); }
        }

        public String CallTrueLever
        {
            get { return GetValue(() => CallTrueLever); }
            set { SetValue(() => CallTrueLever, value); }
        }

        public String PutTrueLever
        {
            get { return GetValue(() => PutTrueLever); }
            set { SetValue(() => PutTrueLever, value); }
        }

        public bool TrueLeverFlag
        {
            get { return GetValue(() => TrueLeverFlag); }
            set { SetValue(() => TrueLeverFlag, value); }
        }

        /// <summary>
        /// These flags stand alone; their paired strings, such as CallLever, PutLever and
        /// StrikePrice, are declared earlier in the region.
        /// </summary>
        public bool LeverFlag
        {
            get { return GetValue(() => LeverFlag); }
            set { SetValue(() => LeverFlag, value); }
        }

        public bool RhoFlag
        {
            get { return GetValue(() => RhoFlag); }
            set { SetValue(() => RhoFlag, value); }
        }

        public bool StrikePriceFlag
        {
            get { return GetValue(() => StrikePriceFlag); }
            set { SetValue(() => StrikePriceFlag, value); }
        }

        /// <summary>
        /// Brushes are WPF objects tied to the thread that created them unless frozen, so an
        /// unfrozen brush set here must come from the UI thread to be usable in binding.
        /// </summary>
        public SolidColorBrush CallBgStrikePrice
        {
            get { return GetValue(() => CallBgStrikePrice); }
            set { SetValue(() => CallBgStrikePrice, value); }
        }

        public SolidColorBrush PutBgStrikePrice
        {
            get { return GetValue(() => PutBgStrikePrice); }
            set { SetValue(() => PutBgStrikePrice, value); }
        }

        public bool AmountPerHandFlag
        {
            get { return GetValue(() => AmountPerHandFlag); }
            set { SetValue(() => AmountPerHandFlag, value); }
        }

        /// <summary>
        /// End date and exercise end date are kept as strings per side, with no date parsing or
        /// check in this class.
        /// </summary>
        public string CallEndDate
        {
            get { return GetValue(() => CallEndDate); }
            set { SetValue(() => CallEndDate, value); }
        }

        public string PutEndDate
        {
            get { return GetValue(() => PutEndDate); }
            set { SetValue(() => PutEndDate, value); }
        }

        public bool EndDateFlag
        {
            get { return GetValue(() => EndDateFlag); }
            set { SetValue(() => EndDateFlag, value); }
        }

        public String CallExeEndDate
        {
            get { return GetValue(() => CallExeEndDate); }
            set { SetValue(() => CallExeEndDate, value); }
        }

        public String PutExeEndDate
        {
            get { return GetValue(() => PutExeEndDate); }
            set { SetValue(() => PutExeEndDate, value); }
        }

        public bool ExeEndDateFlag
        {
            get { return GetValue(() => ExeEndDateFlag); }
            set { SetValue(() => ExeEndDateFlag, value); }
        }

        public String CallOptionMode
        {
            get { return GetValue(() => CallOptionMode); }
            set { SetValue(() => CallOptionMode, value); }
        }

        public String PutOptionMode
        {
            get { return GetValue(() => PutOptionMode); }
            set { SetValue(() => PutOptionMode, value); }
        }

        public bool OptionModeFlag
        {
            get { return GetValue(() => OptionModeFlag); }
            set { SetValue(() => OptionModeFlag, value); }
        }

        public bool OptionCodeFlag
        {
            get { return GetValue(() => OptionCodeFlag); }
            set { SetValue(() => OptionCodeFlag, value); }
        }

        /// <summary>
        /// The only int-typed property; no range is enforced here, so any int the caller sets is
        /// kept.
        /// </summary>
        public int OptionFlag
        {
            get { return GetValue(() => OptionFlag); }
            set { SetValue(() => OptionFlag, value); }
        }

        /// <summary>
        /// These six doubles are the numeric counterparts of the string prices; nothing here
        /// computes them, so the caller sets them, for example 0.0125 when a call's buy-one price
        /// is 0.0125 above its previous square price.
        /// </summary>
        public double CallBuyOneDiffWithPreSquarePrice
        {
            get { return GetValue(() => CallBuyOneDiffWithPreSquarePrice); }
            set { SetValue(() => CallBuyOneDiffWithPreSquarePrice, value); }
        }

        public double PutBuyOneDiffWithPreSquarePrice
        {
            get { return GetValue(() => PutBuyOneDiffWithPreSquarePrice); }
            set { SetValue(() => PutBuyOneDiffWithPreSquarePrice, value); }
        }

        public double CallSaleOneDiffWithPreSquarePrice
        {
            get { return GetValue(() => CallSaleOneDiffWithPreSquarePrice); }
            set { SetValue(() => CallSaleOneDiffWithPreSquarePrice, value); }
        }

        public double PutSaleOneDiffWithPreSquarePrice
        {
            get { return GetValue(() => PutSaleOneDiffWithPreSquarePrice); }
            set { SetValue(() => PutSaleOneDiffWithPreSquarePrice, value); }
        }

        public double CallNowPriceDiffWithPreSquarePrice
        {
            get { return GetValue(() => CallNowPriceDiffWithPreSquarePrice); }
            set { SetValue(() => CallNowPriceDiffWithPreSquarePrice, value); }
        }

        public double PutNowPriceDiffWithPreSquarePrice
        {
            get { return GetValue(() => PutNowPriceDiffWithPreSquarePrice); }
            set { SetValue(() => PutNowPriceDiffWithPreSquarePrice, value); }
        }
        #endregion

        #region 绑定命令
        /// <summary>
        /// 打开委托界面（买入认购期权）
        /// </summary>
        public ICommand OpenBuyCallOptionOrderView
        {
            get
            {
                // The getter builds a new RelayCommand each time it is read. The action uses its
                // tModel parameter, not this instance, so the binding must pass the row as
                // CommandParameter. A different row passed in would have its code ordered instead.
                return new RelayCommand<TModel>(tModel =>
                {
                    // Read on every run, unlike the cached IsDefalutSystem. The upper-case compare
                    // accepts "true", "True" or "TRUE"; any other value ends the action with no
                    // window and no event.
                    if (CommonFields.ReadConfig("IsOpenOrderWin").ToUpper() != "TRUE")
                        return;
                    // A fresh request per run; it is not strategic, has strategy number 0 and no
                    // record ids, and both arrays hold exactly one element.
                    SingleEnturstTableModel singleEnturstTableModel = new SingleEnturstTableModel();
                    singleEnturstTableModel.IsStrategicSupplement = false;
                    singleEnturstTableModel.StrategicNo = 0;
                    // This buy command uses direction code "2", like the other buy command; the
                    // two sell commands use "1".
                    singleEnturstTableModel.DirectionTypes = new string[] { "2" };
                    singleEnturstTableModel.RecordIds = null;
                    singleEnturstTableModel.OptionCodes = new string[] { tModel.CallOptionCode };
                    // The static flag picks the route. True opens the order window right here;
                    // false only publishes the request, so any window then comes from a
                    // subscriber.
                    if (TModel.IsDefalutSystem)
                    {
                        var window = new OptionsCommonLibs.OptionOrderView(singleEnturstTableModel);
                        // The owner may be null when no WPF window is active, in which case the
                        // dialog opens without an owner.
                        window.Owner = GetWindowOwner();
                        // ShowDialog blocks until the order window closes; the return after it
                        // ends the action, so nothing is published on this path.
                        window.ShowDialog();
                        return;
                    }
                    else
                    {
                        // Publishing hands over the same request object that the modal path would
                        // have passed to OptionOrderView.
                        UcfContext.EventAggregator.Publish(singleEnturstTableModel);
                    }
                });
            }
        }

        /// <summary>
        /// 打开委托界面（卖出认购期权）
        /// </summary>
        public ICommand OpenSaleCallOptionOrderView
        {
            get
            {
                // Same flow as the buy-call command; only the direction code differs.
                return new RelayCommand<TModel>(tModel =>
                {
                    if (CommonFields.ReadConfig("IsOpenOrderWin").ToUpper() != "TRUE")
                        return;
                    SingleEnturstTableModel singleEnturstTableModel = new SingleEnturstTableModel();
                    singleEnturstTableModel.IsStrategicSupplement = false;
                    singleEnturstTableModel.StrategicNo = 0;
                    // Sell direction code, shared with the sell-put command.
                    singleEnturstTableModel.DirectionTypes = new string[] { "1" };
                    singleEnturstTableModel.RecordIds = null;
                    // The code still comes from the call side of the row passed as parameter.
                    singleEnturstTableModel.OptionCodes = new string[] { tModel.CallOptionCode };
                    if (TModel.IsDefalutSystem)
                    {
                        var window = new OptionsCommonLibs.OptionOrderView(singleEnturstTableModel);
                        window.Owner = GetWindowOwner();
                        window.ShowDialog();
                        return;
                    }
                    else
                    {
                        UcfContext.EventAggregator.Publish(singleEnturstTableModel);
                    }
                });
            }
        }


        /// <summary>
        /// 打开委托界面（买入认沽期权）
        /// </summary>
        public ICommand OpenBuyPutOptionOrderView
        {
            get
            {
                // Same flow as the buy-call command, but for the put side of the row.
                return new RelayCommand<TModel>(tModel =>
                {
                    if (CommonFields.ReadConfig("IsOpenOrderWin").ToUpper() != "TRUE")
                        return;
                    SingleEnturstTableModel singleEnturstTableModel = new SingleEnturstTableModel();
                    singleEnturstTableModel.IsStrategicSupplement = false;
                    singleEnturstTableModel.StrategicNo = 0;
                    // Buy direction code, the same as the buy-call command.
                    singleEnturstTableModel.DirectionTypes = new string[] { "2" };
                    singleEnturstTableModel.RecordIds = null;
                    // The put code replaces the call code; the direction is unchanged from the
                    // buy-call command.
                    singleEnturstTableModel.OptionCodes = new string[] { tModel.PutOptionCode };
                    if (TModel.IsDefalutSystem)
                    {
                        var window = new OptionsCommonLibs.OptionOrderView(singleEnturstTableModel);
                        window.Owner = GetWindowOwner();
                        window.ShowDialog();
                        return;
                    }
                    else
                    {
                        UcfContext.EventAggregator.Publish(singleEnturstTableModel);
                    }
                });
            }
        }

        /// <summary>
        /// 打开委托界面（卖出认沽期权）
        /// </summary>
        public ICommand OpenSalePutOptionOrderView
        {
            get
            {
                // Same flow as the sell-call command, but for the put side of the row.
                return new RelayCommand<TModel>(tModel =>
                {
                    if (CommonFields.ReadConfig("IsOpenOrderWin").ToUpper() != "TRUE")
                        return;
                    SingleEnturstTableModel singleEnturstTableModel = new SingleEnturstTableModel();
                    singleEnturstTableModel.IsStrategicSupplement = false;
                    singleEnturstTableModel.StrategicNo = 0;
                    // Sell direction code, matching the sell-call command.
                    singleEnturstTableModel.DirectionTypes = new string[] { "1" };
                    singleEnturstTableModel.RecordIds = null;
                    // Takes the put code from the row passed as the command parameter.
                    singleEnturstTableModel.OptionCodes = new string[] { tModel.PutOptionCode };
                    if (TModel.IsDefalutSystem)
                    {
                        var window = new OptionsCommonLibs.OptionOrderView(singleEnturstTableModel);
                        window.Owner = GetWindowOwner();
                        window.ShowDialog();
                        return;
                    }
                    else
                    {
                        UcfContext.EventAggregator.Publish(singleEnturstTableModel);
                    }
                });
            }
        }


        /// <summary>
        /// Returns the WPF Window that is active on the calling thread, or null; both order-window
        /// paths use this result as the dialog owner.
        /// </summary>
        private static System.Windows.Window GetWindowOwner()
        {
            var hwnd = GetActiveWindow();
            // A zero or stale handle means no active window; returning null lets the dialog open
            // without an owner.
            if (!IsWindow(hwnd))
                return null;
            // FromHwnd returns null when the handle is not hosted by a WPF HwndSource, for example
            // a native window.
            var source = HwndSource.FromHwnd(hwnd);
            // The as cast yields null when the source's root visual is not a Window, such as a
            // hosted control, so callers get either a real Window or null.
            return source == null ? null : source.RootVisual as System.Windows.Window;
        }
        #endregion
    }
}
