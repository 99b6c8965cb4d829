/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace QUABERIX.Core.LayoutManager
{
    public class ElementGroupService
    {
        public ElementGroupService()
        {
        }
    }
}
