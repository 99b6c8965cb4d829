using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using OptionsCommonLibs.Model;
using OptionsVolatilityIndex.Models;
using OxyPlot;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// 涨跌幅溢价: the premiums of an underlying's calls (rise) and puts (fall) over the strikes of its
    /// first four expiries. Redrawn every 3 seconds.
    /// </summary>
    public class RiseAndDownChartViewModel : ViewModelBase
    {
        public RefreshDataDelegate RefreshData;

        public DispatcherTimer dispatcherTimer = new DispatcherTimer();

        public List<double> currentRiseStrikePriceList = new List<double>();

        public List<double> currentDownStrikePriceList = new List<double>();

        public ObservableCollection<OptionModel> OptionModels
        {
            get { return GetValue(() => OptionModels); }
            set { SetValue(() => OptionModels, value); }
        }

        /// <summary>
        /// Position in OptionModels of the underlying drawn.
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

        public RiseAndDownChartViewModel()
        {
            StackPanelDataValueModelRise = new StackPanelDataValueModel();
            StackPanelDataValueModelDown = new StackPanelDataValueModel();
            barModel = VolatilityData.NewChart();
            downBarModel = VolatilityData.NewChart();
            OptionModels = VolatilityData.LoadOptionModels();
            UpdateTwoBarModels(currentIndex);
            dispatcherTimer.Interval = TimeSpan.FromSeconds(3);
            dispatcherTimer.Tick += (sender, e) => UpdateTwoBarModels(currentIndex);
            dispatcherTimer.Start();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(currentIndex))
            {
                UpdateTwoBarModels(currentIndex);
            }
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
