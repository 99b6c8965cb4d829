/*
 * Wires a trend chart component to quote adapter events, the event aggregator, hotkeys and the
 * individual stock manager, and keeps two group menus in step with that manager. The constructor
 * attaches every subscription once and skips them all in design mode. Each group handler finds a
 * menu child by comparing its header text with the group name, so headers act as keys. Add-menu
 * children are checkable and show whether the current ProductCode and MarketCode belong to the
 * group. Remove-menu children are added when a group holds that code and dropped when a stock
 * event finds it no longer does, and IsIndividualGroup is recomputed after each change to the
 * remove menu's item count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using HSUCF.Log;
using QUABERIX.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using ModulusFE;
using System.Windows;
using System.Windows.Threading;
using QUABERIX.Common.Keys;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Adapter.Quote;
using NPOI.SS.UserModel;
using Point = System.Windows.Point;
using QUABERIX.Tool.QFormulaTool;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json.Linq;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTrendChart : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<MenuChangeMessage>, IHandle<QFormulaMessage>, IDisposable, ITradeMarkerDisplayChart
    {
        public QuaberixQuoteTrendChart()
        {
            // In the designer the constructor returns here, so no adapter, aggregator, hotkey or
            // manager wiring happens there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // These adapter subscriptions are made in the constructor, so quote events can reach
            // the handlers before Loaded fires.
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnServerStatusChanged += QuoteAdapter_OnServerStatusChanged;
            // Registers this instance with the aggregator; the class implements IHandle for theme,
            // menu and formula messages.
            UcfContext.EventAggregator.Subscribe(this);
            Loaded += QuaberixQuoteTrendChart_Loaded;
            IsVisibleChanged += QuaberixQuoteTrendChart_IsVisibleChanged;
            //快捷键
            hotKeyCommand = new RegisterKeyCommand(commandCallback);
            // All thirteen registrations share the one hotKeyCommand and differ by id, label and
            // gesture: Up and Down carry no modifier, the digit keys use Alt, and the refresh key
            // uses Ctrl+R.
            HotKeyManager.RegisterHotKey("Ctrl+Key_Up", "上根k线", this, hotKeyCommand,
                new KeyGesture(Key.Up));

            HotKeyManager.RegisterHotKey("Ctrl+Key_Down", "下根k线", this, hotKeyCommand,
                new KeyGesture(Key.Down));

            HotKeyManager.RegisterHotKey("Ctrl+Key_1", "切换成1分钟k线", this, hotKeyCommand,
                new KeyGesture(Key.D1, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("Ctrl+Key_2", "切换成3分钟k线", this, hotKeyCommand,
                new KeyGesture(Key.D2, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("Ctrl+Key_3", "切换成5分钟k线", this, hotKeyCommand,
                new KeyGesture(Key.D3, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("Ctrl+Key_4", "切换成60分钟k线", this, hotKeyCommand,
                new KeyGesture(Key.D4, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("Ctrl+Key_5", "切换成1440分钟k线", this, hotKeyCommand,
                new KeyGesture(Key.D5, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("Ctrl+Key_6", "切换成秒线", this, hotKeyCommand,
                new KeyGesture(Key.D6, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("Ctrl+Key_7", "切换成分钟线", this, hotKeyCommand,
                new KeyGesture(Key.D7, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("Ctrl+Key_8", "切换成日线", this, hotKeyCommand,
                new KeyGesture(Key.D8, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("Ctrl+Key_9", "切换成周线", this, hotKeyCommand,
                new KeyGesture(Key.D9, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("Ctrl+Key_0", "切换成月线", this, hotKeyCommand,
                new KeyGesture(Key.D0, ModifierKeys.Alt));

            HotKeyManager.RegisterHotKey("trend_refresh", "刷新（重新渲染）曲线", this, hotKeyCommand,
                new KeyGesture(Key.R, ModifierKeys.Control));

            UserContext.IndividualManager.OnMoveIndividualStock += IndividualManager_OnMoveIndividualStock;
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            // Removals go to the same handler as additions; that handler re-reads membership
            // instead of trusting the event kind, so it serves both directions.
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnAddIndividualGroup += IndividualManager_OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup += IndividualManager_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup += IndividualManager_OnRenameIndividualGroup;

        }

        private void IndividualManager_OnMoveIndividualStock(string groupName, int destination, List<QuoteCode> quoteCodes)
        {
        }

        /// <summary>
        /// Reconciles both menus for one group after its stock list changes, using whether the
        /// current product and market code is now in that group.
        /// </summary>
        private void IndividualManager_OnAddIndividualStock(string name, List<QuoteCode> quoteCodes)
        {
            // For example, if the current code was just added to group "A", checkInd is true; if
            // it was just removed, false.
            bool checkInd = UserContext.IndividualManager.ExistIndividualStock(ProductCode, MarketCode, name);
            if (AddMenuItem != null)
            {
                // Cast<MenuItem> requires every child to be a MenuItem; any other child type would
                // throw while enumerating.
                MenuItem mi = AddMenuItem.Items.Cast<MenuItem>().FirstOrDefault(item => item.Header.ToString() == name);
                if (mi != null)
                {
                    mi.IsChecked = checkInd;
                }
            }

            if (RemoveMenuItem != null)
            {
                MenuItem mi = RemoveMenuItem.Items.Cast<MenuItem>().FirstOrDefault(item => item.Header.ToString() == name);
                // The entry is dropped only when it exists and the code has left the group;
                // IsIndividualGroup is then recomputed from the remaining count.
                if (mi != null && !checkInd)
                {
                    RemoveMenuItem.Items.Remove(mi);
                    IsIndividualGroup = RemoveMenuItem.Items.Count > 0;
                }
                if (mi == null && checkInd)//是自己管理那么走这里展示
                {
                    // The group named IndividualStockName never gets a removal entry from this
                    // path.
                    if (name != UserContext.IndividualManager.IndividualStockName)
                    {
                        MenuItem subRemoveItem = new MenuItem();
                        subRemoveItem.Header = name;
                        // Clicking passes the entry's current header to RemoveIndividualGroup.
                        subRemoveItem.Click += (sender, e) =>
                        {
                            UserContext.IndividualManager.RemoveIndividualGroup(subRemoveItem.Header.ToString());
                        };
                        RemoveMenuItem.Items.Add(subRemoveItem);
                        IsIndividualGroup = RemoveMenuItem.Items.Count > 0;
                    }
                }
            }
        }

        /// <summary>
        /// Only headers change on rename; checked state and menu membership stay as they were,
        /// since group contents are not affected.
        /// </summary>
        private void IndividualManager_OnRenameIndividualGroup(string oldName, string newName)
        {
            if (AddMenuItem != null)
            {
                MenuItem mi = AddMenuItem.Items.Cast<MenuItem>().FirstOrDefault(item => item.Header.ToString() == oldName);
                if (mi != null)
                {
                    // Renames only swap the header; click handlers read the header when clicked,
                    // so they act on the current name.
                    mi.Header = newName;
                }
            }

            if (RemoveMenuItem != null)
            {
                MenuItem mi = RemoveMenuItem.Items.Cast<MenuItem>().FirstOrDefault(item => item.Header.ToString() == oldName);
                if (mi != null)
                {
                    mi.Header = newName;
                }
            }
        }

        /// <summary>
        /// Drops the group's entry from both menus; only the remove menu's count feeds
        /// IsIndividualGroup.
        /// </summary>
        private void IndividualManager_OnRemoveIndividualGroup(string name)
        {
            if (AddMenuItem != null)
            {
                MenuItem mi = AddMenuItem.Items.Cast<MenuItem>().FirstOrDefault(item => item.Header.ToString() == name);
                if (mi != null)
                {
                    AddMenuItem.Items.Remove(mi);
                }
            }

            if (RemoveMenuItem != null)
            {
                MenuItem mi = RemoveMenuItem.Items.Cast<MenuItem>().FirstOrDefault(item => item.Header.ToString() == name);
                if (mi != null)
                {
                    RemoveMenuItem.Items.Remove(mi);
                    IsIndividualGroup = RemoveMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// Ensures the add menu has a checkable entry for a new group and adds a removal entry when
        /// the group already holds the current code.
        /// </summary>
        private void IndividualManager_OnAddIndividualGroup(string name)
        {
            bool checkInd = UserContext.IndividualManager.ExistIndividualStock(ProductCode, MarketCode, name);
            if (AddMenuItem != null)
            {
                MenuItem addItem = AddMenuItem.Items.Cast<MenuItem>().FirstOrDefault(item => item.Header.ToString() == name);
                // An existing entry with the same header is reused, so a repeated add event only
                // refreshes its check mark instead of creating a duplicate.
                if (addItem == null)
                {
                    addItem = new MenuItem();
                    addItem.Header = name;
                    addItem.IsCheckable = true;
                    addItem.Click += (sender, e) =>
                    {
                        // The current header is passed on, so the click targets the group under
                        // its present name.
                        OnAddOrCheckedIndividualStockGroup(sender, addItem.Header.ToString());
                    };
                    // The check state is set before the item joins the menu, so it appears with
                    // the correct mark.
                    addItem.IsChecked = checkInd;
                    AddMenuItem.Items.Add(addItem);
                }
                else
                {
                    addItem.IsChecked = checkInd;
                }
            }

            if (RemoveMenuItem != null)
            {
                MenuItem mi = RemoveMenuItem.Items.Cast<MenuItem>().FirstOrDefault(item => item.Header.ToString() == name);
                // Unlike the stock handler, this path adds removal entries without excluding
                // IndividualStockName and never removes an entry when checkInd is false.
                if (mi == null && checkInd)
                {
                    MenuItem subRemoveItem = new MenuItem();
                    subRemoveItem.Header = name;
                    subRemoveItem.Click += (sender, e) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualGroup(subRemoveItem.Header.ToString());
                    };
                    RemoveMenuItem.Items.Add(subRemoveItem);
                    IsIndividualGroup = RemoveMenuItem.Items.Count > 0;
                }
            }

        }
    }
}
