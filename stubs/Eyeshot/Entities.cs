// Stand-in for devDept Eyeshot (3D CAD control): the entities (devDept.Eyeshot.Entities) keep
// their defining points and properties and follow every transformation; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>Something in the model: its properties and the world points that define it.</summary>
    public abstract class Entity
    {
        /// <summary>The defining points in world coordinates; transformations replace them.</summary>
        internal Point3D[] Points;

        private protected Entity(params Point3D[] points)
        {
            Points = points;
        }

        private protected Entity(Entity other)
        {
            Points = (Point3D[])other.Points.Clone();
            Color = other.Color;
            ColorMethod = other.ColorMethod;
            EntityData = other.EntityData;
            LayerName = other.LayerName;
            LineWeight = other.LineWeight;
            LineWeightMethod = other.LineWeightMethod;
            MaterialName = other.MaterialName;
            Selectable = other.Selectable;
            Selected = other.Selected;
        }

        public Color Color { get; set; } = Color.Black;
        public colorMethodType ColorMethod { get; set; } = colorMethodType.byLayer;
        public object EntityData { get; set; }
        public string LayerName { get; set; } = LayerKeyedCollection.DefaultLayerName;
        public float LineWeight { get; set; } = 1f;
        public colorMethodType LineWeightMethod { get; set; } = colorMethodType.byLayer;
        public string MaterialName { get; set; }
        public bool Selectable { get; set; } = true;
        public bool Selected { get; set; }

        public virtual object Clone()
        {
            var copy = (Entity)MemberwiseClone();
            copy.Points = (Point3D[])Points.Clone();   // points are immutable: a new array is enough
            return copy;
        }

        public virtual void TransformBy(Transformation transform)
        {
            for (int i = 0; i < Points.Length; i++)
                Points[i] = transform.Apply(Points[i]);
        }

        public void Translate(double dx, double dy, double dz)
        {
            TransformBy(new Translation(dx, dy, dz));
        }

        public void Translate(Vector3D delta)
        {
            TransformBy(new Translation(delta.X, delta.Y, delta.Z));
        }

        public void Rotate(double angleInRadians, Vector3D axis, Point3D center)
        {
            TransformBy(new Rotation(angleInRadians, axis, center));
        }
    }

    public class Line : Entity
    {
        public Line(Point3D start, Point3D end) : base(start, end)
        {
        }
    }

    /// <summary>A polyline through the given points.</summary>
    public class LinearPath : Entity
    {
        public LinearPath(params Point3D[] points) : base((Point3D[])points.Clone())
        {
        }

        /// <summary>The points are taken as given; they lie on <paramref name="plane"/> at every call.</summary>
        public LinearPath(Plane plane, params Point3D[] points) : this(points)
        {
        }
    }

    /// <summary>A planar face bounded by a closed polyline.</summary>
    public class Region : Entity
    {
        public Region(LinearPath contour) : base((Point3D[])contour.Points.Clone())
        {
        }

        /// <summary>A solid swept from the contour along its normal (counter-clockwise outline: +normal).</summary>
        public Brep ExtrudeAsBrep(double amount)
        {
            Vector3D step = Vector3D.NormalOf(Points).Scale(amount);
            return new Brep(Points.Concat(Points.Select(p => p.Offset(step))).ToArray());
        }
    }

    /// <summary>A solid; it keeps the corner points of its extrusion.</summary>
    public class Brep : Entity
    {
        internal Brep(Point3D[] points) : base(points)
        {
        }

        /// <summary>
        /// Subtracts the extruded region. No solid modelling is done here: the cut only changes how
        /// the solid would look, and nothing is drawn.
        /// </summary>
        public void ExtrudeRemove(Region region, double amount)
        {
        }
    }

    /// <summary>A triangle mesh; it keeps its vertices.</summary>
    public class Mesh : Entity
    {
        public enum natureType { Plain, PlainCrease }

        public enum edgeStyleType { BoundaryEdges }

        private Mesh(IEnumerable<Point3D> vertices) : base(vertices.ToArray())
        {
        }

        public edgeStyleType EdgeStyle { get; set; }

        /// <summary>A box from the origin to (width, depth, height).</summary>
        public static Mesh CreateBox(double width, double depth, double height, natureType nature)
        {
            var corners = new List<Point3D>();
            foreach (double z in new[] { 0, height })
                foreach (double y in new[] { 0, depth })
                    foreach (double x in new[] { 0, width })
                        corners.Add(new Point3D(x, y, z));
            return new Mesh(corners);
        }

        /// <summary>A cylinder on the XY plane, its axis along +Z.</summary>
        public static Mesh CreateCylinder(double radius, double height, int slices, natureType nature)
        {
            return new Mesh(Ring(radius, slices, (u, v) => new Point3D(u, v, 0))
                .Concat(Ring(radius, slices, (u, v) => new Point3D(u, v, height))));
        }

        /// <summary>A flat face through the given outline.</summary>
        public static Mesh CreatePlanar(IList<Point3D> outline, natureType nature)
        {
            return new Mesh(outline);
        }

        /// <summary>An arrow from the origin along +X: a stem followed by a cone ending in the tip.</summary>
        public static Mesh CreateArrow(double stemRadius, double stemLength, double headRadius, double headLength,
                                       int slices, natureType nature)
        {
            return new Mesh(Ring(stemRadius, slices, (u, v) => new Point3D(0, u, v))
                .Concat(Ring(stemRadius, slices, (u, v) => new Point3D(stemLength, u, v)))
                .Concat(Ring(headRadius, slices, (u, v) => new Point3D(stemLength, u, v)))
                .Append(new Point3D(stemLength + headLength, 0, 0)));
        }

        /// <summary>Sweeps the face along <paramref name="amount"/> into a prism.</summary>
        public void ExtrudePlanar(Vector3D amount)
        {
            Points = Points.Concat(Points.Select(p => p.Offset(amount))).ToArray();
        }

        public void ApplyMaterial(string materialName, textureMappingType mapping)
        {
            MaterialName = materialName;
        }

        private static IEnumerable<Point3D> Ring(double radius, int slices, Func<double, double, Point3D> place)
        {
            for (int i = 0; i < slices; i++)
            {
                double a = 2 * Math.PI * i / slices;
                yield return place(radius * Math.Cos(a), radius * Math.Sin(a));
            }
        }
    }

    /// <summary>A text on a plane at an insertion point.</summary>
    public class Text : Entity
    {
        public enum alignmentType { MiddleCenter }

        private readonly string textString;

        /// <summary>The plane the text lies on; it moves with the entity.</summary>
        internal Plane Plane;

        public Text(Plane plane, Point3D insertionPoint, string textString, double height) : base(insertionPoint)
        {
            Plane = plane.Copy();
            this.textString = textString;
            Height = height;
        }

        private protected Text(Text other) : base(other)
        {
            Plane = other.Plane.Copy();
            textString = other.textString;
            Height = other.Height;
            StyleName = other.StyleName;
        }

        public double Height { get; set; }
        public string StyleName { get; set; }
        public virtual string TextString => textString;

        public override object Clone()
        {
            var copy = (Text)base.Clone();
            copy.Plane = Plane.Copy();
            return copy;
        }

        public override void TransformBy(Transformation transform)
        {
            base.TransformBy(transform);
            Plane.TransformBy(transform);
        }
    }

    public class MultilineText : Text
    {
        public MultilineText(Plane plane, Point3D insertionPoint, string textString, double width, double height,
                             double lineSpaceDistance, alignmentType alignment, string styleName)
            : base(plane, insertionPoint, textString, height)
        {
            StyleName = styleName;
        }
    }

    /// <summary>
    /// A dimension: the measured <see cref="Distance"/> is computed from its points, and
    /// <see cref="TextString"/> shows <see cref="TextOverride"/> when set, else the distance
    /// with <see cref="Precision"/> decimals. Points[0] is the dimension line position.
    /// </summary>
    public abstract class Dimension : Text
    {
        private protected Dimension(Plane plane, Point3D dimLinePosition, double textHeight)
            : base(plane, dimLinePosition, string.Empty, textHeight)
        {
        }

        private protected Dimension(Dimension other) : base(other)
        {
            ArrowheadSize = other.ArrowheadSize;
            LeftArrowhead = other.LeftArrowhead;
            RightArrowhead = other.RightArrowhead;
            Precision = other.Precision;
            Simplify = other.Simplify;
            TextLocation = other.TextLocation;
            TextOverride = other.TextOverride;
        }

        public double ArrowheadSize { get; set; }
        public arrowheadType LeftArrowhead { get; set; }
        public arrowheadType RightArrowhead { get; set; }
        public int Precision { get; set; } = 2;
        public bool Simplify { get; set; }
        public elementPositionType TextLocation { get; set; }
        public string TextOverride { get; set; }

        public Point3D DimLinePosition
        {
            get { return Points[0]; }
            set { Points[0] = value; }
        }

        public abstract double Distance { get; }

        public override string TextString =>
            TextOverride ?? Distance.ToString("F" + Precision, CultureInfo.CurrentCulture);
    }

    /// <summary>A linear dimension: it measures along the X axis of its plane.</summary>
    public class LinearDim : Dimension
    {
        public LinearDim(Plane dimPlane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, double textHeight)
            : base(dimPlane, dimLinePos, textHeight)
        {
            Points = new[] { dimLinePos, extLine1, extLine2 };
        }

        /// <summary>The points are plane coordinates of <paramref name="sketchPlane"/>.</summary>
        public LinearDim(Plane sketchPlane, Point2D extLine1, Point2D extLine2, Point2D dimLinePos, double textHeight)
            : this(sketchPlane, sketchPlane.PointAt(extLine1), sketchPlane.PointAt(extLine2),
                   sketchPlane.PointAt(dimLinePos), textHeight)
        {
        }

        protected LinearDim(LinearDim another) : base(another)
        {
        }

        /// <summary>Serialization constructor: nothing is restored, the dimension is empty.</summary>
        protected LinearDim(SerializationInfo info, StreamingContext context)
            : this(Plane.XY, Point3D.Origin, Point3D.Origin, Point3D.Origin, 0)
        {
        }

        public override double Distance => Math.Abs(Plane.AxisX.Normalized().Dot(Points[2].Minus(Points[1])));
    }

    /// <summary>An instance of a named block, placed by an insertion point and a rotation about Z.</summary>
    public class BlockReference : Entity
    {
        /// <summary>Block space to world: follows every transformation of the reference.</summary>
        private Transformation placement;

        public BlockReference(Point3D insertionPoint, string blockName, double rotationAngleInRadians)
            : base(insertionPoint)
        {
            BlockName = blockName;
            placement = new Translation(insertionPoint.X, insertionPoint.Y, insertionPoint.Z)
                        * new Rotation(rotationAngleInRadians, Vector3D.AxisZ);
        }

        public string BlockName { get; }

        public override void TransformBy(Transformation transform)
        {
            base.TransformBy(transform);
            placement = transform * placement;
        }
    }
}

namespace devDept.Eyeshot.Labels
{
    /// <summary>A screen-space annotation attached to a viewport.</summary>
    public abstract class Label
    {
        public bool Selectable { get; set; } = true;
        public bool Selected { get; set; }
    }

    /// <summary>A leader from a model point to a text shifted by a screen offset.</summary>
    public class LeaderAndText : Label
    {
        public LeaderAndText(Point3D location, string text, Font textFont, Color textColor, Vector2D offset)
        {
            Text = text;
        }

        /// <summary>Serialization constructor: nothing is restored.</summary>
        protected LeaderAndText(SerializationInfo info, StreamingContext context)
        {
        }

        public Color FillColor { get; set; }
        public string Text { get; }
    }
}
