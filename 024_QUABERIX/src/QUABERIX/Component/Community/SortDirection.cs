/*
 * Defines five direction values; unassigned members number from zero in declaration order.
 */
namespace QUABERIX.Component.Community
{
    public enum SortDirection
    {
        /// <summary>
        /// Left is zero, so it is the enum's default value.
        /// </summary>
        Left,
        Righ,
        Top,
        Bottom,
        Roll,
    }
}
