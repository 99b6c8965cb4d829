namespace Prironor.Plugin.Trade.ViewModel
{
    public partial class OrderInsertWinVm
    {
        /// <summary>
        /// Works the open/close choice (or, in three-button mode, the button captions) out again
        /// for the pad that has just been shown.
        /// </summary>
        public void SetOpenState()
        {
            this.AutoSetKp();
        }
    }
}
