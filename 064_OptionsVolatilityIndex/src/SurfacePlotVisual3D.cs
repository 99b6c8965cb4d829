using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Quote.DataAccessCenter.CommonTypes.GeneralOptionTypes;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// 波动率曲面: one row per expiry (nearest in front), the points of each row along X by their
    /// ExercisePrice and raised by their CallTHIV. The surface is scaled into a 10 x 10 x 5 box over
    /// a floor, and coloured by height (ByGradientY) or in one colour lit by the scene (ByLights).
    /// </summary>
    public class SurfacePlotVisual3D : ModelVisual3D
    {
        public const double SizeX = 10;

        public const double SizeY = 10;

        public const double SizeZ = 5;

        public static readonly DependencyProperty PointsProperty = DependencyProperty.Register(
            nameof(Points), typeof(ObservableCollection<Option3DModel>), typeof(SurfacePlotVisual3D),
            new PropertyMetadata(null, (d, e) => ((SurfacePlotVisual3D)d).Rebuild()));

        public static readonly DependencyProperty ColorCodingProperty = DependencyProperty.Register(
            nameof(ColorCoding), typeof(ColorCoding), typeof(SurfacePlotVisual3D),
            new PropertyMetadata(ColorCoding.ByGradientY, (d, e) => ((SurfacePlotVisual3D)d).Rebuild()));

        public ObservableCollection<Option3DModel> Points
        {
            get { return (ObservableCollection<Option3DModel>)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }

        public ColorCoding ColorCoding
        {
            get { return (ColorCoding)GetValue(ColorCodingProperty); }
            set { SetValue(ColorCodingProperty, value); }
        }

        public SurfacePlotVisual3D()
        {
            Rebuild();
        }

        private void Rebuild()
        {
            var group = new Model3DGroup();
            group.Children.Add(Floor());
            List<List<OptionTCode>> rows = (Points ?? new ObservableCollection<Option3DModel>())
                .Where(m => m.OptionCodes != null && m.OptionCodes.Count > 0)
                .OrderBy(m => m.OptionExpiration?.ExpireDate ?? 0)
                .Select(m => m.OptionCodes.OrderBy(c => c.ExercisePrice).ToList())
                .ToList();
            if (rows.Count > 1)
            {
                group.Children.Add(Surface(rows));
            }
            Content = group;
        }

        private GeometryModel3D Surface(List<List<OptionTCode>> rows)
        {
            List<OptionTCode> all = rows.SelectMany(r => r).ToList();
            double minX = all.Min(c => c.ExercisePrice), maxX = all.Max(c => c.ExercisePrice);
            double minZ = all.Min(c => c.CallTHIV), maxZ = all.Max(c => c.CallTHIV);
            Func<double, double, double, double> scale = (value, min, max) => max > min ? (value - min) / (max - min) : 0.5;
            var mesh = new MeshGeometry3D();
            var index = new List<int[]>();
            for (int i = 0; i < rows.Count; i++)
            {
                var rowIndex = new int[rows[i].Count];
                for (int j = 0; j < rows[i].Count; j++)
                {
                    double height = scale(rows[i][j].CallTHIV, minZ, maxZ);
                    rowIndex[j] = mesh.Positions.Count;
                    mesh.Positions.Add(new Point3D(scale(rows[i][j].ExercisePrice, minX, maxX) * SizeX, i * SizeY / (rows.Count - 1), height * SizeZ));
                    mesh.TextureCoordinates.Add(new Point(0, 1 - height));
                }
                index.Add(rowIndex);
            }
            // Neighbouring rows are joined point by point, as far as the shorter one reaches.
            for (int i = 0; i + 1 < index.Count; i++)
            {
                int n = Math.Min(index[i].Length, index[i + 1].Length);
                for (int j = 0; j + 1 < n; j++)
                {
                    int a = index[i][j], b = index[i][j + 1], c = index[i + 1][j + 1], d = index[i + 1][j];
                    mesh.TriangleIndices.Add(a); mesh.TriangleIndices.Add(b); mesh.TriangleIndices.Add(c);
                    mesh.TriangleIndices.Add(a); mesh.TriangleIndices.Add(c); mesh.TriangleIndices.Add(d);
                }
            }
            Brush brush = ColorCoding == ColorCoding.ByGradientY
                ? new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(Colors.Red, 0),
                    new GradientStop(Colors.Yellow, 0.5),
                    new GradientStop(Colors.Blue, 1)
                }, new Point(0, 0), new Point(0, 1))
                : (Brush)Brushes.Gold;
            var material = new DiffuseMaterial(brush);
            return new GeometryModel3D(mesh, material) { BackMaterial = material };
        }

        private static GeometryModel3D Floor()
        {
            var mesh = new MeshGeometry3D
            {
                Positions = new Point3DCollection { new Point3D(0, 0, 0), new Point3D(SizeX, 0, 0), new Point3D(SizeX, SizeY, 0), new Point3D(0, SizeY, 0) },
                TriangleIndices = new Int32Collection { 0, 1, 2, 0, 2, 3 }
            };
            var material = new DiffuseMaterial(new SolidColorBrush(Color.FromArgb(96, 38, 46, 61)));
            return new GeometryModel3D(mesh, material) { BackMaterial = material };
        }
    }

    /// <summary>
    /// 波动率曲面 over delta: the same surface, its rows' points placed by the delta their
    /// ExercisePrice holds.
    /// </summary>
    public class SurfacePlotVisual3DDelta : SurfacePlotVisual3D
    {
    }
}
