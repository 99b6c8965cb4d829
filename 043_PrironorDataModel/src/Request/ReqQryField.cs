
/*
 * Holds the settable parameters of one query request, covering accounts, instruments, entrust and
 * order numbers, flags and position fields. A new instance starts with QueryDirection at '0' and
 * every other member at its type default. CopyNew clones a filled-in instance so that a caller can
 * change a few fields for another request.
 */
namespace Prironor.DataModel.Request
{
    public  class ReqQryField
    {
        public string TraderId { get; set; }

        public string TradeUnit { get; set; }

        public string ExchangeType { get; set; }

        public string Code { get; set; }

        public string MoneyType { get; set; }

       
      
				public QueryType QueryType { get; set; }

		
			public string PositionStr { get; set; }
		

		
			public int RequestNum { get; set; }
		

		
			public int OrderNo { get; set; }
		

		
				public char FutuProductType { get; set; }
		
				public char QueryMode { get; set; }
		
				public char HedgeFlag { get; set; }
		
				public char EntrustBs { get; set; }
		
			public string EnEntrustStatus { get; set; }
		

		
			public int EntrustNo { get; set; }
		
				public char EntrustType { get; set; }
		
			public string ArbitCode { get; set; }
		
				public char WeaveType { get; set; }
		
			public int InitDate { get; set; }
		
			public int RequestID { get; set; }
		
			public string PtinvestAccount { get; set; }
		
			public int SerialNo { get; set; }
		
				public char EtfFlag { get; set; }
		

		
			public int DirectNo { get; set; }
		

		
			public string EnPtEntrustProp { get; set; }
		
				public char OfFlag { get; set; }
		
				public char RetransType { get; set; }
		
			public string CombiNo { get; set; }
		

		
			public int BusinessSerialNo { get; set; }
		

		
			public int ReportNo { get; set; }
		

		
			public string OrderId { get; set; }
		

		
			public string OrigOrderId { get; set; }
		

		
			public string EnExchangeType { get; set; }
		
				public char QueryDirection { get; set; }
		
			public int ActionIn { get; set; }
		

		
			public int LocateEntrustNo { get; set; }
		

		
			public string EnEntrustProp { get; set; }
		

        /// <summary>
        /// Only QueryDirection gets a value here, and that value is the character '0'. Every other
        /// char member starts as '\0', not '0', so a caller must set each flag it needs.
        /// </summary>
        public ReqQryField()
        {
            QueryDirection = '0';
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: strings are shared but immutable, so setting a
        /// property on the copy leaves the source unchanged.
        /// </summary>
        public ReqQryField CopyNew()
        {
            return (ReqQryField)MemberwiseClone();
        }
    }
}
