/*
 * Describes one quote-board column for XML serialization: each of the five properties wraps its
 * own private field and is written by XmlSerializer as an XML attribute, not a child element.
 * Category and Source take enum values, ID and Name strings, and CanSort a flag.
 */
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    public class QuoteBoardField
    {
        private DataCategoryEnum _category;
        private bool _canSort;
        private string _id;
        private string _name;
        private DataSourceEnum _source;

        /// <summary>
        /// Enum attributes are written as the member name, so renaming a DataCategoryEnum or
        /// DataSourceEnum member stops existing XML from loading.
        /// </summary>
        [XmlAttribute]
        public DataCategoryEnum Category
        {
            get
            {
                return this._category;
            }
            set
            {
                this._category = value;
            }
        }

        [XmlAttribute]
        public bool CanSort
        {
            get
            {
                return this._canSort;
            }
            set
            {
                this._canSort = value;
            }
        }

        [XmlAttribute]
        public string ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        [XmlAttribute]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [XmlAttribute]
        public DataSourceEnum Source
        {
            get
            {
                return this._source;
            }
            set
            {
                this._source = value;
            }
        }
    }
}
