using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自选股分组 (one group of the watchlist as the group lists show it)
    /// </summary>
    public class IndividualGroup : ViewModelBase
    {
        /// <summary>
        /// 分组序号 (position of the group in the stored order)
        /// </summary>
        public int ID
        {
            get { return GetValue(() => ID); }
            set { SetValue(() => ID, value); }
        }

        /// <summary>
        /// 分组名称
        /// </summary>
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 是否默认分组
        /// </summary>
        public bool IsDefaultIndividualGroup
        {
            get { return GetValue(() => IsDefaultIndividualGroup); }
            set { SetValue(() => IsDefaultIndividualGroup, value); }
        }

        /// <summary>
        /// 分组中的品种数
        /// </summary>
        public int Count
        {
            get { return GetValue(() => Count); }
            set { SetValue(() => Count, value); }
        }

        public IndividualGroup()
        {
        }

        public IndividualGroup(string name, bool isDefaultIndividualGroup, int count)
        {
            Name = name;
            IsDefaultIndividualGroup = isDefaultIndividualGroup;
            Count = count;
        }
    }
}
