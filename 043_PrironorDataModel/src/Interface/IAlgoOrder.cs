/*
 * Plug-in contract for an algorithmic order. It exposes a group, a name, a WPF UserControl for
 * configuration and a server-support flag. It takes a quote snapshot and a buy/sell direction
 * char, and submits a generic request with an optional user.
 */
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.DataModel.Interface
{
  public interface IAlgoOrder
  {
    string Group { get; }

    string Name { get; }

    UserControl Config { get; }

    bool IsSupportServer { get; }

    void Reset();

    bool Entrust<T>(T req, UserBase user = null);

    void SetHQ(RspQryHQSnapshot hq);

    void SetDirection(char entrustBs);
  }
}
