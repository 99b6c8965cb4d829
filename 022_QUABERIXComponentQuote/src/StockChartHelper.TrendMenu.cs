/*
 * Builds the right-click menu of a StockChartX that hosts a trend chart, adding one item or
 * submenu for each feature the trend chart's GetShow… switches turn on. Each saved option is first
 * read from UserContext.MenuManager under the chart's menu group name and pushed into the trend
 * chart. The item is then two-way bound to the matching trend chart property, and its Click saves
 * the current value back, so the check mark, the chart state and the stored setting stay in step.
 * Individual-stock group items call UserContext.IndividualManager directly, and an opening handler
 * refreshes HasIndividual before the menu shows. KlineChartSuperpositionHandler separately shows
 * or creates the owned superposition window for a K-line chart.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using ModulusFE;
using QUABERIX.Common.Controls;
using Microsoft.Win32;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using HSUCF.Log;
using HSUCF.WPF.Core;

using QUABERIX.Common.Keys;
using HSUCF.WPF.WebBrowser;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.Quote
{
    public static partial class StockChartHelper
    {
        /// <summary>
        /// Rebuilds the whole menu on every call: the old menu is released and a new one is filled
        /// block by block, so item order in the menu follows the order of the blocks below. A fresh
        /// GUID is appended to every group name set here, which keeps each group within this menu
        /// and apart from any other chart's menu or any earlier build. showStockBlock adds the
        /// block browser entry, and enableUpCoordinate adds a limit-up choice to the coordinate
        /// submenu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetTrendContextMenu(this StockChartX chart, QuaberixQuoteTrendChart trendChart, bool showStockBlock = true, bool enableUpCoordinate = false)
        {
            // When the trend chart turns its context menu off, the chart's existing menu is left
            // exactly as it is.
            if (!trendChart.GetShowContextMenu()) return;
            if (chart.ContextMenu != null)
            {
                // ClearGroupName is the counterpart of the SetGroupName calls made on items below,
                // and it runs on the old menu before that menu is dropped.
                chart.ContextMenu.ClearGroupName();
                chart.ContextMenu = null;
            }

            // This key is new on each build and is used as a suffix, so the coordinate entries
            // form one group and the superposition entries form another, both unique to this menu.
            var groupKey = Guid.NewGuid().ToString();

            chart.ContextMenu = new HsContextMenu
            {
                IsPolygonVisible = Visibility.Collapsed,
                BorderThickness = new Thickness(1, 2, 1, 2),
                CornerRadius = new CornerRadius(0)
            };

            // The menu's font size follows the chart's SelectFontSize in both directions, so a
            // change on either side reaches the other.
            BindingOperations.SetBinding(chart.ContextMenu, Control.FontSizeProperty, new Binding("SelectFontSize")
            {
                Mode = BindingMode.TwoWay,
                Source = chart
            });
            // The colours are named resources; a resource of any type other than Brush makes these
            // casts throw.
            chart.ContextMenu.Background = (Brush) GetResource("QUABERIX.Core.Color.ContextMenuShadowBrushy");
            chart.ContextMenu.Foreground = (Brush) GetResource("QUABERIX.Core.Color.ContextMenuTipBrushy");
            chart.ContextMenu.BorderBrush = (Brush) GetResource("QUABERIX.Core.Color.ContextMenuOutTextBrushy");

            // menuItem is reused for each simple entry, and coordinate is reused for each entry of
            // the coordinate submenu.
            MenuItem menuItem;
            MenuItem coordinate;
            if (trendChart.GetShowIndividualMenu())
            {
                menuItem = CreateMenuItem(Lang.button_add_selection, chart);
                menuItem.Click += (sender, args) =>
                {
                    // Adds the current stock to the default list named by IndividualStockName.
                    UserContext.IndividualManager.AddIndividualStock(trendChart.StockCode, trendChart.ExchangeNumber, UserContext.IndividualManager.IndividualStockName);
                };
                // The header text comes from the trend chart's IndividualImageTip through the
                // converter, so it can change while the menu exists.
                menuItem.SetBinding(MenuItem.HeaderProperty, new Binding("IndividualImageTip")
                {
                    Mode = BindingMode.TwoWay,
                    Source = trendChart,
                    Converter = new QuaberixQuoteBoardIndividualConverter()
                });
                menuItem.IsCheckable = false;
                chart.ContextMenu.Items.Add(menuItem);
            }

            if (trendChart.GetShowIndividualGroupMenu())
            {
                // Both submenus are stored on the trend chart, which replaces those from an
                // earlier build.
                trendChart.RemoveMenuItem = CreateMenuItem(Lang.remove_other_group, chart);
                trendChart.AddMenuItem = CreateMenuItem(Lang.add_other_group, chart);

                // Every group other than the default one gets an entry under the add submenu, and
                // groups that already hold the stock also get an entry under the remove submenu.
                // Example: with groups A, B and C, A as the default and the stock only in C, the
                // add entries are B and C and the only remove entry is C.
                foreach (string group in UserContext.IndividualManager.GetIndividualGroup())
                {
                    if (group != UserContext.IndividualManager.IndividualStockName)
                    {
                        var addItem = new MenuItem();
                        addItem.Header = group;
                        addItem.Click += (sender, args) =>
                        {
                            
                            // The click is decided by the clicked group item's checked state: an
                            // unchecked group gets the stock, a checked one has it removed.
                            if (!addItem.IsChecked)
                            {
                                UserContext.IndividualManager.AddIndividualStock(trendChart.StockCode, trendChart.ExchangeNumber, addItem.Header.ToString());
                            }
                            else
                            {
                                UserContext.IndividualManager.RemoveIndividualStock(trendChart.StockCode, trendChart.ExchangeNumber, addItem.Header.ToString());
                            }
                        };
                        // The initial check mark reflects membership at build time. Changes made
                        // elsewhere are picked up only when the menu is rebuilt.
                        addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(trendChart.StockCode, trendChart.ExchangeNumber, addItem.Header.ToString());
                        trendChart.AddMenuItem.Items.Add(addItem);

                        // Remove entries exist only for groups that held the stock when the menu
                        // was built.
                        if (UserContext.IndividualManager.ExistIndividualStock(trendChart.StockCode, trendChart.ExchangeNumber, group))
                        {
                            var subRemoveItem = new MenuItem();
                            subRemoveItem.Header = group;
                            subRemoveItem.Click += (sender, args) =>
                            {
                                UserContext.IndividualManager.RemoveIndividualStock(trendChart.StockCode, trendChart.ExchangeNumber, subRemoveItem.Header.ToString());
                            };
                            trendChart.RemoveMenuItem.Items.Add(subRemoveItem);
                        }
                    }
                }

                var createIndividualGroup = new MenuItem { Header = Lang.create_other };
                createIndividualGroup.Click += (sender, args) =>
                {
                };
                // This entry is inserted at index 0 after the loop, so it heads the add submenu
                // above all group entries.
                trendChart.AddMenuItem.Items.Insert(0, createIndividualGroup);

                chart.ContextMenu.Items.Add(trendChart.AddMenuItem);
                // The remove submenu's visibility follows HasIndividual, which
                // TrendChart_ContextMenuOpening refreshes before each opening.
                trendChart.RemoveMenuItem.SetBinding(MenuItem.VisibilityProperty, new Binding("HasIndividual")
                {
                    Mode = BindingMode.TwoWay,
                    Source = trendChart,
                    Converter = new BoolToVisibilityConverter()
                });

                // True when at least one non-default group held the stock at build time.
                trendChart.IsIndividualGroup = trendChart.RemoveMenuItem.Items.Count > 0;

                chart.ContextMenu.Items.Add(trendChart.RemoveMenuItem);
            }

            if (trendChart.GetShowCollectBidMenu())
            {
                // A saved value is applied only when it is a bool. A missing value or a value of
                // any other type leaves the chart's current setting.
                var isCollectBid = UserContext.MenuManager.GetMenuItemValue(trendChart.GetMenuGroupName(), MenuItemType.TrendCollectBid);
                if (isCollectBid is bool)
                {
                    bool value = (bool)isCollectBid;

                    trendChart.SetDisplayCollectBid(value);
                }
                // The Click handler saves whatever GetDisplayCollectBid returns at that moment.
                // The two-way IsChecked binding is what links the check mark to the chart
                // property.
                menuItem = CreateMenuItem(Lang.menuitem_5, trendChart);
                menuItem.Click += (sender, args) =>
                {
                    UserContext.MenuManager.SaveMenuItemValue(new MenuItemInfo()
                    {
                        MenuGroupName = trendChart.GetMenuGroupName(),
                        MenuItemName = MenuItemType.TrendCollectBid,
                        MenuItemValue = trendChart.GetDisplayCollectBid()
                    });
                };
                menuItem.SetBinding(MenuItem.IsCheckedProperty, new Binding
                {
                    Path = new PropertyPath(StockChartProperties.DisplayCollectBidProperty),
                    Mode = BindingMode.TwoWay,
                    Source = trendChart,
                    Converter = new QuaberixCommonConverter(trendChart.GetDisplayCollectBid)
                });
                chart.ContextMenu.Items.Add(menuItem);
            }

            if (trendChart.GetShowCoordinateMenu())
            {
                // The saved coordinate setting is an (enlarge, limit-up) pair. The as cast turns
                // anything else, including a missing value, into null, and null is ignored.
                var coordinateValue =
                    UserContext.MenuManager.GetMenuItemValue(trendChart.GetMenuGroupName(),
                        MenuItemType.Coordinate) as Tuple<bool, bool>;

                if (coordinateValue != null)
                {
                    // Enlarge is restored only when limit-up is off, while limit-up is restored in
                    // both cases. Example: a saved (true, false) sets enlarge to true and limit-up
                    // to false, and a saved (true, true) leaves enlarge as it was and sets
                    // limit-up to true.
                    if (coordinateValue.Item2 == false)
                    {
                        trendChart.SetEnlargeCoordinateProperty(coordinateValue.Item1);
                    }

                    trendChart.SetLimitUpCoordinateProperty(coordinateValue.Item2);
                }

                //坐标放大
                MenuItem item = CreateMenuItem(Lang.menuitem_10, null);
                // The submenu is visible only while EnlargeCoordinateVisibility converts to
                // Visible.
                item.SetBinding(Control.VisibilityProperty,
                    new Binding("EnlargeCoordinateVisibility")
                    {
                        Mode = BindingMode.TwoWay,
                        Source = trendChart,
                        Converter = new BoolToVisibilityConverter()
                    });

                // Each of the entries below saves the same (enlarge, limit-up) pair on click, read
                // from the chart after the click.
                coordinate = CreateCheckMenuItem(Lang.menuitem_11, chart);
                coordinate.Click += (sender, args) =>
                {
                    UserContext.MenuManager.SaveMenuItemValue(new MenuItemInfo()
                    {
                        MenuGroupName = trendChart.GetMenuGroupName(),
                        MenuItemName = MenuItemType.Coordinate,
                        MenuItemValue = new Tuple<bool, bool>(trendChart.GetEnlargeCoordinateProperty(), trendChart.GetLimitUpCoordinateProperty())
                    });
                };
                // A two-way MultiBinding over both EnlargeCoordinate and LimitUpCoordinate drives
                // each entry's IsChecked, so a change in either property re-evaluates every entry.
                MultiBinding mb = new MultiBinding()
                {
                    Mode = BindingMode.TwoWay
                };
                mb.Bindings.Add(new Binding
                {
                    Path = new PropertyPath(StockChartProperties.EnlargeCoordinateProperty),
                    Mode = BindingMode.TwoWay,
                    Source = trendChart
                });
                mb.Bindings.Add(new Binding
                {
                    Path = new PropertyPath(StockChartProperties.LimitUpCoordinateProperty),
                    Mode = BindingMode.TwoWay,
                    Source = trendChart
                });
                // With limit-up enabled, the converter gets two delegates that read both
                // properties. Without it, only the enlarge state is consulted.
                if (enableUpCoordinate)
                {
                    mb.Converter = new QuaberixMultiCommonConverter(() => trendChart.GetEnlargeCoordinateProperty() && trendChart.GetLimitUpCoordinateProperty(), () => !trendChart.GetLimitUpCoordinateProperty() && trendChart.GetEnlargeCoordinateProperty());
                }
                else
                {
                    mb.Converter = new QuaberixMultiCommonConverter(() => trendChart.GetEnlargeCoordinateProperty());
                }
                coordinate.SetBinding(MenuItem.IsCheckedProperty, mb);


                // When limit-up is off, this entry starts checked exactly when enlarge is off.
                // Example: enlarge false and limit-up false give IsChecked true.
                if (!trendChart.GetLimitUpCoordinateProperty()) coordinate.IsChecked = !trendChart.GetEnlargeCoordinateProperty();
                item.Items.Add(coordinate);
                // All coordinate entries share this group name with the groupKey suffix, so they
                // act as one choice set inside this menu only.
                coordinate.SetGroupName(Lang.menuitem_11 + groupKey);
                if (enableUpCoordinate)
                {
                    coordinate = CreateCheckMenuItem(Lang.menuitem_12, chart);
                    // The limit-up entry starts checked when limit-up is on, and this value is set
                    // before its binding is attached.
                    coordinate.IsChecked = trendChart.GetLimitUpCoordinateProperty();
                    coordinate.Click += (sender, args) =>
                    {
                        UserContext.MenuManager.SaveMenuItemValue(new MenuItemInfo()
                        {
                            MenuGroupName = trendChart.GetMenuGroupName(),
                            MenuItemName = MenuItemType.Coordinate,
                            MenuItemValue = new Tuple<bool, bool>(trendChart.GetEnlargeCoordinateProperty(), trendChart.GetLimitUpCoordinateProperty())
                        });
                    };
                    mb = new MultiBinding()
                    {
                        Mode = BindingMode.TwoWay
                    };
                    mb.Bindings.Add(new Binding
                    {
                        Path = new PropertyPath(StockChartProperties.EnlargeCoordinateProperty),
                        Mode = BindingMode.TwoWay,
                        Source = trendChart
                    });
                    mb.Bindings.Add(new Binding
                    {
                        Path = new PropertyPath(StockChartProperties.LimitUpCoordinateProperty),
                        Mode = BindingMode.TwoWay,
                        Source = trendChart
                    });
                    mb.Converter = new QuaberixMultiCommonConverter(() => !trendChart.GetEnlargeCoordinateProperty() && trendChart.GetLimitUpCoordinateProperty(), () => trendChart.GetLimitUpCoordinateProperty());
                    coordinate.SetBinding(MenuItem.IsCheckedProperty, mb);

                    item.Items.Add(coordinate);
                    coordinate.SetGroupName(Lang.menuitem_11 + groupKey);
                }
                    // The third entry is added whether or not limit-up is enabled. It starts
                    // checked when enlarge is on.
                    coordinate = CreateCheckMenuItem(Lang.menuitem_8, chart);
                    coordinate.IsChecked = trendChart.GetEnlargeCoordinateProperty();
                    coordinate.Click += (sender, args) =>
                    {
                        UserContext.MenuManager.SaveMenuItemValue(new MenuItemInfo()
                        {
                            MenuGroupName = trendChart.GetMenuGroupName(),
                            MenuItemName = MenuItemType.Coordinate,
                            MenuItemValue = new Tuple<bool, bool>(trendChart.GetEnlargeCoordinateProperty(), trendChart.GetLimitUpCoordinateProperty())
                        });
                    };
                    mb = new MultiBinding()
                    {
                        Mode = BindingMode.TwoWay
                    };
                    mb.Bindings.Add(new Binding
                    {
                        Path = new PropertyPath(StockChartProperties.EnlargeCoordinateProperty),
                        Mode = BindingMode.TwoWay,
                        Source = trendChart
                    });
                    mb.Bindings.Add(new Binding
                    {
                        Path = new PropertyPath(StockChartProperties.LimitUpCoordinateProperty),
                        Mode = BindingMode.TwoWay,
                        Source = trendChart
                    });
                    mb.Converter = new QuaberixMultiCommonConverter(() => !trendChart.GetEnlargeCoordinateProperty() && !trendChart.GetLimitUpCoordinateProperty(), () => trendChart.GetEnlargeCoordinateProperty());
                    coordinate.SetBinding(MenuItem.IsCheckedProperty, mb);
                    // The initial value is applied again after binding only when limit-up is off.
                    // Example: with limit-up on, the value comes from the binding alone.
                    if (!trendChart.GetLimitUpCoordinateProperty())
                    {
                        coordinate.IsChecked = trendChart.GetEnlargeCoordinateProperty();
                    }
                    item.Items.Add(coordinate);
                    coordinate.SetGroupName(Lang.menuitem_11 + groupKey);
                // The coordinate submenu is added to the menu only after all its entries are in
                // place.
                chart.ContextMenu.Items.Add(item);
            }

            if (trendChart.GetShowReverseYCoordinateMenu())
            {
                // Same pattern as above: a saved bool is restored into the chart, and the Click
                // handler saves the chart's value.
                var reverseCoordinateValue =
                    UserContext.MenuManager.GetMenuItemValue(trendChart.GetMenuGroupName(),
                        MenuItemType.ReverseYCoordinate);
                if (reverseCoordinateValue is bool)
                {
                    bool value = (bool)reverseCoordinateValue;
                    trendChart.SetReverseYCoordinate(value);
                }

                //纵坐标反转
                menuItem = CreateMenuItem(Lang.menuitem_4, chart);
                menuItem.Click += (sender, args) =>
                {
                    UserContext.MenuManager.SaveMenuItemValue(new MenuItemInfo()
                    {
                        MenuGroupName = trendChart.GetMenuGroupName(),
                        MenuItemName = MenuItemType.ReverseYCoordinate,
                        MenuItemValue = trendChart.GetReverseYCoordinate()
                    });
                };
                menuItem.SetBinding(MenuItem.IsCheckedProperty, new Binding { Path = new PropertyPath(StockChartProperties.ReverseYCoordinateProperty), Mode = BindingMode.TwoWay, Source = trendChart, Converter = new QuaberixCommonConverter(trendChart.GetReverseYCoordinate) });
                chart.ContextMenu.Items.Add(menuItem);
            }
            //品种叠加
            if (trendChart.GetShowVarietySuperposition())
            {
                // The superposition submenu holds two entries that share one group name with the
                // groupKey suffix.
                var subItem = CreateMenuItem(Lang.menuitem_6, null);
                //添加
                var addItem = CreateMenuItem(Lang.varietysuperposition_add, trendChart);
                // Opens the superposition window for this trend chart.
                addItem.Click += (sender, args) => { TrendChartSuperpositionHandler(trendChart); };
                subItem.Items.Add(addItem);
                addItem.SetGroupName(Lang.menuitem_6 + groupKey);

                //取消全部
                var clearItem = CreateMenuItem(Lang.varietysuperposition_clear, trendChart);
                clearItem.Click += (sender, args) =>
                {
                    // Removes every superposed variety from the trend chart in one step.
                    trendChart.ClearVarietySuperposition();
                };
                subItem.Items.Add(clearItem);
                clearItem.SetGroupName(Lang.menuitem_6 + groupKey);
                chart.ContextMenu.Items.Add(subItem);
            }
            //加权均价
            if (trendChart.GetShowWavgSeriesMenu())
            {
                var categoryEnum = trendChart.CategoryEnum;
                // Index charts use the overall-coordinates label and the IndexWavgSeries key,
                // while other categories use the weighted-average label and the WavgSeries key, so
                // the two settings are stored separately.
                var menuName = categoryEnum == MarketCategoryEnum.Index ? Lang.overall_coordinates : Lang.weighted_average;

                var weightAverageValue =
                        UserContext.MenuManager.GetMenuItemValue(trendChart.GetMenuGroupName(),
                            categoryEnum == MarketCategoryEnum.Index ? MenuItemType.IndexWavgSeries : MenuItemType.WavgSeries);
                if (weightAverageValue is bool)
                {
                    var value = (bool)weightAverageValue;
                    // After the saved value is assigned, ToggleWavgSeriesVisibility applies it to
                    // the chart.
                    trendChart.ShowWavgSeries = value;
                    trendChart.ToggleWavgSeriesVisibility();
                }

                // categoryEnum is captured when the menu is built, so the key used at click time
                // is the one chosen for that category. A later category change is seen only after
                // a rebuild.
                menuItem = CreateCheckMenuItem(menuName + Lang.display, null);
                menuItem.Click += (sender, args) =>
                    {
                        UserContext.MenuManager.SaveMenuItemValue(new MenuItemInfo()
                        {
                            MenuGroupName = trendChart.GetMenuGroupName(),
                            MenuItemName = categoryEnum == MarketCategoryEnum.Index ? MenuItemType.IndexWavgSeries : MenuItemType.WavgSeries,
                            MenuItemValue = trendChart.ShowWavgSeries
                        });
                    };
                menuItem.IsCheckable = true;
                menuItem.SetBinding(MenuItem.IsCheckedProperty, new Binding
                {
                    Path = new PropertyPath("ShowWavgSeries"),
                    Mode = BindingMode.TwoWay,
                    Source = trendChart,
                    Converter = new QuaberixCommonConverter(() =>
                    {
                        return trendChart.ShowWavgSeries;
                    })
                });
                // The item is shown only while WavgSeriesVisibility converts to Visible.
                menuItem.SetBinding(MenuItem.VisibilityProperty, new Binding
                {
                    Path = new PropertyPath("WavgSeriesVisibility"),
                    Mode = BindingMode.TwoWay,
                    Source = trendChart,
                    Converter = new BoolToVisibilityConverter()
                });
                chart.ContextMenu.Items.Add(menuItem);
            }

            //成本线
            if (trendChart.GetShowCostPriceLineMenu())
            {
                // Unlike the blocks above, no saved value is read here. The item only saves
                // IsShowCostPriceLine when clicked.
                menuItem = CreateCheckMenuItem(Lang.position_price_line, chart);
                menuItem.Click += (sender, args) =>
                {
                    UserContext.MenuManager.SaveMenuItemValue(new MenuItemInfo()
                        {
                            MenuGroupName = trendChart.GetMenuGroupName(),
                            MenuItemName = MenuItemType.ShowCostPriceLine,
                            MenuItemValue = trendChart.IsShowCostPriceLine
                        });
                };
                menuItem.IsCheckable = true;
                menuItem.SetBinding(MenuItem.IsCheckedProperty, new Binding
                {
                    Path = new PropertyPath("IsShowCostPriceLine"),
                    Mode = BindingMode.TwoWay,
                    Source = trendChart,
                    Converter = new QuaberixCommonConverter(() =>
                    {
                        return trendChart.IsShowCostPriceLine;
                    })
                });
                menuItem.SetBinding(MenuItem.VisibilityProperty, new Binding
                {
                    Path = new PropertyPath("CostPriceLineVisibility"),
                    Mode = BindingMode.TwoWay,
                    Source = trendChart,
                    Converter = new BoolToVisibilityConverter()
                });
                chart.ContextMenu.Items.Add(menuItem);
            }

            //红绿柱
            if (trendChart.GetShowRedGreenMenu())
            {
                var menuChcek = CreateCheckMenuItem(Lang.red_green_histogram, chart);
                // A saved bool is applied to ShowRedGreen, to the check mark and to the column
                // series when one exists, and then the chart is redrawn. Without a saved bool none
                // of this runs.
                var checkValue = UserContext.MenuManager.GetMenuItemValue(trendChart.GetMenuGroupName(), MenuItemType.ShowRedGreen);
                if (checkValue is bool)
                {
                    var isCheked = (bool)checkValue;
                    trendChart.ShowRedGreen = isCheked;
                    menuChcek.IsChecked = isCheked;
                    if (trendChart.ColSeries != null)
                    {
                        trendChart.ColSeries.Visible = isCheked;
                    }
                    trendChart.Chart.Update();
                }
                menuChcek.IsCheckable = true;
                menuChcek.Click += (sender, args) =>
                {
                        UserContext.MenuManager.SaveMenuItemValue(new MenuItemInfo()
                        {
                            MenuGroupName = trendChart.GetMenuGroupName(),
                            MenuItemName = MenuItemType.ShowRedGreen,
                            MenuItemValue = trendChart.ShowRedGreen
                        });
                    
                };
                // After the initial values are set, the check mark stays tied to ShowRedGreen
                // through this binding.
                menuChcek.SetBinding(MenuItem.IsCheckedProperty, new Binding
                {
                    Path = new PropertyPath("ShowRedGreen"),
                    Mode = BindingMode.TwoWay,
                    Source = trendChart,
                    Converter = new QuaberixCommonConverter(() =>
                    {
                        return trendChart.ShowRedGreen;
                    })
                });
                menuChcek.SetBinding(MenuItem.VisibilityProperty, new Binding
                {
                    Path = new PropertyPath("RedGreenVisibility"),
                    Mode = BindingMode.TwoWay,
                    Source = trendChart,
                    Converter = new BoolToVisibilityConverter()
                });
                chart.ContextMenu.Items.Add(menuChcek);
            }

            //板块
            if (showStockBlock)
            {
                // Opens the block browser for the trend chart's current stock.
                menuItem = CreateMenuItem(Lang.bankuai, trendChart);
                menuItem.Click += (sender, args) =>
                {
                    trendChart.OpenBlockBrowser();
                };
                chart.ContextMenu.Items.Add(menuItem);
            }

            //画图栏
            if (trendChart.GetShowPaintToolMenu())
            {
                menuItem = CreateMenuItem(Lang.menuitem_7, chart);
                // The paint toolbar and order entries use shared named handlers instead of
                // lambdas.
                menuItem.Click += OnPaintToolbarMenuClick;
                chart.ContextMenu.Items.Add(menuItem);
            }


            if (trendChart.GetShowCreateOrderMenu())
            {
                // The order entry's header text is supplied by the trend chart.
                menuItem = CreateMenuItem(trendChart.GetCreateOrderMenuText(), trendChart);
                menuItem.Click += OnCrossHairPriceMenuClick;
                chart.ContextMenu.Items.Add(menuItem);
            }

            // Removing the handler before adding it leaves exactly one subscription of this static
            // handler, even when the menu is rebuilt many times for the same trend chart.
            trendChart.ContextMenuOpening -= TrendChart_ContextMenuOpening;
            trendChart.ContextMenuOpening += TrendChart_ContextMenuOpening;
            // The finished menu is handed to the trend chart only after all items have been added.
            trendChart.OnCreateContextMenu(chart.ContextMenu);
        }
        /// <summary>
        /// Refreshes HasIndividual just before the menu opens, and HasIndividual drives the remove
        /// submenu's visibility. Any sender that is not a trend chart is ignored. A missing stock
        /// code or exchange number returns early, so HasIndividual keeps its previous value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TrendChart_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var trendChart = sender as QuaberixQuoteTrendChart;
            if (trendChart != null)
            {
                if (string.IsNullOrEmpty(trendChart.ExchangeNumber) ||
                    string.IsNullOrEmpty(trendChart.StockCode))
                {
                    return;
                }
                trendChart.HasIndividual = UserContext.IndividualManager.ExistIndividualStock(trendChart.StockCode, trendChart.ExchangeNumber,
                    string.Empty);
            }
        }

        /// <summary>
        /// Keeps one superposition window in view per main window for K-line charts. The first
        /// owned window tagged with a K-line chart is hidden, and the window tagged with this chart
        /// is shown again if it exists. Otherwise a new modal window is built for this chart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void KlineChartSuperpositionHandler(QuaberixQuoteKLineChart chart)
        {
            var window = Window.GetWindow(chart);
            var ownedWindows = window.OwnedWindows.OfType<VarietySuperpositionWindow>();

            if (ownedWindows != null && ownedWindows.Count() > 0)
            {
                // Only the first K-line-tagged window is hidden. If that window belongs to this
                // chart, it is shown again just below.
                var wind = ownedWindows.FirstOrDefault(w => w.Tag is QuaberixQuoteKLineChart);
                if (wind != null)
                    wind.Visibility = Visibility.Collapsed;
                // A reused window keeps its earlier list and event subscriptions, and only its
                // visibility changes.
                var current = ownedWindows.FirstOrDefault(w => w.Tag == chart);
                if (current != null)
                {
                    current.Visibility = Visibility.Visible;
                    return;
                }
            }

            var varietySuperpositionWindow = new VarietySuperpositionWindow();
            // Owning the window lets the OwnedWindows search above find it on the next call. The
            // main window's Closed handler closes it along with the main window.
            varietySuperpositionWindow.Owner = window;
            varietySuperpositionWindow.Tag = chart;
            window.Closed += (sender, args) => { varietySuperpositionWindow.Close(); };
            varietySuperpositionWindow.ShowInTaskbar = false;
            //添加品种选择页
            chart.currentVariety.VarietySuperpositionWindow = varietySuperpositionWindow;
            // The list is filled with the selector page for the chart's current product and market
            // code, together with the chart's current superposition contents.
            varietySuperpositionWindow.InitVarietySuperpositionList(
            //品种选择页
            chart.currentVariety.GetVarietyInfo(new QUABERIX.Common.Models.QuoteCode(chart.currentProdCode, chart.currentMarketCode)),
            //叠加品种内容
            chart.GetVarietyInfo());
            // Selection changes in the window are forwarded to the chart's
            // VarietySuperpositionChanged handler.
            varietySuperpositionWindow.VarietySuperpositionChanged += chart.VarietySuperpositionChanged;
            varietySuperpositionWindow.Closed += (sender, args) =>
            {
                chart.currentVariety.VarietySuperpositionWindow = null;
            };
            // ShowDialog opens the window modally over its owner.
            varietySuperpositionWindow.ShowDialog();
        }

    }
}
