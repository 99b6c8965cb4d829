/*
 * Holds the input state for exercising options: a list of contracts, the chosen code and name, the
 * amounts shown, and the amount the user enters. Every field passes through the inherited GetValue
 * and SetValue helpers.
 */
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using OptionsCommonLibs;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 期权行权ViewModel对象
    /// </summary>
    public class ExerciseModel : ViewModelBase
    {
        /// <summary>
        /// 期权合约列表
        /// </summary>
        public ObservableCollection<OptionInfo> OptionInfos
        {
            // Assigning a new collection goes through SetValue. Adding or removing items instead
            // changes the existing ObservableCollection, which raises its own CollectionChanged
            // event.
            get { return GetValue<ObservableCollection<OptionInfo>>(() => OptionInfos); }
            set { SetValue<ObservableCollection<OptionInfo>>(() => OptionInfos, value); }
        }

        /// <summary>
        /// 标的证券代码
        /// </summary>
        public string SelectedOptionCode
        {
            get { return GetValue<string>(() => SelectedOptionCode); }
            set { SetValue<string>(() => SelectedOptionCode, value); }
        }

        /// <summary>
        /// 标的证券名称
        /// </summary>

        public string SelectedOptionName
        {
            get { return GetValue<string>(() => SelectedOptionName); }
            set { SetValue<string>(() => SelectedOptionName, value); }
        }

        /// <summary>
        /// 可用数量
        /// </summary>

        public string EnableAmount
        {
            get { return GetValue<string>(() => EnableAmount); }
            set { SetValue<string>(() => EnableAmount, value); }
        }
        /// <summary>
        /// 用户输入的行权数量
        /// </summary>
        public int Amount
        {
            // Amount is an int, while EnableAmount and MaxAmount are strings. The setter stores
            // any int, including zero or negatives, so limits against those fields are left to
            // callers.
            get { return GetValue<int>(() => Amount); }
            set { SetValue<int>(() => Amount,value); }
        }

        public string MaxAmount
        {
            get { return GetValue<string>(() => MaxAmount); }
            set { SetValue<string>(() => MaxAmount, value); }
        }

        public string ExchangeType
        {
            get { return GetValue<string>(() => ExchangeType); }
            set { SetValue<string>(() => ExchangeType, value); }
        }
    }
}
