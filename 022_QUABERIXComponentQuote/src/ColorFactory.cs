/*
 * Hands out chart colors from two fixed palettes so that series get distinct colors, with separate
 * bookkeeping for each palette. The palettes are static and loaded once, from the application
 * resources ChartColor and ChartVarietyColor or else from built-in lists, and every instance
 * shares them. Each instance keeps its own lists of colors already given out. Unique and
 * VarietyUnique take the first palette color not yet in use and record it, and the Remove and
 * reset methods free colors so later calls can hand them out again.
 */
namespace QUABERIX.Component.Quote
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    public class ColorFactory
    {
        /// <summary>
        /// Static palette shared by all instances, filled by the first constructor that finds it
        /// null or empty.
        /// </summary>
        static Color[] uniqueColors;

        static Color[] varietyColors;

        /// <summary>
        /// Colors handed out by VarietyUnique on this instance, in order; RemoveVarietyColor and
        /// VarietyReset free them.
        /// </summary>
        List<Color> varietyColorsList;

        /// <summary>
        /// Colors handed out by Unique on this instance; RemoveUniqueColor and Reset free them.
        /// </summary>
        List<Color> listColor;

        /// <summary>
        /// Last color recorded by Unique; it is left unchanged when the palette is exhausted and
        /// after Reset.
        /// </summary>
        Color current;

        public ColorFactory()
        {
            varietyColorsList = new List<Color>();

            listColor = new List<Color>();

            if (uniqueColors == null || uniqueColors.Length == 0)
            {
                // A missing resource leaves the cast null and makes Select throw, and with no
                // running Application the lookup itself throws; the exception is swallowed so the
                // built-in palette below is used instead.
                try
                {
                    uniqueColors = (Application.Current.TryFindResource("ChartColor") as SolidColorBrush[])
                        .Select(a => a.Color)
                        .ToArray();
                }
                catch { }
                

                if (uniqueColors == null || uniqueColors.Length == 0)
                {
                    uniqueColors = new Color[]
                    {
                        Color.FromRgb(149, 77, 185), // purple
                        Color.FromRgb(255, 141, 30), // orange
                        Color.FromRgb(15, 163, 215), // sky blue
                        Color.FromRgb(255, 137, 152), // pink
                        Color.FromRgb(242, 201, 18), // yellow
                        Color.FromRgb(3, 238, 95), // green
                    };
                }
            }

            if (varietyColors == null || varietyColors.Length == 0)
            {
                try
                {
                    varietyColors = (Application.Current.TryFindResource("ChartVarietyColor") as SolidColorBrush[])
                        .Select(a => a.Color).ToArray();
                }
                catch { }

                if (varietyColors == null || varietyColors.Length == 0)
                {
                    varietyColors = new Color[]
                        {
                            Color.FromRgb(255, 215, 114), // notes yellow
                            Color.FromRgb(255, 153, 115), // orange
                            Color.FromRgb(255, 107, 130), // Rose red
                            Color.FromRgb(255, 131, 251), // red violet
                            Color.FromRgb(149, 77, 185), // purple
                            Color.FromRgb(114, 100, 255), // Violet purple
                            Color.FromRgb(18, 134, 255), // blue
                            Color.FromRgb(90, 174, 237), // sky blue
                            Color.FromRgb(0, 162, 135), // light green
                            Color.FromRgb(136, 203, 91) // green
                        };
                }
            }
        }

        public Color Unique
        {
            get
            {
                // Colors compare by A, R, G and B. When every palette color is in use,
                // FirstOrDefault yields default(Color), so the branch below is skipped.
                Color result = uniqueColors.FirstOrDefault(a => listColor.Exists(p => a.R == p.R && a.G == p.G && a.B == p.B && a.A == p.A) == false);
                if (result != default(Color))
                {
                    listColor.Add(result);
                    current = result;
                    return result;
                }
                // An exhausted palette reuses its first color without recording it, so repeated
                // calls keep returning it; with the six built-in colors the seventh call returns
                // purple again.
                return uniqueColors[0];
            }
        }

        public Color Current
        {
            get { return current; }
        }

        public Color VarietyUnique
        {
            get
            {
                // Same selection as Unique over the variety palette, but Current is not updated.
                Color result = varietyColors.FirstOrDefault(a => varietyColorsList.Exists(p => a.R == p.R && a.G == p.G && a.B == p.B && a.A == p.A) == false);
                if (result != default(Color))
                {
                    varietyColorsList.Add(result);
                    return result;
                }
                return varietyColors[0];
            }
        }

        public void RemoveUniqueColor(Color uniqueColor)
        {
            // Only the first matching entry is removed, and a color that was never handed out is
            // ignored. After purple and orange are taken, removing purple makes the next Unique
            // call return purple again.
            int index = listColor.FindIndex(p => uniqueColor.R == p.R && uniqueColor.G == p.G && uniqueColor.B == p.B && uniqueColor.A == p.A);
            if (index > -1)
            {
                listColor.RemoveAt(index);
            }
        }

        public void RemoveVarietyColor(Color varietyUnique)
        {
            int index = varietyColorsList.FindIndex(p => varietyUnique.R == p.R && varietyUnique.G == p.G && varietyUnique.B == p.B && varietyUnique.A == p.A);
            if (index > -1)
            {
                varietyColorsList.RemoveAt(index);
            }
        }

        public void Reset()
        {
            // Frees every unique color at once; Current keeps its last value.
            listColor.Clear();
        }

        public void VarietyReset()
        {
            varietyColorsList.Clear();
        }
    }
}
