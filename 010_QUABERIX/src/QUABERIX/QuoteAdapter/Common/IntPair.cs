namespace QUABERIX.QuoteAdapter.Common
{
    /// <summary>
    /// 一对整数（如价格倍率与价格精度）
    /// </summary>
    internal class IntPair
    {
        public IntPair(int first, int second)
        {
            First = first;
            Second = second;
        }

        public int First { get; }

        public int Second { get; }
    }
}
