/*
 * Maps a SubscribeType to the API's SubAction: Over, Add and Cancel map to their own actions.
 */
using QUABERIX.Common.Models;
using Alnonex.Framework.Communication;

namespace QUABERIX.QuoteAdapter.H5ApiImpl.Common
{
    /// <summary>
    /// 帮助类，将订阅类型转换为SubAction
    /// </summary>
    public static class ApiSubTypeHelper
    {
        /// <summary>
        /// 帮助方法，将 SubscribeType 转换为 SubAction
        /// </summary>
        public static SubAction ToSubAction(SubscribeType subType)
        {
            switch (subType)
            {
                case SubscribeType.Over:
                    return SubAction.SUB_OVER;
                case SubscribeType.Add:
                    return SubAction.SUB_ADD;
                case SubscribeType.Cancel:
                    return SubAction.SUB_CANCEL;
                // Any other value becomes SUB_ADD, so an unrecognized type subscribes rather than
                // cancels.
                default:
                    return SubAction.SUB_ADD;
            }
        }
    }
}
