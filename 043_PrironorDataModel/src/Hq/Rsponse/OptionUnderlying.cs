/*
 * Holds the description of an option's underlying instrument as four plain string properties:
 * target code, futures subject code, exchange type and exchange name. The properties are read and
 * written directly through their backing fields, and the class exposes a property-change event
 * with a private helper for raising it.
 */
namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// 投资标的 
    /// </summary>
    public class OptionUnderlying : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given property name; the null check skips the call when
        /// no handler is attached, which would otherwise throw a NullReferenceException.
        /// </summary>
        private void OnPropertyChang(string name)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        private string _TargetCode;

        /// <summary>
        /// 标的代码 
        /// </summary>
        public string TargetCode
        {
            get { return _TargetCode; }
            set { _TargetCode = value; }
        }

        private string _SubjectCode;

        /// <summary>
        /// 标的（期货）编号 
        /// </summary>
        public string SubjectCode
        {
            get { return _SubjectCode; }
            set { _SubjectCode = value; }
        }
        private string _ExchangeType;

        /// <summary>
        /// 交易所类型 
        /// </summary>
        public string ExchangeType
        {
            get { return _ExchangeType; }
            set { _ExchangeType = value; }
        }
        private string _ExchangeName;

        /// <summary>
        /// 交易所名称 
        /// </summary>
        public string ExchangeName
        {
            get { return _ExchangeName; }
            set { _ExchangeName = value; }
        }



    }
}
