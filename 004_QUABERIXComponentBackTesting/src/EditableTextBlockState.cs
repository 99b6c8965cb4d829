/*
 * Lists two modes; View is 0, so an uninitialized field starts in View.
 */
namespace QUABERIX.Component.BackTesting
{
    public enum EditableTextBlockState
    {
        View, Edit
    }
}
