namespace Prironor.DataModel.Rsponse
{
    public static class BusinessPriceCalFactory
    {
        /// <summary>
        /// A combined code gets the spread of its legs, any other code the average price.
        /// </summary>
        public static IBusinessPriceCal CreateInstance(string code)
        {
            return Prironor.DataModel.Hq.Rsponse.CodeStrategyFactory.Create(code);
        }
    }
}
