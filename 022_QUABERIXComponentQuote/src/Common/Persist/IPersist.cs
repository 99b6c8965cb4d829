namespace QUABERIX.Component.Quote.Common.Persist
{
    /// <summary>
    /// A control's settings kept between sessions (see ISupportPersist.GetPersist).
    /// </summary>
    public interface IPersist
    {
    }
}
