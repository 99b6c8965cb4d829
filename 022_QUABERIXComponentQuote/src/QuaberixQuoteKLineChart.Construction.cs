using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Engine.QFormula;
using ModulusFE;
using ModulusFE.Indicators;

namespace QUABERIX.Component.Quote
{
	/// <summary>
	/// 蜡烛图控件
	/// </summary>
	public partial class QuaberixQuoteKLineChart : ComponentBase,
		IHandle<ThemeChangedMessage>, IHandle<QFormulaMessage>, IHandle<MenuChangeMessage>,
		IHandle<DeleteQFormulaMessage>, IHandle<ZoomLevelMessage>, ISupportPersist, IDisposable, ITradeMarkerDisplayChart
	{
		public QuaberixQuoteKLineChart()
		{
			// Set before anything else, so the chart is already using the QFormula engine when
			// indicators arrive from messages; the engine is created with the first chart.
			StockChartProperties.UseQFormulaEngine = true;
			StockChartHelper.InitQFormulaEngine(true);

			QuaberixContext.QuoteAdapter.OnPublished += App_QuoteDataReceived;
			QuaberixContext.QuoteAdapter.OnMarketInitialized += App_MarketInfoReceived;
			QuaberixContext.QuoteAdapter.OnConnected += OnCoreSessionChanged;
			QuaberixContext.QuoteAdapter.OnServerStatusChanged += OnSessionChanged;
			// Subscribes this instance to the message types in the IHandle<> list on the class.
			UcfContext.EventAggregator.Subscribe(this);

			Loaded += QuaberixQuoteKLineChart_Loaded;
			IsVisibleChanged += HandleIsVisibleChanged;

			HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87406), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87450), this, new RegisterKeyCommand(Handle1), new KeyGesture(Key.V, ModifierKeys.Control));
			HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87464), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87510), this, new RegisterKeyCommand(Handle1), new KeyGesture(Key.B, ModifierKeys.Control));
			HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(45210), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(45246), this, new RegisterKeyCommand(Handle1), new KeyGesture(Key.R, ModifierKeys.Control));

			// Alt + 1..9
			var digitKeys = new[] { Key.D1, Key.D2, Key.D3, Key.D4, Key.D5, Key.D6, Key.D7, Key.D8, Key.D9 };
			foreach (var digitKey in digitKeys)
			{
				// All nine Alt+digit gestures use the same key pair and the same handler, so
				// Handle1 has to tell them apart by the gesture.
				HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87524), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(17076), this, new RegisterKeyCommand(Handle1), new KeyGesture(digitKey, ModifierKeys.Alt));
			}
			HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87560), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(17076), this, new RegisterKeyCommand(Handle1), new KeyGesture(Key.Tab));

			// Created before the config is read, so later handlers never see these as null.
			indicatorChartPanels = new List<IndicatorChartPanel>();
			selectedIndicators = new List<IndicatorModel>();

			// K线配置
			var klineConfig = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<KLineConfigModel>(KLineConfigKey);
			if (klineConfig != null)
			{
				klineConfigModel = klineConfig;
				KeepRecordCount = klineConfigModel.KeepRecordCount;
			}
			else
			{
				// With no stored config, zoom level starts at 5 and KeepRecordCount keeps its
				// existing value.
				klineConfig = new KLineConfigModel();
				klineConfig.ZoomLevel = 5;
				klineConfigModel = klineConfig;
			}

			// K线窗口数量配置
			var windowNumConfig = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<KlineWindowNumModel>(KlineWindowNumKey);
			if (windowNumConfig != null)
			{
				klinePageNumModel = windowNumConfig;
				currentWindowNum = klinePageNumModel.WindowNum;
			}
			else
			{
				windowNumConfig = new KlineWindowNumModel();
				// -1 is the window count used when nothing is stored. Both currentWindowNum and the
				// model hold it, so the two stay consistent.
				windowNumConfig.WindowNum = -1;
				currentWindowNum = windowNumConfig.WindowNum;
				klinePageNumModel = windowNumConfig;
			}

			// These subscriptions are made on a shared manager. They keep this control alive until
			// they are removed.
			UserContext.IndividualManager.OnAddIndividualGroup += AddIndividualGroup;
			UserContext.IndividualManager.OnRemoveIndividualGroup += RemoveIndividualGroup;
			UserContext.IndividualManager.OnRenameIndividualGroup += ChangeIndividualName;
			UserContext.IndividualManager.OnAddIndividualStock += UpdateIndividualState;
			UserContext.IndividualManager.OnRemoveIndividualStock += RefreshIndividualGroupState;

			ShowMainIndicator = true;
			VolIndicators = new ObservableCollection<VolIndicator>();
			// The selector shares the VolIndicators collection by reference, so edits on either
			// side are seen by both.
			volIndicatorSelector = new QuaberixQuoteVolIndicatorSelector();
			volIndicatorSelector.VolIndicatorCollection = VolIndicators;
			volIndicatorSelector.VolIndicatorChanged += OnVolIndicatorSelectionChanged;
		}

		public ObservableCollection<VolIndicator> VolIndicators
		{
			get => GetValue(() => VolIndicators);
			set => SetValue(() => VolIndicators, value);
		}
		
		public bool HasIndividual
		{
			get { return GetValue(() => HasIndividual); }
			set { SetValue(() => HasIndividual, value); }
		}
		public bool HasIndividualGroup
		{
			get { return GetValue(() => HasIndividualGroup); }
			set { SetValue(() => HasIndividualGroup, value); }
		}
		public bool IsIndividualGroup
		{
			get { return GetValue(() => IsIndividualGroup); }
			set { SetValue(() => IsIndividualGroup, value); }
		}

		/// <summary>
		/// 显示指标
		/// </summary>
		public bool ShowMainIndicator
		{
			get { return GetValue(() => ShowMainIndicator); }
			// Turning the indicator on asks for it by name through a QFormulaMessage instead of
			// adding it directly, and only when none is present and a name is known. Turning it
			// off deletes the current series by its Name. Both messages carry this chart's menu
			// group name so that only the matching chart reacts.
			set { SetValue(() => ShowMainIndicator, value); if (value) { if (currentIndicator == null && !string.IsNullOrEmpty(lastMainIndicatorName)) { var formula = new IndexItem { Name = lastMainIndicatorName }; var message = new QFormulaMessage(QFormulaMessageType.Add, formula); message.GroupName = StockChartProperties.GetMenuGroupName(this); UcfContext.EventAggregator.Publish(message); } } else if (currentIndicator != null) { var message = new QFormulaMessage(QFormulaMessageType.Delete, ((Series)currentIndicator).Name); message.GroupName = StockChartProperties.GetMenuGroupName(this); UcfContext.EventAggregator.Publish(message); } }
		}

		/// <summary>
		/// Order matters: the first matching flag wins. With config lookup off, IsCJFX and
		/// IsCCIFutures give Curency, IsMMCFESBuyBack gives CNYBond, and isForeignExchange gives CNYBond only
		/// for forward FX countries. Everything else falls back to StockA.
		/// </summary>
		private void UpdateKlineBusinessType(string code, string country)
		{
			if (!UseBusinessTypeByConfig)
			{
				if (IsCJFX)
				{
					KlineBusinessType = BusinessType.Curency;
				}
				else if (isForeignExchange)
				{
					if (MarketCodeConstant.IsFwdForeignExchange(country))
					{
						KlineBusinessType = BusinessType.CNYBond;
					}
					else
					{
						KlineBusinessType = BusinessType.StockA;
					}
				}
				else if (IsMMCFESBuyBack)
				{
					KlineBusinessType = BusinessType.CNYBond;
				}
				else if (IsCCIFutures)
				{
					KlineBusinessType = BusinessType.Curency;
				}
				else
				{
					KlineBusinessType = BusinessType.StockA;
				}
			}
			else
			{
				// This branch is checked before the isForeignExchange/IsCJFX branch, so when
				// isForeignExchangeSpot is set it takes precedence over them. It also sets ShowFXCPR, but
				// only when a stored config exists.
				if (isForeignExchangeSpot)
				{
					var spotConfig =
						QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider()
							.GetConfig<SpotKLineBusinessTypeModel>(SpotKLineBusinessTypeKey);
					if (spotConfig != null)
					{
						spotKLineBusinessTypeModel = spotConfig;
						KlineBusinessType = spotConfig.BusinessType;
						ShowFXCPR = spotConfig.IsCPR;
						// Return early so the default model below is not built over the loaded
						// config.
						return;
					}
					// With no stored config, a default model is kept in spotKLineBusinessTypeModel. ShowFXCPR is
					// not changed on this path.
					spotKLineBusinessTypeModel = new SpotKLineBusinessTypeModel();
					spotKLineBusinessTypeModel.BusinessType = BusinessType.StockA;
					spotKLineBusinessTypeModel.IsCPR = false;
					KlineBusinessType = BusinessType.StockA;
				}
				else if (isForeignExchange || IsCJFX)
				{
					KLineBusinessTypeModel businessType = null;
					if (IsCJFX)
					{
						businessType = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<KLineBusinessTypeModel>(CurrencyKLineBusinessTypeKey);
					}
					else
					{
						businessType = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<KLineBusinessTypeModel>(KLineBusinessTypeKey);
					}
					if (businessType != null)
					{
						klineBusinessTypeModel = businessType;

						// Even with a stored config, isForeignExchange overrides it for certain
						// countries. Forward FX gives CNYBond; exchange index or FX spot-bid gives
						// StockA. Only the other countries use the configured type.
						if (isForeignExchange)
						{
							if (MarketCodeConstant.IsFwdForeignExchange(country))
							{
								KlineBusinessType = BusinessType.CNYBond;
							}
							else if (MarketCodeConstant.IsExchangeIndex(country) ||
									 MarketCodeConstant.IsFXCurrencyPairSpotBid(country))
							{
								KlineBusinessType = BusinessType.StockA;
							}
							else
							{
								KlineBusinessType = businessType.BusinessType;
							}
						}
						else
						{
							KlineBusinessType = businessType.BusinessType;
						}
					}
					else
					{
						// The fallback model copies the non-config defaults, except for the
						// exchange-index and spot-bid cases, which get StockA here through the
						// isForeignExchange else path anyway.
						klineBusinessTypeModel = new KLineBusinessTypeModel();
						if (IsCJFX)
						{
							klineBusinessTypeModel.BusinessType = BusinessType.Curency;
						}
						else
							if (isForeignExchange)
						{
							if (MarketCodeConstant.IsFwdForeignExchange(country))
							{
								klineBusinessTypeModel.BusinessType = BusinessType.CNYBond;
							}
							else
							{
								klineBusinessTypeModel.BusinessType = BusinessType.StockA;
							}
						}
						else
						{
							klineBusinessTypeModel.BusinessType = BusinessType.StockA;
						}
						KlineBusinessType = klineBusinessTypeModel.BusinessType;
					}
				}
				else if (IsMMCFESBuyBack)
				{
					KlineBusinessType = BusinessType.CNYBond;
				}
				else if (IsCCIFutures)
				{
					KlineBusinessType = BusinessType.Curency;
				}
				else
				{
					KlineBusinessType = BusinessType.StockA;
				}
			}
		}
	}
}
