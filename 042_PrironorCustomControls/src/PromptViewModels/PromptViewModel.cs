/*
 * Backs the prompt window's bindings. AddItem copies a notification's message and title into
 * CurrMsg and Title, whose setters notify only when the value differs. ShowAgain is the flag
 * PromptMessage checks before showing anything.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prironor.CustomControls.Dialog;

namespace PromptViewModels
{
    class PromptViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName=null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public PromptViewModel()
        {
            Msgs = new List<NotificationPrompt>();
        }

        private List<NotificationPrompt> _msgs;
        private List<NotificationPrompt> Msgs
        {
            get
            {
                return _msgs;
            }
            set{
                _msgs = value;
            }
        }

        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // The equality guard means that re-adding a notification with the same title
                // raises no Title change.
                if (_title!=value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        private string _currMsg;
        public string CurrMsg
        {
            get
            {
                return _currMsg;
            }
            set
            {
                if (_currMsg != value)
                {
                    _currMsg = value;
                    OnPropertyChanged("CurrMsg");
                }
            }
        }

        private bool _showAgain;

        public bool ShowAgain
        {
            get { return _showAgain; }
            set 
            {
                // Unlike Title and CurrMsg, this setter raises PropertyChanged on every
                // assignment, even when the value is unchanged.
                _showAgain = value;

                OnPropertyChanged("ShowAgain");
            }
        }

        public void AddItem(NotificationPrompt msg)
        {
            // Each call overwrites the displayed message and title, so only the latest
            // notification shows. Its Type and ShowNotTip are not read here.
            CurrMsg = msg.Msg;
            Title = msg.Title;
        }
    }
}
