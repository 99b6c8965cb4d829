using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Host;
using Microsoft.CodeAnalysis.Text;

namespace QUABERIX.Tool.CodeEditor.CodeAnalysis
{
    /// <summary>
    /// Roslyn workspace for C# strategy code: holds the editor's project and document, and
    /// compiles strategy code to an assembly file.
    /// </summary>
    public class ScriptingWorkspace : Workspace
    {
        private static readonly Assembly[] DefaultReferences =
        {
            typeof(object).Assembly,
            typeof(Uri).Assembly,
            typeof(Enumerable).Assembly
        };

        public ScriptingWorkspace(HostServices hostServices) : base(hostServices, WorkspaceKind.Host)
        {
        }

        public override bool CanApplyChange(ApplyChangesKind feature)
        {
            return feature == ApplyChangesKind.ChangeDocument;
        }

        /// <summary>
        /// Adds a C# library project holding one document with the given text.
        /// </summary>
        public DocumentId AddProjectWithDocument(string documentFileName, string text, IEnumerable<Assembly> references)
        {
            var projectId = ProjectId.CreateNewId();
            var documentId = DocumentId.CreateNewId(projectId);
            var name = Path.GetFileNameWithoutExtension(documentFileName);
            var projectInfo = ProjectInfo.Create(projectId, VersionStamp.Create(), name, name, LanguageNames.CSharp,
                compilationOptions: new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary),
                metadataReferences: GetMetadataReferences(references),
                documents: new[]
                {
                    DocumentInfo.Create(documentId, documentFileName,
                        loader: TextLoader.From(TextAndVersion.Create(SourceText.From(text ?? string.Empty), VersionStamp.Create())))
                });
            OnProjectAdded(projectInfo);
            return documentId;
        }

        public void UpdateText(DocumentId documentId, string text)
        {
            OnDocumentTextChanged(documentId, SourceText.From(text), PreservationMode.PreserveValue);
        }

        public async Task<IReadOnlyList<Diagnostic>> GetDiagnosticsAsync(DocumentId documentId, CancellationToken cancellationToken)
        {
            var project = CurrentSolution.GetProject(documentId.ProjectId);
            var compilation = await project.GetCompilationAsync(cancellationToken).ConfigureAwait(false);
            return compilation.GetDiagnostics(cancellationToken);
        }

        /// <summary>
        /// Compiles the code into a library at path. Returns true and an empty message on success;
        /// on failure the file is not written and the message lists the errors, one a line.
        /// </summary>
        public static Tuple<bool, string> BuildAssembly(string code, string path, IEnumerable<Assembly> references)
        {
            var compilation = CSharpCompilation.Create(Path.GetFileNameWithoutExtension(path),
                new[] { CSharpSyntaxTree.ParseText(code ?? string.Empty) },
                GetMetadataReferences(references),
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            using (var stream = new MemoryStream())
            {
                var result = compilation.Emit(stream);
                if (!result.Success)
                {
                    var errors = result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error).Select(d => d.ToString());
                    return Tuple.Create(false, string.Join(Environment.NewLine, errors));
                }
                File.WriteAllBytes(path, stream.ToArray());
                return Tuple.Create(true, string.Empty);
            }
        }

        private static IEnumerable<MetadataReference> GetMetadataReferences(IEnumerable<Assembly> references)
        {
            return DefaultReferences.Concat(references ?? Enumerable.Empty<Assembly>())
                .Where(a => !a.IsDynamic && !string.IsNullOrEmpty(a.Location))
                .Select(a => a.Location)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(location => (MetadataReference)MetadataReference.CreateFromFile(location))
                .ToList();
        }
    }
}
