/*
 * Holds one side of a spread: its weighted units and the divisor applied to their sum, which
 * starts at 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Engine.SpreadsFormula
{
    public class SpreadsGroupInfo
    {
        public List<SpreadsUnit> Units { get; set;} 

        public double SpreadsDivisor { get; set; }

        public SpreadsGroupInfo()
        {
            this.Units = new List<SpreadsUnit>();
            this.SpreadsDivisor = 1;
        }

        /// <summary>
        /// Updates only the first unit with a matching code; an unknown code is ignored.
        /// </summary>
        public void UpdateUnit(string stockCode, double price, DateTime dt)
        {
            var Unit = this.Units.FirstOrDefault(p => p.StockCode == stockCode);
            if (Unit != null)
            {
                Unit.Price = price;
                Unit.DateTime = dt;
            }
        }
    }
}
