/*
 * Holds the selection state of one chart: security code, name and exchange, the K-line period,
 * which line kind is shown, and several flags. Code, CodeName and ExchangeType raise
 * PropertyChanged on every set, even when the value is unchanged. The other members are plain
 * fields that change without any notification.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.KLines
{
    public class CurrenData : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Code;
        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _Code; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set { this._Code = value; OnPropertyChanged("Code"); }
        }

         
        /// <summary>
        /// OldCode and OldExchangType are plain fields that raise no notification. OldExchangType
        /// starts as an empty string, while OldCode starts as null.
        /// </summary>
        public string OldCode;
        public string OldExchangType = "";

        private string _CodeName;
        public string CodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _CodeName; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set { this._CodeName = value; OnPropertyChanged("CodeName"); }
        }
        private string _ExchangeType;
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _ExchangeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set { this._ExchangeType = value; OnPropertyChanged("ExchangeType"); }
        }

        /// <summary>
        /// K线周期
        /// </summary>
        public Prironor.DataModel.Hq.Request.KLinesType LineType = KLinesType.一分钟;      //K线周期
        /// <summary>
        /// 枚举 走势类型，K线也是分时线
        /// </summary>
        public Misc.CURRLINE line = Misc.CURRLINE.KLine;

        /// <summary>
        /// isInited and isSubQuota start false and are not tied to PropertyChanged, so any code
        /// that depends on them must read them directly.
        /// </summary>
        public bool isInited = false;
        public bool isSubQuota = false;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
       
        [MethodImpl(MethodImplOptions.NoInlining)]  
        private void OnPropertyChanged(string p)
        {
            // Skips raising the event when nothing has subscribed, because invoking a null
            // delegate would throw a NullReferenceException.
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(p));
            }
        }

        public bool isSecu = true;
        public bool isPaintPendingLine = false;
    }

}
