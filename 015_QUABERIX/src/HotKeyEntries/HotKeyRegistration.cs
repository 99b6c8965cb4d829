/*
 * Holds what one system hot key registration needs: the command and parameter to run when it
 * fires, and the modifiers and key used to find it again. WindowHotKeyRegistry fills one only
 * after RegisterHotKey succeeds and stores it under the hot key id. It reads the command and
 * parameter when the hot key message arrives, and compares the key and modifiers in Unregister.
 */
using QUABERIX.Common.Keys;
using SystemHotKeys;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;

namespace HotKeyEntries
{
    /// <summary>
    /// 窗体消息
    /// </summary>
    internal class HotKeyRegistration
    {
        #region 私有字段

        private RegisterKeyCommand _mycommand;
        private object _Parameter;
        private ModifierKeys _modKey;
        private System.Windows.Forms.Keys _myKey;
        #endregion

        #region getter,setter
        internal RegisterKeyCommand GetCommand()
        {
            return _mycommand;
        }

        internal void SetCommand(RegisterKeyCommand c)
        {
            _mycommand = c;
        }

        internal object GetParameter()
        {
            return _Parameter;
        }

        internal void SetParameter(object c)
        {
            _Parameter = c;
        }

        internal ModifierKeys GetModifiers()
        {
            return _modKey;
        }

        internal void SetModifiers(ModifierKeys c)
        {
            _modKey = c;
        }

        internal System.Windows.Forms.Keys GetKey()
        {
            return _myKey;
        }

        internal void SetKey(System.Windows.Forms.Keys c)
        {
            _myKey = c;
        }
        #endregion
    }
}
