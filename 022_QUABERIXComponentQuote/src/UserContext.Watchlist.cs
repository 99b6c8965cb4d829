namespace QUABERIX.Component.Quote
{
    public static partial class UserContext
    {
        private static IndividualDataOper _individualDataOper;

        /// <summary>
        /// 自选股菜单操作, over IndividualManager
        /// </summary>
        public static IndividualDataOper IndividualDataOper
        {
            get
            {
                lock (_lock)
                {
                    return _individualDataOper ?? (_individualDataOper = new IndividualDataOper(IndividualManager));
                }
            }
        }
    }
}
