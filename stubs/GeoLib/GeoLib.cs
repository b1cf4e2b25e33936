// Stand-in for GeoLib (2D polygon library): the polygon union that the calculation uses for
// projected areas, handed on to Clipper2.
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace GeoLib
{
    public class C2DPoint
    {
        public C2DPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double x;
        public double y;
    }

    public class C2DPolyBase
    {
        internal C2DPolyBase(PathD path)
        {
            Path = path;
        }

        internal PathD Path { get; }

        public double GetArea() => Math.Abs(Clipper.Area(Path));
    }

    public class C2DPolygon : C2DPolyBase
    {
        /// <summary>
        /// The corners in order; the orientation does not matter for the union.
        /// </summary>
        public C2DPolygon(List<C2DPoint> points, bool reorder)
            : base(new PathD(points.Select(p => new PointD(p.x, p.y))))
        {
        }
    }

    /// <summary>
    /// A polygon with its outer boundary (rim) and the holes inside it.
    /// </summary>
    public class C2DHoledPolygon
    {
        public C2DHoledPolygon(C2DPolyBase rim)
        {
            Rim = rim;
        }

        public C2DPolyBase Rim { get; }

        internal List<C2DPolyBase> Holes { get; } = new List<C2DPolyBase>();

        public double GetArea() => Rim.GetArea() - Holes.Sum(h => h.GetArea());
    }

    public class C2DHoledPolyBaseSet
    {
        private readonly List<C2DHoledPolygon> m_polygons = new List<C2DHoledPolygon>();

        public int Count => m_polygons.Count;

        public C2DHoledPolygon this[int index] => m_polygons[index];

        /// <summary>
        /// Takes the polygons over into the set; the list is emptied.
        /// </summary>
        public void ExtractAllOf(List<C2DPolyBase> polygons)
        {
            m_polygons.AddRange(polygons.Select(p => new C2DHoledPolygon(p)));
            polygons.Clear();
        }

        /// <summary>
        /// Unites all polygons of the set; afterwards each element is one connected area.
        /// </summary>
        public void UnifyProgressive(CGrid grid)
        {
            var clipper = new ClipperD(4);
            clipper.AddSubject(new PathsD(m_polygons.Select(p => p.Rim.Path)));
            var tree = new PolyTreeD();
            clipper.Execute(ClipType.Union, FillRule.NonZero, tree);
            m_polygons.Clear();
            for (int i = 0; i < tree.Count; i++)
            {
                var polygon = new C2DHoledPolygon(new C2DPolyBase(tree[i].Polygon));
                for (int j = 0; j < tree[i].Count; j++)
                    polygon.Holes.Add(new C2DPolyBase(tree[i][j].Polygon));
                m_polygons.Add(polygon);
            }
        }
    }

    /// <summary>
    /// Grid settings of the union; the union here is robust and reports no degenerate errors.
    /// </summary>
    public class CGrid
    {
        public enum eDegenerateHandling
        {
            DynamicGrid,
            PreDefinedGrid,
        }

        public eDegenerateHandling DegenerateHandling { get; set; }

        public int DegenerateErrors { get; private set; }

        public void SetGridSize(double gridSize)
        {
        }

        public void ResetDegenerateErrors()
        {
            DegenerateErrors = 0;
        }
    }
}
