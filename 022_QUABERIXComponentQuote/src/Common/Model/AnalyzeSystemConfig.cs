/*
 * Holds the analysis settings: one spreads template, lists of arbitrage and correlation templates,
 * and a refresh tick. The XmlAttribute marking shows the class is meant for XmlSerializer. The
 * constructor starts both lists empty and sets the refresh tick, but leaves the single spreads
 * template null until it is assigned.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace QUABERIX.Component.Quote.Common.Model
{
    public class AnalyzeSystemConfig
    {
        private SpreadsCalculateTemplate spreadsCalculateTemplate;
        private List<SpreadsCalculateTemplate> arbitrageAnalyzeTemplates;
        private List<CorrelationAnalyzeTemplate> correlationAnalyzeTemplates;
        private double analyzeRefreshTick;
        /// <summary>
        /// XmlSerializer names the element after this property, SpreadsAnalysisTemplate, not after
        /// the backing field. The value is null unless it is set.
        /// </summary>
        public SpreadsCalculateTemplate SpreadsAnalysisTemplate
        {
            get
            {
                return spreadsCalculateTemplate;
            }
            set
            {
                spreadsCalculateTemplate = value;
            }
        }
        /// <summary>
        /// The setter accepts null, so code that reads these lists cannot count on the empty list
        /// from the constructor still being there.
        /// </summary>
        public List<SpreadsCalculateTemplate> ArbitrageAnalyzeTemplates
        {
            get
            {
                return arbitrageAnalyzeTemplates;
            }
            set
            {
                arbitrageAnalyzeTemplates = value;
            }
        }
        public List<CorrelationAnalyzeTemplate> CorrelationAnalyzeTemplates
        {
            get
            {
                return correlationAnalyzeTemplates;
            }
            set
            {
                correlationAnalyzeTemplates = value;
            }
        }
        /// <summary>
        /// AnalyzeRefreshTick is written as an attribute of the parent element rather than as a
        /// child element.
        /// </summary>
        [XmlAttribute("AnalyzeRefreshTick")]
        public double AnalyzeRefreshTick
        {
            get
            {
                return analyzeRefreshTick;
            }
            set
            {
                analyzeRefreshTick = value;
            }
        }
        public AnalyzeSystemConfig()
        {
            arbitrageAnalyzeTemplates = new List<SpreadsCalculateTemplate>();
            correlationAnalyzeTemplates = new List<CorrelationAnalyzeTemplate>();
            // XmlSerializer runs this constructor before it reads the XML, so this default is kept
            // when the attribute is missing.
            analyzeRefreshTick = 300000.0;
        }
    }
}
