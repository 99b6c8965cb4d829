/*
 * Plug-in contract that is told of a user switch through UserChange with a UserBase.
 */
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Interface
{
  public interface ZALMERELPlugin
  {
    void UserChange(UserBase userBase);
  }
}
