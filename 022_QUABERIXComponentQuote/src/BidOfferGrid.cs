/*
 * Lays out bid/offer rows as one vertical stack of equal-height slots, each as wide as the panel.
 * Measure gives every child a 1/Rows share of the available height and asks for Rows times the
 * tallest child. Arrange instead splits the final height by the actual child count. With IsOffer
 * true the first child sits at the bottom and later ones stack upward; otherwise the first child
 * is at the top and the rest follow downward.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 买卖盘Grid
    /// </summary>
    public class BidOfferGrid:Panel
    {
        /// <summary>
        /// 行数依赖属性
        /// </summary>
        public static readonly DependencyProperty RowsProperty =
            DependencyProperty.Register("Rows", typeof(int), typeof(BidOfferGrid), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsMeasure), v => (int)v >= 0);

        /// <summary>
        /// 是否为委卖
        /// </summary>
        public static readonly DependencyProperty IsOfferProperty =
            DependencyProperty.Register("IsOffer", typeof(bool), typeof(BidOfferGrid), new PropertyMetadata(false));

        /// <summary>
        /// 构造
        /// </summary>
        public BidOfferGrid()
        {
        }

        /// <summary>
        /// 行数
        /// </summary>
        public int Rows
        {
            // Registration rejects negative values, and each change triggers a new measure pass.
            // At the default 0, MeasureOverride divides by zero, which for doubles gives infinity
            // for a positive height instead of throwing, and the requested height comes out as 0.
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        /// <summary>
        /// 是否为委卖
        /// </summary>
        public bool IsOffer
        {
            // Read only in ArrangeOverride; its metadata has no Affects flags, so changing it
            // alone does not re-run layout.
            get { return (bool)GetValue(IsOfferProperty); }
            set { SetValue(IsOfferProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            //这个步骤用于确定所有的可见UI子元素的大小。Grid类在这个步骤进行相应的布局，可以通过将当前Grid子元素进行划分实现，


            //每个子元素的高度为总高度除以行数
            var childSize = new Size(constraint.Width, constraint.Height / Rows);
            double maxw = 0, maxh = 0;
            for (int i = 0, count = InternalChildren.Count; i < count; i++)
            {
                var elem = InternalChildren[i];    //进行元素测量
                elem.Measure(childSize);
                var s = elem.DesiredSize; //上一步测量每一个子元素之后，我们可以获取的是每一个子元素的想要的大小。这个得到的值就是Measure方法所接受的参数大小

                if (maxw < s.Width) maxw = s.Width;
                if (maxh < s.Height) maxh = s.Height;
            }
            // Example: Rows 5 and constraint height 100 give each child 20 to measure against; if
            // the widest child wants 120 and the tallest 18, the panel asks for 120 by 90.
            return new Size(maxw, maxh * Rows); //计算出控件的大小，然后再传给下一步测量使用
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            //这个步骤确定并布局所有的子UI元素的大小

            if (InternalChildren.Count <= 0 || Rows <= 0)
                return arrangeSize;

            // The check above returns without arranging any child when there are none or Rows is
            // 0.
            var count = InternalChildren.Count;

            //设置排版的矩形区域
            var ri = new Rect(0, 0, arrangeSize.Width, arrangeSize.Height / count);
            // Slot height comes from the child count, not Rows: height 100 with 5 children gives
            // 20 per slot.
            var ni = ri.Height;
            var offset = arrangeSize.Height - 1;

            ri.X = 0;
            if (IsOffer)
            {
                // The offer side starts one slot above offset (height minus 1) and moves up. With
                // height 100 and 5 children, Y runs 79, 59, 39, 19, -1, so the first child is at
                // the bottom.
                ri.Y = offset - ni;
                for (int i = 0; i < count; i++)
                {
                    InternalChildren[i].Arrange(ri);
                    ri.Y = ri.Y - ni;
                }
            }
            else
            {
                // The bid side goes top-down from Y 0: 0, 20, 40, 60, 80 in the same example.
                for (int i = 0; i < count; i++)
                {
                    InternalChildren[i].Arrange(ri);
                    ri.Y = ri.Y + ni;
                }
            }
            // Claims the full size offered, whatever space the children actually take.
            return arrangeSize;
        }


    }
}
