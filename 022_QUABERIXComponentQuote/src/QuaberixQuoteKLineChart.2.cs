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
			// indicators arrive from messages.
			StockChartProperties.UseQFormulaEngine = true;

			QuaberixContext.QuoteAdapter.OnPublished += HandleQuotePublished;
			QuaberixContext.QuoteAdapter.OnMarketInitialized += HandleMarketInitialized;
			QuaberixContext.QuoteAdapter.OnConnected += HandleQuoteConnected;
			QuaberixContext.QuoteAdapter.OnServerStatusChanged += HandleServerStatusChanged;
			// Subscribes this instance to the message types in the IHandle<> list on the class.
			UcfContext.EventAggregator.Subscribe(this);

			Loaded += HandleLoaded;
			IsVisibleChanged += HandleIsVisibleChanged;

			HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87406), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87450), this, new RegisterKeyCommand(HandleHotKey), new KeyGesture(Key.V, ModifierKeys.Control));
			HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87464), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87510), this, new RegisterKeyCommand(HandleHotKey), new KeyGesture(Key.B, ModifierKeys.Control));
			HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(45210), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(45246), this, new RegisterKeyCommand(HandleHotKey), new KeyGesture(Key.R, ModifierKeys.Control));

			// Alt + 1..9
			var digitKeys = new[] { Key.D1, Key.D2, Key.D3, Key.D4, Key.D5, Key.D6, Key.D7, Key.D8, Key.D9 };
			foreach (var digitKey in digitKeys)
			{
				// All nine Alt+digit gestures use the same key pair and the same handler, so
				// HandleHotKey has to tell them apart by the gesture.
				HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87524), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(17076), this, new RegisterKeyCommand(HandleHotKey), new KeyGesture(digitKey, ModifierKeys.Alt));
			}
			HotKeyManager.RegisterHotKey(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(87560), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(17076), this, new RegisterKeyCommand(HandleHotKey), new KeyGesture(Key.Tab));

			// Created before the config is read, so later handlers never see these as null.
			tUuPPEPoKTM = new List<IndicatorChartPanel>();
			rtUPPvbjnja = new List<IndicatorModel>();

			// K线配置
			var klineConfig = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<KLineConfigModel>(GkDzRjRCtF);
			if (klineConfig != null)
			{
				TSozgywi8T = klineConfig;
				KeepRecordCount = TSozgywi8T.KeepRecordCount;
			}
			else
			{
				// With no stored config, zoom level starts at 5 and KeepRecordCount keeps its
				// existing value.
				klineConfig = new KLineConfigModel();
				klineConfig.ZoomLevel = 5;
				TSozgywi8T = klineConfig;
			}

			// K线窗口数量配置
			var windowNumConfig = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<KlineWindowNumModel>(vtHzHBClhm);
			if (windowNumConfig != null)
			{
				SoZz0jQQJu = windowNumConfig;
				mKYPPb7iTwU = SoZz0jQQJu.WindowNum;
			}
			else
			{
				windowNumConfig = new KlineWindowNumModel();
				// -1 is the window count used when nothing is stored. Both mKYPPb7iTwU and the
				// model hold it, so the two stay consistent.
				windowNumConfig.WindowNum = -1;
				mKYPPb7iTwU = windowNumConfig.WindowNum;
				SoZz0jQQJu = windowNumConfig;
			}

			// These subscriptions are made on a shared manager. They keep this control alive until
			// they are removed.
			UserContext.IndividualManager.OnAddIndividualGroup += HandleIndividualGroupAdded;
			UserContext.IndividualManager.OnRemoveIndividualGroup += HandleIndividualGroupRemoved;
			UserContext.IndividualManager.OnRenameIndividualGroup += HandleIndividualGroupRenamed;
			UserContext.IndividualManager.OnAddIndividualStock += HandleIndividualStockAdded;
			UserContext.IndividualManager.OnRemoveIndividualStock += HandleIndividualStockRemoved;

			ShowMainIndicator = true;
			VolIndicators = new ObservableCollection<VolIndicator>();
			// The selector shares the VolIndicators collection by reference, so edits on either
			// side are seen by both.
			OEsPWNCG9hR = new QuaberixQuoteVolIndicatorSelector();
			OEsPWNCG9hR.VolIndicatorCollection = VolIndicators;
			OEsPWNCG9hR.VolIndicatorChanged += HandleVolIndicatorChanged;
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
			set { SetValue(() => ShowMainIndicator, value); if (value) { if (B5lPWzu5eDI == null && !string.IsNullOrEmpty(xsIPPWo36yt)) { var formula = new IndexItem { Name = xsIPPWo36yt }; var message = new QFormulaMessage(QFormulaMessageType.Add, formula); message.GroupName = StockChartProperties.GetMenuGroupName(this); UcfContext.EventAggregator.Publish(message); } } else if (B5lPWzu5eDI != null) { var message = new QFormulaMessage(QFormulaMessageType.Delete, ((Series)B5lPWzu5eDI).Name); message.GroupName = StockChartProperties.GetMenuGroupName(this); UcfContext.EventAggregator.Publish(message); } }
		}

		/// <summary>
		/// Order matters: the first matching flag wins. With config lookup off, DdlPW4AW22U and
		/// dqsPWUf2jYt give Curency, dd2PWvLQfyj gives CNYBond, and I6tPWxEfU62 gives CNYBond only
		/// for forward FX countries. Everything else falls back to StockA.
		/// </summary>
		private void UpdateKlineBusinessType(string code, string country)
		{
			if (!UseBusinessTypeByConfig)
			{
				if (DdlPW4AW22U)
				{
					KlineBusinessType = BusinessType.Curency;
				}
				else if (I6tPWxEfU62)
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
				else if (dd2PWvLQfyj)
				{
					KlineBusinessType = BusinessType.CNYBond;
				}
				else if (dqsPWUf2jYt)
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
				// This branch is checked before the I6tPWxEfU62/DdlPW4AW22U branch, so when
				// sJlPW3vlcY2 is set it takes precedence over them. It also sets ShowFXCPR, but
				// only when a stored config exists.
				if (sJlPW3vlcY2)
				{
					var spotConfig =
						QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider()
							.GetConfig<SpotKLineBusinessTypeModel>(wQQztR81D9);
					if (spotConfig != null)
					{
						TlRzy0hply = spotConfig;
						KlineBusinessType = spotConfig.BusinessType;
						ShowFXCPR = spotConfig.IsCPR;
						// Return early so the default model below is not built over the loaded
						// config.
						return;
					}
					// With no stored config, a default model is kept in TlRzy0hply. ShowFXCPR is
					// not changed on this path.
					TlRzy0hply = new SpotKLineBusinessTypeModel();
					TlRzy0hply.BusinessType = BusinessType.StockA;
					TlRzy0hply.IsCPR = false;
					KlineBusinessType = BusinessType.StockA;
				}
				else if (I6tPWxEfU62 || DdlPW4AW22U)
				{
					KLineBusinessTypeModel businessType = null;
					if (DdlPW4AW22U)
					{
						businessType = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<KLineBusinessTypeModel>(LUOzMNiS2q);
					}
					else
					{
						businessType = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<KLineBusinessTypeModel>(tNmzuJfmrP);
					}
					if (businessType != null)
					{
						DUNz2GTKUq = businessType;

						// Even with a stored config, I6tPWxEfU62 overrides it for certain
						// countries. Forward FX gives CNYBond; exchange index or FX spot-bid gives
						// StockA. Only the other countries use the configured type.
						if (I6tPWxEfU62)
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
						// I6tPWxEfU62 else path anyway.
						DUNz2GTKUq = new KLineBusinessTypeModel();
						if (DdlPW4AW22U)
						{
							DUNz2GTKUq.BusinessType = BusinessType.Curency;
						}
						else
							if (I6tPWxEfU62)
						{
							if (MarketCodeConstant.IsFwdForeignExchange(country))
							{
								DUNz2GTKUq.BusinessType = BusinessType.CNYBond;
							}
							else
							{
								DUNz2GTKUq.BusinessType = BusinessType.StockA;
							}
						}
						else
						{
							DUNz2GTKUq.BusinessType = BusinessType.StockA;
						}
						KlineBusinessType = DUNz2GTKUq.BusinessType;
					}
				}
				else if (dd2PWvLQfyj)
				{
					KlineBusinessType = BusinessType.CNYBond;
				}
				else if (dqsPWUf2jYt)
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
