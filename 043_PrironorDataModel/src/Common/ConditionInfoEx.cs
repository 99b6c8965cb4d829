/*
 * Extension that builds a user key for a ConditionInfo from its FundAccount alone.
 */
namespace Prironor.DataModel.Common
{
    public static class ConditionInfoEx
    {
        public static string GetUserKey(this ConditionInfo info)
        {
            return string.Format("{0}", info.FundAccount);
        }
    }
}
