// Stand-in for devDept Eyeshot (3D CAD control): the geometry types (devDept.Geometry) with the
// arithmetic the model needs: points, vectors, planes and rigid transformations.
using System;
using System.Collections.Generic;

namespace devDept.Geometry
{
    /// <summary>A point in the plane; immutable.</summary>
    public class Point2D
    {
        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public static double Distance(Point2D p1, Point2D p2)
        {
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }

    /// <summary>A point in space; immutable, so entities may share instances safely.</summary>
    public class Point3D : Point2D
    {
        public static readonly Point3D Origin = new Point3D(0, 0, 0);

        public Point3D(double x, double y, double z) : base(x, y)
        {
            Z = z;
        }

        public double Z { get; }

        internal Point3D Offset(Vector3D v) => new Point3D(X + v.X, Y + v.Y, Z + v.Z);

        internal Vector3D Minus(Point3D p) => new Vector3D(X - p.X, Y - p.Y, Z - p.Z);
    }

    /// <summary>A plane vector (label offsets); immutable.</summary>
    public class Vector2D
    {
        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        internal double X { get; }
        internal double Y { get; }
    }

    /// <summary>A space vector; immutable.</summary>
    public class Vector3D
    {
        public static readonly Vector3D AxisX = new Vector3D(1, 0, 0);
        public static readonly Vector3D AxisY = new Vector3D(0, 1, 0);
        public static readonly Vector3D AxisZ = new Vector3D(0, 0, 1);

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        internal double X { get; }
        internal double Y { get; }
        internal double Z { get; }

        internal double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        internal double Dot(Vector3D v) => X * v.X + Y * v.Y + Z * v.Z;

        internal Vector3D Cross(Vector3D v) => new Vector3D(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        internal Vector3D Scale(double f) => new Vector3D(X * f, Y * f, Z * f);

        internal Vector3D Normalized()
        {
            double l = Length;
            return l > 0 ? Scale(1 / l) : this;
        }

        /// <summary>Normal of a planar polygon (Newell's method); +Z for a counter-clockwise outline in XY.</summary>
        internal static Vector3D NormalOf(IList<Point3D> pts)
        {
            double nx = 0, ny = 0, nz = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                Point3D a = pts[i], b = pts[(i + 1) % pts.Count];
                nx += (a.Y - b.Y) * (a.Z + b.Z);
                ny += (a.Z - b.Z) * (a.X + b.X);
                nz += (a.X - b.X) * (a.Y + b.Y);
            }
            var n = new Vector3D(nx, ny, nz);
            return n.Length > 0 ? n.Normalized() : AxisZ;
        }
    }

    /// <summary>
    /// A plane given by its origin and its X and Y axes (normal = X × Y). The named planes are new
    /// instances on every call, because <see cref="Rotate"/> changes the plane it is called on.
    /// A linear dimension measures along the plane's X axis.
    /// </summary>
    public class Plane
    {
        private Plane(Point3D origin, Vector3D axisX, Vector3D axisY)
        {
            Origin = origin;
            AxisX = axisX;
            AxisY = axisY;
        }

        internal Point3D Origin { get; private set; }
        internal Vector3D AxisX { get; private set; }
        internal Vector3D AxisY { get; private set; }

        public static Plane XY => new Plane(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisY);
        public static Plane XZ => new Plane(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisZ);
        public static Plane YX => new Plane(Point3D.Origin, Vector3D.AxisY, Vector3D.AxisX);
        public static Plane YZ => new Plane(Point3D.Origin, Vector3D.AxisY, Vector3D.AxisZ);
        public static Plane ZX => new Plane(Point3D.Origin, Vector3D.AxisZ, Vector3D.AxisX);
        public static Plane ZY => new Plane(Point3D.Origin, Vector3D.AxisZ, Vector3D.AxisY);

        public void Rotate(double angleInRadians, Vector3D axis, Point3D center)
        {
            TransformBy(new Rotation(angleInRadians, axis, center));
        }

        internal void TransformBy(Transformation t)
        {
            Origin = t.Apply(Origin);
            AxisX = t.ApplyToVector(AxisX);
            AxisY = t.ApplyToVector(AxisY);
        }

        internal Plane Copy() => new Plane(Origin, AxisX, AxisY);

        /// <summary>The world point of plane coordinates (u, v).</summary>
        internal Point3D PointAt(Point2D uv) => Origin.Offset(AxisX.Scale(uv.X)).Offset(AxisY.Scale(uv.Y));
    }

    /// <summary>
    /// An affine transformation, kept as a row-major 3 × 4 matrix (linear part in columns 0..2,
    /// translation in column 3). <c>a * b</c> applies <c>b</c> first, then <c>a</c>.
    /// </summary>
    public class Transformation
    {
        internal readonly double[] M;

        internal Transformation(double[] m)
        {
            M = m;
        }

        public static Transformation operator *(Transformation a, Transformation b)
        {
            double[] A = a.M, B = b.M, C = new double[12];
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    double s = A[r * 4 + 0] * B[c] + A[r * 4 + 1] * B[4 + c] + A[r * 4 + 2] * B[8 + c];
                    C[r * 4 + c] = c == 3 ? s + A[r * 4 + 3] : s;
                }
            }
            return new Transformation(C);
        }

        internal Point3D Apply(Point3D p) => new Point3D(
            M[0] * p.X + M[1] * p.Y + M[2] * p.Z + M[3],
            M[4] * p.X + M[5] * p.Y + M[6] * p.Z + M[7],
            M[8] * p.X + M[9] * p.Y + M[10] * p.Z + M[11]);

        internal Vector3D ApplyToVector(Vector3D v) => new Vector3D(
            M[0] * v.X + M[1] * v.Y + M[2] * v.Z,
            M[4] * v.X + M[5] * v.Y + M[6] * v.Z,
            M[8] * v.X + M[9] * v.Y + M[10] * v.Z);
    }

    public class Translation : Transformation
    {
        public Translation(double dx, double dy, double dz)
            : base(new double[] { 1, 0, 0, dx, 0, 1, 0, dy, 0, 0, 1, dz })
        {
        }
    }

    /// <summary>A right-handed rotation by an angle in radians about an axis through a point.</summary>
    public class Rotation : Transformation
    {
        public Rotation(double angleInRadians, Vector3D axis) : this(angleInRadians, axis, Point3D.Origin)
        {
        }

        public Rotation(double angleInRadians, Vector3D axis, Point3D center) : base(Matrix(angleInRadians, axis, center))
        {
        }

        private static double[] Matrix(double angle, Vector3D axis, Point3D center)
        {
            Vector3D u = axis.Normalized();
            double c = Math.Cos(angle), s = Math.Sin(angle), k = 1 - c;
            double x = u.X, y = u.Y, z = u.Z;
            double[] m =
            {
                c + x * x * k,     x * y * k - z * s, x * z * k + y * s, 0,
                y * x * k + z * s, c + y * y * k,     y * z * k - x * s, 0,
                z * x * k - y * s, z * y * k + x * s, c + z * z * k,     0,
            };
            // The centre stays in place: t = center - R·center.
            for (int r = 0; r < 3; r++)
                m[r * 4 + 3] = (r == 0 ? center.X : r == 1 ? center.Y : center.Z)
                               - (m[r * 4] * center.X + m[r * 4 + 1] * center.Y + m[r * 4 + 2] * center.Z);
            return m;
        }
    }

    /// <summary>A unit quaternion: the orientation of a camera.</summary>
    public class Quaternion
    {
        internal static readonly Quaternion Identity = new Quaternion(1, 0, 0, 0);

        private readonly double w, x, y, z;

        private Quaternion(double w, double x, double y, double z)
        {
            this.w = w;
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal static Quaternion FromAxisAngle(Vector3D axis, double angleInRadians)
        {
            Vector3D u = axis.Normalized();
            double s = Math.Sin(angleInRadians / 2);
            return new Quaternion(Math.Cos(angleInRadians / 2), u.X * s, u.Y * s, u.Z * s);
        }

        /// <summary>The rotation <paramref name="b"/> followed by this one.</summary>
        internal Quaternion Then(Quaternion b) => new Quaternion(
            w * b.w - x * b.x - y * b.y - z * b.z,
            w * b.x + x * b.w + y * b.z - z * b.y,
            w * b.y - x * b.z + y * b.w + z * b.x,
            w * b.z + x * b.y - y * b.x + z * b.w);

        internal Quaternion Conjugate() => new Quaternion(w, -x, -y, -z);

        internal Vector3D Rotate(Vector3D v)
        {
            var q = new Vector3D(x, y, z);
            Vector3D t = q.Cross(v).Scale(2);
            Vector3D r = q.Cross(t);
            return new Vector3D(v.X + w * t.X + r.X, v.Y + w * t.Y + r.Y, v.Z + w * t.Z + r.Z);
        }
    }

    /// <summary>A plane segment from P0 to P1.</summary>
    public class Segment2D
    {
        public Segment2D(Point2D p0, Point2D p1)
        {
            P0 = p0;
            P1 = p1;
        }

        public Point2D P0 { get; }
        public Point2D P1 { get; }

        /// <summary>The parameter t (0 at P0, 1 at P1, not clamped) of the point nearest to <paramref name="p"/>.</summary>
        public double ClosestPointTo(Point2D p)
        {
            double dx = P1.X - P0.X, dy = P1.Y - P0.Y, len2 = dx * dx + dy * dy;
            return len2 > 0 ? ((p.X - P0.X) * dx + (p.Y - P0.Y) * dy) / len2 : 0;
        }

        public Point2D PointAt(double t) => new Point2D(P0.X + t * (P1.X - P0.X), P0.Y + t * (P1.Y - P0.Y));
    }

    /// <summary>An edge given by the indices of its two vertices.</summary>
    public class IndexLine
    {
        public int V1;
        public int V2;
    }
}
