/*
 * Bindable WPF item for one fund figure, carrying its value, names, field, color, up/down flag,
 * visibility, check state and display width. Every setter stores the value and then raises
 * PropertyChanged with the property's own name so bound views refresh. The constructor starts the
 * item collapsed at width 120. A drag command changes the width by the drag's horizontal change
 * only when the result stays between 60 and 200.
 */
using System;
using System.Windows.Media;
using System.ComponentModel;
using HSUCF.WPF.Core;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace Prironor.DataModel.Combine
{
    public class Funds : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached; the name passed must match the
        /// property name exactly or bindings will not refresh.
        /// </summary>
        private void RaisePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        Brush _foregroundColor;
        public Brush ForegroundColor
        {
            get { return _foregroundColor; }
            set { _foregroundColor = value; RaisePropertyChanged("ForegroundColor"); }
        }

        UpDownFlag _flag;
        public UpDownFlag UpDownFlag
        {
            get { return _flag; }
            set { _flag = value; RaisePropertyChanged("UpDownFlag"); }
        }

        string _value;
        public string Value
        {
            get { return _value; }
            set { _value = value; RaisePropertyChanged("Value"); }
        }
        string _ename;
        public string EnglishName
        {
            get { return _ename; }
            set { _ename = value; RaisePropertyChanged("EnglishName"); }
        }
        string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }
        string _field;
        public string Field
        {
            get { return _field; }
            set { _field = value; RaisePropertyChanged("Field"); }
        }
        Visibility _visib;
        public Visibility Visib
        {
            get { return _visib; }
            set { _visib = value; RaisePropertyChanged("Visib"); }
        }

        bool _ischeck;
        public bool IsCheck
        {
            get { return _ischeck; }
            set { _ischeck = value; RaisePropertyChanged("IsCheck"); }
        }

        /// <summary>
        /// Starts at 120; the constructor sets it again through the property, which also raises the
        /// event.
        /// </summary>
        double _width = 120;
        public double FundWidth
        {
            get { return _width; }
            set { _width = value; RaisePropertyChanged("FundWidth"); }
        }
        /// <summary>
        /// A new RelayCommand is built on each read, forwarding the event parameter to
        /// OnDragDeltaChanged.
        /// </summary>
        public ICommand FundDragDeltaCommand { get { return new RelayCommand<object>(objarg => this.OnDragDeltaChanged(objarg)); } }

        public Funds()
        {
            Visib = Visibility.Collapsed;
            FundWidth = 120;
        }

        private void OnDragDeltaChanged(object arg)
        {
            // Any parameter that is not an ExCommandParameter wrapping DragDeltaEventArgs is
            // ignored.
            var args = arg as ExCommandParameter;
            if (args != null && args.EventArgs is DragDeltaEventArgs)
            {
                var result = args.EventArgs as DragDeltaEventArgs;
                var newwidth = FundWidth + result.HorizontalChange;
                // Example: at width 190 a change of +15 gives 205, out of range, so the width
                // stays 190; a change of +10 gives 200 and is applied.
                if (newwidth >= 60 && newwidth <= 200)
                    FundWidth += result.HorizontalChange;
            }
        }
    }
}
