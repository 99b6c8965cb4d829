using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonDataInterfaceCenter;
using OptionsCommonLibs;
using OptionsCommonLibs.Model;
using OptionsVolatilityIndex.Models;
using OxyPlot;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// 波动率指数 page: the volatility indexes (setting VolatilityIndexCodes, "code:name" joined by
    /// ';'), the smiles of SmileChartViewModel and the rise and fall premiums of RiseAndDownChartViewModel.
    /// </summary>
    public class VolatilityChartViewModel : SmileChartViewModel
    {
        /// <summary>
        /// Codes of the volatility indexes, in the order of the list.
        /// </summary>
        public List<string> codeList = new List<string>();

        public List<double> currentRiseStrikePriceList = new List<double>();

        public List<double> currentDownStrikePriceList = new List<double>();

        protected override string PageId
        {
            get { return "VolatilityChartViewModel"; }
        }

        public ObservableCollection<VolatilityIndelModel> VolatilityIndelModels
        {
            get { return GetValue(() => VolatilityIndelModels); }
            set { SetValue(() => VolatilityIndelModels, value); }
        }

        /// <summary>
        /// Position in OptionModels of the underlying of the premium charts.
        /// </summary>
        public int currentIndex
        {
            get { return GetValue(() => currentIndex); }
            set { SetValue(() => currentIndex, value); }
        }

        public PlotModel barModel
        {
            get { return GetValue(() => barModel); }
            private set { SetValue(() => barModel, value); }
        }

        public PlotModel downBarModel
        {
            get { return GetValue(() => downBarModel); }
            private set { SetValue(() => downBarModel, value); }
        }

        public StackPanelDataValueModel StackPanelDataValueModelRise
        {
            get { return GetValue(() => StackPanelDataValueModelRise); }
            set { SetValue(() => StackPanelDataValueModelRise, value); }
        }

        public StackPanelDataValueModel StackPanelDataValueModelDown
        {
            get { return GetValue(() => StackPanelDataValueModelDown); }
            set { SetValue(() => StackPanelDataValueModelDown, value); }
        }

        public VolatilityChartViewModel()
        {
            StackPanelDataValueModelRise = new StackPanelDataValueModel();
            StackPanelDataValueModelDown = new StackPanelDataValueModel();
            barModel = VolatilityData.NewChart();
            downBarModel = VolatilityData.NewChart();
            VolatilityIndelModels = new ObservableCollection<VolatilityIndelModel>();
            foreach (string item in CommonFields.ReadConfig("VolatilityIndexCodes").Split(';').Where(s => s.Trim().Length > 0))
            {
                string[] parts = item.Split(':');
                var index = new VolatilityIndelModel { IndexCode = parts[0].Trim(), IndexName = parts.Length > 1 ? parts[1].Trim() : parts[0].Trim() };
                VolatilityIndelModels.Add(index);
                codeList.Add(index.IndexCode);
            }
            UpdateTwoBarModels(currentIndex);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(currentIndex))
            {
                UpdateTwoBarModels(currentIndex);
            }
        }

        protected override void Refresh()
        {
            base.Refresh();
            UpdateTwoBarModels(currentIndex);
        }

        /// <summary>
        /// Draws the premiums of the underlying at that position of OptionModels.
        /// </summary>
        public void UpdateTwoBarModels(int index)
        {
            if (barModel == null || OptionModels == null || index < 0 || index >= OptionModels.Count)
            {
                return;
            }
            VolatilityData.UpdatePremiums(OptionModels[index].OptionSimpleName, barModel, downBarModel,
                StackPanelDataValueModelRise, StackPanelDataValueModelDown, currentRiseStrikePriceList, currentDownStrikePriceList);
            RefreshData?.Invoke((int)TabType.RiseAndDownInitRealData);
        }
    }
}
