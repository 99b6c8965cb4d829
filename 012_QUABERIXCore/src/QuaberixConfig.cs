/*
 * Models an XML configuration document whose root <config> holds <module> elements, each a tree of
 * key-addressed items with <item> children and free-form attributes. Open loads and deserializes a
 * file, returning an empty config when the file is absent and throwing InvalidDataException on any
 * load or parse failure; Save serializes it back. Paths such as "module/item/sub" are resolved one
 * segment at a time. HasItem and GetItem only look up items, while the indexers and SetItem create
 * any missing level.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using HSUCF.Log;

namespace QUABERIX.Core
{
    [XmlRoot("config")]
    public class QuaberixConfig
    {
        [XmlElement("module")]
        public List <QuaberixConfigItem> Modules { get; set; }
        public QuaberixConfig()
        {
            Modules = new List<QuaberixConfigItem>();
        }
        public static QuaberixConfig Open(string path)
        {
            if (!File.Exists(path))
            {
                return new QuaberixConfig();
            }
            try
            {
                var doc = new XmlDocument();
                // A null XmlResolver keeps the document from fetching external entities or DTDs
                // while loading.
                doc.XmlResolver = null;
                doc.Load(path);
                var p = new XmlSerializer(typeof(QuaberixConfig));
                // The root element is re-encoded as UTF-8 from its OuterXml before deserializing, so
                // the file's own encoding declaration does not drive the serializer.
                using (var m = new MemoryStream(Encoding.UTF8.GetBytes(doc.DocumentElement.OuterXml)))
                {
                    return p.Deserialize(m) as QuaberixConfig;
                }
            }
            catch (Exception ex)
            {
                throw new InvalidDataException(string.Format("从指定路径 {0} 加载 QUABERIX 配置文件失败", path));
            }
        }
        public void Save(string path)
        {
            var p = new XmlSerializer(typeof(QuaberixConfig));
            // StreamWriter replaces any existing file at path and writes UTF-8 text.
            using (var sr = new StreamWriter(path))
            {
                p.Serialize(sr, this);
            }
        }
        /// <summary>
        /// Looking up a missing key adds a new empty module with that key, so reading through this
        /// indexer changes Modules; use HasItem to test without that side effect.
        /// </summary>
        public QuaberixConfigItem this[string key]
        {
            get
            {
                var i = Modules.Find(x => x.Key == key);
                if (i == null)
                {
                    i = new QuaberixConfigItem
                    {
                        Key = key
                    };
                    Modules.Add(i);
                }
                return i;
            }
        }
        /// <summary>
        /// Only the first segment is matched here; the rest, e.g. "b/c" of "a/b/c", goes to that
        /// module's HasItem. When several modules share a key, only the first is searched.
        /// </summary>
        public bool HasItem(string path)
        {
            var key = path;

            var index = path.IndexOf('/');
            if (index >= 0)
            {
                key = path.Substring(0, index);
            }

            var items = this.Modules.Find(x => x.Key == key);
            if (items != null)
            {
                if (index >= 0)
                {
                    path = path.Substring(index + 1);
                    return items.HasItem(path);
                }
                return true;
            }

            return false;
        }
        /// <summary>
        /// 获取指定路径的配置信息 如果路径不存在 返回null
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public QuaberixConfigItem GetItem(string path)
        {
            // Once HasItem succeeds, every segment already exists, so the indexers below find
            // items rather than create them.
            if (HasItem(path))
            {
                var names = path.Split('/');
                var config = this[names[0]];
                for (var i = 1; i < names.Length; i++)
                {
                    config = config[names[i]];
                }
                return config;
            }

            return null;
        }
        /// <summary>
        /// 设置配置 如果配置路径不存在则创建
        /// </summary>
        /// <param name="path"></param>
        /// <param name="value"></param>
        public void SetItem(string path, object value)
        {
            // Missing segments are created by the indexers, e.g. "net/proxy" on an empty config
            // adds module net with child proxy, then sets its Value. A null value throws on
            // ToString.
            var names = path.Split('/');
            var config = this[names[0]];
            for (var i = 1; i < names.Length; i++)
            {
                config = config[names[i]];
            }
            config.Value = value.ToString();
        }
    }

    public class QuaberixConfigItem
    {
        [XmlAttribute("key")]
        public string Key { get; set; }
        [XmlAttribute("value")]
        public string Value { get; set; }
        [XmlAttribute("name")]
        public string Name { get; set; }
        [XmlElement("item")]
        public List<QuaberixConfigItem> Items { get; set; }
        /// <summary>
        /// Marked to receive attributes other than key, value and name.
        /// </summary>
        [XmlAnyAttribute]
        public List<XmlAttribute> Attributes { get; set; }
        public QuaberixConfigItem()
        {
            Items = new List<QuaberixConfigItem>();
            Attributes = new List<XmlAttribute>();
        }
        public string GetAttribute(string name)
        {
            var attr = Attributes.Find(x => x.Name == name);
            if (attr != null)
            {
                return attr.Value;
            }
            return null;
        }
        public void SetAttribute(string name, string value)
        {
            var attr = Attributes.Find(x => x.Name == name);
            if (attr != null)
            {
                attr.Value = value;
                return;
            }
            // A throwaway XmlDocument serves only as the factory for the new attribute node.
            var doc = new XmlDocument();
            attr = doc.CreateAttribute(name);
            attr.Value = value;
            Attributes.Add(attr);
        }
        /// <summary>
        /// Like the config indexer, a missing child key is added to Items as a new empty item.
        /// </summary>
        public QuaberixConfigItem this[string key]
        {
            get
            {
                var i = Items.Find(x => x.Key == key);
                if (i == null)
                {
                    i = new QuaberixConfigItem
                    {
                        Key = key
                    };
                    Items.Add(i);
                }
                return i;
            }
        }
        /// <summary>
        /// Mirrors QuaberixConfig.HasItem one level down, recursing on the text after the first
        /// slash.
        /// </summary>
        public bool HasItem(string path)
        {
            var key = path;

            var index = path.IndexOf('/');
            if (index >= 0)
            {
                key = path.Substring(0, index);
            }

            var item = Items.Find(x => x.Key == key);
            if (item != null)
            {
                if (index >= 0)
                {
                    path = path.Substring(index + 1);
                    return item.HasItem(path);
                }
                return true;
            }

            return false;
        }
    }
}
