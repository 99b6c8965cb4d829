namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 成交均价计算: fed each fill of one order once, returns the order's fill price so far.
    /// </summary>
    public interface IBusinessPriceCal
    {
        double Calculate(RspQryBusiness business);
    }
}
