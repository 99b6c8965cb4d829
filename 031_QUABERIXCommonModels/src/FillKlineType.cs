namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Minus one means the server sets no limit, which differs from the explicit zero meaning no
    /// fill.
    /// </summary>
    public enum FillKlineType
    {
        None = -1,  //服务器没有限制补K

        UnNeed = 0,  //不补K

        Need = 1  //要补K
    }
}
