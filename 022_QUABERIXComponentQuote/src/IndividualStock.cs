/*
 * Holds one stock's product code, display code, name, market code and Mic as view-model
 * properties. Each property is read and written through the base class's expression-keyed GetValue
 * and SetValue rather than through a backing field.
 */
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    public class IndividualStock : ViewModelBase
    {
        public string ProdCode
        {
            get { return GetValue<string>(() => ProdCode); }
            set { SetValue<string>(() => ProdCode, value); }
        }

        public string DisplayProdCode
        {
            get
            {
                return GetValue<string>(() => DisplayProdCode);
            }
            set
            {
                SetValue<string>(() => DisplayProdCode, value);
            }
        }

        public string Name
        {
            get { return GetValue<string>(() => Name); }
            set { SetValue<string>(() => Name, value); }
        }
        public string MarketCode
        {
            get { return GetValue<string>(() => MarketCode); }
            set { SetValue<string>(() => MarketCode, value); }
        }
        public string Mic
        {
            get { return GetValue<string>(() => Mic); }
            set { SetValue<string>(() => Mic, value); }
        }

        /// <summary>
        /// Every argument is assigned through the property setters, so each value goes through
        /// SetValue. The parameter order puts displayProdCode last, not next to prodCode.
        /// </summary>
        public IndividualStock(string prodCode, string name, string marketCode, string mic, string displayProdCode)
        {
            ProdCode = prodCode;
            Name = name;
            MarketCode = marketCode;
            Mic = mic;
            DisplayProdCode = displayProdCode;
        }
    }
}
