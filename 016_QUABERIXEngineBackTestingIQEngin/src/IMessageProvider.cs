/*
 * Declares how a caller obtains a single message object.
 */
namespace QUABERIX.Engine.BackTesting.IQEngine
{
    /// <summary>
    /// 提供消息对象
    /// </summary>
    public interface IMessageProvider
    {
        IMessage GetMessage();
    }
}
