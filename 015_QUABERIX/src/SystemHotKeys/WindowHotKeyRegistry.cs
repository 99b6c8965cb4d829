/*
 * Registers system-wide hot keys with Windows for one WPF window and runs the matching command
 * when Windows reports one. Each registration gets a new id from a per-window counter and is
 * stored under that id. A hook on the window's HwndSource looks up the id carried by each hot key
 * message and executes the stored command with its parameter. Registering a key and modifier pair
 * first releases any earlier registration of the same pair, so each pair holds at most one id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using QUABERIX.Common.Keys;
using HotKeyEntries;

namespace SystemHotKeys
{
    internal class WindowHotKeyRegistry
    {
        #region Win32
        /// <summary>
        /// 注册热键
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        /// <param name="id">热键ID</param>
        /// <param name="fsModifiers">组合键</param>
        /// <param name="vk">热键</param>
        /// <returns>成功否</returns>
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool RegisterHotKey
            (
                IntPtr hWnd, //要定义热键的窗口的句柄  
                Int32 id,  //定义热键ID（不能与其它ID重复）           
                ModifierKeys fsModifiers, //标识热键是否在按Alt、Ctrl、Shift、Windows等键时才会生效
                Int32 vk  //定义热键的内容
            );

        /// <summary>
        /// 取消注册热键
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        /// <param name="id">热键ID</param>
        /// <returns>成功否</returns>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(
            IntPtr hWnd, //要取消热键的窗口的句柄
            Int32 id    //要取消热键的ID 
        );

        #endregion

        #region 属性

        private Window _window;
        /// <summary>
        /// Next id to hand out; it starts at 1 and only increases, so ids are never reused after
        /// Unregister, and a failed RegisterHotKey still uses one up.
        /// </summary>
        private int _id;
        /// <summary>
        /// Maps each id held with Windows to what it should run; entries are added only after
        /// RegisterHotKey succeeds and are removed in Unregister.
        /// </summary>
        private Dictionary<int, HotKeyRegistration> _mapIdWindowsMessage;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="window">窗体</param>
        public WindowHotKeyRegistry(Window window)
        {
            _id = 1;
            _mapIdWindowsMessage = new Dictionary<int, HotKeyRegistration>();

            _window = window;
            var source = HwndSource.FromHwnd(new WindowInteropHelper(_window).Handle);
            source.AddHook(WndProc);
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 获取注册热键id
        /// </summary>
        /// <returns>热键id</returns>
        private int NextId()
        {
            return _id++;
        }

        /// <summary>
        /// 窗口消息处理
        /// </summary>
        /// <param name="hwnd">窗口</param>
        /// <param name="msg">消息</param>
        /// <param name="wParam">参数</param>
        /// <param name="lParam">参数</param>
        /// <param name="handled">已处理</param>
        /// <returns>句柄</returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // 0x0312 is the Win32 WM_HOTKEY message, whose wParam is the id given to
            // RegisterHotKey.
            if (msg == 0x0312)
            {
                var lid = wParam.ToInt32();
                // Iterating a copy of the keys lets the command register or unregister hot keys
                // while it runs without breaking the loop.
                _mapIdWindowsMessage.Keys.ToList().ForEach(id =>
                {
                    if (id != lid) return;
                    _mapIdWindowsMessage[id].GetCommand()
                        .Execute(_mapIdWindowsMessage[id].GetParameter());
                });
            }

            // handled is never set, so other hooks and the window still see every message,
            // including hot key messages.
            return IntPtr.Zero;
        }

        /// <summary>
        /// 取消事件
        /// </summary>
        /// <param name="modifierKeys">热键</param>
        /// <param name="key">键</param>
        internal void Unregister(ModifierKeys modifierKeys, System.Windows.Forms.Keys key)
        {
            var hwnd = new WindowInteropHelper(_window).Handle;
            // Normally at most one id matches, because Register releases the pair before
            // registering it again.
            var regIds = _mapIdWindowsMessage.Keys.Where(s=> (_mapIdWindowsMessage[s].GetKey() == key && _mapIdWindowsMessage[s].GetModifiers() == modifierKeys)).ToList();
            if (regIds == null || regIds.Count() <= 0) return;

            foreach (var id in regIds)
            {
                UnregisterHotKey(hwnd, id);
                _mapIdWindowsMessage.Remove(id);
            }

        }

        /// <summary>
        /// 系统事件
        /// </summary>
        /// <param name="command">命令</param>
        /// <param name="modifierKeys">组合键</param>
        /// <param name="key">键</param>
        /// <param name="commandParameter">参数</param>
        internal void Register(RegisterKeyCommand command, ModifierKeys modifierKeys, System.Windows.Forms.Keys key, object commandParameter = null)
        {
            // Earlier registrations of the same combination are released first so Windows accepts it again.
            Unregister(modifierKeys,key);
            int id = NextId();
            // The WPF ModifierKeys values match the Win32 modifier flags, and a Forms Keys value
            // without modifier bits equals the virtual-key code, so both are passed as they are.
            var result = RegisterHotKey(new WindowInteropHelper(_window).Handle, id, modifierKeys, (int)key);
            // On failure, for example when the combination is already taken elsewhere, nothing is
            // stored and the caller is not told. Registering Ctrl+F1 twice releases id 1 and holds
            // the pair again as id 2.
            if (!result) return;
            var message = new HotKeyRegistration();
            message.SetCommand(command);
            message.SetKey(key);
            message.SetModifiers(modifierKeys);
            message.SetParameter(commandParameter);
            var items = message;
            Unregister(modifierKeys,key);
            _mapIdWindowsMessage.Add(id, items);
        }
        #endregion

    }
}
