/*
 * Reads an XML file that lists API endpoints into a list of id/url pairs. Load checks that the
 * file exists and parses it with DTD processing prohibited and no external resolver. It then takes
 * every url element under the root's urls child. Each entry also has appKey and appSecret, but
 * Load never fills them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace QUABERIX.Adapter.Communication.http
{
    public class OpenApiConfig
    {
        private List<Url> _urls;

        public List<Url> Urls
        {
            get { return _urls; }
            set { _urls = value; }
        }

        public static OpenApiConfig Load(string configFile)
        {
            // A missing file fails here, outside the try, so its message does not get the
            // load-failure prefix.
            if (!File.Exists(configFile))
            {
                throw new Exception("OpenApiConfig.config not found.");
            }
            try
            {
                var config = new OpenApiConfig();
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                XElement xdoc;
                using (var reader = XmlReader.Create(configFile, settings))
                {
                    xdoc = XElement.Load(reader);
                }
                config.Urls = new List<Url>();
                // Expected shape: a root element holding <urls><url id="..." url="..."/></urls>. A
                // missing urls element or a missing attribute throws a NullReferenceException,
                // which is caught below.
                var urlElements = xdoc.Element("urls").Elements("url");
                foreach (var urlElement in urlElements)
                {
                    var url = new Url
                    {
                        id = urlElement.Attribute("id").Value,
                        url = urlElement.Attribute("url").Value
                    };
                    // Duplicate ids are kept as separate entries, in file order.
                    config.Urls.Add(url);
                }
                return config;
            }
            catch (Exception ex)
            {
                // Only the original exception's message is kept; its type and stack trace are not
                // attached as an inner exception.
                throw new Exception("加载openapiconfig.config 失败，原因：" + ex.Message);
            }
        }

        public class Url
        {
            private string _id;
            private string _url;
            private string _appKey;
            private string _appSecret;

            /// <summary>
            /// 编号
            /// </summary>
            public string id
            {
                get { return _id; }
                set { _id = value; }
            }

            /// <summary>
            /// API入口点
            /// </summary>
            public string url
            {
                get { return _url; }
                set { _url = value; }
            }

            /// <summary>
            /// 应用的App Key
            /// </summary>
            public string appKey
            {
                get { return _appKey; }
                set { _appKey = value; }
            }

            /// <summary>
            /// 应用的私密密钥
            /// </summary>
            public string appSecret
            {
                get { return _appSecret; }
                set { _appSecret = value; }
            }
        }
    }
}
