/*
 * Enum with two values telling C# documents apart from Visual Basic documents.
 */
namespace QUABERIX.Tool.CodeEditor.CSharp
{
    public enum DocumentType
    {
        CSharp,
        VisualBasic
    }
}
