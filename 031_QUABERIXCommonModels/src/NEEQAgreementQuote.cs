/*
 * Groups a timestamped answer with a list of agreement records, each holding price, volume, deal
 * number, time, status and side as plain properties.
 */
using System;
using System.Collections.Generic;




namespace QUABERIX.Common.Models
{
    [Serializable]
    public class NEEQAgreementQuote
    {
        public int Timestamp { get; set; }

        public int AnsType { get; set; }

        /// <summary>
        /// Nothing ties this count to NEEQAgreements.Count, so the two can differ.
        /// </summary>
        public int AgreementCount { get; set; }

        public List<NEEQAgreement> NEEQAgreements { get; set; }
    }

    public class NEEQAgreement
    {
        public decimal OrderPrice { get; set; }

        public Int64 OrderVolume { get; set; }

        public Int32 DealNO { get; set; }

        public Int32 OrderTime { get; set; }

        public Int32 Status { get; set; }

        public Int32 SellSide { get; set; }

        public String JYDY { get; set; }

        public sbyte Reserved { get; set; }

    }

}
