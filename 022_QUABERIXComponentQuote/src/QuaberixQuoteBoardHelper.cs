/*
 * Builds a quote board's DataGrid columns from a saved template, which is either an in-memory
 * layout object or an XML file. LoadXmlSchemaToQuoteTable checks the file and the board. It then
 * calls LoadXmlTQuoteTableSchema, which turns each Header element into a QuoteBoardFieldParam in
 * document order. Small private parsers map the alignment, width-mode and precision-mode text to
 * values. The resulting list goes to the board, which creates its columns from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Media;

using QUABERIX.Component.Quote.Common.Model;

namespace QUABERIX.Component.Quote
{
    public static class QuaberixQuoteBoardHelper
    {
        public static bool SupportCustomFields { get; set; }

        /// <summary>
        /// Returns false and leaves the board untouched when either argument is null or the board's
        /// content is not yet initialized; otherwise it sets the frozen columns, builds columns
        /// from the layout and returns true.
        /// </summary>
        public static bool LoadQuoteBoardLayout(QuaberixQuoteBoard quoteTable,QuaberixQuoteBoardLayout layout)
        {
            if (quoteTable == null || !quoteTable.IsComponentContentInitialized || layout == null)
            {
                return false;
            }
            //Note here All datagrid has a suffix column for 100% auto width
            quoteTable.FrozenColumnCount = layout.FrozenColumnCount + 1;
            //根据模板创建
            quoteTable.CreateDataGridColumns(layout);
            return true;
        }

        /// <summary>
        /// The missing-file check runs before the board check, so a missing file throws even when
        /// the board is null or has no template applied; in those board cases the method returns
        /// silently without reading the file.
        /// </summary>
        public static void LoadXmlSchemaToQuoteTable(string filePath, QuaberixQuoteBoard quoteTable, bool updateLayout = true)
        {
            if (!File.Exists(filePath))
            {
                throw new Exception("QUABERIX.Component.Quote.Created,LoadXmlSchemaToQuoteTable,找不到行情面板模板快照 receive the file path="+filePath);
            }
            if (quoteTable==null || !quoteTable.IsTemplateApplied)
            {
                return;
            }
            //lineSchema是按照顺序排序的
            List<QuoteBoardFieldParam> lineSchema = LoadXmlTQuoteTableSchema(filePath); 
            // Columns are created in the same order as the Header elements in the file.
            quoteTable.CreateDataGridByFieldParamLsit(lineSchema);

            //降低性能，但是效果理想, 确保行情是在数据网格中正确显示，需要更新布局。
            if (updateLayout) quoteTable.UpdateLayout();
        }
        /// <summary>
        /// 读取xml模板中的行情表格格式配置,自定义字段时使用
        /// </summary>
        public static List<QuoteBoardFieldParam> LoadXmlTQuoteTableSchema(string filePath)
        {
            // Stays empty when the root has no Headers element, so the caller then gets zero
            // columns rather than an error.
            List<QuoteBoardFieldParam> result = new List<QuoteBoardFieldParam>();

            if (!File.Exists(filePath)) { throw new Exception("QUABERIX.Component.Quote.Created,LoadXmlSchemaToQuoteTable,找不到行情面板模板快照文件"); }
            try
            {
                XElement xRoot;
                // With DTD processing ignored and no resolver, DTDs and external references in the
                // template file are neither loaded nor expanded.
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(filePath, readerSettings))
                {
                    xRoot = XElement.Load(reader);
                }
                if (xRoot.Element("Headers") != null)
                {
                    QuoteBoardFieldParam lineSchema = null;
                    // Every attribute read below is required: a missing one makes Attribute return
                    // null, so the .Value access or explicit cast throws, and any unparsable value
                    // throws too; one bad Header aborts the whole load and no partial list is
                    // returned.
                    foreach (XElement xItem in xRoot.Element("Headers").Elements("Header"))
                    {
                        lineSchema = new QuoteBoardFieldParam();
                        lineSchema.PropertyName = xItem.Attribute("PropertyName").Value;
                        lineSchema.Header = xItem.Attribute("Header").Value;
                        // Enum.Parse is case-sensitive here, so the attribute must read exactly
                        // Visible, Hidden or Collapsed.
                        lineSchema.Visibility = (System.Windows.Visibility)Enum.Parse(typeof(System.Windows.Visibility), xItem.Attribute("Visibility").Value);
                        lineSchema.CanUserSort = Boolean.Parse(xItem.Attribute("CanUserSort").Value);
                        // The explicit XAttribute conversion uses XML number format, so "80.5"
                        // parses the same under any current culture.
                        lineSchema.MinWidth = (double)xItem.Attribute("MinWidth");
                        // An unrecognized width mode leaves Width as it was instead of throwing.
                        SetQuoteFieldCellWidthProperty(lineSchema, xItem.Attribute("QuoteCellWidthMode").Value);
                        // Unknown alignment text falls back to Left, whereas bad Visibility or
                        // Boolean text throws.
                        lineSchema.HeaderHorizontalAlignment=ParseHorizontalAlignmentValue(xItem.Attribute("HeaderHorizontalAlignment").Value);
                        lineSchema.CellHorizontalAlignment= ParseHorizontalAlignmentValue(xItem.Attribute("CellHorizontalAlignment").Value);
                        lineSchema.FontSize = (double)xItem.Attribute("FontSize");
                        lineSchema.FontFamily = new System.Windows.Media.FontFamily(xItem.Attribute("FontFamily").Value);
                        lineSchema.Precision=(int)xItem.Attribute("Precision");
                        lineSchema.PrefixString= xItem.Attribute("PrefixString").Value;
                        lineSchema.PostfixString = xItem.Attribute("PostfixString").Value;
                        lineSchema.IsShowPrefixSign = Boolean.Parse(xItem.Attribute("IsShowPrefixSign").Value);
                        lineSchema.PrecisionMode=ParsePrecisionModeValue(xItem.Attribute("PrecisionMode").Value);
                        lineSchema.IsForegroundRemind = Boolean.Parse(xItem.Attribute("IsForegroundRemind").Value);
                        lineSchema.IsBackgroundRemind = Boolean.Parse(xItem.Attribute("IsBackgroundRemind").Value);
                        // The attribute is read under the name ValueUpBackgroud, so the template
                        // must use that exact spelling; ColorConverter accepts named colors or hex
                        // such as #FFFF0000.
                        lineSchema.ValueUpBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(xItem.Attribute("ValueUpBackgroud").Value));
                        lineSchema.ValueUpBorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(xItem.Attribute("ValueUpBorderBrush").Value));
                        lineSchema.ValueUpForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(xItem.Attribute("ValueUpForeground").Value));
                        // Read under the name ValueDownBackgroud, which the template must match
                        // exactly.
                        lineSchema.ValueDownBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(xItem.Attribute("ValueDownBackgroud").Value));
                        lineSchema.ValueDownBorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(xItem.Attribute("ValueDownBorderBrush").Value));
                        lineSchema.ValueDownForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(xItem.Attribute("ValueDownForeground").Value));
                        lineSchema.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(xItem.Attribute("Foreground").Value));

                        lineSchema.IsCustomConvertFieldValue = Boolean.Parse(xItem.Attribute("IsCustomConvertFieldValue").Value);
                        lineSchema.IsConvertToChineseUnitNumber= Boolean.Parse(xItem.Attribute("IsConvertToChineseUnitNumber").Value);
                        lineSchema.ForegroundConverter = xItem.Attribute("ForegroundConverter").Value;
                        result.Add(lineSchema);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Matching is exact and case-sensitive; null or any other text, such as "left", yields
        /// Left.
        /// </summary>
        private static HorizontalAlignment ParseHorizontalAlignmentValue(string value)
        {
            HorizontalAlignment alignment = HorizontalAlignment.Left;
            switch (value)
            {
                case "Left":
                    alignment = HorizontalAlignment.Left;
                    break;
                case "Right":
                    alignment = HorizontalAlignment.Right;
                    break;
                case "Stretch":
                    alignment = HorizontalAlignment.Stretch;
                    break;
                case "Center":
                    alignment = HorizontalAlignment.Center;
                    break;
            }
            return alignment;
        }

        /// <summary>
        /// Maps template text to a DataGridLength: "Fill" becomes 1 star so the column shares
        /// leftover space, and "120" becomes a fixed 120 pixels; null or empty text leaves Width at
        /// its existing value.
        /// </summary>
        private static void SetQuoteFieldCellWidthProperty(QuoteBoardFieldParam lineSchema,string widthMode)
        {
            if (string.IsNullOrEmpty(widthMode))
            {
                return;
            }
            switch (widthMode)
            {
                case "Auto":
                    lineSchema.Width = DataGridLength.Auto;
                    break;
                case "SizeToCells":
                    lineSchema.Width = DataGridLength.SizeToCells;
                    break;
                case "SizeToHeader":
                    lineSchema.Width = DataGridLength.SizeToHeader;
                    break;
                case "Fill":
                    lineSchema.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                    break;
                default:
                    double doubleWidth;
                    //Specified Width Mode cases
                    if (double.TryParse(widthMode, out doubleWidth))
                    {
                        lineSchema.Width = new DataGridLength(doubleWidth);
                    }
                    break;
            }
        }

        /// <summary>
        /// Unrecognized text, including null, yields ComponentPrecision, the same as the explicit
        /// "ComponentPrecision" case.
        /// </summary>
        private static PrecisionMode ParsePrecisionModeValue(string value)
        {
            PrecisionMode mode = PrecisionMode.ComponentPrecision;
            switch (value)
            {
                case "QuoteDataPrecision":
                    mode = PrecisionMode.QuoteDataPrecision;
                    break;
                case "ComponentPrecision":
                    mode = PrecisionMode.ComponentPrecision;
                    break;
                case "None":
                    mode = PrecisionMode.None;
                    break;
            }
            return mode;
        }
    }
}
