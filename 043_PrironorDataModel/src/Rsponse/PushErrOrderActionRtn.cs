namespace Prironor.DataModel.Rsponse
{
    public class PushErrOrderActionRtn
    {
    }
}
