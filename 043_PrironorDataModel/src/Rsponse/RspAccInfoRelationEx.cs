namespace Prironor.DataModel.Rsponse
{
    public static class RspAccInfoRelationEx
    {
        /// <summary>
        /// Same form as UserBaseEx.GetUserKey.
        /// </summary>
        public static string GetUserKey(this RspAccInfoRelation rsp)
        {
            return string.Format("{0}", rsp.FundAccount);
        }
    }
}
