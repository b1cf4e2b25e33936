// Stand-in for devDept Eyeshot (3D CAD control): viewports with their camera, grid, labels and
// tool bars; views are kept as camera state and an image export writes a blank image.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using devDept.Eyeshot.Labels;
using devDept.Geometry;

namespace devDept.Eyeshot
{
    /// <summary>One view of the model (a WPF element so XAML can name it).</summary>
    public class Viewport : FrameworkElement
    {
        /// <summary>The model that owns this viewport (set when it is added to <see cref="Model.Viewports"/>).</summary>
        internal Model Owner;

        public Viewport()
        {
            Grids = new List<Grid> { new Grid() };
        }

        public Camera Camera { get; set; } = new Camera();
        public CoordinateSystemIcon CoordinateSystemIcon { get; } = new CoordinateSystemIcon();
        /// <summary>The first grid.</summary>
        public Grid Grid => Grids.Count > 0 ? Grids[0] : null;
        public List<Grid> Grids { get; }
        public LabelList Labels { get; } = new LabelList();
        public OriginSymbol OriginSymbol { get; } = new OriginSymbol();
        public RotateSettings Rotate { get; set; } = new RotateSettings();
        public bool ShowLabels { get; set; } = true;
        public bool ShowVertices { get; set; }
        public bool SortLabels { get; set; } = true;
        public System.Drawing.Size Size { get; set; }
        public List<ToolBar> ToolBars { get; } = new List<ToolBar>();

        public void Invalidate()
        {
            Owner?.Invalidate();
        }

        /// <summary>Turns the camera to a standard view.</summary>
        public void SetView(viewType view)
        {
            // Camera elevation above the XY plane and turn about Z, in degrees. Top and Front are
            // exact; the oblique views use common angles (SW iso, SE iso, ...).
            (double azimuth, double elevation) = view switch
            {
                viewType.Top => (0.0, 90.0),
                viewType.Front => (0.0, 0.0),
                viewType.Isometric => (-45.0, 35.264),
                viewType.SE => (45.0, 35.264),
                viewType.Axonometric => (-45.0, 30.0),
                viewType.Dimetric => (-20.7, 20.7),
                viewType.Trimetric => (-30.0, 25.0),
                viewType.Rhino => (-30.0, 30.0),
                _ => (0.0, 90.0),
            };
            // Top is the identity (looking down -Z); tilting about X by 90° looks along +Y (Front).
            Camera.Rotation = Quaternion.FromAxisAngle(Vector3D.AxisZ, Deg(azimuth))
                .Then(Quaternion.FromAxisAngle(Vector3D.AxisX, Deg(90 - elevation)));
        }

        public void SetView(Quaternion rotation, Point3D target, double distance, double zoomFactor)
        {
            Camera.Rotation = rotation;
            Camera.Target = target;
            Camera.Distance = distance;
            Camera.ZoomFactor = zoomFactor;
        }

        public void RotateCamera(Vector3D axis, double angleInDegrees)
        {
            RotateCamera(axis, angleInDegrees, false);
        }

        /// <summary>Turns the camera about a world axis (no animation: nothing is drawn).</summary>
        public void RotateCamera(Vector3D axis, double angleInDegrees, bool animate)
        {
            Camera.Rotation = Quaternion.FromAxisAngle(axis, Deg(angleInDegrees)).Then(Camera.Rotation);
        }

        public void ZoomFit()
        {
            ZoomFit(0);
        }

        /// <summary>Aims the camera at the centre of the model's entities; the margin needs no drawing.</summary>
        public void ZoomFit(int margin)
        {
            List<Point3D> points = Owner?.Entities.SelectMany(e => e.Points).ToList();
            if (points == null || points.Count == 0)
                return;
            Camera.Target = new Point3D((points.Min(p => p.X) + points.Max(p => p.X)) / 2,
                                        (points.Min(p => p.Y) + points.Max(p => p.Y)) / 2,
                                        (points.Min(p => p.Z) + points.Max(p => p.Z)) / 2);
        }

        /// <summary>
        /// "Renders" the viewport (the model's DrawViewport runs for it) and writes a blank
        /// (white, or transparent) image of <see cref="Size"/> × <paramref name="scaleFactor"/>
        /// pixels, at least 1 × 1, in the given format.
        /// </summary>
        public void WriteToFileRaster(float scaleFactor, string fileName, ImageFormat format,
                                      bool transparentBackground, bool antialiasing)
        {
            Owner?.DrawViewportFor(this);
            int width = Math.Max(1, (int)Math.Round(Size.Width * scaleFactor));
            int height = Math.Max(1, (int)Math.Round(Size.Height * scaleFactor));
            using (var bitmap = new Bitmap(width, height))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                    g.Clear(transparentBackground ? System.Drawing.Color.Transparent : System.Drawing.Color.White);
                bitmap.Save(fileName, format);
            }
        }

        /// <summary>Parallel projection of a model point to viewport pixels (centre of the viewport = camera target).</summary>
        internal Point2D WorldToScreen(Point3D point)
        {
            Vector3D v = Camera.Rotation.Conjugate().Rotate(point.Minus(Camera.Target)).Scale(Camera.ZoomFactor);
            return new Point2D(Size.Width / 2.0 + v.X, Size.Height / 2.0 - v.Y);
        }

        private static double Deg(double degrees) => degrees * Math.PI / 180;
    }

    /// <summary>The view of a viewport: orientation, target, distance and zoom.</summary>
    public class Camera
    {
        public Quaternion Rotation { get; internal set; } = Quaternion.Identity;
        public Point3D Target { get; internal set; } = Point3D.Origin;
        public double Distance { get; internal set; } = 1000;
        public double ZoomFactor { get; internal set; } = 1;
        public projectionType ProjectionMode { get; set; }

        /// <summary>A copy (all parts are immutable values).</summary>
        public object Clone() => MemberwiseClone();
    }

    public class Grid
    {
        public bool AutoSize { get; set; }
        public bool AutoStep { get; set; } = true;
        public double Step { get; set; } = 10;
        public bool Visible { get; set; } = true;
    }

    public class CoordinateSystemIcon
    {
        public bool Visible { get; set; } = true;
    }

    public class OriginSymbol
    {
        public bool Visible { get; set; } = true;
    }

    /// <summary>The labels of a viewport.</summary>
    public class LabelList : List<Label>
    {
        public void ClearSelection()
        {
            foreach (Label label in this)
                label.Selected = false;
        }
    }

    /// <summary>
    /// A tool bar of a viewport. Its push buttons are shown by the model as plain WPF buttons, which
    /// take their own clicks, so the view's mouse handling is told that the tool bar covers no point.
    /// </summary>
    public class ToolBar
    {
        public enum positionType { HorizontalTopLeft, VerticalBottomRight }

        public ToolBar()
        {
            Buttons = new ToolBarButtonList(this);
        }

        public ToolBarButtonList Buttons { get; set; }
        public positionType Position { get; set; }

        public bool Contains(System.Drawing.Point location) => false;
    }

    public class ToolBarButtonList : List<ToolBarButton>
    {
        /// <param name="toolBar">The tool bar the list is made for.</param>
        public ToolBarButtonList(ToolBar toolBar)
        {
        }
    }

    /// <summary>
    /// A tool bar button; <see cref="EnabledProperty"/> can be bound. A push button made by the
    /// application is shown as a plain WPF button (<see cref="CreateButton"/>) whose click raises
    /// <see cref="Click"/>; Eyeshot's own view buttons (Home, Zoom, ...) act on the drawn view and
    /// separators are not shown.
    /// </summary>
    public class ToolBarButton : FrameworkElement
    {
        public enum styleType { PushButton, Separator }

        public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register(
            nameof(Enabled), typeof(bool), typeof(ToolBarButton), new PropertyMetadata(true));

        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            nameof(ToolTipText), typeof(string), typeof(ToolBarButton), new PropertyMetadata(null));

        protected ToolBarButton()
        {
        }

        public ToolBarButton(ImageSource image, string name, string toolTipText, styleType style, bool visible)
        {
            Name = name;
            ToolTipText = toolTipText;
            IsShown = style == styleType.PushButton;
        }

        public bool Enabled
        {
            get { return (bool)GetValue(EnabledProperty); }
            set { SetValue(EnabledProperty, value); }
        }

        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        public event EventHandler Click;

        /// <summary>True for a push button made by the application.</summary>
        internal bool IsShown { get; }

        /// <summary>
        /// A plain button showing <see cref="ToolTipText"/> (the image is left out), enabled as
        /// <see cref="Enabled"/>; its click raises <see cref="Click"/>.
        /// </summary>
        internal System.Windows.Controls.Button CreateButton()
        {
            var button = new System.Windows.Controls.Button();
            button.SetBinding(System.Windows.Controls.ContentControl.ContentProperty, new System.Windows.Data.Binding(nameof(ToolTipText)) { Source = this });
            button.SetBinding(UIElement.IsEnabledProperty, new System.Windows.Data.Binding(nameof(Enabled)) { Source = this });
            button.Click += (sender, e) => Click?.Invoke(this, EventArgs.Empty);
            return button;
        }
    }

    public class HomeToolBarButton : ToolBarButton { }
    public class MagnifyingGlassToolBarButton : ToolBarButton { }
    public class ZoomWindowToolBarButton : ToolBarButton { }
    public class ZoomToolBarButton : ToolBarButton { }
    public class PanToolBarButton : ToolBarButton { }
    public class RotateToolBarButton : ToolBarButton { }
}
