/*
 * Names a product by name, product code and market; the snapshot constructor copies all three, and
 * the empty constructor leaves MarketInfo null.
 */
namespace QUABERIX.Common.Models
{
    public class ProductInfo
    {
        public string Name { get; set; }
        public string ProdCode { get; set; }
        public MarketInfo MarketInfo { get; set; }

        public ProductInfo()
        {
            Name = "";
            ProdCode = "";
        }

        public ProductInfo(QuoteSnapshot snapShot)
        {
            Name = snapShot.Name;
            ProdCode = snapShot.ProdCode;
            MarketInfo = snapShot.MarketInfo;
        }
    }
}
