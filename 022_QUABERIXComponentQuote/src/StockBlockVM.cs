/*
 * Holds one block row of the stock block dialog: its code, name and HqTypeCode, which identify it
 * against published snapshots, plus the gain text and the brush that colours it. Values are stored
 * through ViewModelBase's GetValue and SetValue.
 */
using System.Linq.Expressions;
using System.Windows.Media;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    class StockBlockVM : ViewModelBase
    {
        public string BlockCode
        {
            get { return GetValue(() => BlockCode); }
            set { SetValue(() => BlockCode, value); }
        }

        public string BlockName
        {
            get { return GetValue(() => BlockName); }
            set { SetValue(() => BlockName, value); }
        }

        /// <summary>
        /// StockBlockDialog sets this to text such as "+1.23%" or "-0.50%", or to "--" when there
        /// is no change or no data yet.
        /// </summary>
        public string Gains
        {
            get { return GetValue(() => Gains); }
            set { SetValue(() => Gains, value); }
        }

        public Brush GainsForeground
        {
            get { return GetValue(() => GainsForeground); }
            set { SetValue(() => GainsForeground, value); }
        }

        public string HqTypeCode
        {
            get { return GetValue(() => HqTypeCode); }
            set { SetValue(() => HqTypeCode, value); }
        }
    }
}
