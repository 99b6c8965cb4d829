/*
 * Lists three document states; Normal is 0, so it is the default.
 */
namespace QUABERIX.Component.BackTesting
{
    public enum DocumentStatus
    {
        Normal,
        Running,
        Debuging
    }
}
