/*
 * Holds an integer ExpireDate plus ExpireMouth and Text strings.
 */
namespace QUABERIX.Component.Quote
{
    public class ExpireDateItem
    {
        public int ExpireDate { get; set; }

        public string ExpireMouth { get; set; }

        public string Text { get; set; }
    }
}
