using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace QUABERIX.Tool.CodeEditor.Tests
{
    public class PluginManagerTests
    {
        static PluginManagerTests()
        {
            PluginManager.Setup(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins"));
        }

        [Fact]
        public void ShippedListsNameAPluginClassForEveryEntry()
        {
            var plugins = PluginManager.GetAllPlugins().ToList();

            Assert.Contains(plugins, p => p.Entry == "QUABERIX.Tool.CodeEditor.Python.PythonDebugService");
            Assert.Contains(plugins, p => p.Entry == "QUABERIX.Tool.CodeEditor.StockWizard.StockWizardPlugin");
            Assert.Contains(plugins, p => p.Entry == "QUABERIX.Tool.CodeEditor.CSharp.CSharpCompletionService");
            foreach (var plugin in plugins)
            {
                string lib = Path.GetFullPath(Path.Combine(PluginManager.PluginPath, plugin.Lib));
                Assert.True(File.Exists(lib), plugin.Name + ": " + lib);
                var type = Assembly.LoadFrom(lib).GetType(plugin.Entry);
                Assert.True(type != null, plugin.Name + ": " + plugin.Entry);
                Assert.Contains(typeof(ICodeEditorPlugin).FullName, type.GetInterfaces().Select(i => i.FullName));
                Assert.NotEmpty(plugin.SupportLanguage.Language);
            }
        }
    }
}
