/*
 * Directory entry with its own id, a parent id, a name and a Readonly flag.
 */
namespace QUABERIX.Engine.BackTesting
{
    public interface IStrategyDirectory
    {
        string ParentDirectoryId { get; set; }
        string DirectoryId { get; set; }
        string DirectoryName { get; set; }
        bool Readonly { get; set; }
    }
}
