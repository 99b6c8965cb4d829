namespace QUABERIX.Tool.CodeEditor.CSharp.Properties {
    using System.Runtime.CompilerServices;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings()
        {
        }

        public static Settings Default {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return defaultInstance;
            }
        }

        static Settings()
        {
            defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        }
    }
}
