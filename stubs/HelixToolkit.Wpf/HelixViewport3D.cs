// Stands in for the Helix Toolkit 3D library (HelixToolkit.Wpf.HelixViewport3D): a 3D viewport whose
// camera frames its content; dragging with the left button turns the view, the wheel zooms.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    [ContentProperty(nameof(Children))]
    public class HelixViewport3D : Decorator
    {
        private readonly Viewport3D viewport = new Viewport3D();

        private readonly PerspectiveCamera camera = new PerspectiveCamera { FieldOfView = 45, UpDirection = new Vector3D(0, 0, 1) };

        private double yaw = -60;

        private double pitch = 30;

        private double zoom = 1;

        private Point? dragStart;

        public HelixViewport3D()
        {
            viewport.Camera = camera;
            Child = new Border { Background = Brushes.Transparent, Child = viewport };
            Loaded += (sender, e) => ZoomExtents();
        }

        public Visual3DCollection Children => viewport.Children;

        public Viewport3D Viewport => viewport;

        public ProjectionCamera Camera => camera;

        /// <summary>
        /// Places the camera so that the bounds of all children fit the view, seen from the current
        /// turn angles. Nothing changes while the content is empty.
        /// </summary>
        public void ZoomExtents()
        {
            Rect3D bounds = Rect3D.Empty;
            foreach (Visual3D visual in viewport.Children)
            {
                bounds.Union(VisualTreeHelper.GetDescendantBounds(visual));
                bounds.Union(VisualTreeHelper.GetContentBounds(visual));
            }
            if (bounds.IsEmpty)
            {
                return;
            }
            var center = new Point3D(bounds.X + bounds.SizeX / 2, bounds.Y + bounds.SizeY / 2, bounds.Z + bounds.SizeZ / 2);
            double radius = Math.Max(new Vector3D(bounds.SizeX, bounds.SizeY, bounds.SizeZ).Length / 2, 1e-6);
            double distance = radius / Math.Sin(camera.FieldOfView * Math.PI / 360) * zoom;
            double y = yaw * Math.PI / 180, p = pitch * Math.PI / 180;
            var look = new Vector3D(-Math.Cos(p) * Math.Cos(y), -Math.Cos(p) * Math.Sin(y), -Math.Sin(p));
            camera.Position = center - look * distance;
            camera.LookDirection = look * distance;
            camera.NearPlaneDistance = Math.Max(distance - radius * 2, distance / 1000);
            camera.FarPlaneDistance = distance + radius * 2;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            dragStart = e.GetPosition(this);
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragStart.HasValue && e.LeftButton == MouseButtonState.Pressed)
            {
                Point now = e.GetPosition(this);
                yaw -= (now.X - dragStart.Value.X) * 0.5;
                pitch = Math.Max(-89, Math.Min(89, pitch + (now.Y - dragStart.Value.Y) * 0.5));
                dragStart = now;
                ZoomExtents();
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            dragStart = null;
            ReleaseMouseCapture();
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            zoom = Math.Max(0.2, Math.Min(5, zoom * (e.Delta > 0 ? 0.9 : 1.1)));
            ZoomExtents();
        }
    }
}
