/*
 * Plain data holder pairing a name and ID string with an integer child count.
 */
namespace QUABERIX.Common.Models
{
    public class IndividualMenu
    {
        public string Name { get; set; }
        public int ChildStockCount { get; set; }
        public string ID { get; set; }
    }
}
