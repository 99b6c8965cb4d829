/*
 * View model holding the header data and per-price rows of a price-volume distribution: the
 * security's name, codes, price, change and direction, plus scaling values and the list of
 * PriceVolumeItem rows. Each property keeps its value through the GetValue/SetValue pair of
 * ViewModelBase, keyed by the property expression, while MarketCode is a plain field. The
 * constructor creates an empty row collection, so PriceVolumeItems is non-null right after
 * construction.
 */
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;

namespace QUABERIX.Component.Quote
{
    public class PriceVolumeDistributionViewModel : ViewModelBase
    {
        /// <summary>
        /// 代名称
        /// </summary>
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 市场代号
        /// </summary>
        public string MarketCode;
        public string ProCode
        {
            get { return GetValue(() => ProCode); }
            set { SetValue(() => ProCode, value); }
        }
        public bool IsIndividualStock
        {
            get { return GetValue(() => IsIndividualStock); }
            set { SetValue(() => IsIndividualStock, value); }
        }
        /// <summary>
        /// 价格
        /// </summary>
        public string Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }

        /// <summary>
        /// 涨跌
        /// </summary>
        public string Change
        {
            get { return GetValue(() => Change); }
            set { SetValue(() => Change, value); }
        }

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public string ChangePct
        {
            get { return GetValue(() => ChangePct); }
            set { SetValue(() => ChangePct, value); }
        }
        public RiseDirection State
        {
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }
        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxAmount
        {
            // MaxAmount and MaxVolumeWidth are the numeric values here, beside the preformatted
            // text of Price, Change and ChangePct; this class itself does no scaling with them.
            get { return GetValue(() => MaxAmount); }
            set { SetValue(() => MaxAmount, value); }
        }

        /// <summary>
        /// 体积长度
        /// </summary>
        public double MaxVolumeWidth
        {
            get { return GetValue(() => MaxVolumeWidth); }
            set { SetValue(() => MaxVolumeWidth, value); }
        }

        public ObservableCollection<PriceVolumeItem> PriceVolumeItems
        {
            get { return GetValue(() => PriceVolumeItems); }
            set { SetValue(() => PriceVolumeItems, value); }
        }

        public PriceVolumeDistributionViewModel()
        {
            PriceVolumeItems = new ObservableCollection<PriceVolumeItem>();
        }
    }
}
