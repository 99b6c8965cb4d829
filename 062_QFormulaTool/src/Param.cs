/*
 * Holds a named parameter and its numeric default, both stored as XML attributes by XmlSerializer.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Annotations;
using System.Windows;
using ScintillaNET;
using QFormulaSharp;

namespace QFormulaTool
{
    [Serializable]
    public class Param
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
        /// <summary>
        /// Parsed as a double when read, so a non-numeric default attribute fails.
        /// </summary>
        [XmlAttribute("default")]
        public double Default { get; set; }
    }
}
