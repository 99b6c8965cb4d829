/*
 * Carries one product's code with its buy price and bid volume list and its sell price and offer
 * volume list, all set together by the constructor. Each property reads and writes through the
 * inherited GetValue and SetValue, passing a lambda that names the property itself.
 */
using HSUCF.WPF.Core;
using System.Collections.Generic;
namespace QUABERIX.Component.QuoteEx
{
    public class HightLightParamModel:ViewModelBase
    {
        /// <summary>
        /// Arguments go straight to the matching properties in parameter order, and none is
        /// checked, so a null list or code passes through unchanged.
        /// </summary>
        public HightLightParamModel(decimal buyPrice,List<uint> bidList,decimal sellPrice,List<uint> offerList,string prodCode)
        {
            this.BuyPrice = buyPrice;
            this.BidVolumnList = bidList;
            this.SellPrice = sellPrice;
            this.OfferVolumnList = offerList;
            this.ProdCode = prodCode;
        }
        public decimal BuyPrice { get { return GetValue(() => this.BuyPrice); }
            set { SetValue(() => this.BuyPrice, value); }
        }
        public List<uint> BidVolumnList { get { return GetValue(() => this.BidVolumnList); }
            set { SetValue(() => this.BidVolumnList, value); }
        }
        public decimal SellPrice { get { return GetValue(() => this.SellPrice); }
            set { SetValue(() => this.SellPrice, value); }
        }
        public List<uint> OfferVolumnList { get { return GetValue(() => this.OfferVolumnList); }
            set { SetValue(() => this.OfferVolumnList, value); }
        }
        public string ProdCode { get { return GetValue(() => this.ProdCode); }
            set { SetValue(() => this.ProdCode, value); }
        }
    }
}
