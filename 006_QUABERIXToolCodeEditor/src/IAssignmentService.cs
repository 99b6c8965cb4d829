/*
 * Declares the plugin contract for go-to-declaration: given the full source and a caret line and
 * column, it returns a named position or null.
 */
using System;
using Newtonsoft.Json;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 变量跳转定位：
    /// 根据文本内容和光标位置提供声明行列。
    /// </summary>
	public abstract class IAssignmentService:AbstractCodeEditorPlugin
    {
        public abstract AssignmentPosition GetAssignmentPosition(string source,int line,int column);
    }

    [Serializable]
    public class AssignmentPosition
    {
        /// <summary>
        /// These JSON names let Newtonsoft.Json read and write the three properties under
        /// snake_case keys.
        /// </summary>
        [JsonProperty("full_name")]
        public string FullName { get; set; }

        [JsonProperty("line")]
        public int Line { get; set; }

        [JsonProperty("column")]
        public int Column { get; set; }
    }

}
