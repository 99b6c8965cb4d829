/*
 * An empty response class that declares no fields, properties or methods.
 */
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class RspTDLine
    {
    }
}
