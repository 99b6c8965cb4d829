
/*
 * Holds settable query parameters such as the fund and futures accounts, ExchangeType, Code,
 * EntrustBs, RequestNum and PositionStr. With no constructor, unset ints are 0, strings null and
 * chars '\0'.
 */
namespace Prironor.DataModel.Request
{
    public  class ReqQryHoldDetail
    {
      
			public int RequestID { get; set; }
		

		
			public string FundAccount { get; set; }
		

		
			public string ExchangeType { get; set; }
		

		
			public string Code { get; set; }
		
				public char EntrustBs { get; set; }
		

		
			public int RequestNum { get; set; }
		

		
			public string PositionStr { get; set; }
		

		
			public string FuturesAccount { get; set; }
		
				public char FutuProductType { get; set; }
		
    }
}
