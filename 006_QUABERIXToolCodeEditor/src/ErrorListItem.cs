namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 错误列表项：诊断服务报告的一个问题。StartLine is the 1-based line shown and jumped to; columns are
    /// 0-based.
    /// </summary>
    public class ErrorListItem
    {
        public ErrorListItem(ErrorSeverity errorSeverity, string description, int startLine, int startColumn, int endLine, int endColumn)
        {
            ErrorSeverity = errorSeverity;
            Description = description;
            StartLine = startLine;
            StartColumn = startColumn;
            EndLine = endLine;
            EndColumn = endColumn;
        }

        public ErrorSeverity ErrorSeverity { get; }
        public string Description { get; }
        public int StartLine { get; }
        public int StartColumn { get; }
        public int EndLine { get; }
        public int EndColumn { get; }
    }
}
