/*
 * Two data holders. SpreadsUnit keeps a stock code and name, a timestamp, a price, an integer
 * offset and a weight, and raises PropertyChanged from every property setter so that bound
 * listeners see each change. Spreads pairs a timestamp with a nullable double value. A new
 * SpreadsUnit starts at the current local time with price 0, offset 0 and weight 1, and Clone
 * copies all six values into a fresh instance through the setters.
 */
using System;
using System.ComponentModel;

namespace QUABERIX.Engine.SpreadsFormula
{
    public class SpreadsUnit:INotifyPropertyChanged
    {
        private string stockCode;
        private string stockName;
        private DateTime dateTime;
        private double price;
        private int offSet;
        private double weight;

        public string StockCode
        {
            get { return stockCode; }
            set
            {
                stockCode = value;
                // Nothing compares old and new values, so assigning the same value still notifies
                // listeners.
                OnPropertyChanged(Resources2.StringTable.JaPWfR9VHH(712));
            }
        }
        public string StockName
        {
            get { return stockName; }
            set
            {
                stockName = value;
                OnPropertyChanged(Resources2.StringTable.JaPWfR9VHH(734));
            }
        }
        public DateTime DateTime
        {
            get { return dateTime; }
            set
            {
                dateTime = value;
                OnPropertyChanged(Resources2.StringTable.JaPWfR9VHH(756));
            }
        }
        public double Price
        {
            get { return price; }
            set
            {
                price = value;
                OnPropertyChanged(Resources2.StringTable.JaPWfR9VHH(776));
            }
        }
        public double Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                OnPropertyChanged(Resources2.StringTable.JaPWfR9VHH(790));
            }
        }
        public int OffSet
        {
            get { return offSet; }
            set
            {
                offSet = value;
                OnPropertyChanged(Resources2.StringTable.JaPWfR9VHH(806));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string p)
        {
            // With no subscribers the delegate is null, and invoking it would throw a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(p));
            }
        }
        public SpreadsUnit()
        {
            // Fields are set directly, so construction raises no PropertyChanged. Weight defaults
            // to 1, not 0, and the stock code and name stay null.
            dateTime = System.DateTime.Now;
            price = 0;
            offSet = 0;
            weight = 1;
        }
        public SpreadsUnit Clone()
        {
            // The clone gets none of the original's handlers. Its DateTime is overwritten with the
            // source's value, so it does not keep the constructor's current time.
            var unit = new SpreadsUnit();
            unit.DateTime = DateTime;
            unit.OffSet = OffSet;
            unit.Price = Price;
            unit.StockCode = StockCode;
            unit.StockName = StockName;
            unit.Weight = Weight;
            return unit;
        }
    }

    public class Spreads
    {
        public System.DateTime DateTime { get; set; }
        /// <summary>
        /// Nullable, so a timestamp can be stored with no value attached.
        /// </summary>
        public double? Value { get; set; }
    }
}
