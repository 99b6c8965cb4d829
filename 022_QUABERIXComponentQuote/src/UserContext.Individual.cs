namespace QUABERIX.Component.Quote
{
    public static partial class UserContext
    {
        /// <summary>
        /// 自选股板块名
        /// </summary>
        public static string IndividualPlateName { get; set; } = IndividualDataConst.DefalutInividualName;
    }
}
