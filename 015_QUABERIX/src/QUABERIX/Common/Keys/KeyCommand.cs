using System;
using System.Windows.Input;

namespace QUABERIX.Common.Keys
{
    /// <summary>
    /// 按键参数
    /// </summary>
    public class KeyCommandParameter
    {
        /// <summary>
        /// 主题
        /// </summary>
        public string Topic { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 原始按键
        /// </summary>
        public KeyGesture OldKeyGesture { get; set; }

        /// <summary>
        /// 新按键
        /// </summary>
        public KeyGesture NewKeyGesture { get; set; }

        /// <summary>
        /// Set from the callback's return value; when true, the element's key event is marked
        /// handled.
        /// </summary>
        public bool IsHandled { get; set; }


        /// <summary>
        /// 是否重复
        /// </summary>
        public bool IsRepeat { get; internal set; }
    }

    /// <summary>
    /// 命令
    /// </summary>
    public class RegisterKeyCommand : ICommand
    {
        #region 私有字段

        /// <summary>
        /// Receives the KeyCommandParameter and returns whether the key press counts as handled.
        /// </summary>
        private readonly KeyCommandCallback _callback;

        /// <summary>
        /// Receives the key binding's own parameter (e.g. the function key) as it is.
        /// </summary>
        private readonly Action<object> _execute;
        #endregion

        #region 事件
        /// <summary>
        /// Never raised, because CanExecute always returns true.
        /// </summary>
        public event EventHandler CanExecuteChanged;
        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="callback">执行命令</param>
        public RegisterKeyCommand(KeyCommandCallback callback)
        {
            _callback = callback ?? throw new ArgumentNullException("command");
        }

        /// <summary>
        /// 构造函数: the command hands the binding's parameter to execute for the owner's hot keys.
        /// </summary>
        public RegisterKeyCommand(Action<object> execute, object owner, bool handled)
        {
            _execute = execute ?? throw new ArgumentNullException("execute");
        }

        #endregion

        #region 公共方法
        /// <summary>
        /// 是否可执行
        /// </summary>
        /// <param name="parameter">命令参数</param>
        /// <returns>是否可执行</returns>
        public bool CanExecute(object parameter) { return true; }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            try
            {
                if (_execute != null)
                {
                    _execute(parameter);
                    return;
                }
                // Parameters of any other type are ignored, so the callback only ever sees a
                // KeyCommandParameter.
                if (!(parameter is KeyCommandParameter param))
                    return;
                // IsHandled is written back into the shared parameter object, which the caller
                // reads after Execute returns.
                param.IsHandled = _callback(param);
            }
            catch (Exception e)
            {
            }

        }
        #endregion
    }
}
