namespace QUABERIX.Component.Quote
{
    public partial class OptionVM
    {
        /// <summary>
        /// 行权价，未知时为 0
        /// </summary>
        public decimal ExercisePrice { get; set; }

        /// <summary>
        /// 到期年份，未知时为 0
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// 到期月份，未知时为 0
        /// </summary>
        public int Month { get; set; }
    }
}
