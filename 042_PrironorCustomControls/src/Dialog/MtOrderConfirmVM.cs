/*
 * View model for confirming one order spread over a group of users. SetOrder expands a group
 * entrust into one SingleOrder per user, each sharing the code, direction, offset and price, and
 * it totals the per-user volumes into Volume and a single summary row. Every property goes through
 * the ViewModelBase GetValue/SetValue expression accessors, so bound views are notified of
 * changes. IsPrompt starts as the inverse of the NewOrderPrompt business setting.
 */
using System.Linq.Expressions;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using System.Collections.ObjectModel;
using Prironor.Common.Utilities;
using Prironor.Common.Converters;
using Prironor.Common.Config;
using Prironor.Common;

namespace Prironor.CustomControls.Dialog
{
    public class MtOrderConfirmVM : ViewModelBase
    {
        public MtOrderConfirmVM()
        {
            // The flag is inverted, so when NewOrderPrompt is true, IsPrompt starts false.
            this.IsPrompt = !ConfigManager.GetInstance().BizConfig.NewOrderPrompt;
        }

        public bool IsPrompt
        {
            get { return GetValue(() => this.IsPrompt); }
            set { SetValue(() => this.IsPrompt, value); }
        }
        
        public GroupUser GroupUser
        {
            get { return GetValue(() => this.GroupUser); }
            set { SetValue(() => this.GroupUser, value); }
        }

        public string Code
        {
            get { return GetValue(() => this.Code); }
            set { SetValue(() => this.Code, value); }
        }

        public string Direction
        {
            get { return GetValue(() => this.Direction); }
            set { SetValue(() => this.Direction, value); }
        }

        public string Offset
        {
            get { return GetValue(() => this.Offset); }
            set { SetValue(() => this.Offset, value); }
        }

        public int Volume
        {
            get { return GetValue(() => this.Volume); }
            set { SetValue(() => this.Volume, value); }
        }

        public double Price
        {
            get { return GetValue(() => this.Price); }
            set { SetValue(() => this.Price, value); }
        }

        public ObservableCollection<SingleOrder> Orders
        {
            get { return GetValue(() => this.Orders); }
            set { SetValue(() => this.Orders, value); }
        }

        public ObservableCollection<SummaryItem> Summary
        {
            get { return GetValue(() => this.Summary); }
            set { SetValue(() => this.Summary, value); }
        }

        /// <summary>
        /// Replaces Orders and Summary with new collections on each call, so results from an
        /// earlier call are dropped rather than merged.
        /// </summary>
        public void SetOrder(GroupEntrust groupOrder)
        {
            this.GroupUser  = groupOrder.GroupUser;
            this.Code       = groupOrder.Code;
            // Only the first character of Direction and Offset is converted; an empty string
            // throws IndexOutOfRangeException here.
            this.Direction  = EntrustConverter.GetBs(groupOrder.Direction[0]).ToString();
            this.Offset     = EntrustConverter.GetKp(groupOrder.Offset[0]).ToString();
            // Reset to zero because the loop below adds each user's volume to it through the
            // property setter.
            this.Volume     = 0;
            this.Price      = groupOrder.Price;

            this.Orders     = new ObservableCollection<SingleOrder>();
            this.Summary    = new ObservableCollection<SummaryItem>();

            // Volume ends as the sum of the CalcVolume results; for example, per-user results of
            // 2, 3 and 5 give 10, which the summary row then shows.
            foreach (var user in GroupUser.Users)
            {
                int volume = GroupUser.CalcVolume(user, groupOrder.Volume);
                SingleOrder order = new SingleOrder()
                {
                    User        = user,
                    Code        = groupOrder.Code,
                    Direction   = EntrustConverter.GetBs(groupOrder.Direction[0]).ToString(),
                    Offset      = EntrustConverter.GetKp(groupOrder.Offset[0]).ToString(),
                    Volume      = volume,
                    Price       = groupOrder.Price,
                };

                this.Volume += volume;
                this.Orders.Add(order);
            }

            // One summary row holds the total volume under a localized label.
            this.Summary.Add(new SummaryItem()
            {
                Name = ResourceUtility.LoadString("Mt.CustomControls.LanOrderConfirmSummaryRowVolume"),
                Sum = Volume,
            });
        }
    }
}
