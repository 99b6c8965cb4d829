/*
 * Holds one volume entry of a queue with its state, plus two brushes and a flag that are left for
 * callers to assign. Only Volume and State are filled by the constructor, so Background,
 * RemindBackground and IsWorthChanged return whatever GetValue yields until they are set. Each
 * property stores through the inherited GetValue and SetValue, given a lambda naming that
 * property.
 */
using HSUCF.WPF.Core;
using System;
using System.Windows.Media;
namespace QUABERIX.Component.QuoteEx
{
    public class QueueItemModel:ViewModelBase
    {
        public QueueItemModel(uint volume,QueueItemState state)
        {
            this.Volume = volume;
            this.State = state;
        }
        public uint Volume { get { return GetValue(() => this.Volume); }
            set { SetValue(() => this.Volume, value); }
        }
        public QueueItemState State { get { return GetValue(() => this.State); }
            set { SetValue(() => this.State, value); }
        }
        public System.Windows.Media.Brush Background {
            get
            {
                return GetValue(() => this.Background);
            }
            set
            {
                SetValue(() => this.Background, value);
            }
        }
        public Brush RemindBackground { get { return GetValue(() => this.RemindBackground); }
            set { SetValue(() => this.RemindBackground, value); }
        }
        public Boolean IsWorthChanged { get { return GetValue(() => this.IsWorthChanged); }
            set { SetValue(() => this.IsWorthChanged, value); }
        }
    }
}
