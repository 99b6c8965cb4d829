/*
 * Gives K-lines by type, direction and offset, one by index, or all as a list. The number
 * parameter is passed by ref.
 */
namespace Alnonex.Framework.Communication
{
    using System.Collections.Generic;

    public interface IKInfo
    {
        Kline GetKLine(KType KType, int deriction, int offset, ref int number);
        Kline GetKLineByIndex(int index);

        List<Kline> GetKLines(ref int number);
    }
}
