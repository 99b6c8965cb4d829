namespace QUABERIX.Tool.CodeEditor.Python.Debug.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// 远程调试地址: tcp://secret@host:port of the Python debug agent; the host application's config
        /// may override it.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("tcp://quaberix@127.0.0.1:5678")]
        public string RemoteDebugConnectString
        {
            get { return (string)this["RemoteDebugConnectString"]; }
        }
    }
}
