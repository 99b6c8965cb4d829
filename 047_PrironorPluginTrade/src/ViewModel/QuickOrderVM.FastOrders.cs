namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 点价下单 (View/ClickPriceView) shows this ladder: it follows quotes, messages and the
    /// ladder's orders only while the window is shown.
    /// </summary>
    partial class QuickOrderVM
    {
        public void Activate()
        {
            SubscribeMessages();
            // The model is already subscribed once it became current: subscribe afresh (and
            // reload its resting orders) without adding the handler twice.
            CurModel?.Unsubscribe();
            CurModel?.Subscribe();
        }

        public void Deactivate()
        {
            UnsubscribeMessages();
            CurModel?.Unsubscribe();
        }

        /// <summary>
        /// Row of the last price in the ladder (see MyPro).
        /// </summary>
        public int GetCurrentPriceIndex()
        {
            return MyPro < 0 ? 0 : MyPro;
        }
    }
}
