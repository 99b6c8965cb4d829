/*
 * Holds the editor's display settings: font size and family, whitespace and line-number
 * visibility, and automatic wrapping, with defaults set in the constructor.
 */
using System;

namespace QUABERIX.Tool.CodeEditor
{
    [Serializable]
    public class CodeEditorToolSetConfig
    {
        /// <summary>
        /// The defaults are font size "22" kept as text, a fixed font family, and line numbers on,
        /// while ShowSpace and AutoWarp stay false.
        /// </summary>
        public CodeEditorToolSetConfig()
        {
            FontSize = "22";
            FontFamily = "微软雅黑";
            ShowLineNumber = true;
        }

        /// <summary>
        /// The size is stored as a string, so whoever reads it must parse it; nothing here checks
        /// that it is numeric.
        /// </summary>
        string _FontSize;
        /// <summary>
        /// 字体大小
        /// </summary>
        public string FontSize
        {
            get => _FontSize;
            set => _FontSize = value;
        }


        string _FontFamily;
        public string FontFamily
        {
            get => _FontFamily;
            set => _FontFamily = value;
        }

        bool _ShowSpace;
        /// <summary>
        /// 是否显示空格
        /// </summary>
        public bool ShowSpace
        {
            get => _ShowSpace;
            set => _ShowSpace = value;
        }

        bool _ShowLineNumber;
        /// <summary>
        /// 是否显示行号
        /// </summary>
        public bool ShowLineNumber
        {
            get => _ShowLineNumber;
            set => _ShowLineNumber = value;
        }


        bool _AutoWarp;
        public bool AutoWarp { get => _AutoWarp; set => _AutoWarp = value; }

    }
}
