/*
 * Three states valued 0, 1 and 2; default is Wait.
 */
namespace Prironor.DataModel.KLines
{
    /// <summary>
    /// 方法状态
    /// </summary>
    public enum CmdState
    {
        Wait,
        ExeIng,
        End
    }
}
