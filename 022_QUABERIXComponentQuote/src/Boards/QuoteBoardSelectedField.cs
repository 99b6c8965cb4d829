using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自选列设置中已选的一列
    /// </summary>
    public class QuoteBoardSelectedField : ViewModelBase
    {
        /// <summary>
        /// 字段ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否在列表中选中
        /// </summary>
        public bool IsSelected
        {
            get { return GetValue(() => IsSelected); }
            set { SetValue(() => IsSelected, value); }
        }
    }

    /// <summary>
    /// 自选列设置中可应用模板的自选股分组
    /// </summary>
    public class IndividualGroupSelector : ViewModelBase
    {
        /// <param name="name">分组名称</param>
        /// <param name="isEnable">是否可选</param>
        /// <param name="isCurrent">是否当前编辑的分组</param>
        public IndividualGroupSelector(string name, bool isEnable, bool isCurrent)
        {
            Name = name;
            IsEnable = isEnable;
            IsCurrent = isCurrent;
        }

        /// <summary>
        /// 分组名称
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// 是否可选
        /// </summary>
        public bool IsEnable { get; }

        /// <summary>
        /// 是否当前编辑的分组（其模板由编辑本身保存）
        /// </summary>
        public bool IsCurrent { get; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return GetValue(() => IsSelected); }
            set { SetValue(() => IsSelected, value); }
        }
    }
}
