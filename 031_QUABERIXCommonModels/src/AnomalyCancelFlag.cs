namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Value 0 marks a normal signal and 1 marks one kept only as history; the member name is
    /// spelled as it stands.
    /// </summary>
    public enum AnomalyCancelFlag
    {
        /// <summary>
        /// 正常
        /// </summary>
        Nomal = 0,

        /// <summary>
        /// 历史数据
        /// </summary>
        History = 1
    }
}
