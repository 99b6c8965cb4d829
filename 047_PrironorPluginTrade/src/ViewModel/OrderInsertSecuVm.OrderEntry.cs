namespace Prironor.Plugin.Trade.ViewModel
{
    public partial class OrderInsertSecuVm
    {
        /// <summary>
        /// The pad is shown: codes that arrived since are added, and price and available amount
        /// follow the current contract.
        /// </summary>
        public void OnLoaded()
        {
            InitAllMarketCode();
            UpdateWithMemHq();
            QueryEnableAmount();
        }

        /// <summary>
        /// The direction changed: the price follows the quote of the new side.
        /// </summary>
        public void OnEntrustBsChanged()
        {
            UpdateWithMemHq();
        }
    }
}
