/*
 * Converts chart line studies between the ModulusFE LineEntry type and LineEntryModel, a
 * serializable model that holds colors as text, enums as ints and study-specific extra arguments
 * as a list of strings. The forward converter turns each extra argument into a string, writing
 * Point arrays as "X|Y" pairs joined by commas. The reverse converter parses those strings back
 * into typed values, choosing the types by study type. Both directions catch any exception, log
 * its message and still return the object built so far, so fields after the failing step keep
 * their defaults.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.ComponentModel;
using System.Windows;
using ModulusFE;
using QUABERIX.Component.Quote.Common;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Serializable mirror of LineEntry: colors are kept as text and enum values as plain ints, so
    /// that a study can be saved and rebuilt.
    /// </summary>
    [Serializable]
    public class LineEntryModel
    {
        public string Key { get; set; }

        /// <summary>
        /// StudyType holds the int value of ModulusFE.LineStudies.StudyType, and StrokeType further
        /// down holds the int value of LinePattern.
        /// </summary>
        public int StudyType { get; set; }
        public int PanelIndex { get; set; }
        public double X1Value { get; set; }
        public double X2Value { get; set; }
        public double Y1Value { get; set; }
        public double Y2Value { get; set; }
        public bool Selectable { get; set; }
        public string StrokeColor { get; set; }
        public double StrokeThickness { get; set; }
        public int StrokeType { get; set; }
        public double Opacity { get; set; }
        public string Fill { get; set; }
        /// <summary>
        /// Each item is text: a null source item is stored as "" and a Point array as "X|Y" pairs
        /// joined by commas.
        /// </summary>
        public List<string> ExtraArgs { get; set; }

        /// <summary>
        /// Id comes from the converter's argument, not from the LineEntry, and is never copied back
        /// to a LineEntry.
        /// </summary>
        public string Id { get; set; }
    }

    public static class LineEntryModelConverterLineEntry
    {
        public static LineEntryModel Converter(this LineEntry data, string id)
        {
            if (data == null)
                return null;
            LineEntryModel model = new LineEntryModel();

            try
            {
                // When the source has no extra arguments, model.ExtraArgs stays null, and the
                // reverse converter then leaves entry.ExtraArgs unset.
                if (data.ExtraArgs != null)
                {
                    model.ExtraArgs = new List<string>();
                    // The cast throws if ExtraArgs is not an object array; the catch below then
                    // logs it, and every plain field after this block stays unset.
                    var arr = (object[])data.ExtraArgs;
                    if (arr != null)
                    {
                        for (int i = 0; i < arr.Count(); i++)
                        {
                            if (arr[i] == null)
                            {
                                model.ExtraArgs.Add("");
                                continue;
                            }

                            if (arr[i] is Point[])
                            {
                                model.ExtraArgs.Add(Converter((Point[])arr[i]));
                                continue;
                            }

                            model.ExtraArgs.Add(arr[i].ToString());
                        }
                    }
                }
                // For a SolidColorBrush, ToString gives the color's hex text, which ColorConverter
                // in the reverse direction can parse.
                model.Fill = data.Fill == null ? null : data.Fill.ToString();
                model.Opacity = data.Opacity;
                model.StrokeType = (int)data.StrokeType;
                model.StrokeThickness = data.StrokeThickness;
                model.StrokeColor = data.StrokeColor == null ? null : data.StrokeColor.ToString();
                model.Selectable = data.Selectable;
                model.Y2Value = data.Y2Value;
                model.Y1Value = data.Y1Value;
                model.X2Value = data.X2Value;
                model.X1Value = data.X1Value;
                model.PanelIndex = data.PanelIndex;
                model.StudyType = (int)data.StudyType;
                model.Key = data.Key;
                model.Id = id;
            }
            catch (Exception ex)
            {
                // The partly filled model is still returned below rather than null.
                QuoteLogger.Logger.LogInfo("LineEntry转换成错误 错误消息:" + ex.Message);
            }


            return model;
        }

        public static LineEntry Converter(this LineEntryModel data)
        {
            if (data == null)
                return null;
            LineEntry entry = new LineEntry();
            try
            {
                // ConvertFromString throws on text it cannot read; the catch then skips every
                // assignment after this line.
                entry.Fill = data.Fill == null ? null : new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(data.Fill));
                entry.Opacity = data.Opacity;
                entry.StrokeType = (ModulusFE.LinePattern)data.StrokeType;
                entry.StrokeThickness = data.StrokeThickness;
                entry.StrokeColor = data.StrokeColor == null ? null : new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(data.StrokeColor));
                entry.Selectable = data.Selectable;
                entry.Y2Value = data.Y2Value;
                entry.Y1Value = data.Y1Value;
                entry.X2Value = data.X2Value;
                entry.X1Value = data.X1Value;
                entry.PanelIndex = data.PanelIndex;
                entry.StudyType = (ModulusFE.LineStudies.StudyType)data.StudyType;
                entry.Key = data.Key;
                if (data.ExtraArgs != null)
                {
                    // The array has one slot per stored string. Slots that no branch below fills
                    // stay null, and study types with no branch get an array of nulls only.
                    var arr = new object[data.ExtraArgs.Count];

                    if (entry.StudyType == ModulusFE.LineStudies.StudyType.Ellipse ||
                    entry.StudyType == ModulusFE.LineStudies.StudyType.Rectangle)
                    {
                        // Ellipse and Rectangle expect a bool and an Orientation name, for example
                        // "True" and "Horizontal". With any other count they fall through the
                        // chain, match no branch and end with an all-null array.
                        if (data.ExtraArgs.Count == 2)
                        {
                            arr[0] = bool.Parse(data.ExtraArgs[0]);
                            arr[1] = (System.Windows.Controls.Orientation)Enum.Parse(typeof(System.Windows.Controls.Orientation), data.ExtraArgs[1]);
                            entry.ExtraArgs = arr;
                            return entry;
                        }
                    }
                    if (entry.StudyType == ModulusFE.LineStudies.StudyType.Gann)
                    {
                        if (data.ExtraArgs.Count > 0)
                            arr[0] = bool.Parse(data.ExtraArgs[0]);
                    }
                    else if (entry.StudyType == ModulusFE.LineStudies.StudyType.FibonacciProjection)
                    {
                        if (data.ExtraArgs.Count > 0)
                            arr[0] = int.Parse(data.ExtraArgs[0]);
                        // The second argument is point text written by the Point[] Converter and
                        // is read back into Point values here.
                        if (data.ExtraArgs.Count > 1)
                            arr[1] = Converter(data.ExtraArgs[1]);
                    }
                    else if (entry.StudyType == ModulusFE.LineStudies.StudyType.FibonacciZone)
                    {
                        if (data.ExtraArgs.Count > 0)
                            arr[0] = data.ExtraArgs[0];
                    }
                    else if (entry.StudyType == ModulusFE.LineStudies.StudyType.FibonacciRetracement)
                    {
                        if (data.ExtraArgs.Count > 0)
                            arr[0] = bool.Parse(data.ExtraArgs[0]);
                        if (data.ExtraArgs.Count > 1)
                            arr[1] = bool.Parse(data.ExtraArgs[1]);
                        // The third argument is passed on unchanged as a string.
                        if (data.ExtraArgs.Count > 2)
                            arr[2] = data.ExtraArgs[2];
                    }
                    else if (entry.StudyType == ModulusFE.LineStudies.StudyType.Disparity)
                    {
                        if (data.ExtraArgs.Count > 0)
                            arr[0] = bool.Parse(data.ExtraArgs[0]);
                    }
                    else if (entry.StudyType == ModulusFE.LineStudies.StudyType.PriceBar)
                    {
                        if (data.ExtraArgs.Count > 0)
                            arr[0] = data.ExtraArgs[0];
                    }
                    else if (entry.StudyType == ModulusFE.LineStudies.StudyType.Symbol)
                    {
                        if (data.ExtraArgs.Count > 0)
                            arr[0] = (ModulusFE.SymbolType)Enum.Parse(typeof(ModulusFE.SymbolType), data.ExtraArgs[0]);
                    }
                    entry.ExtraArgs = arr;
                }
            }
            catch (Exception ex)
            {
                // The entry is still returned below, with the fields set before the failure.
                QuoteLogger.Logger.LogInfo("LineEntry转换成错误 错误消息:" + ex.Message);
            }


            return entry;
        }

        /// <summary>
        /// For example, (1,2) and (3,4) give "1|2,3|4", and an empty array gives "". Numbers use
        /// the current culture's format while the parser splits on commas, so a round trip works
        /// only where the decimal separator is not a comma.
        /// </summary>
        public static string Converter(this Point[] points)
        {
            return string.Join(",", points.Select(p => string.Format("{0}|{1}", p.X, p.Y)));
        }

        public static Point[] Converter(this string str)
        {
            // Comma-separated items are read as "X|Y" points, e.g. "1|2,3|4" gives
            // (1,2),(3,4). An item without a bar throws, and non-numeric values make
            // double.Parse throw.
            var vs = str.Split(',');
            List<Point> points = new List<Point>();
            for (int i = 0; i < vs.Length; i++)
            {
                // A fresh Point per item; an empty input string yields one empty item, and parsing
                // it throws.
                Point point = new Point();
                var xy = vs[i].Split('|');
                point.X = double.Parse(xy[0]);
                point.Y = double.Parse(xy[1]);
                points.Add(point);
            }
            return points.ToArray();
        }
    }
}
