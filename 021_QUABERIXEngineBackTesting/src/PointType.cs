/*
 * Marks a point as Line or Volume; Line is the zero default.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum PointType
    {
        Line,
        Volume
    }
}
