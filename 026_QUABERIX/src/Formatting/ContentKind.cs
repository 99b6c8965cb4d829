/*
 * Defines three content kinds; None is zero, so an unset value reads as None.
 */
namespace Formatting
{
    internal enum ContentKind
    {
        None = 0,
        Link = 1,
        Text = 2
    }
}
