/*
 * Enum with two values naming how a throttled action's invocations relate to its delay time.
 */
namespace QUABERIX.Tool.CodeEditor.CSharp
{
    public enum ThrottledActionMode
    {
        InvokeMaxEveryDelayTime,
        InvokeOnlyIfIdleForDelayTime
    }
}
