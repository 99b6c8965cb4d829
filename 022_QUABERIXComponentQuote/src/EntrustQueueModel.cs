/*
 * Models a queue of order volumes at one price: EnturstQueueItemModel holds the price text,
 * description, state, totals, big-order settings and an ObservableCollection of QueueItemModel
 * entries, each holding one order's volume, state, brushes and flags. Bindable values are stored
 * through the base class's GetValue/SetValue keyed by a property expression, while
 * EntrustAmountCount is a plain field outside that path.
 */
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;

namespace QUABERIX.Component.Quote
{
    public class EnturstQueueItemModel : ViewModelBase
    {
        /// <summary>
        /// A plain field, so writes bypass SetValue and whatever the base class does on property
        /// changes; the constructor zeroes it with the properties.
        /// </summary>
        public int EntrustAmountCount;//委托总手
        public EnturstQueueItemModel(string prefix)
        {
            // The prefix becomes the description text, and the collection starts empty, so entries
            // are added to QueueItems (or the collection replaced) after construction.
            QueueDescription = prefix;
            QueueItems = new ObservableCollection<QueueItemModel>();
            // "--" is the price text until a real price is assigned; totals start at zero and the
            // state at Normal, while BigOrderAmount and BigOrderCount are left unset.
            Price = "--";
            EntrustCount = 0;
            TotalEntrustAmount = 0;
            AmountPerEntrust = 0.0;
            State = QueueItemState.Normal;
            EntrustAmountCount = 0;
        }

        /// <summary>
        /// 大单定义
        /// </summary>
        public long BigOrderAmount
        {
            get { return GetValue(() => BigOrderAmount); }
            set { SetValue(() => BigOrderAmount, value); }
        }


        /// <summary>
        /// 大单总量
        /// </summary>
        public int BigOrderCount
        {
            get { return GetValue(() => BigOrderCount); }
            set { SetValue(() => BigOrderCount, value); }
        }

        /// <summary>
        /// 队列数据
        /// </summary>
        public ObservableCollection<QueueItemModel> QueueItems
        {
            get { return GetValue(() => QueueItems); }
            set { SetValue(() => QueueItems, value); }
        }

        /// <summary>
        /// 价格
        /// </summary>
        public string Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public QueueItemState State
        {
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string QueueDescription
        {
            get { return GetValue(() => QueueDescription); }
            set { SetValue(() => QueueDescription, value); }
        }

        /// <summary>
        /// 委托总数
        /// </summary>
        public uint EntrustCount
        {
            get { return GetValue(() => EntrustCount); }
            set { SetValue(() => EntrustCount, value); }
        }

        /// <summary>
        /// 委托总额
        /// </summary>
        public long TotalEntrustAmount
        {
            get { return GetValue(() => TotalEntrustAmount); }
            set { SetValue(() => TotalEntrustAmount, value); }
        }

        /// <summary>
        /// 笔均量
        /// </summary>
        public double AmountPerEntrust
        {
            get { return GetValue(() => AmountPerEntrust); }
            set { SetValue(() => AmountPerEntrust, value); }
        }
    }

    public class QueueItemModel : ViewModelBase
    {
        /// <summary>
        /// Only volume and state are set here; Background, RemindBackground, IsWorthChanged and
        /// IsBigOrder keep whatever GetValue yields until assigned.
        /// </summary>
        public QueueItemModel(uint volume, QueueItemState state)
        {
            Volume = volume;
            State = state;
        }

        /// <summary>
        /// 委托量
        /// </summary>
        public uint Volume
        {
            get { return GetValue(() => Volume); }
            set { SetValue(() => Volume, value); }
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public QueueItemState State
        {
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        public System.Windows.Media.Brush Background
        {
            get { return GetValue(() => Background); }
            set { SetValue(() => Background, value); }
        }

        /// <summary>
        /// 选中色
        /// </summary>
        public System.Windows.Media.Brush RemindBackground
        {
            get { return GetValue(() => RemindBackground); }
            set { SetValue(() => RemindBackground, value); }
        }
        /// <summary>
        /// 市值是否改变
        /// </summary>
        public bool IsWorthChanged
        {
            get { return GetValue(() => IsWorthChanged); }
            // Assigning true runs SetValue(true) and then the nested assignment runs
            // SetValue(false), so the property reads false afterwards and true exists only during
            // the first SetValue call. The nested call passes false, so the recursion stops after
            // one level.
            set { SetValue(() => IsWorthChanged, value); if (value) IsWorthChanged = false; }
        }

        /// <summary>
        /// 是否大单
        /// </summary>
        public bool IsBigOrder
        {
            get { return GetValue(() => IsBigOrder); }
            set { SetValue(() => IsBigOrder, value); }
        }
    }
}
