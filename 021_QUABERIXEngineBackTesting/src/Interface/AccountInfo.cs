/*
 * Flat data object carrying one account's name, total and frozen cash, and transaction cost.
 */
namespace QUABERIX.Engine.BackTesting.Interface
{
    public class AccountInfo
    {
        #region Properties

        public string AccountName { get; set; }

        public double TotalCash { get; set; }

        public double FrozenCash { get; set; }

        public double TranscationCost { get; set; }


        #endregion
    }
}
