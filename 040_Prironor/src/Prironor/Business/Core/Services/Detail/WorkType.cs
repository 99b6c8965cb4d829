/*
 * Defines three work kinds with explicit integer values zero through two.
 */
namespace Prironor.Business.Core.Services.Detail
{
    public enum WorkType
    {
        Action = 0,
        Notice = 1,
        Ready = 2
    }
}
