namespace OptionsVolatilityIndex.Models
{
    /// <summary>
    /// An expiry of the selected underlying; OptionNumName is its date, yyyyMMdd.
    /// </summary>
    public class OptionNumModel
    {
        public string OptionNumName { get; set; }
    }

    /// <summary>
    /// The values shown above a smile: the at-the-money strike and the implied volatilities there
    /// (last, buy one and sell one) of its call and put.
    /// </summary>
    public class SmileDataValueModel
    {
        public double FlatValue { get; set; }

        public double FlatValueCall { get; set; }

        public double FlatValueBuyOneCall { get; set; }

        public double FlatValueSaleOneCall { get; set; }

        public double FlatValuePut { get; set; }

        public double FlatValueBuyOnePut { get; set; }

        public double FlatValueSaleOnePut { get; set; }
    }

    /// <summary>
    /// The values shown above a premium bar chart: the at-the-money strike and the premium there in
    /// the current month, next month, the quarter month and the next quarter month.
    /// </summary>
    public class StackPanelDataValueModel
    {
        public double FlatValue { get; set; }

        public double ValueFirst { get; set; }

        public double ValueSecond { get; set; }

        public double ValueThird { get; set; }

        public double ValueFour { get; set; }
    }
}
