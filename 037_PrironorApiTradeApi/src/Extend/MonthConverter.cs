namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// Month text of an option contract from the two month digits of a date ("03" gives "3月").
    /// </summary>
    public static class MonthConverter
    {
        public static string GetByNumMonth(string month)
        {
            int value;
            return (int.TryParse(month, out value) ? value.ToString() : month) + StringId.c_glang_stock_month;
        }
    }
}
