namespace QUABERIX.Core.LayoutManager
{
    using System.Collections.Generic;
    using System.Windows.Media;
    using System.Xml.Serialization;

    /// <summary>
    /// 布局文件中的一个界面元素：由DllName、DirPath、TypeFullName创建，位置与大小在LayoutPanel内为比例值
    /// </summary>
    public class ElementItem
    {
        public int GroupID { get; set; }

        /// <summary>
        /// 动态库名称
        /// </summary>
        public string DllName { get; set; }

        /// <summary>
        /// 动态库路径
        /// </summary>
        public string DirPath { get; set; }

        /// <summary>
        /// 界面元素类型全称
        /// </summary>
        public string TypeFullName { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 颜色文本，如 #FF1E1E1E
        /// </summary>
        public string TitleBarBackground { get; set; }

        public string BorderBrush { get; set; }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    /// <summary>
    /// 工具箱中的一组元素
    /// </summary>
    public class ElementItemGroup
    {
        public string Name { get; set; }

        public List<ElementItem> Items { get; set; }
    }

    /// <summary>
    /// 窗口分组：同组元素相互收发消息，并使用同一颜色
    /// </summary>
    public class GroupSetting
    {
        public int GroupID { get; set; }

        /// <summary>
        /// 分组颜色文本
        /// </summary>
        public string Color { get; set; }

        [XmlIgnore]
        public Brush Brush
        {
            get { return string.IsNullOrEmpty(Color) ? null : WPFHelper.ConverterToBrush(Color); }
        }
    }
}
