/*
 * Holds the market categories and block subtype codes read from a BlockFilter config element. Both
 * lists start empty and can be filled but not replaced.
 */
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    public class BlockFilter
    {
        public BlockFilter()
        {
            this.MarketCategoryList = new List<string>();
            this.BlockCodes = new List<string>();
        }

        public List<string> MarketCategoryList { get; private set; }

        public List<string> BlockCodes { get; private set; }
    }
}
