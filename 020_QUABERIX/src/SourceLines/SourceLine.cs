/*
 * Wraps one line of source text with its 0-based number, length, count of leading spaces and tabs,
 * and the text with those leading characters removed. All of these are computed once in the
 * constructor and are read-only afterwards. The indent count and the trimmed text treat only ' '
 * and '\t' as leading whitespace, each worth 1, so a tab counts as one character rather than a
 * column width.
 */
using System;

namespace SourceLines
{
    /// <summary>
    /// 源代码行信息
    /// 记录行号、原始文本、长度、前导空白字符数以及去除前导空白后的文本
    /// </summary>
    internal class SourceLine
    {
        /// <summary>
        /// 代码行号（0 基）
        /// </summary>
        public int LineNumber => _lineNumber;
        /// <summary>
        /// The backing fields are hidden from the debugger, so only the properties appear when you
        /// inspect an instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int _lineNumber;

        /// <summary>
        /// 缩进值：前导空格和 Tab 的总数，空白行为 -1
        /// </summary>
        public int IndentLevel => _indentLevel;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int _indentLevel;

        /// <summary>
        /// 字符串的总字符数（长度）
        /// </summary>
        public int Length => _length;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int _length;

        /// <summary>
        /// 原始字符串
        /// </summary>
        public string OriginalString => _originalString;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string _originalString;

        /// <summary>
        /// 删除前导空格和 Tab 后的字符串
        /// </summary>
        public string TrimmedText => _trimmedText;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string _trimmedText;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="lineNumber">代码行号（0 基）</param>
        /// <param name="originalString">原始字符串</param>
        public SourceLine(int lineNumber, string originalString)
        {
            _lineNumber = lineNumber;
            _originalString = originalString;
            // originalString must not be null, because reading Length here throws before the
            // indent and trimmed text are set.
            _length = originalString.Length;

            // 计算前导空白字符数
            _indentLevel = CountLeadingWhitespace(originalString);

            // 删除前导空格和 Tab，生成新字符串
            _trimmedText = originalString.TrimStart(' ', '\t');
        }

        /// <summary>
        /// 计算代码行的前导空白字符数（空格和 Tab 各计 1）
        /// </summary>
        /// <param name="line">代码行</param>
        /// <returns>前导空白字符数，如果行为空或仅含空白则返回 -1</returns>
        private static int CountLeadingWhitespace(string line)
        {
            // A blank line gets -1 instead of its whitespace count, so "    " gives an indent of
            // -1 and an empty TrimmedText. The blank check accepts any Unicode whitespace, not
            // just spaces and tabs.
            if (string.IsNullOrWhiteSpace(line))
                return -1;

            int spaces = 0;
            for (int i = 0; i < line.Length; i++)
            {
                // Counting stops at the first other character, so "\t  x" gives 3. A non-breaking
                // space also ends the count, and TrimStart stops there too.
                if (line[i] == ' ' || line[i] == '\t')
                    spaces++;
                else
                    break;
            }
            return spaces;
        }
    }
}
