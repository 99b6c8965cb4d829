namespace QUABERIX.Core.LayoutManager
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// 绑定到布局面板的命令：Execute(参数)以面板为发送者执行，Execute(发送者, 参数)以指定发送者执行
    /// </summary>
    public class LayoutPanelCommand<T> : ICommand where T : class
    {
        private readonly T _panel;
        private readonly Action<object, object> _action;

        public LayoutPanelCommand(T panel, Action<object, object> action)
        {
            _panel = panel;
            _action = action;
        }

        public LayoutPanelCommand(T panel, Action<T, object> action)
            : this(panel, (s, e) => action(s as T, e))
        {
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _action != null;
        }

        public void Execute(object parameter)
        {
            Execute(_panel, parameter);
        }

        public void Execute(object sender, object parameter)
        {
            if (_action != null)
            {
                _action(sender, parameter);
            }
        }
    }
}
