/*
 * Holds three distinct int constants, 1 to 3, copied into callers at compile time.
 */
namespace OptionsTradingInfo
{
    public class DealTypeEnum
    {
        public const int DealDetail = 1;
        public const int DealByOption = 2;
        public const int DealByEntrust = 3;
    }
}
