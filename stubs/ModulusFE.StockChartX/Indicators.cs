// Stands in for the ModulusFE StockChartX charting library: formula indicators, computed by the QFormula engine set on the chart library.
using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Engine.QFormula;

namespace ModulusFE.Indicators
{
    /// <summary>Holds the formula engine that computes every chart's indicators.</summary>
    public static partial class QFormula
    {
        public static QFormulaEngine Engine { get; private set; }
        public static void SetFormulaEngine(QFormulaEngine engine) => Engine = engine;
    }

    /// <summary>
    /// An indicator on a panel. Its values are the first output line of the formula named IndicatorRawName,
    /// computed from the chart's main OHLC and volume series; every output line is kept in Lines.
    /// </summary>
    public partial class Indicator : Series
    {
        public string IndicatorRawName { get; internal set; }
        public List<IndicatorParam> ConfigParameters { get; private set; } = new List<IndicatorParam>();
        public List<Series> Lines { get; } = new List<Series>();

        public void SetConfigParameters(List<IndicatorParam> parameters)
        {
            ConfigParameters = parameters ?? new List<IndicatorParam>();
            Calculate();
        }

        public override double Max => Lines.Count == 0 ? base.Max : Math.Max(base.Max, Lines.Max(l => l.Max));

        /// <summary>Recomputes the lines; does nothing without an engine or a formula of that name.</summary>
        internal void Calculate()
        {
            var engine = QFormula.Engine;
            var chart = ParentChart;
            if (engine == null || chart == null || string.IsNullOrEmpty(IndicatorRawName) || chart.RecordCount == 0) return;
            if (!engine.GetAllFormulaIndex().Exists(i => i.Name == IndicatorRawName)) return;

            var times = chart.Timestamps;
            double[] Column(string suffix)
            {
                var s = chart.GetSeriesByName(chart.Symbol + suffix);
                return times.Select(t => s != null && s.Values.TryGetValue(t, out double? v) && v.HasValue ? v.Value : double.NaN).ToArray();
            }
            var data = new Dictionary<string, double[]>
            {
                [QFormulaEngine.DATAKEY_DATE] = times.Select(t => (double)(t.Year * 10000 + t.Month * 100 + t.Day)).ToArray(),
                [QFormulaEngine.DATAKEY_TIME] = times.Select(t => (double)(t.Hour * 10000 + t.Minute * 100 + t.Second)).ToArray(),
                [QFormulaEngine.DATAKEY_OPEN] = Column(".open"),
                [QFormulaEngine.DATAKEY_HIGH] = Column(".high"),
                [QFormulaEngine.DATAKEY_LOW] = Column(".low"),
                [QFormulaEngine.DATAKEY_CLOSE] = Column(".close"),
                [QFormulaEngine.DATAKEY_VOL] = Column(".volume"),
            };
            var result = engine.CalcFormula(IndicatorRawName, engine.GetParamByName(IndicatorRawName), data);

            Values.Clear();
            Lines.Clear();
            foreach (var line in result)
            {
                var s = new Series { Name = line.Key, Title = line.Key, ParentChart = chart, Panel = Panel };
                for (int i = 0; i < line.Value.Length && i < times.Count; i++)
                    s.Values[times[i]] = double.IsNaN(line.Value[i]) ? (double?)null : line.Value[i];
                Lines.Add(s);
            }
            if (Lines.Count > 0)
                foreach (var kv in Lines[0].Values) Values[kv.Key] = kv.Value;
        }
    }
}
