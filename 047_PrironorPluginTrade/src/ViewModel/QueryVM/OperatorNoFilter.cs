/*
 * Filters order records by operator number, with exact string matching. A null, empty or
 * whitespace number lets every order through.
 */
namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    /// <summary>
    /// 操作员号过滤器
    /// </summary>
    class OperatorNoFilter : HSUCF.WPF.Core.IDataFilter<Prironor.DataModel.Rsponse.RspQryOrder>
    {
        private string operatorNo;

        public OperatorNoFilter()
        {
        }

        public OperatorNoFilter(string opno)
        {
            operatorNo = opno;
        }

        #region IDataFilter<RspQryOrder> 成员

        public string Key
        {
            get
            {
                return "OperatorNo";
            }
        }

        public bool Filter(Prironor.DataModel.Rsponse.RspQryOrder item)
        {
            if (string.IsNullOrWhiteSpace(operatorNo))
            {
                return true;
            }
            return item.OperatorNo == operatorNo;
        }

        #endregion

        /// <summary>
        /// Changes the number in place, so later Filter calls on this same instance use it.
        /// </summary>
        public void ChangeOperatorNo(string opno)
        {
            operatorNo = opno;
        }
    }
}
