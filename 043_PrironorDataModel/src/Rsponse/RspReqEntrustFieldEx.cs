/*
 * Keys a product by its fund account; a null account gives an empty string.
 */
namespace Prironor.DataModel.Rsponse
{ 
    public static class RspReqEntrustFieldEx
    {
        public static string GetUserKey(this RspProduct rsp)
        {
            return string.Format("{0}",rsp.FundAccount);
        }
    }
}
