/*
 * Holds one string state, read and written through a public property.
 */
namespace Prironor.DataModel.Hq
{
    public class H5Linked
    {
        public string state { get; set; }
    }
}
