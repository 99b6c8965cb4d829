/*
 * Presents a CH5IStockRealTimeInfo through IStockRealTimeInfo. The code properties read through on
 * each access. Each Get method builds its adapter on the first call that finds data and caches it,
 * so later calls return that same adapter.
 */
using BidOffers;
using h5apiCharp;
using Alnonex.Framework.Communication;
using QuoteAdapters;
using QuoteAdapters2;

namespace StockRealTimeAdapters
{
	internal class StockRealTimeInfoAdapter : IStockRealTimeInfo
	{
		/// <summary>
		/// Each quote field below stays null until its Get method first receives non-null data.
		/// </summary>
		private CH5IStockRealTimeInfo _info;
		private IBidOffer _bidOffer;
		private ISimpleQuote _simpleQuote;
        private IGSQDBJQuote _gsqdbjQuote;
        private IHKVCMStockQuote _hkVCMQuote;
        private IHKCASStockQuote _hkCASQuote;
        private IHKPOSStockQuote _hkPOSQuote;

		internal StockRealTimeInfoAdapter(CH5IStockRealTimeInfo info)
		{
			_info = info;
		}

		public int MarketType
		{
			get { return _info.GetMarketType(); }
		}

		public int CodeType
		{
			get { return _info.GetCodeType(); }
		}

		public string StockCode
		{
			get { return _info.GetCode(); }
		}

		/// <summary>
		/// When the wrapped object returns null, nothing is cached, null is returned, and the next
		/// call asks again.
		/// </summary>
		public ISimpleQuote GetSimpleQuoteInfo()
		{
			if (_simpleQuote == null)
			{
				var simpleQuote = _info.GetSimpleQuoteInfo();
				if (simpleQuote != null)
				{
					_simpleQuote = new SimpleQuoteAdapter(simpleQuote);
				}
			}

			return _simpleQuote;
		}

		public IBidOffer GetBidOffer()
		{
			if (_bidOffer == null)
			{
				var bidOffer = _info.GetBidOffer();
				if (bidOffer != null)
				{
					_bidOffer = new BidOfferAdapter(bidOffer);
				}
			}
			return _bidOffer;
		}

        public IGSQDBJQuote GetGSQDBJQuoteInfo()
        {
            if(_gsqdbjQuote == null)
            {
                // The source is the cached GSDBJ NAP quote from the wrapped object, wrapped in a
                // StockQuoteAdapter.
                var gsqdbjInfo = _info.GetGsdbjNapHqCache();
                if (gsqdbjInfo != null)
                {
                    _gsqdbjQuote = new StockQuoteAdapter(gsqdbjInfo);
                }
            }

            return _gsqdbjQuote;
        }

        public IHKVCMStockQuote GetHKVCMStockQuote()
        {
            if(_hkVCMQuote == null)
            {
                // This and the two methods that follow read the three breaker records separately
                // (VCM, CAS and POS), each with its own cache field.
                var vcminfo = _info.GetBreakerVCM();
                if(vcminfo != null)
                {
                    _hkVCMQuote = new HKVCMStockQuote(vcminfo);
                }
            }
            return _hkVCMQuote;
        }

        public IHKCASStockQuote GetHKCASStockQuote()
        {
            if ( _hkCASQuote == null)
            {
                var casInfo = _info.GetBreakerCAS();
                if (casInfo!=null)
                {
                    _hkCASQuote = new HKCASStockQuote(casInfo);
                }
            }
            return _hkCASQuote;
        }

        public IHKPOSStockQuote GetHKPOSStockQuote()
        {
            if(_hkPOSQuote == null)
            {
                var posinfo = _info.GetBreakerPOS();
                if(posinfo != null)
                {
                    _hkPOSQuote = new HKPOSStockQuote(posinfo);
                }
            }

            return _hkPOSQuote;
        }
	}
}
