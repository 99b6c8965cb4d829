/*
 * Keeps one group's list of open strategies as tabs and keeps it in step with StrategyMessage
 * traffic on the shared event aggregator. Open and Create messages add the strategy if it is
 * missing and select it, while Delete and Rename messages edit the list. Picking a tab in the
 * inner QuaberixHeaderPanel publishes an Open message. Closing a tab publishes Close and removes
 * the entry unless a static flag set by a Reset message skips that removal. The add command asks
 * for a name, saves a default strategy and publishes Create.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using QUABERIX.Core;
using QUABERIX.Engine.BackTesting;
using HSUCF.WPF.Core;
using System.Windows.Threading;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.IO;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models.Strategy;

namespace QUABERIX.Component.BackTesting
{
    public class QuaberixStrategyHeaderPanel : ComponentBase, IHandle<StrategyMessage>, IHandle<StrategyModifiedMessage>, IDisposable
    {
        /// <summary>
        /// Null until content initialization finds one in the visual tree, so code that selects
        /// tabs checks it first.
        /// </summary>
        private QuaberixHeaderPanel _headerpanel;

        public ICommand AddStrategyCommand
        {
            get { return (ICommand)GetValue(() => AddStrategyCommand); }
            set { SetValue(() => AddStrategyCommand, value); }
        }

        /// <summary>
        /// 正在打开的策略集合
        /// </summary>
        public ObservableCollection<OpenedStrategy> OpenedStrategies
        {
            get { return (ObservableCollection<OpenedStrategy>)GetValue(() => OpenedStrategies); }
            set { SetValue(() => OpenedStrategies, value); }
        }

        /// <summary>
        /// 策略引擎
        /// </summary>
        public string StrategyEngine
        {
            get { return (string)GetValue(StrategyEngineProperty); }
            set { SetValue(StrategyEngineProperty, value); }
        }
        /// <summary>
        /// 标识当前选中项的标识-Id
        /// </summary>
        private string _currentStrategyId = string.Empty;

        public QuaberixStrategyHeaderPanel()
        {
            AddStrategyCommand = new RelayCommand(AddStrategy);
            this.OpenedStrategies = new ObservableCollection<OpenedStrategy>();
            this.ComponentContentInitialized += QuaberixStrategyHeaderPanel_ComponentContentInitialized;
            // Because it subscribes this early, messages can arrive before the template is
            // applied; they then only update OpenedStrategies and the Selected flags, which
            // initialization later turns into a tab selection.
            UcfContext.EventAggregator.Subscribe(this);
        }

        void QuaberixStrategyHeaderPanel_ComponentContentInitialized(object sender, RoutedEventArgs e)
        {
            // The header panel is looked up once; if the template has no QuaberixHeaderPanel yet, the
            // lookup is retried on the next initialization.
            if (_headerpanel == null)
            {
                _headerpanel = VisualTreeOper.GetVisualChild<QuaberixHeaderPanel>(this);
                if (_headerpanel == null)
                {
                    return;
                }
                // Attached once, since this block runs only while _headerpanel is null.
                _headerpanel.SelectionChanged += new SelectionChangedEventHandler(OnStrategySelectionChanged);
                // Restores a selection made by an Open or Create message that arrived while no
                // header panel existed.
                var defaultStrategy = OpenedStrategies.FirstOrDefault(t => t.Selected);
                if (defaultStrategy != null)
                    _headerpanel.SelectedItem = defaultStrategy;
            }
        }

        void OnStrategySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || e.AddedItems.Count == 0)
            {
                return;
            }
            var strategy = e.AddedItems[0] as OpenedStrategy;
            if (strategy == null)
            {
                return;
            }
            if (_headerpanel != null)
            {            
                // The last selected id is remembered so that BringIntoView runs only when the
                // selection moves to a different strategy.
                if (strategy.StrategyId != this._currentStrategyId)
                {
                    this._currentStrategyId = strategy.StrategyId;
                    (_headerpanel.ItemContainerGenerator?.ContainerFromItem(strategy) as QuaberixClosableTabItem)?.BringIntoView();
                }
            }   
            // Published on every selection of an OpenedStrategy, even when the id is unchanged.
            var message = new StrategyMessage(StrategyMessageType.Open,
                strategy.StrategyInfo, GroupID);
            UcfContext.EventAggregator.Publish(message);
        }

        static QuaberixStrategyHeaderPanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixStrategyHeaderPanel), new FrameworkPropertyMetadata(typeof(QuaberixStrategyHeaderPanel)));
            // A class handler receives the close event from any tab inside any instance, with that
            // instance as sender.
            EventManager.RegisterClassHandler(typeof(QuaberixStrategyHeaderPanel), QuaberixClosableTabItem.CloseItemEvent, new RoutedEventHandler(CloseStrategyTabCommandHandler));
        }

        public static DependencyProperty StrategyEngineProperty =
DependencyProperty.Register("StrategyEngine", typeof(string), typeof(QuaberixStrategyHeaderPanel), new PropertyMetadata(string.Empty));

        static void CloseStrategyTabCommandHandler(object sender, RoutedEventArgs e)
        {
            var headerPanel = sender as QuaberixStrategyHeaderPanel;
            if (headerPanel == null)
            {
                return;
            }
            // Only a close raised by the tab itself is handled, and its DataContext must be the
            // OpenedStrategy it shows.
            var tabItem = e.OriginalSource as QuaberixClosableTabItem;
            if (tabItem == null)
            {
                return;
            }
            var strategy = tabItem.DataContext as OpenedStrategy;
            if (strategy == null)
            {
                return;
            }
            var message = new StrategyMessage(StrategyMessageType.Close,
                strategy.StrategyInfo, headerPanel.GroupID);
            UcfContext.EventAggregator.Publish(message);
            // Close is always published, but after a Reset the local removal is skipped once and
            // the flag is cleared.
            if (!_isClosed)
                headerPanel.OpenedStrategies?.Remove(strategy);
            _isClosed = false;
        }

        /// <summary>
        /// Static, so a Reset received by any instance affects the next tab close in every
        /// instance; Delete also skips removal while it is set but does not clear it.
        /// </summary>
        static bool _isClosed = false;

        /// <summary>
        /// 处理消息
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(StrategyMessage value, string srcHandleID = null)
        {
            try
            {
                // A call from another thread is queued on the UI thread and returns at once, so
                // its changes happen later.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.BeginInvoke(new Action(() => MsgHandle(value, srcHandleID)));
                    return;
                }

                // Each panel reacts only to messages for its own GroupID.
                if (value.GroupId != this.GroupID)
                {
                    return;
                }
                switch (value.MessageType)
                {
                    case StrategyMessageType.Create:
                    case StrategyMessageType.Open:

                        // Keeps at most one entry Selected: an Open for the strategy already
                        // selected changes nothing, otherwise the old selection is cleared.
                        var current = OpenedStrategies.FirstOrDefault(t => t.Selected);
                        if (current != null)
                        {
                            if (current.StrategyId == value.StrategyInfo.StrategyId)
                            {
                                return;
                            }
                            current.Selected = false;
                        }
                        // An open strategy is reused by id; otherwise a new entry is built from
                        // the message and appended as a new tab.
                        var strategy = OpenedStrategies.FirstOrDefault(t => t.StrategyId == value.StrategyInfo.StrategyId);
                        if (strategy == null)
                        {
                            strategy = new OpenedStrategy
                            {
                                StrategyName = value.StrategyInfo.StrategyName,
                                StrategyId = value.StrategyInfo.StrategyId,
                                StrategyInfo = value.StrategyInfo,
                            };
                            OpenedStrategies.Add(strategy);
                        }
                        strategy.Selected = true;
                        if (_headerpanel != null)
                        {
                            // This raises SelectionChanged, so OnStrategySelectionChanged
                            // publishes Open; if that message comes back here, the check above
                            // returns early because the entry is already Selected.
                            _headerpanel.SelectedItem = strategy;
                        }

                        break;
                    case StrategyMessageType.Delete:
                        if (!_isClosed)
                        {
                            var old = OpenedStrategies.FirstOrDefault(t => t.StrategyId == value.StrategyInfo.StrategyId);
                            if (old != null)
                            {
                                OpenedStrategies.Remove(old);
                            }
                        }
                        break;
                    case StrategyMessageType.Rename:
                        // Only the displayed name changes; StrategyInfo keeps the object from the
                        // original message.
                        var group = OpenedStrategies.FirstOrDefault(t => t.StrategyId == value.StrategyInfo.StrategyId);
                        if (group != null)
                        {
                            group.StrategyName = value.StrategyInfo.StrategyName;
                        }
                        break;
                }


            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "处理策略标签页发生异常!");
            }
        }
        /// <summary>
        /// Only Reset sets the flag, and this overload does not filter by group.
        /// </summary>
        public void MsgHandle(StrategyModifiedMessage value, string srcHandleID = null)
        {
            if (value.MessageType == StrategyModifyMessageType.Reset)
            {
                _isClosed = true;
            }
        }
        //dispose
        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        private void AddStrategy()
        {
            // Any exception ends the command with no message or log.
            try
            {
                var engine = StrategyEngineManager.GetEngine(StrategyEngine);
                // The engine's AllowMulitBizTypeStrategy flag decides whether the dialog lets the
                // user pick a business type.
                var allowAddBizType = engine.ExtraAbility.HasFlag(StrategyEngineAbility.AllowMulitBizTypeStrategy);
                var wnd = new AddStrategyWindow(null, StrategyOperateType.AddStrategy, allowAddBizType);
                wnd.Owner = Window.GetWindow(this);
                if (!wnd.ShowDialog().GetValueOrDefault())
                {
                    return;
                }
                // The name must differ from every existing strategy of this engine by exact,
                // case-sensitive comparison, so "Alpha" and "alpha" can coexist.
                if (StrategyEngineManager.GetManager(StrategyEngine).GetStrategies().Any(a => a.StrategyName == wnd.StrategyName))
                {
                    HsMessageBox.Show(Window.GetWindow(this), "该名称已存在，请重新输入!", "新建策略", MessageBoxButton.OK);
                    return;
                }

                var strategy = StrategyEngineManager.GetManager(StrategyEngine)?.CreateDefaultStrategy(wnd.BizType);

                if (strategy == null)
                {
                    HsMessageBox.Show(Window.GetWindow(this), "创建策略失败!", "新建策略", MessageBoxButton.OK);
                    return;
                }

                strategy.StrategyName = wnd.StrategyName;
                // The chosen type is copied only when the engine allows several types and the
                // default strategy left BusinessType empty.
                if (allowAddBizType && String.IsNullOrEmpty(strategy.BusinessType))
                {
                    strategy.BusinessType = wnd.BizType;
                }
                strategy.StrategyEngine = StrategyEngine;
                // Saving returns the id, and the strategy is read back so that Create carries the
                // stored copy.
                strategy.StrategyId = StrategyEngineManager.SaveStrategy(strategy);
                strategy = StrategyEngineManager.GetStrategy(strategy.StrategyEngine, strategy.StrategyId);

                // When it reaches MsgHandle, Create is treated like Open and adds and selects the
                // new tab in this group.
                var message = new StrategyMessage(StrategyMessageType.Create, strategy,
                    GroupID);
                UcfContext.EventAggregator.Publish(message);
            }
            catch
            {
            }
        }
    }
}
