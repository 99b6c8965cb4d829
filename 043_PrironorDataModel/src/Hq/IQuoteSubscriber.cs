/*
 * Lets an implementing object hold a settable QuoteSubscriber instance.
 */
namespace Prironor.DataModel.Hq
{
  public interface IQuoteSubscriber
  {
    Prironor.DataModel.Hq.QuoteSubscriber QuoteSubscriber { get; set; }
  }
}
