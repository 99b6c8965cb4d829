
/*
 * Request object carrying only a RequestID, which stays zero unless set.
 */
namespace Prironor.DataModel.Request
{
    public  class ReqQryFundTransField
    {
      
			public int RequestID { get; set; }
		
    }
}
