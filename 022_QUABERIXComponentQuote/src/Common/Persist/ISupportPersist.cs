/*
 * Lets a type hand out its IPersist through GetPersist.
 */
namespace QUABERIX.Component.Quote.Common.Persist
{
    public interface ISupportPersist
    {
        IPersist GetPersist();
    }
}
