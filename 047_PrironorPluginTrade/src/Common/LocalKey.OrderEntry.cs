namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 下单面板的键: the property names the order pad view model raises changes for, its follow-price
    /// modes and the text keys of its messages.
    /// </summary>
    public static partial class LocalKey
    {
        /// <summary>
        /// 跟价方式: 对手价, 排队价, 指定价 (the price typed in the pad), 涨跌停价.
        /// </summary>
        public const char Follow1D = '1';
        public const char Follow2D = '2';
        public const char Follow3D = '3';
        public const char Follow4D = '4';

        /// <summary>
        /// Names of the methods that step the open/close choice or the price by hand.
        /// </summary>
        public const string LocalKeySetKpPlus = "SetKpPlus";
        public const string LocalKeySetKpMinus = "SetKpMinus";

        public const string Locked = "Locked";
        public const string AllCode = "AllCode";
        public const string SelectedCode = "SelectedCode";
        public const string CodeName = "CodeName";
        public const string TriggerType = "TriggerType";
        public const string LastPriceEx = "LastPriceEx";
        public const string StopLossPrice = "StopLossPrice";
        public const string StopProfitPrice = "StopProfitPrice";
        public const string HedgeType = "HedgeType";
        public const string HEBusType = "HEBusType";
        public const string ShiftVisibility = "ShiftVisibility";
        public const string IshowUi = "IsComboShift";
        public const string EntrustBs = "EntrustBs";
        public const string IsBsEnable = "IsBsEnable";
        public const string IsAutoKp = "IsAutoKp";
        public const string AutoKpTips = "AutoKpTips";
        public const string AutoKpTipsVisibility = "AutoKpTipsVisibility";
        public const string EntrustKpVisibility = "EntrustKpVisibility";
        public const string EntrustKp = "EntrustKp";
        public const string IsKpEnable = "IsKpEnable";
        public const string FideType = "FollowPriceType";
        public const string EntrustPrice = "EntrustPrice";
        public const string PriceStep = "PriceStep";
        public const string UpperLimit = "UpperLimit";
        public const string DownLimit = "DownLimit";
        public const string Buy1Price = "Buy1Price";
        public const string Buy1Amount = "Buy1Amount";
        public const string Sale1Price = "Sale1Price";
        public const string Sale1Amount = "Sale1Amount";
        public const string EntrustAmount = "EntrustAmount";
        public const string EnableAmountTip = "EnableAmountTip";
        public const string OpenAmountTip = "OpenAmountTip";
        public const string AmountStep = "AmountStep";
        public const string LocalKeyAlgoName = "AlgoName";
        public const string LocalKeyAlgoEnabled = "AlgoEnabled";
        public const string BuyBtnContent = "BuyBtnContent";
        public const string SaleBtnContent = "SaleBtnContent";
        public const string DropBtnContent = "DropBtnContent";
        public const string SaleBtnPrice = "SaleBtnPrice";
        public const string BuyBtnPrice = "BuyBtnPrice";
        public const string DropBtnPrice = "DropBtnPrice";
        public const string LocalKekySwitchBsVisiblity = "SwitchBSVisibility";
        public const string LocalKeyTradeModel = "TradeModel";
        public const string StrategyVisibility = "StrategyVisibility";
        public const string AlgoVisibility = "AlgoVisibility";

        /// <summary>
        /// Text keys (Lang\Strings.txt).
        /// </summary>
        public const string ClearAllFailed = "Lan_ClearAllFailed";
        public const string Alert = "Lan_Alert";
        public const string Presented = "Lan_Presented";
        public const string Entrust = "Lan_Entrust";
        public const string Burt_Z_f_r = "Burt_Z_f_r";
        public const string Burt_h_f_p_e_s = "Burt_h_f_p_e_s";
        public const string Burt_h_f_p_u_s = "Burt_h_f_p_u_s";
        public const string OpenLocked = "Lan_OpenLocked";
        public const string Clear = "Lan_Clear";
        public const string Code = "Lan_Code";
        public const string Price = "Lan_Price";
        public const string Volume = "Lan_Volume";
        public const string LocalKeyEntrust = "Lan_EntrustBs";
        public const string Postion = "Lan_Postion";
        public const string PlaceOrderFailed = "Lan_PlaceOrderFailed";
    }
}
