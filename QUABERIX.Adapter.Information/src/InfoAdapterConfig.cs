using System.Xml.Serialization;

namespace QUABERIX.Adapter.Information
{
    /// <summary>
    /// 资讯适配器配置
    /// </summary>
    [XmlRoot("InfoAdapterConfig")]
    public class InfoAdapterConfig
    {
        [XmlElement("InformationAdapter")]
        public InformationAdapterElement InformationAdapter { get; set; }
    }

    /// <summary>
    /// 适配器的程序集名、类型全名与传给Initialize的自定义数据
    /// </summary>
    public class InformationAdapterElement
    {
        [XmlAttribute("assembly")]
        public string Assembly { get; set; }

        [XmlAttribute("className")]
        public string ClassName { get; set; }

        [XmlElement("CustomData")]
        public string CustomData { get; set; }
    }
}
