/*
 * Root object for XML that nests QuoteBoardField entries as Field elements inside one Fields
 * element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    public class QuoteBoardFieldsConfig
    {
        private List<QuoteBoardField> _fields;

        /// <summary>
        /// The list is null until assigned.
        /// </summary>
        [XmlArray("Fields"), XmlArrayItem("Field")]
        public List<QuoteBoardField> Fields
        {
            get
            {
                return this._fields;
            }
            set
            {
                this._fields = value;
            }
        }
    }
}
