/*
 * Declares a worker identified by SubID that takes a MsgUnit in Init, which returns a bool, and in
 * Ready.
 */
namespace Prironor.DataModel.BusinessFrame
{
  public interface IMsgWork
  {
    string SubID { get; }

    bool Init(MsgUnit ru);

    void Ready(MsgUnit ru);
  }
}
