// Stands in for the HSUCF host framework (HSUCF.WPF.Core): message handler contract of the event aggregator.
namespace HSUCF.WPF.Core
{
    public partial interface IHandle<T>
    {
        void MsgHandle(T value, string srcHandleID = null);
    }
}
