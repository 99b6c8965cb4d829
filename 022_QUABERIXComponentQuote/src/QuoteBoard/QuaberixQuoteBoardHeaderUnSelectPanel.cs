/*
 * Keeps a list of quote board header fields and lets the user remove them one at a time. A layout
 * fills the list through BuildHeaderCollection, and AddHeaderFieldParam appends single headers.
 * ClickCommand removes the header whose key matches the command parameter, then DeleteHeaderEvent
 * tells subscribers what was removed. The item brush properties exist only for styling and play no
 * part in this logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote.QuoteBoard
{
    /// <summary>
    /// 报价板栏位未选中区域
    /// </summary>
    public class QuaberixQuoteBoardHeaderUnSelectPanel : QUABERIX.Core.ComponentBase
    {
        #region 事件
        /// <summary>
        /// 删除头部事件
        /// </summary>
        public event EventHandler<DeleteHeaderArgs> DeleteHeaderEvent;
        #endregion
        
        #region 静态构造

        static QuaberixQuoteBoardHeaderUnSelectPanel()
        {
            // Points the default style key at this type, so the theme style defined for this panel
            // applies instead of the base class's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBoardHeaderUnSelectPanel), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBoardHeaderUnSelectPanel)));
        }    

        #endregion
        
        #region 构造方法

        /// <summary>
        /// 构造
        /// </summary>
        public QuaberixQuoteBoardHeaderUnSelectPanel() : base()
        {
            // The collection and the command are created per instance here, because the build, add
            // and click methods all use the collection without a null check.
            this.HeaderCollection = new ObservableCollection<HeaderModel>();
            // Clicks run ClickExecute, which expects the command parameter to identify a header by
            // its key.
            this.ClickCommand = new RelayCommand<object>(ClickExecute);
        }

        #endregion

        #region 依赖属性
        /// <summary>
        /// Default brushes given in metadata are single instances, shared by every panel that does
        /// not set its own value.
        /// </summary>
        public static readonly DependencyProperty ItemBorderBrushProperty = DependencyProperty.Register("ItemBorderBrush", typeof (SolidColorBrush),
            typeof (QuaberixQuoteBoardHeaderUnSelectPanel), new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(52, 52, 54))));
        public static readonly DependencyProperty ItemBackgroundProperty = DependencyProperty.Register("ItemBackground", typeof (SolidColorBrush),
                                                                                                        typeof (QuaberixQuoteBoardHeaderUnSelectPanel), new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(52, 52, 54))));
        public static readonly DependencyProperty ItemMouseOverBorderBrushProperty = DependencyProperty.Register("ItemMouseOverBorderBrush", typeof (SolidColorBrush),
            typeof (QuaberixQuoteBoardHeaderUnSelectPanel), new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255))));

        public static readonly DependencyProperty ItemMouseOverForegroundProperty = DependencyProperty.Register("ItemMouseOverForeground", typeof (SolidColorBrush),
                                                                                                                typeof (QuaberixQuoteBoardHeaderUnSelectPanel), new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255))));

        public static readonly DependencyProperty ItemForegroundProperty = DependencyProperty.Register("ItemForeground", typeof (SolidColorBrush),
                                                                                                        typeof (QuaberixQuoteBoardHeaderUnSelectPanel), new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(225,225,225))));
                #region CLR代码
        /// <summary>
        /// 列头边框色
        /// </summary>
        [System.ComponentModel.Description("列头边框色")]
        public SolidColorBrush ItemBorderBrush
        {
             get { return (SolidColorBrush)GetValue(ItemBorderBrushProperty); }
             set { SetValue(ItemBorderBrushProperty, value); }
        }
        /// <summary>
        /// 列头背景色
        /// </summary>
        [System.ComponentModel.Description("列头背景色")]
        public SolidColorBrush ItemBackground
        {
             get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
             set { SetValue(ItemBackgroundProperty, value); }
        }
        /// <summary>
        /// 列头移入边框色
        /// </summary>
        [System.ComponentModel.Description("列头移入边框色")]
        public SolidColorBrush ItemMouseOverBorderBrush
        {
             get { return (SolidColorBrush)GetValue(ItemMouseOverBorderBrushProperty); }
             set { SetValue(ItemMouseOverBorderBrushProperty, value); }
        }
        /// <summary>
        /// 列头移入字体色
        /// </summary>
        [System.ComponentModel.Description("列头移入字体色")]
        public SolidColorBrush ItemMouseOverForeground
        {
             get { return (SolidColorBrush)GetValue(ItemMouseOverForegroundProperty); }
             set { SetValue(ItemMouseOverForegroundProperty, value); }
        }
        /// <summary>
        /// 列头前景色
        /// </summary>
        [System.ComponentModel.Description("列头前景色")]
        public SolidColorBrush ItemForeground
        {
             get { return (SolidColorBrush)GetValue(ItemForegroundProperty); }
             set { SetValue(ItemForegroundProperty, value); }
        }
        #endregion

        #endregion

        #region 属性
        /// <summary>
        /// 点击事件
        /// </summary>
        public System.Windows.Input.ICommand ClickCommand
        {
            get { return this.GetValue(() => ClickCommand); }
            set { this.SetValue(() => ClickCommand, value); }
        }

        /// <summary>
        /// 栏位头部集合
        /// </summary>
        public ObservableCollection<HeaderModel> HeaderCollection
        {
            get { return this.GetValue(() => HeaderCollection); }
            set { this.SetValue(() => HeaderCollection, value); }
        }
        #endregion

        #region 逻辑方法

        /// <summary>
        /// 根据行情报价板布局构建头部行
        /// </summary>
        /// <param name="layout"></param>
        public void BuildHeaderCollection(Common.Model.QuaberixQuoteBoardLayout layout)
        {
            // The existing collection is cleared in place rather than replaced, so a null layout
            // leaves it empty and bound views see the removals.
            this.HeaderCollection.Clear();
            if (null != layout)
            {
                foreach(var field in layout.Fields)
                {
                    // Each layout field becomes one header, keyed by its ID and labelled with its
                    // Name, in the layout's order.
                    this.HeaderCollection.Add(new HeaderModel(field.ID,field.Name));
                }
            }
        }

        /// <summary>
        /// 添加头部行
        /// </summary>
        /// <param name="headerItem"></param>
        public void AddHeaderFieldParam(HeaderModel headerItem)
        {
            // A new HeaderModel is built from the argument's Key and Value, so later changes to
            // the caller's object do not reach the panel; duplicate keys are not checked.
            this.HeaderCollection.Add(new HeaderModel(headerItem.Key, headerItem.Value));
        }
        #endregion

        #region 内部方法

        void ClickExecute(object o)
        {
            // Keys are compared as strings with the parameter's ToString(), so a parameter of 5
            // matches a header keyed "5"; only the first match is taken.
            var deleteItem = this.HeaderCollection.FirstOrDefault(s => s.Key == o.ToString());
            if (null != deleteItem)
            {
                this.HeaderCollection.Remove(deleteItem);
            }

            // The event fires even when no header matched, with HeaderItem null, so subscribers
            // must handle that case.
            DeleteHeaderEvent?.Invoke(this, new DeleteHeaderArgs() { HeaderItem = deleteItem });
        }

        #endregion
    }
}
