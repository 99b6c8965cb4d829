/*
 * Loads the Python highlighting definition on a worker thread and assigns it to the owning editor.
 * SetTheme cancels any pending request, so only the result of the latest call is applied. The
 * loader first looks for an .xshd file in a Highlighting folder next to the assembly, then falls
 * back to an embedded resource. Initialize must store the owner before a result can be assigned,
 * and UnInitialize cancels any pending load and clears the editor's highlighting.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;

namespace QUABERIX.Tool.CodeEditor.Python
{
    public class PythonHighlightService : IHighlightService
    {
        CodeEditor owner;
        private string theme;
        private CancellationTokenSource cts;
        public override async void SetTheme(string themeName)
        {
            cts?.Cancel();
            cts = new CancellationTokenSource();
            // Keeps this call's own token, because a later SetTheme replaces cts and cancels this
            // one, and this call must then drop its result.
            var currentCts = cts;
            this.theme = themeName;
            var task = GetSyntaxHighlighting(this.theme);
            var result = await task;
            if (currentCts.IsCancellationRequested)
                return;
            this.owner.TextEditor.SyntaxHighlighting = result;
        }
        public override async void Initialize(CodeEditor owner)
        {
            IsEnabled = true;
            this.owner = owner;
            // Reapplies the stored theme name, which is null the first time.
            this.SetTheme(this.theme);
        }
        private async Task<IHighlightingDefinition> GetSyntaxHighlighting(string themeName)
        {
            return await Task.Run(() =>
            {
                IHighlightingDefinition xhsd = null;
                var theme = "dark";
                try
                {
                    if ("light" == themeName)
                    {
                        theme = "dark";
                    }
                    // Built from the assembly's directory and the theme suffix.
                    var customerPath = Path.GetDirectoryName(this.GetType().Assembly.Location) + "/Highlighting/python-" + theme + ".xshd";
                    if (File.Exists(customerPath))
                    {
                        using (var fs = File.OpenRead(customerPath))
                        {
                            xhsd = HighlightingLoader.Load(new XmlTextReader(fs) { DtdProcessing = DtdProcessing.Prohibit }, HighlightingManager.Instance);
                        }
                    }
                    // The embedded resource is used when no file was found next to the assembly.
                    if (xhsd == null)
                    {
                        xhsd = HighlightingLoader.Load(
                                            new XmlTextReader(this.GetType().Assembly.GetManifestResourceStream("QUABERIX.Tool.CodeEditor.Python.Highlighting.python-" + theme + ".xshd")),
                                            HighlightingManager.Instance);
                    }

                }
                catch
                {
                }
                // An exception thrown inside the try leaves xhsd null, and SetTheme then assigns
                // null to the editor, which removes highlighting.
                return xhsd;
            });
        }
        public override void UnInitialize()
        {
            // Cancelling first stops a load that is still running from writing to the editor after
            // the owner is released.
            cts?.Cancel();
            if (this.IsEnabled)
            {
                owner.TextEditor.SyntaxHighlighting = null;
                owner = null;
            }
            IsEnabled = false;
        }

        public override bool Supportlanguage(string language)
        {
            return language == "python";
        }
        #region Private Methods

        private async Task<IHighlightingDefinition> LoadAsync()
        {
            return await Task.Run(() => Load());
        }

        private IHighlightingDefinition Load()
        {
            return
                HighlightingLoader.Load(
                    new XmlTextReader(this.GetType().Assembly.GetManifestResourceStream("QUABERIX.Tool.CodeEditor.Python.Highlighting.python-dark.xshd")),
                    HighlightingManager.Instance);
        }

        #endregion

    }
}
