/*
 * Adds option fields to the inherited quote code: call/put flag, underlying, implied volatilities,
 * several price figures and the Greeks, with no calculation done here.
 */
namespace QUABERIX.Common.Models
{
    public class OptionIndexSnapshot : QuoteCode
    {
        /// <summary>
        /// Volatilities and Greeks start as NaN to mark a value not yet set, distinct from a real
        /// zero; every comparison with NaN is false, so test with double.IsNaN. TheoreticPrice,
        /// TimePrice, Premium and InnerPrice are not set here and start at 0.
        /// </summary>
        public OptionIndexSnapshot()
        {
            TheoreticalIV = double.NaN;
            BidIV = double.NaN;
            AskIV = double.NaN;
            LastIV = double.NaN;
            Theta = double.NaN;
            Gamma = double.NaN;
            Vega = double.NaN;
            Rho = double.NaN;
            MidIV = double.NaN;
            New_MidIV = double.NaN;
            Delta = double.NaN;
        }

        public string CallPut { get; set; }

        public string Underlying { get; set; }

        public double MidIV { get; set; }

        public double New_MidIV { get; set; }

        public double TheoreticalIV { get; set; }

        public double TheoreticPrice { get; set; }

        public double TimePrice { get; set; }

        public double Premium { get; set; }

        public double InnerPrice { get; set; }

        public double AskIV { get; set; }

        public double BidIV { get; set; }

        public double LastIV { get; set; }

        public double Theta { get; set; }

        public double Rho { get; set; }

        public double Vega { get; set; }

        public double Gamma { get; set; }

        public double Delta { get; set; }
    }
}
