
/*
 * Uses explicit values: Append is 0 and the default, Clear is 1.
 */
namespace QUABERIX.Component.BackTesting
{
    public enum LogMessageType
    {
        Append = 0, //增加消息
        Clear = 1, //清空消息
    }
}
