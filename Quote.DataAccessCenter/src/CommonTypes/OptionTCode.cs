namespace Quote.DataAccessCenter.CommonTypes.GeneralOptionTypes
{
    /// <summary>
    /// One strike row of an option T board: the strike, the expiry and the call's implied volatility.
    /// </summary>
    public class OptionTCode
    {
        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get; set; }

        /// <summary>
        /// 到期日 yyyyMMdd
        /// </summary>
        public int ExerciseDate { get; set; }

        /// <summary>
        /// 认购隐含波动率
        /// </summary>
        public double CallTHIV { get; set; }
    }
}
