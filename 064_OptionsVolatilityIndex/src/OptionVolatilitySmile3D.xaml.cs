/*
 * Code-behind for a WPF plugin that shows a 3D option volatility smile and passes the same data to
 * a separate maximized window. The constructor subscribes to the shared event aggregator, creates
 * one view model as the DataContext and leaves building the maximized window to the Loaded event.
 * Button handlers always write selection codes into public view model fields first and then call
 * its refresh methods, OnCallIndexChanged for the strike-price chart and OnCallIndexChangedDelta
 * for the delta chart. A left click opens or re-reveals the maximized window built at load time.
 */
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CSRedis;
using HelixToolkit.Wpf;
using RedisDBAccess;
using CommonDataInterfaceCenter;

namespace OptionsVolatilityIndex
{
    public partial class OptionVolatilitySmile3D : PluginBase
    {

        private OptionVolatilitySmile3DViewModel optionVolatilitySmile3DViewModel;
        /// <summary>
        /// Static, so every instance of this control subscribes under the same aggregator key.
        /// </summary>
        private static readonly string currentHandleId = "OptionVolatilitySmile3D";
        public OptionVolatilitySmile3D()
        {
            this.InitializeComponent();

			HSUCF.WPF.Core.UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            optionVolatilitySmile3DViewModel = new OptionVolatilitySmile3DViewModel();
            this.DataContext = optionVolatilitySmile3DViewModel;
            this.Loaded += OptionVolatilitySmile3D_Loaded;
        }

        /// <summary>
        /// Becomes true after the first Show call on the maximized window; later clicks only change
        /// its Visibility.
        /// </summary>
        bool isShowOptionVolatilitySmile3DMax;
        OptionVolatilitySmile3DMax optionVolatilitySmile3DMax;
        private void OptionVolatilitySmile3D_Loaded(object sender, RoutedEventArgs e)
        {
            // The maximized window is built only once per control instance, even if Loaded is
            // raised again. Until the first Loaded it stays null, and clicks on the left area do
            // nothing.
            if (optionVolatilitySmile3DMax == null)
            {
                // Bundles the view model's time, option, date, strike-price and option-code
                // collections under fixed string keys for the maximized window's constructor.
                Dictionary<string, Object> value = new Dictionary<string, Object>();
                value.Add("TimeModels",optionVolatilitySmile3DViewModel.TimeModels);
                value.Add("OptionModels", optionVolatilitySmile3DViewModel.OptionModels);
                value.Add("optionDateDictionary", optionVolatilitySmile3DViewModel.optionDateDictionary);
                value.Add("allOptionDictionary", optionVolatilitySmile3DViewModel.allOptionDictionary);
                value.Add("allStrikePriceDic", optionVolatilitySmile3DViewModel.allStrikePriceDic);
                value.Add("allOptionCodeDictionary", optionVolatilitySmile3DViewModel.allOptionCodeDictionary);
                optionVolatilitySmile3DMax = new OptionVolatilitySmile3DMax(value);
            }
          
        }

        /// <summary>
        /// Selects calls by putting code 1 into both callOrPut and callOrPutDelta. It then runs
        /// both the strike-price and the delta refresh, so the two charts stay on the same side.
        /// </summary>
        private void HsRadioButtonCall_Click(object sender, RoutedEventArgs e)
        {
            if (optionVolatilitySmile3DViewModel != null)
            {
                optionVolatilitySmile3DViewModel.callOrPut = 1;
                optionVolatilitySmile3DViewModel.OnCallIndexChanged();

                optionVolatilitySmile3DViewModel.callOrPutDelta = 1;
                optionVolatilitySmile3DViewModel.OnCallIndexChangedDelta();
            }


        }

        /// <summary>
        /// Mirror of the call handler, using code 2 for puts.
        /// </summary>
        private void HsRadioButtonPut_Click(object sender, RoutedEventArgs e)
        {
            if (optionVolatilitySmile3DViewModel != null)
            {
                optionVolatilitySmile3DViewModel.callOrPut = 2;
                optionVolatilitySmile3DViewModel.OnCallIndexChanged();

                optionVolatilitySmile3DViewModel.callOrPutDelta = 2;
                optionVolatilitySmile3DViewModel.OnCallIndexChangedDelta();
            }


        }

        /// <summary>
        /// Shows the strike-price panel and grid, hides the delta grid and refreshes the
        /// strike-price chart with chartType 1.
        /// </summary>
        private void StrikePrice_Click(object sender, RoutedEventArgs e)
        {
            WrapPanelStrikePrice.Visibility = System.Windows.Visibility.Visible;
            GridStrikePrice.Visibility = System.Windows.Visibility.Visible;
            GridDelta.Visibility = System.Windows.Visibility.Hidden;
            if (optionVolatilitySmile3DViewModel != null)
            {
                optionVolatilitySmile3DViewModel.chartType = 1;
                optionVolatilitySmile3DViewModel.OnCallIndexChanged();
            }

        }

        /// <summary>
        /// Switches to the delta view. It hides the strike-price panel and grid, shows the delta
        /// grid and runs the delta refresh rather than the strike-price one.
        /// </summary>
        private void Delta_Click(object sender, RoutedEventArgs e)
        {
            if (optionVolatilitySmile3DViewModel.callOrPut == 0)
            {
                //期权的时候默认为call
                HsRadioButton1.IsChecked = true;
            }

            WrapPanelStrikePrice.Visibility = System.Windows.Visibility.Hidden;
            GridStrikePrice.Visibility = System.Windows.Visibility.Hidden;
            GridDelta.Visibility = System.Windows.Visibility.Visible;
            if (optionVolatilitySmile3DViewModel != null)
            {
                optionVolatilitySmile3DViewModel.chartType = 1;
                optionVolatilitySmile3DViewModel.OnCallIndexChangedDelta();
            }
        }

        #region  最大化

        /// <summary>
        /// Calls Show only on the first click. A window that was later hidden is made visible again
        /// and restarted via startTimer, and focus moves to the window whenever it exists.
        /// </summary>
        private void Left_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {


            if (optionVolatilitySmile3DViewModel == null)
            {
                return;
            }
            if (optionVolatilitySmile3DMax != null)
            {
                if (!isShowOptionVolatilitySmile3DMax)
                {
                    optionVolatilitySmile3DMax.Show();
                    isShowOptionVolatilitySmile3DMax = true;
                }

                if (optionVolatilitySmile3DMax.Visibility == System.Windows.Visibility.Hidden)
                {
                    optionVolatilitySmile3DMax.Visibility = System.Windows.Visibility.Visible;
                    optionVolatilitySmile3DMax.startTimer();
                }


                optionVolatilitySmile3DMax.Focus();
            }


        }
        
     

        #endregion

        /// <summary>
        /// Code 0 selects calls and puts together. Only callOrPut changes and only the strike-price
        /// refresh runs, so callOrPutDelta keeps its previous value.
        /// </summary>
        private void HsRadioButtonCallAndPut_Click(object sender, RoutedEventArgs e)
        {
            if(optionVolatilitySmile3DViewModel != null){
                 optionVolatilitySmile3DViewModel.callOrPut = 0;
                 optionVolatilitySmile3DViewModel.OnCallIndexChanged();
            }
          
        }

    }
}
