namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Quote (market-maker) and option-offset requests of the native API.
    /// </summary>
    public partial class CCLRHSInsTraderApi
    {
        public int ReqQuoteInsert(TALBERIAInsReqQuoteInsertField pQuoteInsert, int nRequestID)
        {
            return Request(Slot.ReqQuoteInsert, pQuoteInsert, nRequestID);
        }

        public int ReqQuoteAction(TALBERIAInsReqQuoteActionField pQuoteAction, int nRequestID)
        {
            return Request(Slot.ReqQuoteAction, pQuoteAction, nRequestID);
        }

        public int ReqOptOffsetSet(TALBERIAInsReqOptOffsetSetField pOptOffsetSet, int nRequestID)
        {
            return Request(Slot.ReqOptOffsetSet, pOptOffsetSet, nRequestID);
        }

        public int ReqOptOffsetAction(TALBERIAInsReqOptOffsetActionField pOptOffsetAction, int nRequestID)
        {
            return Request(Slot.ReqOptOffsetAction, pOptOffsetAction, nRequestID);
        }

        public int ReqQryQuoteEx(TALBERIAInsReqQryQuoteExField pQryQuoteEx, int nRequestID)
        {
            return Request(Slot.ReqQryQuoteEx, pQryQuoteEx, nRequestID);
        }

        public int ReqQryOptOffsetSerial(TALBERIAInsReqQryOptOffsetSerialField pQryOptOffsetSerial, int nRequestID)
        {
            return Request(Slot.ReqQryOptOffsetSerial, pQryOptOffsetSerial, nRequestID);
        }

        public int ReqQryOptOffsetResult(TALBERIAInsReqQryOptOffsetResultField pQryOptOffsetResult, int nRequestID)
        {
            return Request(Slot.ReqQryOptOffsetResult, pQryOptOffsetResult, nRequestID);
        }
    }
}
