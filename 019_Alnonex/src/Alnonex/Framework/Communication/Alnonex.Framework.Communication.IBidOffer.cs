/*
 * Exposes bid and offer price levels, read one by level number or all as a list, with parallel
 * Int64 variants. The list getters take count by ref.
 */
namespace Alnonex.Framework.Communication
{
    using System.Collections.Generic;

    public interface IBidOffer
    {
        List<LevelInfo> GetBidOffers(ref int count);
        LevelInfo GetBidInfo(int levelNo);
        LevelInfo GetBidInfoInt64(int levelNo);
        LevelInfo GetOfferInfoInt64(int levelNo);
        List<LevelInfo> GetBidOffersInt64(ref int count);
        LevelInfo GetOfferInfo(int levelNo);

        int Levels { get; }
    }
}
