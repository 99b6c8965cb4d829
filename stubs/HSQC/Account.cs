// Stands in for the HSQC option component library: an account the components trade and query for.
namespace HSQC
{
    public enum OptionGroupAccountType
    {
        Spec,
        Hedge,
        Stock
    }

    public class Account
    {
        public OptionGroupAccountType AccountType { get; set; }

        public string AccountID { get; set; }

        public string AcountName { get; set; }
    }
}
