// Stands in for the HSQC option component library: the host's helper that the components listen to.
namespace HSQC
{
    public delegate void AccoutChangeHandler(Account account);

    public delegate void ControlCloseHandler();

    public delegate void ManualRefreshHandler();

    public interface IHSQCComponentHelper
    {
        event AccoutChangeHandler AccountChanged;

        event ControlCloseHandler ControlClosed;

        event ManualRefreshHandler ManualRefreshed;
    }

    /// <summary>The host's message box that a component shows its messages through.</summary>
    public interface IMessageBox
    {
    }
}
