namespace Prironor.DataModel.Request
{
    public class ReqFutuHisjourQry
    {
    }
}
