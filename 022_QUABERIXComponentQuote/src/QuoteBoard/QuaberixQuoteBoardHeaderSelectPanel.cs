/*
 * Shows a list of quote board column headers that can be removed, and reports each removal to its
 * owner through DeleteHeaderEvent so another panel can take the column in. The owner fills the
 * list from a layout with BuildHeaderCollection, which marks a fixed set of time and bid/offer
 * columns as not deletable, and can append single headers with AddHeaderFieldParam. ClickCommand
 * is the delete action, and its parameter is matched against header keys by its string form. Five
 * brush dependency properties carry the item colors for the control's style.
 */
using HSUCF.WPF.Core;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common.Model;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;

namespace QUABERIX.Component.Quote.QuoteBoard
{
    public class QuaberixQuoteBoardHeaderSelectPanel : ComponentBase
    {
        [Description("列头边框色")]
        public SolidColorBrush ItemBorderBrush
        {
            get { return (SolidColorBrush)GetValue(ItemBorderBrushProperty); }
            set { SetValue(ItemBorderBrushProperty, value); }
        }
        /// <summary>
        /// Defaults are dark grey for border and background, white for mouse-over border and text,
        /// and light grey for normal text.
        /// </summary>
        public static readonly DependencyProperty ItemBorderBrushProperty =
            DependencyProperty.Register("ItemBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBoardHeaderSelectPanel), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(52, 52, 54))));

        [Description("列头背景色")]
        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }
        public static readonly DependencyProperty ItemBackgroundProperty =
            DependencyProperty.Register("ItemBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteBoardHeaderSelectPanel), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(52, 52, 54))));

        [Description("列头移入边框色")]
        public SolidColorBrush ItemMouseOverBorderBrush
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBorderBrushProperty); }
            set { SetValue(ItemMouseOverBorderBrushProperty, value); }
        }
        public static readonly DependencyProperty ItemMouseOverBorderBrushProperty =
            DependencyProperty.Register("ItemMouseOverBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBoardHeaderSelectPanel), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        [Description("列头移入字体色")]
        public SolidColorBrush ItemMouseOverForeground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverForegroundProperty); }
            set { SetValue(ItemMouseOverForegroundProperty, value); }
        }
        public static readonly DependencyProperty ItemMouseOverForegroundProperty =
            DependencyProperty.Register("ItemMouseOverForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteBoardHeaderSelectPanel), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        [Description("列头前景色")]
        public SolidColorBrush ItemForeground
        {
            get { return (SolidColorBrush)GetValue(ItemForegroundProperty); }
            set { SetValue(ItemForegroundProperty, value); }
        }
        public static readonly DependencyProperty ItemForegroundProperty =
            DependencyProperty.Register("ItemForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteBoardHeaderSelectPanel), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(225, 225, 225))));

        static QuaberixQuoteBoardHeaderSelectPanel()
        {
            // Makes WPF look up the default style keyed by this type, so the control's template
            // comes from its theme resources.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBoardHeaderSelectPanel), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBoardHeaderSelectPanel)));
        }

        public QuaberixQuoteBoardHeaderSelectPanel()
        {
            // The collection is created once here; BuildHeaderCollection clears and refills this
            // same instance rather than replacing it.
            HeaderCollection = new ObservableCollection<HeaderModel>();
            // Each click runs CloseBtnCommand with the command parameter.
            ClickCommand = new RelayCommand<object>(CloseBtnCommand);
        }

        #region commands
        public ICommand ClickCommand
        {
            get
            {
                return GetValue(() => ClickCommand);
            }
            set
            {
                SetValue(() => ClickCommand, value);
            }
        }
        #endregion
        public ObservableCollection<HeaderModel> HeaderCollection
        {
            get { return GetValue(() => HeaderCollection); }
            set { SetValue(() => HeaderCollection, value); }
        }

        public void BuildHeaderCollection(QuaberixQuoteBoardLayout layout)
        {
            // Clearing first means each call replaces the whole list, and a null layout leaves it
            // empty.
            HeaderCollection.Clear();
            if (null != layout)
            {
                foreach (var item in layout.Fields)
                {
                    // 指数时间01委买价1 委买量1 委卖价1 委卖量1不能删除
                    bool canDelete = true;
                    if (item.ID == QuaberixQuoteBoardFieldTimeID.quaberixQB_IndexFieldTimeID || item.ID == QuaberixQuoteBoardFieldTimeID.quaberixQB_FieldTimeID ||
                        item.ID == QuaberixQuoteBoardFieldTimeID.quaberixQB_BidSet || item.ID == QuaberixQuoteBoardFieldTimeID.quaberixQB_OfferSet)
                    {
                        canDelete = false;
                    }
                    // Items keep the layout's order, with canDelete stored on each model.
                    HeaderCollection.Add(new HeaderModel(item.ID, item.Name, canDelete));
                }
            }
        }

        public void AddHeaderFieldParam(HeaderModel headerItem)
        {
            // The header is copied into a new model from its key and name only and appended at the
            // end, so the source item's deletable flag is not passed on.
            HeaderCollection.Add(new HeaderModel(headerItem.Key, headerItem.Value));
        }

        public event EventHandler<DeleteHeaderArgs> DeleteHeaderEvent;
        private void CloseBtnCommand(object s)
        {
            // The parameter is compared as a string against each Key, and only the first match is
            // removed.
            var item = HeaderCollection.FirstOrDefault(_ => _.Key == s.ToString());
            if (null != item)
            {
                HeaderCollection.Remove(item);
            }
            // The event is raised after the removal, with HeaderItem holding the removed model, or
            // null when no key matched.
            DeleteHeaderEvent?.Invoke(this, new DeleteHeaderArgs { HeaderItem = item });
        }
    }
}
