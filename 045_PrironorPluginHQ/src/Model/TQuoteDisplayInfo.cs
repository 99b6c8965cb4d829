/*
 * Holds one row of an option quote board: a strike with its call side and put side, exposed as
 * change-notifying properties for WPF binding. SetCall and SetPut copy a market snapshot into
 * their side on every update, but the digit format, the contract details and each side's code and
 * comparison base are captured only from the first snapshot that reaches them. Prices are
 * formatted with the digit format taken from the first call snapshot and shown as "--" when the
 * matching amount is zero. UpdateUnderlyingPrice colours the call and put backgrounds by comparing
 * ExePriceNum with the underlying's price. SetCall is expected to run before SetPut, because only
 * SetCall fills FmtDigits.
 */
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace Prironor.Plugin.HQ.Model
{
    /// <summary>
    /// Each instance is a binding source whose setters raise PropertyChanged only when the stored
    /// value differs, so repeated snapshots with unchanged numbers cause no view refresh; the
    /// public fields declared further down raise nothing when written.
    /// </summary>
    public class TQuoteDisplayInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed between
        /// the check and the call cannot turn the invocation into a null call. The name passed must
        /// match the property name exactly or bound views will not refresh.
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        /// <summary>
        /// Written by the first SetCall whose snapshot has ProductType '2' or '7'. While it stays
        /// null or whitespace, every SetCall reruns the contract-details block, so it also acts as
        /// the marker that those details are loaded.
        /// </summary>
        public string ExePrice
        {
            get
            {
                return this.mExePrice;
            }
            set
            {
                if (this.mExePrice != value)
                {
                    this.mExePrice = value;
                    this.OnPropertyChanged("ExePrice");
                }
            }
        }

        /// <summary>
        /// For brushes, != compares references, so assigning another brush object with the same
        /// colour still raises the event.
        /// </summary>
        public SolidColorBrush ExePirceBGBrush
        {
            get
            {
                return this.mExePirceBGBrush;
            }
            set
            {
                if (this.mExePirceBGBrush != value)
                {
                    this.mExePirceBGBrush = value;
                    this.OnPropertyChanged("ExePirceBGBrush");
                }
            }
        }

        /// <summary>
        /// Integer copied unchanged from the snapshot's ExeEndDate on the first contract-details
        /// pass; comparing it with ExeBeginDate decides ExeType.
        /// </summary>
        public int ExeEndDate
        {
            get
            {
                return this.mExeEndDate;
            }
            set
            {
                if (this.mExeEndDate != value)
                {
                    this.mExeEndDate = value;
                    this.OnPropertyChanged("ExeEndDate");
                }
            }
        }

        /// <summary>
        /// Copied from the snapshot's ExeDate in the same one-time block as ExeEndDate.
        /// </summary>
        public int ExeDate
        {
            get
            {
                return this.mExeDate;
            }
            set
            {
                if (this.mExeDate != value)
                {
                    this.mExeDate = value;
                    this.OnPropertyChanged("ExeDate");
                }
            }
        }

        /// <summary>
        /// Besides being displayed, for ProductType '7' this value decides CodeChange: exactly
        /// 10000.0 gives 0, any other value gives 1.
        /// </summary>
        public double ContractUnit
        {
            get
            {
                return this.mContractUnit;
            }
            set
            {
                if (this.mContractUnit != value)
                {
                    this.mContractUnit = value;
                    this.OnPropertyChanged("ContractUnit");
                }
            }
        }

        /// <summary>
        /// Shows "--" from the constructor until the first contract-details pass replaces it with a
        /// resource string.
        /// </summary>
        public string ExeType
        {
            get
            {
                return this.mExeType;
            }
            set
            {
                if (this.mExeType != value)
                {
                    this.mExeType = value;
                    this.OnPropertyChanged("ExeType");
                }
            }
        }

        /// <summary>
        /// Plain auto-property without notification, set to the transparent brush in the
        /// constructor; replacing it later will not update bound views.
        /// </summary>
        public SolidColorBrush DefaultBackGroundBrush { get; set; }

        /// <summary>
        /// Written only by UpdateUnderlyingPrice, so it stays null, with no background, until that
        /// method first runs.
        /// </summary>
        public SolidColorBrush CallBackGroundBrush
        {
            get
            {
                return this.mCallBackGroundBrush;
            }
            set
            {
                if (this.mCallBackGroundBrush != value)
                {
                    this.mCallBackGroundBrush = value;
                    this.OnPropertyChanged("CallBackGroundBrush");
                }
            }
        }

        /// <summary>
        /// Set once from the first call snapshot; its being filled is what stops SetCall from
        /// replacing CallPxCmpBase and CallCodeInfo afterwards.
        /// </summary>
        public string CallCode
        {
            get
            {
                return this.mCallCode;
            }
            set
            {
                if (this.mCallCode != value)
                {
                    this.mCallCode = value;
                    this.OnPropertyChanged("CallCode");
                }
            }
        }

        /// <summary>
        /// Greek values such as this one are copied unchanged from every call snapshot.
        /// </summary>
        public double CallRho
        {
            get
            {
                return this.mCallRho;
            }
            set
            {
                if (this.mCallRho != value)
                {
                    this.mCallRho = value;
                    this.OnPropertyChanged("CallRho");
                }
            }
        }

        public double CallTheta
        {
            get
            {
                return this.mCallTheta;
            }
            set
            {
                if (this.mCallTheta != value)
                {
                    this.mCallTheta = value;
                    this.OnPropertyChanged("CallTheta");
                }
            }
        }

        public double CallVega
        {
            get
            {
                return this.mCallVega;
            }
            set
            {
                if (this.mCallVega != value)
                {
                    this.mCallVega = value;
                    this.OnPropertyChanged("CallVega");
                }
            }
        }

        public double CallGamma
        {
            get
            {
                return this.mCallGamma;
            }
            set
            {
                if (this.mCallGamma != value)
                {
                    this.mCallGamma = value;
                    this.OnPropertyChanged("CallGamma");
                }
            }
        }

        public double CallDelta
        {
            get
            {
                return this.mCallDelta;
            }
            set
            {
                if (this.mCallDelta != value)
                {
                    this.mCallDelta = value;
                    this.OnPropertyChanged("CallDelta");
                }
            }
        }

        /// <summary>
        /// The snapshot IV multiplied by 100, so 0.235 is stored as 23.5.
        /// </summary>
        public double CallImpliedVolatility
        {
            get
            {
                return this.mCallImpliedVolatility;
            }
            set
            {
                if (this.mCallImpliedVolatility != value)
                {
                    this.mCallImpliedVolatility = value;
                    this.OnPropertyChanged("CallImpliedVolatility");
                }
            }
        }

        /// <summary>
        /// Filled by SetPut the same way as the call side: an IV of 0.18 becomes 18.
        /// </summary>
        public double PutImpliedVolatility
        {
            get
            {
                return this.mPutImpliedVolatility;
            }
            set
            {
                if (this.mPutImpliedVolatility != value)
                {
                    this.mPutImpliedVolatility = value;
                    this.OnPropertyChanged("PutImpliedVolatility");
                }
            }
        }

        /// <summary>
        /// ValueTime formatted with FmtDigits; with Digits 4 the format is "F4" and 0.0321 becomes
        /// "0.0321". It is empty from the constructor until the first SetCall.
        /// </summary>
        public string CallTimeValue
        {
            get
            {
                return this.mCallTimeValue;
            }
            set
            {
                if (this.mCallTimeValue != value)
                {
                    this.mCallTimeValue = value;
                    this.OnPropertyChanged("CallTimeValue");
                }
            }
        }

        /// <summary>
        /// Unlike the price fields, this is not routed through GetPrice, so a zero intrinsic value
        /// shows as a formatted zero rather than "--".
        /// </summary>
        public string CallIntrinsicValue
        {
            get
            {
                return this.mCallIntrinsicValue;
            }
            set
            {
                if (this.mCallIntrinsicValue != value)
                {
                    this.mCallIntrinsicValue = value;
                    this.OnPropertyChanged("CallIntrinsicValue");
                }
            }
        }

        /// <summary>
        /// Copied unchanged from the snapshot's RealLever on every SetCall.
        /// </summary>
        public double CallRealLever
        {
            get
            {
                return this.mCallRealLever;
            }
            set
            {
                if (this.mCallRealLever != value)
                {
                    this.mCallRealLever = value;
                    this.OnPropertyChanged("CallRealLever");
                }
            }
        }

        /// <summary>
        /// Filled from the snapshot's Lever field.
        /// </summary>
        public double CallLevel
        {
            get
            {
                return this.mCallLevel;
            }
            set
            {
                if (this.mCallLevel != value)
                {
                    this.mCallLevel = value;
                    this.OnPropertyChanged("CallLevel");
                }
            }
        }

        public double CallPremiumPercent
        {
            get
            {
                return this.mCallPremiumPercent;
            }
            set
            {
                if (this.mCallPremiumPercent != value)
                {
                    this.mCallPremiumPercent = value;
                    this.OnPropertyChanged("CallPremiumPercent");
                }
            }
        }

        /// <summary>
        /// Text built by GetVol from BusinessAmount: "--" from the constructor and whenever the
        /// amount is below 1e-6; otherwise a plain or unit-scaled number.
        /// </summary>
        public string CallVol
        {
            get
            {
                return this.mCallVol;
            }
            set
            {
                if (this.mCallVol != value)
                {
                    this.mCallVol = value;
                    this.OnPropertyChanged("CallVol");
                }
            }
        }

        /// <summary>
        /// Taken from HoldAmount, converted to double.
        /// </summary>
        public double CallOpenInterestVol
        {
            get
            {
                return this.mCallOpenInterestVol;
            }
            set
            {
                if (this.mCallOpenInterestVol != value)
                {
                    this.mCallOpenInterestVol = value;
                    this.OnPropertyChanged("CallOpenInterestVol");
                }
            }
        }

        /// <summary>
        /// Raw SaleAmount; when this is zero, the matching CallSalePrice shows "--".
        /// </summary>
        public double CallSaleVol
        {
            get
            {
                return this.mCallSaleVol;
            }
            set
            {
                if (this.mCallSaleVol != value)
                {
                    this.mCallSaleVol = value;
                    this.OnPropertyChanged("CallSaleVol");
                }
            }
        }

        /// <summary>
        /// SalePx formatted with FmtDigits, or "--" when SaleAmount is below 1e-6, so an empty ask
        /// level does not show a zero price.
        /// </summary>
        public string CallSalePrice
        {
            get
            {
                return this.mCallSalePrice;
            }
            set
            {
                if (this.mCallSalePrice != value)
                {
                    this.mCallSalePrice = value;
                    this.OnPropertyChanged("CallSalePrice");
                }
            }
        }

        /// <summary>
        /// BuyPx formatted, or "--" when BuyAmount is below 1e-6.
        /// </summary>
        public string CallBuyPrice
        {
            get
            {
                return this.mCallBuyPrice;
            }
            set
            {
                if (this.mCallBuyPrice != value)
                {
                    this.mCallBuyPrice = value;
                    this.OnPropertyChanged("CallBuyPrice");
                }
            }
        }

        public double CallBuyVol
        {
            get
            {
                return this.mCallBuyVol;
            }
            set
            {
                if (this.mCallBuyVol != value)
                {
                    this.mCallBuyVol = value;
                    this.OnPropertyChanged("CallBuyVol");
                }
            }
        }

        /// <summary>
        /// PxChange formatted, but dashed whenever BusinessAmount is below 1e-6, so a contract with
        /// no trades shows "--" even when the snapshot carries a change value. It starts as "--".
        /// </summary>
        public string CallChange
        {
            get
            {
                return this.mCallChange;
            }
            set
            {
                if (this.mCallChange != value)
                {
                    this.mCallChange = value;
                    this.OnPropertyChanged("CallChange");
                }
            }
        }

        /// <summary>
        /// Raw PxChangeRate; its sign, read back right after assignment, picks CallLastPxColor.
        /// </summary>
        public double CallChangePercent
        {
            get
            {
                return this.mCallChangePercent;
            }
            set
            {
                if (this.mCallChangePercent != value)
                {
                    this.mCallChangePercent = value;
                    this.OnPropertyChanged("CallChangePercent");
                }
            }
        }

        /// <summary>
        /// LastPx formatted, or "--" when BusinessAmount is below 1e-6.
        /// </summary>
        public string CallLastPrice
        {
            get
            {
                return this.mCallLastPrice;
            }
            set
            {
                if (this.mCallLastPrice != value)
                {
                    this.mCallLastPrice = value;
                    this.OnPropertyChanged("CallLastPrice");
                }
            }
        }

        /// <summary>
        /// Red from the constructor; SetCall switches it to green only when CallChangePercent is
        /// strictly negative, so a zero change stays red.
        /// </summary>
        public SolidColorBrush CallLastPxColor
        {
            get
            {
                return this.mCallLastPxColor;
            }
            set
            {
                if (this.mCallLastPxColor != value)
                {
                    this.mCallLastPxColor = value;
                    this.OnPropertyChanged("CallLastPxColor");
                }
            }
        }

        public double CallMargin
        {
            get
            {
                return this.mCallMargin;
            }
            set
            {
                if (this.mCallMargin != value)
                {
                    this.mCallMargin = value;
                    this.OnPropertyChanged("CallMargin");
                }
            }
        }

        /// <summary>
        /// Filled only for ProductType '7', through GetSoptStatus on the snapshot's TradeStatus;
        /// for other product types it keeps its previous value, which starts as null.
        /// </summary>
        public string CallStatus
        {
            get
            {
                return this.mCallStatus;
            }
            set
            {
                if (this.mCallStatus != value)
                {
                    this.mCallStatus = value;
                    this.OnPropertyChanged("CallStatus");
                }
            }
        }

        public string CallRVol
        {
            get
            {
                return this.mCallRVol;
            }
            set
            {
                if (this.mCallRVol != value)
                {
                    this.mCallRVol = value;
                    this.OnPropertyChanged("CallRVol");
                }
            }
        }

        public string CallOVol
        {
            get
            {
                return this.mCallOVol;
            }
            set
            {
                if (this.mCallOVol != value)
                {
                    this.mCallOVol = value;
                    this.OnPropertyChanged("CallOVol");
                }
            }
        }

        public string CallCVol
        {
            get
            {
                return this.mCallCVol;
            }
            set
            {
                if (this.mCallCVol != value)
                {
                    this.mCallCVol = value;
                    this.OnPropertyChanged("CallCVol");
                }
            }
        }

        /// <summary>
        /// Written only by UpdateUnderlyingPrice, always with the opposite brush from
        /// CallBackGroundBrush.
        /// </summary>
        public SolidColorBrush PutBackGroundBrush
        {
            get
            {
                return this.mPutBackGroundBrush;
            }
            set
            {
                if (this.mPutBackGroundBrush != value)
                {
                    this.mPutBackGroundBrush = value;
                    this.OnPropertyChanged("PutBackGroundBrush");
                }
            }
        }

        /// <summary>
        /// Set once from the first put snapshot; afterwards PutPxCmpBase and PutCodeInfo are no
        /// longer replaced.
        /// </summary>
        public string PutCode
        {
            get
            {
                return this.mPutCode;
            }
            set
            {
                if (this.mPutCode != value)
                {
                    this.mPutCode = value;
                    this.OnPropertyChanged("PutCode");
                }
            }
        }

        /// <summary>
        /// Put Greek values are copied unchanged from every put snapshot.
        /// </summary>
        public double PutRho
        {
            get
            {
                return this.mPutRho;
            }
            set
            {
                if (this.mPutRho != value)
                {
                    this.mPutRho = value;
                    this.OnPropertyChanged("PutRho");
                }
            }
        }

        public double PutTheta
        {
            get
            {
                return this.mPutTheta;
            }
            set
            {
                if (this.mPutTheta != value)
                {
                    this.mPutTheta = value;
                    this.OnPropertyChanged("PutTheta");
                }
            }
        }

        public double PutVega
        {
            get
            {
                return this.mPutVega;
            }
            set
            {
                if (this.mPutVega != value)
                {
                    this.mPutVega = value;
                    this.OnPropertyChanged("PutVega");
                }
            }
        }

        public double PutGamma
        {
            get
            {
                return this.mPutGamma;
            }
            set
            {
                if (this.mPutGamma != value)
                {
                    this.mPutGamma = value;
                    this.OnPropertyChanged("PutGamma");
                }
            }
        }

        public double PutDelta
        {
            get
            {
                return this.mPutDelta;
            }
            set
            {
                if (this.mPutDelta != value)
                {
                    this.mPutDelta = value;
                    this.OnPropertyChanged("PutDelta");
                }
            }
        }

        /// <summary>
        /// Formatted with FmtDigits, which only SetCall fills; if SetPut runs first, the format is
        /// null and the value uses the default general format.
        /// </summary>
        public string PutTimeValue
        {
            get
            {
                return this.mPutTimeValue;
            }
            set
            {
                if (this.mPutTimeValue != value)
                {
                    this.mPutTimeValue = value;
                    this.OnPropertyChanged("PutTimeValue");
                }
            }
        }

        public string PutIntrinsicValue
        {
            get
            {
                return this.mPutIntrinsicValue;
            }
            set
            {
                if (this.mPutIntrinsicValue != value)
                {
                    this.mPutIntrinsicValue = value;
                    this.OnPropertyChanged("PutIntrinsicValue");
                }
            }
        }

        public double PutRealLever
        {
            get
            {
                return this.mPutRealLever;
            }
            set
            {
                if (this.mPutRealLever != value)
                {
                    this.mPutRealLever = value;
                    this.OnPropertyChanged("PutRealLever");
                }
            }
        }

        /// <summary>
        /// Filled from the snapshot's Lever field by SetPut.
        /// </summary>
        public double PutLevel
        {
            get
            {
                return this.mPutLever;
            }
            set
            {
                if (this.mPutLever != value)
                {
                    this.mPutLever = value;
                    this.OnPropertyChanged("PutLevel");
                }
            }
        }

        public double PutPremiumPercent
        {
            get
            {
                return this.mPutPremiumPercent;
            }
            set
            {
                if (this.mPutPremiumPercent != value)
                {
                    this.mPutPremiumPercent = value;
                    this.OnPropertyChanged("PutPremiumPercent");
                }
            }
        }

        /// <summary>
        /// GetVol text of the put's BusinessAmount, "--" until traded volume is at least 1e-6.
        /// </summary>
        public string PutVol
        {
            get
            {
                return this.mPutVol;
            }
            set
            {
                if (this.mPutVol != value)
                {
                    this.mPutVol = value;
                    this.OnPropertyChanged("PutVol");
                }
            }
        }

        public double PutOpenInterestVol
        {
            get
            {
                return this.mPutOpenInterestVol;
            }
            set
            {
                if (this.mPutOpenInterestVol != value)
                {
                    this.mPutOpenInterestVol = value;
                    this.OnPropertyChanged("PutOpenInterestVol");
                }
            }
        }

        public double PutSaleVol
        {
            get
            {
                return this.mPutSaleVol;
            }
            set
            {
                if (this.mPutSaleVol != value)
                {
                    this.mPutSaleVol = value;
                    this.OnPropertyChanged("PutSaleVol");
                }
            }
        }

        /// <summary>
        /// Starts as "--"; SetPut writes SalePx formatted, or "--" when SaleAmount is below 1e-6.
        /// </summary>
        public string PutSalePrice
        {
            get
            {
                return this.mPutSalePrice;
            }
            set
            {
                if (this.mPutSalePrice != value)
                {
                    this.mPutSalePrice = value;
                    this.OnPropertyChanged("PutSalePrice");
                }
            }
        }

        /// <summary>
        /// Starts as "--"; SetPut writes BuyPx formatted, or "--" when BuyAmount is below 1e-6.
        /// </summary>
        public string PutBuyPrice
        {
            get
            {
                return this.mPutBuyCount;
            }
            set
            {
                if (this.mPutBuyCount != value)
                {
                    this.mPutBuyCount = value;
                    this.OnPropertyChanged("PutBuyPrice");
                }
            }
        }

        public double PutBuyVol
        {
            get
            {
                return this.mPutBuyVol;
            }
            set
            {
                if (this.mPutBuyVol != value)
                {
                    this.mPutBuyVol = value;
                    this.OnPropertyChanged("PutBuyVol");
                }
            }
        }

        /// <summary>
        /// PxChange formatted, dashed when the put's BusinessAmount is below 1e-6.
        /// </summary>
        public string PutChange
        {
            get
            {
                return this.mPutChange;
            }
            set
            {
                if (this.mPutChange != value)
                {
                    this.mPutChange = value;
                    this.OnPropertyChanged("PutChange");
                }
            }
        }

        /// <summary>
        /// Its sign, read right after assignment, selects PutLastPxColor.
        /// </summary>
        public double PutChangePercent
        {
            get
            {
                return this.mPutChangePercent;
            }
            set
            {
                if (this.mPutChangePercent != value)
                {
                    this.mPutChangePercent = value;
                    this.OnPropertyChanged("PutChangePercent");
                }
            }
        }

        public string PutLastPrice
        {
            get
            {
                return this.mPutLastPrice;
            }
            set
            {
                if (this.mPutLastPrice != value)
                {
                    this.mPutLastPrice = value;
                    this.OnPropertyChanged("PutLastPrice");
                }
            }
        }

        /// <summary>
        /// Red from the constructor; green only when PutChangePercent is strictly negative.
        /// </summary>
        public SolidColorBrush PutLastPxColor
        {
            get
            {
                return this.mPutLastPxColor;
            }
            set
            {
                if (this.mPutLastPxColor != value)
                {
                    this.mPutLastPxColor = value;
                    this.OnPropertyChanged("PutLastPxColor");
                }
            }
        }

        public double PutMargin
        {
            get
            {
                return this.mPutMargin;
            }
            set
            {
                if (this.mPutMargin != value)
                {
                    this.mPutMargin = value;
                    this.OnPropertyChanged("PutMargin");
                }
            }
        }

        /// <summary>
        /// Filled only for ProductType '7' snapshots, through GetSoptStatus.
        /// </summary>
        public string PutStatus
        {
            get
            {
                return this.mPutStatus;
            }
            set
            {
                if (this.mPutStatus != value)
                {
                    this.mPutStatus = value;
                    this.OnPropertyChanged("PutStatus");
                }
            }
        }

        public string PutRVol
        {
            get
            {
                return this.mPutRVol;
            }
            set
            {
                if (this.mPutRVol != value)
                {
                    this.mPutRVol = value;
                    this.OnPropertyChanged("PutRVol");
                }
            }
        }

        public string PutOVol
        {
            get
            {
                return this.mPutOVol;
            }
            set
            {
                if (this.mPutOVol != value)
                {
                    this.mPutOVol = value;
                    this.OnPropertyChanged("PutOVol");
                }
            }
        }

        /// <summary>
        /// Public fields from here on raise no PropertyChanged, so bound views do not see changes
        /// to them.
        /// </summary>
        public string UnderlyingCode;

        public string CurrMonth;

        /// <summary>
        /// Numeric strike compared by UpdateUnderlyingPrice; SetCall does not write it, so it must
        /// be assigned before UpdateUnderlyingPrice for the background choice to mean anything.
        /// </summary>
        public double ExePriceNum;

        /// <summary>
        /// Distance from the underlying price to the strike, as computed by the last
        /// UpdateUnderlyingPrice; it is 0 before the first call.
        /// </summary>
        public double AvgPriceNum;

        private string mExePrice;

        private SolidColorBrush mExePirceBGBrush;

        private int mExeEndDate;

        private int mExeDate;

        private double mContractUnit;

        private string mExeType;

        private SolidColorBrush mCallBackGroundBrush;

        /// <summary>
        /// Decimal digits taken from the first call snapshot, together with FmtDigits.
        /// </summary>
        public int Digits;

        /// <summary>
        /// Standard numeric format string "F" plus the digit count, so Digits 3 gives "F3". It is
        /// null until the first SetCall and is never replaced once set.
        /// </summary>
        public string FmtDigits;

        /// <summary>
        /// Set only for ProductType '2' (always 0) and '7' (0 when ContractUnit is exactly 10000.0,
        /// else 1); it decides whether ExePrice uses FmtDigits or default formatting.
        /// </summary>
        public int CodeChange;

        public double UnderlyingLastPrice;

        /// <summary>
        /// PrevSettlement of the first call snapshot, kept unchanged by later snapshots.
        /// </summary>
        public double CallPxCmpBase;

        public string ExchangeType;

        /// <summary>
        /// The first call snapshot passed to SetCall; later snapshots do not replace this
        /// reference.
        /// </summary>
        public RspQryHQSnapshot CallCodeInfo;

        private string mCallCode;

        private double mCallRho;

        private double mCallTheta;

        private double mCallVega;

        private double mCallGamma;

        private double mCallDelta;

        private double mCallImpliedVolatility;

        private double mPutImpliedVolatility;

        private string mCallTimeValue;

        private string mCallIntrinsicValue;

        private double mCallRealLever;

        private double mCallLevel;

        private double mCallPremiumPercent;

        private string mCallVol;

        private double mCallOpenInterestVol;

        private double mCallSaleVol;

        private string mCallSalePrice;

        private string mCallBuyPrice;

        private double mCallBuyVol;

        private string mCallChange;

        private double mCallChangePercent;

        private string mCallLastPrice;

        private SolidColorBrush mCallLastPxColor;

        private double mCallMargin;

        private string mCallStatus;

        private string mCallRVol;

        private string mCallOVol;

        private string mCallCVol;

        private SolidColorBrush mPutBackGroundBrush;

        /// <summary>
        /// PrevSettlement of the first put snapshot, kept unchanged afterwards.
        /// </summary>
        public double PutPxCmpBase;

        /// <summary>
        /// The first put snapshot passed to SetPut; later snapshots do not replace it.
        /// </summary>
        public RspQryHQSnapshot PutCodeInfo;

        private string mPutCode;

        private double mPutRho;

        private double mPutTheta;

        private double mPutVega;

        private double mPutGamma;

        private double mPutDelta;

        private string mPutTimeValue;

        private string mPutIntrinsicValue;

        private double mPutRealLever;

        private double mPutLever;

        private double mPutPremiumPercent;

        private string mPutVol;

        private double mPutOpenInterestVol;

        private double mPutSaleVol;

        private string mPutSalePrice;

        private string mPutBuyCount;

        private double mPutBuyVol;

        private string mPutChange;

        private double mPutChangePercent;

        private string mPutLastPrice;

        private SolidColorBrush mPutLastPxColor;

        private double mPutMargin;

        private string mPutStatus;

        private string mPutRVol;

        private string mPutOVol;

        /// <summary>
        /// Placeholder text is written straight into the backing fields, so no PropertyChanged is
        /// raised for these seeds.
        /// </summary>
        public TQuoteDisplayInfo()
        {
            this.mExeType = "--";
            this.mCallVol = "--";
            this.mCallChange = "--";
            this.mPutVol = "--";
            this.mPutSalePrice = "--";
            this.mPutBuyCount = "--";
            // The chained assignment runs right to left, so PutIntrinsicValue is set first and the
            // same empty string flows out to the other three through their setters. Those setters
            // raise events, but nothing can have subscribed to a new instance yet.
            this.CallTimeValue = (this.CallIntrinsicValue = (this.PutTimeValue = (this.PutIntrinsicValue = string.Empty)));
            // Brushes come from the shared TQGlobalResourse instance, so every row uses the same
            // brush objects.
            this.DefaultBackGroundBrush = TQGlobalResourse.GetInstance().ColorTransparent;
            this.CallLastPxColor = TQGlobalResourse.GetInstance().RedColor;
            this.PutLastPxColor = TQGlobalResourse.GetInstance().RedColor;
        }

        /// <summary>
        /// Runs in three phases. One-time blocks capture the format digits, the contract details
        /// and the call identity; after them come live fields that are refreshed on every snapshot.
        /// Because later SetPut formatting reuses FmtDigits, this method is expected to run before
        /// SetPut.
        /// </summary>
        public void SetCall(RspQryHQSnapshot code)
        {
            // Only the first snapshot decides the digits; a later snapshot with a different Digits
            // value is ignored for formatting.
            if (string.IsNullOrWhiteSpace(this.FmtDigits))
            {
                this.Digits = code.Digits;
                this.FmtDigits = string.Format("F{0}", code.Digits);
            }

            // This block runs before the identity block and after FmtDigits is set, because the
            // ExePrice formatting below relies on FmtDigits.
            if (string.IsNullOrWhiteSpace(this.ExePrice))
            {
                this.ExchangeType = code.ExchangeType;
                this.ContractUnit = code.ContractUnit;
                this.ExeEndDate = code.ExeEndDate;
                this.ExeDate = code.ExeDate;
                // Equal begin and end exercise dates (a single exercise day) label the row with the
                // HQ_EuropeanExercise resource. Any other pair of dates picks HQ_AmericanExercise.
                if (code.ExeBeginDate == code.ExeEndDate)
                {
                    this.ExeType = ResourceUtility.LoadString("HQ_EuropeanExercise");
                }
                else
                {
                    this.ExeType = ResourceUtility.LoadString("HQ_AmericanExercise");
                }

                // 9.0 is passed as the amount only so that GetPrice, whose threshold is 1e-6,
                // takes its formatting branch and never returns "--" for the strike.
                if (code.ProductType == '2')
                {
                    this.CodeChange = 0;
                    this.ExePrice = this.GetPrice(code.ExePrice, 9.0);
                }
                else
                {
                    // For type '7' with Digits 4 and a strike of 2.45, a unit of exactly 10000.0
                    // gives "2.4500", while a unit of 10200.0 gives CodeChange 1 and the default
                    // text "2.45". Any other product type leaves ExePrice blank, so this whole
                    // block runs again on the next SetCall.
                    if (code.ProductType == '7')
                    {
                        this.CodeChange = ((code.ContractUnit == 10000.0) ? 0 : 1);
                        if (this.CodeChange == 1)
                        {
                            this.ExePrice = string.Format("{0}", code.ExePrice);
                        }
                        else
                        {
                            this.ExePrice = this.GetPrice(code.ExePrice, 9.0);
                        }
                    }
                }
            }

            // Identity is pinned to the first snapshot; later snapshots for a different code still
            // update the live fields below but not CallCode, CallCodeInfo or CallPxCmpBase.
            if (string.IsNullOrWhiteSpace(this.CallCode))
            {
                this.CallPxCmpBase = code.PrevSettlement;
                this.CallCodeInfo = code;
                this.CallCode = code.Code;
            }

            // From here on every field is rewritten on each call; setters raise events only for
            // values that actually changed.
            this.CallRho = code.Rho;
            this.CallTheta = code.Theta;
            this.CallVega = code.Vega;
            this.CallGamma = code.Gamma;
            this.CallDelta = code.Delta;
            // If FmtDigits is still null here, double.ToString uses the general format.
            this.CallTimeValue = code.ValueTime.ToString(this.FmtDigits);
            this.CallIntrinsicValue = code.ValueIntrinsic.ToString(this.FmtDigits);
            this.CallRealLever = code.RealLever;
            this.CallLevel = code.Lever;
            this.CallPremiumPercent = code.PremiumPercent;
            // Volume text is dashed only below 1e-6, so zero shows "--" and any positive amount is
            // shown.
            this.CallVol = this.GetVol(code.BusinessAmount);
            this.CallOpenInterestVol = (double)code.HoldAmount;
            this.CallSaleVol = code.SaleAmount;
            // Each price is gated by its own amount: sale by SaleAmount, buy by BuyAmount, and
            // change and last price by BusinessAmount.
            this.CallSalePrice = this.GetPrice(code.SalePx, code.SaleAmount);
            this.CallBuyPrice = this.GetPrice(code.BuyPx, code.BuyAmount);
            this.CallBuyVol = code.BuyAmount;
            this.CallChange = this.GetPrice(code.PxChange, code.BusinessAmount);
            this.CallChangePercent = code.PxChangeRate;
            this.CallLastPrice = this.GetPrice(code.LastPx, code.BusinessAmount);
            // Scaled to a percentage for display.
            this.CallImpliedVolatility = code.IV * 100.0;
            // Reads the just-assigned CallChangePercent, so the colour always matches the current
            // snapshot's change.
            this.CallLastPxColor = ((this.CallChangePercent < 0.0) ? TQGlobalResourse.GetInstance().GreenColor : TQGlobalResourse.GetInstance().RedColor);
            // Other product types leave CallStatus unchanged.
            if (code.ProductType == '7')
            {
                this.CallStatus = TQGlobalResourse.GetInstance().GetSoptStatus(code.TradeStatus);
            }
        }

        /// <summary>
        /// Mirrors the live part of SetCall for the put side, but never touches FmtDigits or the
        /// contract details, so it depends on a prior SetCall for the digit format.
        /// </summary>
        public void SetPut(RspQryHQSnapshot code)
        {
            // The put identity and its comparison base are captured only from the first put
            // snapshot.
            if (string.IsNullOrWhiteSpace(this.PutCode))
            {
                this.PutPxCmpBase = code.PrevSettlement;
                this.PutCodeInfo = code;
                this.PutCode = code.Code;
            }

            this.PutRho = code.Rho;
            this.PutTheta = code.Theta;
            this.PutVega = code.Vega;
            this.PutGamma = code.Gamma;
            this.PutDelta = code.Delta;
            // Uses the FmtDigits captured by SetCall; without it the value is formatted in the
            // general format.
            this.PutTimeValue = code.ValueTime.ToString(this.FmtDigits);
            this.PutIntrinsicValue = code.ValueIntrinsic.ToString(this.FmtDigits);
            this.PutRealLever = code.RealLever;
            this.PutLevel = code.Lever;
            this.PutPremiumPercent = code.PremiumPercent;
            this.PutVol = this.GetVol(code.BusinessAmount);
            this.PutOpenInterestVol = (double)code.HoldAmount;
            this.PutSaleVol = code.SaleAmount;
            // Sale, buy, change and last prices are dashed by the same amount rules as on the call
            // side.
            this.PutSalePrice = this.GetPrice(code.SalePx, code.SaleAmount);
            this.PutBuyPrice = this.GetPrice(code.BuyPx, code.BuyAmount);
            this.PutBuyVol = code.BuyAmount;
            this.PutChange = this.GetPrice(code.PxChange, code.BusinessAmount);
            this.PutChangePercent = code.PxChangeRate;
            this.PutLastPrice = this.GetPrice(code.LastPx, code.BusinessAmount);
            this.PutImpliedVolatility = code.IV * 100.0;
            // A strictly negative change gives green, and zero or positive gives red.
            this.PutLastPxColor = ((this.PutChangePercent < 0.0) ? TQGlobalResourse.GetInstance().GreenColor : TQGlobalResourse.GetInstance().RedColor);
            if (code.ProductType == '7')
            {
                this.PutStatus = TQGlobalResourse.GetInstance().GetSoptStatus(code.TradeStatus);
            }
        }

        /// <summary>
        /// The call background and the put background always receive opposite brushes. For example,
        /// with ExePriceNum 2.5 and lastPrice 2.6, AvgPriceNum becomes 0.1, the call gets
        /// InTheMoneyBG and the put gets OutOfTheMoneyBG.
        /// </summary>
        public void UpdateUnderlyingPrice(double lastPrice)
        {
            this.AvgPriceNum = Math.Abs(lastPrice - this.ExePriceNum);
            // The comparison is strict, so when the underlying equals the strike the call is shown
            // out of the money and the put in the money.
            if (this.ExePriceNum < lastPrice)
            {
                this.CallBackGroundBrush = TQGlobalResourse.GetInstance().InTheMoneyBG;
                this.PutBackGroundBrush = TQGlobalResourse.GetInstance().OutOfTheMoneyBG;
            }
            else
            {
                this.CallBackGroundBrush = TQGlobalResourse.GetInstance().OutOfTheMoneyBG;
                this.PutBackGroundBrush = TQGlobalResourse.GetInstance().InTheMoneyBG;
            }
        }

        /// <summary>
        /// Turns a volume into display text: "--" below 1e-6, otherwise a plain number or a value
        /// scaled to a unit suffix that depends on the UI language.
        /// </summary>
        public string GetVol(double vol)
        {
            // The threshold also catches zero and negative volumes.
            bool flag = vol < 1E-06;
            string result;
            if (flag)
            {
                result = "--";
            }
            else
            {
                // Chinese UI groups by ten thousand; any other language uses million, billion and
                // trillion steps.
                if (LangManager.IsChineseLang())
                {
                    if (vol < 10000.0)
                    {
                        result = vol.ToString();
                    }
                    else
                    {
                        // 25000 becomes "2.5万". Default formatting keeps every significant digit,
                        // so 12345 becomes "1.2345万".
                        result = string.Format("{0}万", vol / 10000.0);
                    }
                }
                else
                {
                    // Below one million the number is printed as is, so 999999 stays "999999".
                    if (vol < 1000000.0)
                    {
                        result = vol.ToString();
                    }
                    else
                    {
                        if (vol >= 1000000.0 && vol < 1E+09)
                        {
                            // 2500000 becomes "2.5M".
                            result = string.Format("{0}M", vol / 1000000.0);
                        }
                        else
                        {
                            if (vol >= 1E+09 && vol < 1E+12)
                            {
                                // 3000000000 becomes "3B".
                                result = string.Format("{0}B", vol / 1E+09);
                            }
                            else
                            {
                                if (vol >= 1E+12)
                                {
                                    // 1.5e12 becomes "1.5T".
                                    result = string.Format("{0}T", vol / 1E+12);
                                }
                                else
                                {
                                    // Every finite value at or above 1e-6 is caught by an earlier
                                    // branch, so only NaN reaches this branch and is printed as
                                    // "NaN".
                                    result = vol.ToString();
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Formats a price with FmtDigits, or returns "--" when the paired amount is below 1e-6.
        /// For example, 0.1234 with amount 5 and "F3" gives "0.123", and any price with amount 0
        /// gives "--".
        /// </summary>
        public string GetPrice(double price, double amount)
        {
            bool flag = amount < 1E-06;
            string result;
            if (flag)
            {
                result = "--";
            }
            else
            {
                // When FmtDigits is still null, double.ToString falls back to the general format.
                result = price.ToString(this.FmtDigits);
            }

            return result;
        }

        /// <summary>
        /// Maps a numeric status code given as a string to a fixed label. The table is rebuilt on
        /// every call, a null status gives an empty string, and an unknown code such as "3" is
        /// returned unchanged.
        /// </summary>
        public string GetStatus(string status)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "9",
                    "临停"
                },
                {
                    "4",
                    "盘前"
                },
                {
                    "5",
                    "非交易"
                },
                {
                    "6",
                    "期权上市"
                },
                {
                    "7",
                    "期权停牌"
                },
                {
                    "8",
                    "期权到期"
                },
                {
                    "1",
                    "开市集合竞价"
                },
                {
                    "2",
                    "连续竞价"
                },
                {
                    "10",
                    "盘后"
                },
                {
                    "12",
                    "闭市"
                }
            };
            // Checked before the lookup because a dictionary lookup with a null key throws.
            bool flag = status == null;
            string result;
            if (flag)
            {
                result = "";
            }
            else
            {
                // Returning the raw code for unknown keys means a new status still shows something
                // instead of an empty cell.
                if (dictionary.ContainsKey(status))
                {
                    result = dictionary[status];
                }
                else
                {
                    result = status;
                }
            }

            return result;
        }
    }
}
