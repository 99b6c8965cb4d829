/*
 * Hot-key contract for a plug-in. It holds a list of control keys and reports its EnumFunctionKey.
 * It registers or unregisters a PluginHotKey set, and handles a WPF Key with modifiers, which
 * default to none, returning a bool.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Interface
{
    public interface IPluginHotKey
    {
        List<HotKey> ControlKeys { get; set; }

        EnumFunctionKey GetPluginKey();

        void RegisterPluginHotKey(PluginHotKey pluginKeys);

        void UnRegisterPluginHotKey(PluginHotKey pluginKeys);

        bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None);
    }
}
