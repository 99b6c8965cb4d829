/*
 * A serializable data holder that extends QuoteCode with a transaction time, a settlement field
 * and five numbered levels of paired B and S entries. Each level repeats the same eight fields per
 * side: type, quote ID, price, Yield2, amount, delivery, comment and broker. The class has no
 * logic, so callers fill and read the properties directly.
 */
using System;
using HSUCF.Log;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Serializing this type also serializes the QuoteCode part, so QuoteCode must be serializable
    /// too, or a SerializationException is thrown.
    /// </summary>
    [Serializable]
    public class BankHQCBTWDHBSnapshot : QuoteCode
    {
        /// <summary>
        /// TransTime is kept as a string, so no date format or parsing is imposed here.
        /// </summary>
        public string TransTime{ get; set;  }
	public string SettlTp{ get; set;  }
	public string B1Type{ get; set;  }
	public string S1Type{ get; set;  }
	public string B1QuoteID{ get; set;  }
	public string S1QuoteID{ get; set;  }
	/// <summary>
	/// Unset double properties read as 0 while unset string properties read as null, so a zero
	/// price or amount looks the same as one never assigned.
	/// </summary>
	public double B1Price{ get; set;  }
	public double S1Price{ get; set;  }
	public double B1Yield2{ get; set;  }
	public double S1Yield2{ get; set;  }
	public double B1Amount{ get; set;  }
	public double S1Amount{ get; set;  }
	public string B1DelivTp{ get; set;  }
	public string S1DelivTp{ get; set;  }
	public string B1Comment{ get; set;  }
	public string S1Comment{ get; set;  }
	public string B1BrokerTp{ get; set;  }
	public string S1BrokerTp{ get; set;  }
	/// <summary>
	/// Level 2 repeats level 1 with its own number in every name; the levels are separate
	/// properties, not an indexed collection.
	/// </summary>
	public string B2Type{ get; set;  }
	public string S2Type{ get; set;  }
	public string B2QuoteID{ get; set;  }
	public string S2QuoteID{ get; set;  }
	public double B2Price{ get; set;  }
	public double S2Price{ get; set;  }
	public double B2Yield2{ get; set;  }
	public double S2Yield2{ get; set;  }
	public double B2Amount{ get; set;  }
	public double S2Amount{ get; set;  }
	public string B2DelivTp{ get; set;  }
	public string S2DelivTp{ get; set;  }
	public string B2Comment{ get; set;  }
	public string S2Comment{ get; set;  }
	public string B2BrokerTp{ get; set;  }
	public string S2BrokerTp{ get; set;  }
	public string B3Type{ get; set;  }
	public string S3Type{ get; set;  }
	public string B3QuoteID{ get; set;  }
	public string S3QuoteID{ get; set;  }
	public double B3Price{ get; set;  }
	public double S3Price{ get; set;  }
	public double B3Yield2{ get; set;  }
	public double S3Yield2{ get; set;  }
	public double B3Amount{ get; set;  }
	public double S3Amount{ get; set;  }
	public string B3DelivTp{ get; set;  }
	public string S3DelivTp{ get; set;  }
	public string B3Comment{ get; set;  }
	public string S3Comment{ get; set;  }
	public string B3BrokerTp{ get; set;  }
	public string S3BrokerTp{ get; set;  }
	public string B4Type{ get; set;  }
	public string S4Type{ get; set;  }
	public string B4QuoteID{ get; set;  }
	public string S4QuoteID{ get; set;  }
	public double B4Price{ get; set;  }
	public double S4Price{ get; set;  }
	public double B4Yield2{ get; set;  }
	public double S4Yield2{ get; set;  }
	public double B4Amount{ get; set;  }
	public double S4Amount{ get; set;  }
	public string B4DelivTp{ get; set;  }
	public string S4DelivTp{ get; set;  }
	public string B4Comment{ get; set;  }
	public string S4Comment{ get; set;  }
	public string B4BrokerTp{ get; set;  }
	public string S4BrokerTp{ get; set;  }
	/// <summary>
	/// Level 5 is the last level; adding another means declaring a new set of sixteen properties by
	/// hand.
	/// </summary>
	public string B5Type{ get; set;  }
	public string S5Type{ get; set;  }
	public string B5QuoteID{ get; set;  }
	public string S5QuoteID{ get; set;  }
	public double B5Price{ get; set;  }
	public double S5Price{ get; set;  }
	public double B5Yield2{ get; set;  }
	public double S5Yield2{ get; set;  }
	public double B5Amount{ get; set;  }
	public double S5Amount{ get; set;  }
	public string B5DelivTp{ get; set;  }
	public string S5DelivTp{ get; set;  }
	public string B5Comment{ get; set;  }
	public string S5Comment{ get; set;  }
	public string B5BrokerTp{ get; set;  }
	public string S5BrokerTp{ get; set;  }
    }
}
