/*
 * Wraps a CH5IBidOffer source and exposes its price levels as LevelInfo objects, passing each
 * level query straight to the source and turning a null result into null. The two list methods cap
 * the requested depth at the source's level count and build one list of offers followed by bids:
 * one uses the standard level queries, the other the Int64 ones.
 */
using System.Collections.Generic;
using Alnonex.Framework.Communication;
using h5apiCharp;
namespace BidOffers
{
    /// <summary>
    /// 五档行情信息
    /// </summary>
	internal class BidOfferAdapter : IBidOffer
    {
		/// <summary>
		/// Set once in the constructor and used by every member, so it must be non-null before any
		/// member is called.
		/// </summary>
		private CH5IBidOffer bidOffer;

		/// <summary>
		///  五档行情信息
		/// </summary>
        /// <param name="source">母体结构</param>
		internal BidOfferAdapter( CH5IBidOffer source )
		{
			bidOffer = source;
		}

		/// <summary>
		/// 档位数目
		/// </summary>
		/// <value>档位数目</value>
        public int Levels
        {
            get { return bidOffer.GetLevels(); }
        }

		/// <summary>
		/// 查询买档位
		/// </summary>
		/// <param name="level">档位，从0开始，0为一档，1为二档，依次类推</param>
		/// <returns>档位信息</returns>
		public LevelInfo GetBidInfo( int level )
		{
			CH5LevelInfo info = bidOffer.GetBidInfo( level );
			// A missing level comes back as null rather than as an empty LevelInfo, so callers
			// must check for null.
			return info == null ? null : new LevelInfo( info );
		}

		/// <summary>
		/// 查询卖档位
		/// </summary>
		/// <param name="level">档位，从0开始，0为一档，1为二档，依次类推</param>
		/// <returns>档位信息</returns>
		public LevelInfo GetOfferInfo( int level )
		{
			CH5LevelInfo info = bidOffer.GetOfferInfo( level );
			return info == null ? null : new LevelInfo( info );
		}

		/// <summary>
		/// 取得买卖档位信息,依次取卖一卖二,...,买一买二
		/// </summary>
		/// <param name="count">所取档位</param>
		/// <returns>档位信息集合</returns>
		public List<LevelInfo> GetBidOffers( ref int count )
		{
			// A positive count is capped at Levels, and zero or a negative count means all levels;
			// with Levels 5, a count of 8 or 0 becomes 5. The result is written back through ref.
			if ( count > 0 )
				count = count > Levels ? Levels : count;
			else
				count = Levels;
			List<LevelInfo> result = new List<LevelInfo>( count * 2 );
			for ( int i = 0, j = 0; i < count; i++ )
				result.Insert( 0, GetOfferInfo( j++ ) );
			for ( int i = 0, j = 0; i < count; i++ )
				result.Add( GetBidInfo( j++ ) );
			return result;
		}
        /// <summary>
        /// 查询买档位
        /// </summary>
        /// <param name="level">档位，从0开始，0为一档，1为二档，依次类推</param>
        /// <returns>档位信息</returns>
        public LevelInfo GetBidInfoInt64(int level)
        {
            CH5LevelInfoInt64 info = bidOffer.GetBidInfoInt64(level);
            return info == null ? null : new LevelInfo(info);
        }

        /// <summary>
        /// 查询卖档位
        /// </summary>
        /// <param name="level">档位，从0开始，0为一档，1为二档，依次类推</param>
        /// <returns>档位信息</returns>
        public LevelInfo GetOfferInfoInt64(int level)
        {
            CH5LevelInfoInt64 info = bidOffer.GetOfferInfoInt64(level);
            return info == null ? null : new LevelInfo(info);
        }

        /// <summary>
        /// 取得买卖档位信息,依次取卖一卖二,...,买一买二
        /// </summary>
        /// <param name="count">所取档位</param>
        /// <returns>档位信息集合</returns>
        public List<LevelInfo> GetBidOffersInt64(ref int count)
        {
            // Same capping and layout as GetBidOffers, built from the Int64 queries.
            if (count > 0)
                count = count > Levels ? Levels : count;
            else
                count = Levels;
            List<LevelInfo> result = new List<LevelInfo>(count * 2);
            for (int i = 0, j = 0; i < count; i++)
                result.Insert(0, GetOfferInfoInt64(j++));
            for (int i = 0, j = 0; i < count; i++)
                result.Add(GetBidInfoInt64(j++));
            return result;
        }
    }
}
