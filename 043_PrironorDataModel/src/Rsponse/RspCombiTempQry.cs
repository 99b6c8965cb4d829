namespace Prironor.DataModel.Rsponse
{
    public class RspCombiTempQry
    {
        public string ModelCode { get; set; }
    }
}
