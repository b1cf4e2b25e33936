// Stand-in for devDept Eyeshot (3D CAD control): the model control keeps entities, layers,
// materials, text styles and viewports in real collections; it draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Environment;
using devDept.Geometry;
using devDept.Graphics;

[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devdept.com/winfx/2008/xaml/control", "devDept.Eyeshot")]
[assembly: System.Windows.Markup.XmlnsPrefix("http://schemas.devdept.com/winfx/2008/xaml/control", "eyeshot")]

namespace devDept.Eyeshot
{
    /// <summary>
    /// The CAD control: a WPF control that owns the model (entities, layers, materials, text
    /// styles) and the viewports that would show it. Nothing is rendered: when WPF renders the
    /// control, and when a viewport is written to an image, <see cref="DrawViewport"/> is called
    /// for each viewport so the layer logic of derived classes runs; images are blank. When the
    /// control is loaded it shows the application's push buttons of each viewport's tool bars (one
    /// row per tool bar) as plain WPF buttons, see <see cref="ToolBarButton"/>.
    /// </summary>
    public class Model : System.Windows.Controls.Control, IDisposable
    {
        private bool handleCreated;
        private System.Windows.Controls.StackPanel toolBarPanel;

        public Model()
        {
            Viewports = new ViewportList(this);
            Loaded += (sender, e) => CreateControl();
            Loaded += (sender, e) => ShowToolBars();
        }

        public actionType ActionMode { get; set; }
        public Viewport ActiveViewport => Viewports.Count > 0 ? Viewports[0] : null;
        public bool AutoHideLabels { get; set; }
        public BackfaceSettings Backface { get; } = new BackfaceSettings();
        public displayType DisplayMode { get; set; }
        public EntityList Entities { get; } = new EntityList();
        /// <summary>The labels of the active viewport.</summary>
        public LabelList Labels => ActiveViewport?.Labels;
        public LayerKeyedCollection Layers { get; } = new LayerKeyedCollection();
        public MaterialKeyedCollection Materials { get; } = new MaterialKeyedCollection();
        public DisplayModeSettingsRendered Rendered { get; } = new DisplayModeSettingsRendered();
        public RotateSettings Rotate { get; } = new RotateSettings();
        public Color SelectionColor { get; set; }
        public bool ShowCurveDirection { get; set; }
        public Size Size { get; set; }
        public TextStyleKeyedCollection TextStyles { get; } = new TextStyleKeyedCollection();
        public ViewportList Viewports { get; }
        public double ViewportsGap { get; set; }

#pragma warning disable CS0067 // raised only by asynchronous work, which the stand-in never starts
        public event WorkCompletedEventHandler WorkCompleted;
        public event WorkCancelledEventHandler WorkCancelled;
        public event WorkFailedEventHandler WorkFailed;
#pragma warning restore CS0067

        /// <summary>No licence is needed by the stand-in.</summary>
        public void Unlock(string serialNumber)
        {
        }

        /// <summary>Gives the control at least one viewport.</summary>
        public void InitializeViewports()
        {
            if (Viewports.Count == 0)
                Viewports.Add(new Viewport());
        }

        /// <summary>Creates the control's "handle" once (also done when the control is loaded).</summary>
        public void CreateControl()
        {
            if (handleCreated)
                return;
            handleCreated = true;
            OnHandleCreated(EventArgs.Empty);
        }

        protected virtual void OnHandleCreated(EventArgs e)
        {
        }

        /// <summary>Runs the work unit at once, on the calling thread.</summary>
        public void DoWork(WorkUnit workUnit)
        {
            workUnit.Run();
        }

        /// <summary>Shows the tool bars as they are now, in place of those shown before.</summary>
        private void ShowToolBars()
        {
            if (toolBarPanel != null)
                RemoveVisualChild(toolBarPanel);
            toolBarPanel = new System.Windows.Controls.StackPanel();
            foreach (Viewport viewport in Viewports)
            {
                foreach (ToolBar toolBar in viewport.ToolBars)
                {
                    var row = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
                    foreach (ToolBarButton button in toolBar.Buttons.Where(b => b.IsShown))
                        row.Children.Add(button.CreateButton());
                    toolBarPanel.Children.Add(row);
                }
            }
            AddVisualChild(toolBarPanel);
            InvalidateMeasure();
        }

        protected override int VisualChildrenCount => toolBarPanel == null ? 0 : 1;

        protected override System.Windows.Media.Visual GetVisualChild(int index) => toolBarPanel;

        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            if (toolBarPanel == null)
                return new System.Windows.Size();
            toolBarPanel.Measure(constraint);
            return toolBarPanel.DesiredSize;
        }

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size arrangeBounds)
        {
            toolBarPanel?.Arrange(new System.Windows.Rect(toolBarPanel.DesiredSize));
            return arrangeBounds;
        }

        /// <summary>Asks WPF to render the control again (which calls <see cref="DrawViewport"/>).</summary>
        public void Invalidate()
        {
            InvalidateVisual();
        }

        /// <summary>Draws one viewport; the stand-in draws nothing.</summary>
        protected virtual void DrawViewport(DrawSceneParams myParams)
        {
        }

        internal void DrawViewportFor(Viewport viewport)
        {
            DrawViewport(new DrawSceneParams(viewport));
        }

        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            foreach (Viewport viewport in Viewports.ToList())
                DrawViewportFor(viewport);
        }

        protected virtual void OnDoubleClick(EventArgs e)
        {
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            OnDoubleClick(e);
        }

        public System.Windows.Point GetMousePosition(MouseEventArgs e) => e.GetPosition(this);

        /// <summary>Nothing is drawn, so no entity is ever under the cursor.</summary>
        public int GetEntityUnderMouseCursor(System.Drawing.Point mousePosition) => -1;

        /// <summary>Nothing is drawn, so no label is ever under the cursor.</summary>
        public int GetLabelUnderMouseCursor(System.Drawing.Point mousePosition) => -1;

        /// <summary>Projects a model point with the camera of the active viewport.</summary>
        public Point2D WorldToScreen(Point3D point) => ActiveViewport.WorldToScreen(point);

        /// <summary>Returns a copy of the active viewport's camera.</summary>
        public void SaveView(ref Camera camera)
        {
            camera = (Camera)ActiveViewport.Camera.Clone();
        }

        public void Dispose()
        {
            Entities.Clear();
            Viewports.Clear();
        }
    }

    /// <summary>The viewports of a model; each knows its model.</summary>
    public class ViewportList : Collection<Viewport>
    {
        private readonly Model owner;

        internal ViewportList(Model owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Viewport item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Viewport item)
        {
            item.Owner = owner;
            base.SetItem(index, item);
        }
    }

    /// <summary>The entities of a model.</summary>
    public class EntityList : List<Entity>
    {
        public void Add(Entity entity, string layerName)
        {
            entity.LayerName = layerName;
            Add(entity);
        }

        /// <summary>Adds the entity on the layer with its own colour.</summary>
        public void Add(Entity entity, string layerName, Color color)
        {
            entity.Color = color;
            entity.ColorMethod = colorMethodType.byEntity;
            Add(entity, layerName);
        }

        public void ClearSelection()
        {
            foreach (Entity entity in this)
                entity.Selected = false;
        }

        /// <summary>Dimension values and texts are computed when read, so there is nothing to regenerate.</summary>
        public void Regen()
        {
        }
    }

    public class Layer
    {
        internal Layer(string name, Color color, bool visible)
        {
            Name = name;
            Color = color;
            Visible = visible;
        }

        public string Name { get; }
        public Color Color { get; }
        public bool Visible { get; set; }
    }

    /// <summary>The layers of a model, by index or by name (case-insensitive); index 0 is the default layer.</summary>
    public class LayerKeyedCollection : KeyedCollection<string, Layer>
    {
        internal const string DefaultLayerName = "Default";

        internal LayerKeyedCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
            Add(DefaultLayerName, Color.Black);
        }

        /// <summary>Adds a layer and returns its index.</summary>
        public int Add(string name, Color color, bool visible = true)
        {
            Add(new Layer(name, color, visible));
            return Count - 1;
        }

        protected override string GetKeyForItem(Layer item) => item.Name;
    }

    public class MaterialKeyedCollection : KeyedCollection<string, Material>
    {
        internal MaterialKeyedCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        protected override string GetKeyForItem(Material item) => item.Name;
    }

    public class TextStyle
    {
        public TextStyle(string name, string fontFamily, FontStyle fontStyle, double widthFactor)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class TextStyleKeyedCollection : KeyedCollection<string, TextStyle>
    {
        internal TextStyleKeyedCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        protected override string GetKeyForItem(TextStyle item) => item.Name;
    }

    public class BackfaceSettings
    {
        public backfaceColorMethodType ColorMethod { get; set; }
    }

    public class DisplayModeSettingsRendered
    {
        public float EdgeThickness { get; set; } = 1f;
        public bool PlanarReflections { get; set; }
        public shadowType ShadowMode { get; set; }
        public bool ShowEdges { get; set; } = true;
    }

    public class RotateSettings
    {
        public bool Enabled { get; set; } = true;
        public rotationCenterType RotationCenter { get; set; }
    }

    /// <summary>Work that the model runs (<see cref="Model.DoWork"/>).</summary>
    public abstract class WorkUnit
    {
        internal abstract void Run();
    }

    public class WorkCompletedEventArgs : EventArgs
    {
        internal WorkCompletedEventArgs(WorkUnit workUnit)
        {
            WorkUnit = workUnit;
        }

        public WorkUnit WorkUnit { get; }
    }

    public class WorkFailedEventArgs : EventArgs
    {
        internal WorkFailedEventArgs(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; }
    }

    public delegate void WorkCompletedEventHandler(object sender, WorkCompletedEventArgs e);
    public delegate void WorkCancelledEventHandler(object sender, EventArgs e);
    public delegate void WorkFailedEventHandler(object sender, WorkFailedEventArgs e);

    public enum actionType { None }
    public enum arrowheadType { None }
    public enum colorMethodType { byLayer, byEntity }
    public enum displayType { Rendered }
    public enum elementPositionType { Default, Upper }
    public enum projectionType { Perspective, Parallel }
    public enum rotationCenterType { CursorLocation }
    public enum shadowType { None }
    public enum textureMappingType { BestFit }
    public enum viewType { Top, Front, Isometric, SE, Axonometric, Dimetric, Trimetric, Rhino }
}

namespace devDept.Eyeshot.Environment
{
    /// <summary>What <see cref="Model"/> passes to DrawViewport: the viewport to draw.</summary>
    public class DrawSceneParams
    {
        internal DrawSceneParams(Viewport viewport)
        {
            Viewport = viewport;
        }

        public Viewport Viewport { get; }
    }
}

namespace devDept.Eyeshot.Translators
{
    /// <summary>
    /// Reads a DWG drawing. The stand-in reads nothing and adds nothing to the model (no entity,
    /// no layer, no block); the project's DWG resources are blank placeholders.
    /// </summary>
    public class ReadAutodesk : WorkUnit
    {
        public ReadAutodesk(System.IO.Stream stream)
        {
        }

        public ReadAutodesk(System.IO.Stream stream, System.IO.Stream fontStream) : this(stream)
        {
        }

        internal override void Run()
        {
        }

        public void AddToScene(Model model)
        {
        }

        /// <summary>Releases what the reader holds for the application; the stand-in holds nothing.</summary>
        public static void OnApplicationExit(object sender, EventArgs e)
        {
        }
    }
}

namespace devDept.Graphics
{
    public class Material
    {
        public Material(string name, Color diffuse)
        {
            Name = name;
            Diffuse = diffuse;
        }

        public Material(string name, Color ambient, Color diffuse, float shininess, float reflection, Bitmap texture)
            : this(name, diffuse)
        {
        }

        public string Name { get; }
        public Color Diffuse { get; set; }
        public double Density { get; set; }
    }

    public enum backfaceColorMethodType { EntityColor }

    public static class RenderContextUtility
    {
        /// <summary>A WPF point in device-independent pixels as a whole-pixel point.</summary>
        public static System.Drawing.Point ConvertPoint(System.Windows.Point point) =>
            new System.Drawing.Point((int)Math.Round(point.X), (int)Math.Round(point.Y));
    }
}
