/*
 * One numeric parameter: a name with reset, default, minimum and maximum values, read from XML
 * attributes as doubles, and nothing here keeps the values between Min and Max.
 */
namespace QUABERIX.Engine.QFormula
{
    using System;
    using System.Xml.Serialization;

    [System.Serializable]
    public class Param
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("resetvalue")]
        public double ResetValue { get; set; }

        [XmlAttribute("default")]
        public double Default { get; set; }

        [XmlAttribute("min")]
        public double Min { get; set; }

        [XmlAttribute("max")]
        public double Max { get; set; }
    }
}
