/*
 * Carries live display values for a combination and raises PropertyChanged from each tracked
 * setter so bound views refresh. Prices, JC values and IsEnable notify. CombId, ProductName,
 * CombName and time are plain auto-properties that raise nothing. The PC values have no backing
 * field and read the negated JC fields, so each JC setter also announces its PC partner.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 换月信息
    /// </summary>
    public class IndicationInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// 组合指标
        /// </summary>
        public string CombId { set; get; }

        /// <summary>
        /// 品种名字
        /// </summary>
        public string ProductName { set; get; }

        /// <summary>
        /// 组合名
        /// </summary>
        public string CombName { set; get; }

        /// <summary>
        /// 买价
        /// </summary>
        public double BuyPrice 
        { 
            set
            {
                // The field is stored before the event is raised, so handlers that read BuyPrice
                // see the new value.
                _buyPrice = value;
                RaisePropertyChanged("BuyPrice");
            }
            get 
            {
                return _buyPrice; 
            }
        }

        /// <summary>
        /// 卖价
        /// </summary>
        public double SalePrice
        { 
            set
            {
                _salePrice = value;
                RaisePropertyChanged("SalePrice");          
            }
            get
            {
                return _salePrice;
            }
        }

        /// <summary>
        /// 基差
        /// </summary>
        public double JC
        { 
            set
            {
                _JC = value;
                RaisePropertyChanged("JC");            
            }
            get
            {
                return _JC;
            }
        }

        /// <summary>
        /// 基差止盈
        /// </summary>
        public double JCZX
        { 
            set
            {
                _JCZX = value;
                RaisePropertyChanged("JCZX");
                // PCZX is computed as -_JCZX, so without this notification a view bound to PCZX
                // would keep showing its old value.
                RaisePropertyChanged("PCZX");
            }
            get
            {
                return _JCZX;
            }
        }

        /// <summary>
        /// 基差达损
        /// </summary>
        public double JCDS
        { 
            set
            {
                _JCDS = value;
                RaisePropertyChanged("JCDS");
                RaisePropertyChanged("PCDS");
            }
            get
            {
                return _JCDS;
            }
        }

        /// <summary>
        /// 基差平打
        /// </summary>
        public double JCPD
        { 
            set
            {
                _JCPD = value;
                // As with JCZX, the derived PCPD changes whenever JCPD does, so both names are
                // raised.
                RaisePropertyChanged("JCPD");
                RaisePropertyChanged("PCPD");
            }
            get
            {
                return _JCPD;
            }
        }
        
        /// <summary>
        /// 偏差止赢
        /// </summary>
        public double PCZX { get { return -_JCZX; } }
       
        /// <summary>
        /// 偏差达损
        /// </summary>
        public double PCDS { get { return -_JCDS; } }     

        /// <summary>
        /// 偏差平打
        /// </summary>
        public double PCPD { get { return -_JCPD; } }

        /// <summary>
        /// 组合策略是否启用
        /// </summary>
        public bool IsEnable 
        {
            set
            {
                // The event is raised even when the value is unchanged, since no equality check is
                // made.
                _isEnable = value;
                RaisePropertyChanged("IsEnable");
            }
            get
            {
                return _isEnable;
            }
        }

        /// <summary>
        /// 发送数据的时间
        /// </summary>
        public uint time { get; set; }

        /// <summary>
        /// Until set, every price and basis value reads 0.0.
        /// </summary>
        private double _buyPrice = 0.0, _salePrice = 0.0, _JC = 0.0, _JCZX = 0.0, _JCDS = 0.0, _JCPD = 0.0;
        /// <summary>
        /// A new instance reports the strategy as disabled.
        /// </summary>
        private bool _isEnable = false;
        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the handler is null and the raise is skipped.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
