using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 简版买卖盘：只显示卖一、买一一档，单击价格发出 QuaberixQuotePriceClicked
    /// </summary>
    public class QuaberixQuoteSimpleBidOffer : QuaberixQuoteBidOffer
    {
        static QuaberixQuoteSimpleBidOffer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSimpleBidOffer), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSimpleBidOffer)));
            BidOfferNumTypeProperty.OverrideMetadata(typeof(QuaberixQuoteSimpleBidOffer), new UIPropertyMetadata(QuaberixQuoteBidOfferType.One));
        }
    }
}
