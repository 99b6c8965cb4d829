/*
 * Extends a combination order leg with a replaceable list of fund account choices for a dropdown,
 * announcing each replacement by property name so bound views refresh.
 */
#pragma warning disable
using System.Collections.ObjectModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.UserComb;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class CombEntrustLegModel:CombEntrustLeg
    {
        private ObservableCollection<UserBase> _fundAccountOptions;

        /// <summary>
        /// 基金账户选择下拉框options
        /// </summary>
        public ObservableCollection<UserBase> FundAccountOptions
        {
            get { return this._fundAccountOptions; }
            // Replacing the collection notifies listeners even when the same instance is assigned
            // again.
            set { this._fundAccountOptions = value; this.OnPropertyChanged("FundAccountOptions"); }
        }
    }
}
