/*
 * Describes the XML for user-defined shortcuts: a UserCustomShortcut root with repeated Shortcut
 * elements, each carrying MenuCode and Shortcut attributes. The root's constructor starts with an
 * empty list, so Shortcuts is non-null unless a caller assigns null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    #region 自定义快捷菜单

    /// <summary>
    /// 用户自定义的快捷菜单
    /// </summary>
    [XmlRoot("UserCustomShortcut")]
    public class KeyboardShortcutRoot
    {
        #region KeyboardShortcut - List of UserCustomShortcut

        private List<UserCustomShortcut> _keyboardShortcut;
        /// <summary>
        /// 自定义快捷键列表
        /// </summary>
        [XmlElement("Shortcut")]
        public List<UserCustomShortcut> Shortcuts
        {
            get { return _keyboardShortcut; }
            set { _keyboardShortcut = value; }
        }

        #endregion

        public KeyboardShortcutRoot()
        {
            this._keyboardShortcut = new List<UserCustomShortcut>();
        }
    }

    [XmlType("Shortcut")]
    public class UserCustomShortcut
    {
        #region 字段

        #region Id - String

        /// <summary>
        /// Backs MenuCode despite its different name. The XML attribute name comes from the
        /// property's XmlAttribute, not from this field.
        /// </summary>
        private string _id;

        /// <summary>
        /// 菜单编码
        /// </summary>
        [XmlAttribute("MenuCode")]
        public string MenuCode
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion

        #region Shortcut - String

        private string _shortCut;
        /// <summary>
        /// Key
        /// </summary>
        [XmlAttribute("Shortcut")]
        public string Shortcut
        {
            get { return _shortCut; }
            set { _shortCut = value; }
        }

        #endregion

        #endregion
    }
    #endregion
}
