using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response.Cmd
{
}
