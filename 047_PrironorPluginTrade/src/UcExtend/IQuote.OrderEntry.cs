namespace Prironor.Plugin.Trade.UcExtend
{
    /// <summary>
    /// A quote row whose price a price cell is coloured against (BgConverter).
    /// </summary>
    public interface IQuote
    {
        decimal Price { get; }
    }
}
