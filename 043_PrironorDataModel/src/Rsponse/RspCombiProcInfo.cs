namespace Prironor.DataModel.Rsponse
{
    public class RspCombiProcInfo
    {
        public int BranchNo { get; set; }

        public string CombiName { get; set; }

        public string CombiNo { get; set; }

        public int EstablishDate { get; set; }

        public string ProdAccount { get; set; }

        public string ProductName { get; set; }

        public string Remark { get; set; }
    }
}
