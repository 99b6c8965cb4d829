/*
 * Extension methods turn a hold-detail reply into string keys: one built from its exchange, open
 * date, serial, business id and direction, one from its fund account.
 */
using Prironor.DataModel.Rsponse;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Rsponse
{
    public static class RspFutuQryHoldDetailEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHoldDetailKey(this RspFutuQryHoldDetail hold)
        {
            // A null field formats as empty text, so the key still builds.
            return string.Format("ExchangeType:{0}#OpenDate:{1}#SerialNo:{2}#BusinessId:{3}#EntrustBs{4}",
                    hold.ExchangeType, hold.OpenDate, hold.SerialNo, hold.BusinessId, hold.EntrustBs);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetUserKey(this RspFutuQryHoldDetail hold)
        {
            return string.Format("UserNO:{0}", hold.FundAccount);
        }
    }
}
