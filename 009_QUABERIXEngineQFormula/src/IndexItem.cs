/*
 * Describes one indicator through XML attributes, a Content element and a parameter list. Equality
 * compares every mapped scalar field and then the parameters position by position. The hash uses
 * only the name and description, so items that compare equal hash alike. DeepClone makes an
 * independent copy through an XML round trip. IsMainChart is computed from PanelLocation and not
 * stored, so it always agrees with the copied location.
 */
namespace QUABERIX.Engine.QFormula
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    [System.Serializable]
    public class IndexItem
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
        [XmlAttribute("description")]
        public string Description { get; set; }
        [XmlAttribute("explain")]
        public string Explain { get; set; }
        [XmlAttribute("readonly")]
        public bool ReadOnly { get; set; }
        [XmlAttribute("panellocation")]
        public int PanelLocation { get; set; }
        [XmlElement("Content")]
        public string Content { get; set; }
        [XmlAttribute("type")]
        public int Type { get; set; }
        [XmlAttribute("isshow")]
        public bool IsShow { get; set; }
        [XmlArray("Param")]
        [XmlArrayItem("Item")]
        public List<Param> Params { get; set; }

        /// <summary>
        /// 是否主图指标（位于上方K线面板）
        /// </summary>
        [XmlIgnore]
        public bool IsMainChart
        {
            // Compares against the Top member of the PanelLocation enumeration; the type needs the
            // global-qualified name because the PanelLocation property shadows it inside this
            // class.
            get { return PanelLocation == (int)global::QUABERIX.Engine.QFormula.PanelLocation.Top; }
        }

        public IndexItem DeepClone()
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(IndexItem));
                serializer.Serialize(stream, this);
                stream.Position = 0;
                return serializer.Deserialize(stream) as IndexItem;
            }
        }

        public override bool Equals(object obj)
        {
            var item = obj as IndexItem;

            if (null == item)
            {
                return false;
            }

            // Any difference in these eight fields ends the check before the parameter lists are
            // examined.
            if (item.Name != this.Name
                || item.Description != this.Description
                || item.PanelLocation != this.PanelLocation
                || item.ReadOnly != this.ReadOnly
                || item.Content != this.Content
                || item.Explain != this.Explain
                || item.IsShow != this.IsShow
                || item.Type != this.Type)
            {
                return false;
            }


            // Two null lists count as equal, but a null list never equals an empty one.
            if (item.Params == null && this.Params == null)
            {
                return true;
            }

            if (item.Params == null || this.Params == null)
            {
                return false;
            }

            if (item.Params.Count != this.Params.Count)
            {
                return false;
            }

            // Parameters are matched by position, so the same parameters in a different order make
            // the items unequal, and the double values are compared exactly.
            for (var i = 0; i < this.Params.Count; i++)
            {
                if (this.Params[i].Name != item.Params[i].Name
                    || this.Params[i].ResetValue != item.Params[i].ResetValue
                    || this.Params[i].Default != item.Params[i].Default
                    || this.Params[i].Max != item.Params[i].Max
                    || this.Params[i].Min != item.Params[i].Min)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Calls the static object.Equals, which handles null on either side before it calls the
        /// override, so a == null works without recursion.
        /// </summary>
        public static bool operator ==(IndexItem a, IndexItem b)
        {
            return Equals(a, b);
        }

        public static bool operator !=(IndexItem a, IndexItem b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Name, Description);
        }

        /// <summary>
        /// Changing Name or Description after an item is used as a hash set member or dictionary
        /// key changes its hash, and later lookups can then miss it.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
