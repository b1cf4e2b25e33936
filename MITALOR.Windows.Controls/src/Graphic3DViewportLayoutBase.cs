/*
 * Builds and redraws an Eyeshot 3D scene of two precast wall elements joined by two fasteners,
 * with load arrows, dimensions and label texts, all taken from the IPosition assigned to Pos2Draw.
 * The constructor registers materials, text styles and named layers and loads block definitions
 * from an embedded drawing. OnHandleCreated then fixes the layout at four viewports, which later
 * code addresses by index. Redraw3dModel clears everything and calls the Create methods for wall
 * 1, fastener 1, wall 2, fastener 2, loads and both dimension sets. Each Rebuild or Redraw method
 * instead deletes one group of layers by name and reruns its single Create method. Clearances read
 * from the position are drawn clamped to at most 300, with negative values drawn as 300, while the
 * dimensions still show the real value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using SellaVia;
using SellaVia.Measurement;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Threading;

using System.IO;
using devDept.Eyeshot.Translators;
using MITALOR.DataSet;
using MITALOR.Contracts;

namespace MITALOR.Windows.Controls
{
    public class Graphic3DViewportLayoutBase : devDept.Eyeshot.Model
    {
        /// <summary>
        /// These names are the keys that ApplyMaterial in AddEntityWithMaterial and
        /// Brep.MaterialName in CreateWall_1 look up. They must match the names given to the
        /// Material objects registered in the constructor, or the lookup finds no material.
        /// </summary>
        private const string concreteMatName = "Beton";
        private const string metalMatName = "Metall";
        private const string plasticMatName = "Plastic";
        /// <summary>
        /// Each index is the value Layers.Add returned in the constructor. The build methods shown
        /// add and delete entities by layer name, so a rename has to be made in the name strings,
        /// not here.
        /// </summary>
        protected int dimLayer3DIndex;
        protected int dimLayerTop1Index;
        protected int dimLayerTop2Index;
        protected int dimLayerDT1Index;
        protected int dimLayerDT2Index;
        protected int dimLayerWall1Index;
        protected int dimLayerWall2Index;
        protected int dimLayerTopDT1Index;
        protected int dimLayerTopDT2Index;
        /// <summary>
        /// Arrow mesh sizes shared by all three createArrow methods: a shaft of radius 2.5 and
        /// length 50 plus a head of radius 5 and length 15. A full arrow therefore spans 50 + 15 =
        /// 65 units, and that is the step by which the atPeak shift and the label position are
        /// moved.
        /// </summary>
        protected double cylRadius = 2.5;
        protected double cylLength = 50;
        protected double coneRadius = 5;
        protected double coneLength = 15;
        protected double mRadius = 25;
        /// <summary>
        /// Bold font for the load labels that the createArrow methods build. The font is passed
        /// straight to each PropLabel.
        /// </summary>
        protected System.Drawing.Font labelfont = new System.Drawing.Font("Arial", 10,
                                    System.Drawing.FontStyle.Bold);
        protected System.Drawing.Font labelfont2 = new System.Drawing.Font("Arial", 8,
                                    System.Drawing.FontStyle.Regular);



        protected System.Drawing.Color arrowcolor = System.Drawing.Color.DeepSkyBlue;

        /// <summary>
        /// Screen-space leader vectors handed to PropLabel. labelvec is the fallback when a
        /// createArrow call passes null, and CreateLoads passes labelvec, labelvec1 or labelvec2
        /// explicitly for some of the arrows.
        /// </summary>
        protected devDept.Geometry.Vector2D labelvec = new devDept.Geometry.Vector2D(-20, 20);
        protected devDept.Geometry.Vector2D labelvec1 = new devDept.Geometry.Vector2D(-100, 30);
        protected devDept.Geometry.Vector2D labelvec2 = new devDept.Geometry.Vector2D(30, -50);
        protected devDept.Geometry.Vector2D labelvec3 = new devDept.Geometry.Vector2D(-20, -20);

        protected System.Drawing.Color labeltxtcolor = System.Drawing.Color.Black;
        protected List<Point2D> sortedXAnchorPts = null;
        protected List<Point2D> sortedYAnchorPts = null;

        protected Point2DCompareXY xycompare = new Point2DCompareXY();
        protected Point2DCompareYX yxcompare = new Point2DCompareYX();

        protected Camera defaultviewcam = null;

        /// <summary>
        /// Every build method reads its input from here: the walls, the fasteners, the loads and
        /// the application case. The Redraw and Rebuild methods return early when it is null. The
        /// Create methods and Redraw3dModel dereference it directly and rely on their own catch
        /// blocks.
        /// </summary>
        private IPosition pos2draw = null;

        /// <summary>
        /// Text height and line offset shared by all dimensions. Dimension lines sit dimoffset (50)
        /// or 2 × dimoffset (100) away from the edge they measure, and the explanatory texts sit a
        /// further 16 units from there.
        /// </summary>
        protected double dimtxtH = 24.0;
        protected double dimoffset = 50.0;

        /// <summary>
        /// The order matters here. Materials, text styles and layers are registered before any
        /// entity refers to them by name. The embedded drawing is then read synchronously with
        /// DoWork and added to the scene before Entities.Clear removes its visible entities. The
        /// block definitions it brought in stay behind for the BlockReference inserts made later by
        /// the fastener methods.
        /// </summary>
        public Graphic3DViewportLayoutBase() : base()
        {

            Unlock("YOUR-EYESHOT-LICENSE-KEY");

            // Back faces are drawn in the entity colour. The build methods rotate the walls about
            // X and Y, so either face of a slab may end up facing the camera.
            Backface.ColorMethod = devDept.Graphics.backfaceColorMethodType.EntityColor;


            // Concrete material with a texture image from the data set. The next line gives its
            // diffuse colour an alpha of 150 out of 255, which makes it partly see-through.
            var concreteMat = new devDept.Graphics.Material(concreteMatName,
                                                            System.Drawing.Color.FromArgb(100, 100, 100),
                                                            System.Drawing.Color.White, 1f, 0.0f,
                                                            MITALOR.DataSet.DataSet.GetBeton());
            // The alpha is set through Diffuse after construction, so it replaces whatever diffuse
            // colour the constructor arguments gave.
            concreteMat.Diffuse = System.Drawing.Color.FromArgb(150, System.Drawing.Color.White);
            concreteMat.Density = 0.0025;
            Materials.Add(concreteMat);

            var metalMat = new devDept.Graphics.Material(metalMatName, System.Drawing.Color.FromArgb(255,
                                                        System.Drawing.Color.SteelBlue));
            metalMat.Density = 0.0078;
            Materials.Add(metalMat);

            // Text styles registered under their font names. MakeLinearDim sets StyleName "Arial"
            // and the MultilineText calls pass "Arial", so that entry has to exist.
            TextStyles.Add(new devDept.Eyeshot.TextStyle("Arial", "Arial",
                                                            System.Drawing.FontStyle.Regular, 1));
            TextStyles.Add(new devDept.Eyeshot.TextStyle("Segoe UI", "Segoe UI",
                                                            System.Drawing.FontStyle.Regular, 1));
            TextStyles.Add(new devDept.Eyeshot.TextStyle("Palatino Linotype", "Palatino Linotype",
                                                            System.Drawing.FontStyle.Regular, 1));


            // The dimension layers come in pairs, one for wall 1 and one for wall 2.
            // RedrawDimOfPrecast1 and RedrawDimOfPrecast2 delete exactly these layer names. A new
            // dimension must go on one of them to be cleared on the next redraw.
            dimLayer3DIndex = Layers.Add("DIM_V3D", System.Drawing.Color.Black);
            dimLayerTop1Index = Layers.Add("DIM_WALL1_VTOP", System.Drawing.Color.Black);
            dimLayerTop2Index = Layers.Add("DIM_WALL2_VTOP", System.Drawing.Color.Black);

            dimLayerWall1Index = Layers.Add("DIM_WALL1", System.Drawing.Color.Black);
            dimLayerWall2Index = Layers.Add("DIM_WALL2", System.Drawing.Color.Black);

            // The *_DT and *_Top_DT layers hold the MultilineText labels from the dimension
            // methods. They are added with an extra false argument, unlike every other layer in
            // this constructor.
            dimLayerDT1Index = Layers.Add("DIM_WALL1_DT", System.Drawing.Color.DarkGreen, false);
            dimLayerDT2Index = Layers.Add("DIM_WALL2_DT", System.Drawing.Color.DarkGreen, false);

            dimLayerTopDT1Index = Layers.Add("DIM_WALL1_Top_DT", System.Drawing.Color.DarkGreen, false);
            dimLayerTopDT2Index = Layers.Add("DIM_WALL2_Top_DT", System.Drawing.Color.DarkGreen, false);

            // Geometry layers: walls go on V3D_WALL1 and V3D_WALL2, fastener blocks on
            // V3D_FASTNER1 and V3D_FASTNER2, and load arrows on LOAD_FASTNER1 and LOAD_FASTNER2.
            // The Rebuild and Redraw methods select entities by these exact strings, so the names
            // here and at each Entities.Add must agree.
            Layers.Add("V2D_SECTION", System.Drawing.Color.Black);
            Layers.Add("V3D", System.Drawing.Color.Black);
            Layers.Add("V3D_FASTNER1", System.Drawing.Color.Black);
            Layers.Add("V3D_FASTNER2", System.Drawing.Color.Black);
            Layers.Add("V3D_WALL1", System.Drawing.Color.Black);
            Layers.Add("V3D_WALL2", System.Drawing.Color.Black);
            Layers.Add("LOAD_FASTNER1", System.Drawing.Color.Black);
            Layers.Add("LOAD_FASTNER2", System.Drawing.Color.Black);

            //Build the Eyeshot model
            Stream mem = MITALOR.DataSet.DataSet.GetStream("MITALOR3.dwg");
            // DoWork runs the reader synchronously and returns only when it has finished, so
            // AddToScene can follow immediately with a complete result.
            ReadAutodesk dbread = new ReadAutodesk(mem, null);
            DoWork(dbread);


            dbread.AddToScene(this);

            mem.Close();

            // Removes the drawing's visible entities so the scene starts empty. The block and
            // layer definitions that AddToScene brought in are kept for the fastener inserts.
            Entities.Clear();

            // Handlers for work units run asynchronously. They are attached after the synchronous
            // read above, so they play no part in it.
            WorkCompleted += new WorkCompletedEventHandler(viewportLayout1_WorkCompleted);
            WorkCancelled += new WorkCancelledEventHandler(viewportLayout1_WorkCancelled);
            WorkFailed += new WorkFailedEventHandler(viewportLayout1_WorkFailed);
        }


        /// <summary>
        /// The setter only stores the reference. Nothing is redrawn until a caller runs
        /// Redraw3dModel or one of the Rebuild or Redraw methods.
        /// </summary>
        public IPosition Pos2Draw
        {
            get { return pos2draw; }
            set { pos2draw = value; }
        }

        /// <summary>
        /// Builds a path in the temp folder from the main window title. It takes the text starting
        /// two characters after the first '-' and replaces characters not allowed in file names
        /// with '_'. Example: "App - Wall:A" gives pos1 = 4, the substring from index 6 is
        /// "Wall:A", and the file part becomes "Wall_A". Nothing is created on disk.
        /// </summary>
        public string GetImagePath
        {
            get
            {
                string path = System.IO.Path.GetTempPath();
                path += @"MITALORProject\";

                // Requires Application.Current and its MainWindow to exist, so this getter only
                // works inside a running WPF application.
                string title = Application.Current.MainWindow.Title;
                int pos1 = title.IndexOf('-');
                string filename = title.Substring(pos1 + 2);

                // An empty remainder falls back to the fixed name tempPrj. Example: the title "App
                // - " has length 6, and Substring(6) returns "".
                if (!string.IsNullOrEmpty(filename))
                {
                    filename = filename.Replace('\\', '_');
                    filename = filename.Replace('/', '_');
                    filename = filename.Replace(':', '_');
                    filename = filename.Replace('*', '_');
                    filename = filename.Replace('?', '_');
                    filename = filename.Replace('"', '_');
                    filename = filename.Replace('<', '_');
                    filename = filename.Replace('>', '_');
                    filename = filename.Replace('|', '_');
                    path += filename;
                }
                else
                    path += "tempPrj";
                return path;
            }
        }
        /// <summary>
        /// Sets exactly four viewports before the base handles creation. Redraw3dModel, RedrawLoads
        /// and CreateLoads later index Viewports[1] to Viewports[3].
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            InitializeViewportsByNumber(4);
            base.OnHandleCreated(e);
        }


        /// <summary>
        /// Removes from the end, or appends default Viewport objects, until the count equals
        /// numberOfViewports. Example: with 6 existing and 4 requested, indices 5 and then 4 are
        /// removed. With 1 existing, three new viewports are appended.
        /// </summary>
        private void InitializeViewportsByNumber(int numberOfViewports)
        {
            if (Viewports.Count > numberOfViewports)
            {
                while (Viewports.Count > numberOfViewports)
                {
                    Viewports.RemoveAt(Viewports.Count - 1);
                }
            }
            else
            {
                while (Viewports.Count < numberOfViewports)
                {
                    Viewports.Add(new Viewport());

                }

            }
        }

        /// <summary>
        /// A plain holder for a camera. Setting it does not change any viewport.
        /// </summary>
        public Camera DefaultViewCamera
        {
            get { return defaultviewcam; }
            set { defaultviewcam = value; }
        }

        /// <summary>
        /// These factory wrappers use the Plain nature type and return the mesh without adding it
        /// to the scene. The caller adds it, for example through AddEntityWithMaterial.
        /// </summary>
        protected Mesh MakeBox(double width, double depth, double height)
        {
            return Mesh.CreateBox(width, depth, height, devDept.Eyeshot.Entities.Mesh.natureType.Plain);
        }

        protected Mesh MakeCylinder(double radius, double height, int slices)
        {
            return Mesh.CreateCylinder(radius, height, slices, devDept.Eyeshot.Entities.Mesh.natureType.Plain);
        }

        /// <summary>
        /// Makes a planar mesh from ptlist and extrudes it along +Z by height. The points have to
        /// lie in one plane for CreatePlanar to build a face from them.
        /// </summary>
        protected Mesh MakeExtrude(IList<Point3D> ptlist, double height)
        {
            var vect = new Vector3D(0.0, 0.0, height);
            var model = devDept.Eyeshot.Entities.Mesh.CreatePlanar(ptlist, devDept.Eyeshot.Entities.Mesh.natureType.PlainCrease);
            model.ExtrudePlanar(vect);

            return model;
        }


        /// <summary>
        /// Applies the named material with best-fit texture mapping, sets thin lines and adds the
        /// mesh to the scene on the current layer. The name must be one registered in the
        /// constructor. The ref parameter is never reassigned.
        /// </summary>
        protected void AddEntityWithMaterial(ref Mesh m, string matName)
        {

            m.ApplyMaterial(matName, textureMappingType.BestFit);
            m.LineWeight = 0.1f;
            Entities.Add(m);

        }

        /// <summary>
        /// Gets the actual lower-left coordinate of Window
        /// The point does not include the area hidden by the window frame.
        /// Window.Show () must be executed after WindowState was changed to normal.
        /// </summary>
        /// <param name="window">A window</param>
        /// <returns>The actual lower-left coordinate of Window. The point does not include the area hidden by the window frame.</returns>
        protected Point GetWindowActualPosition(Window window)
        {
            // For a maximized window, Left and Top report the restored-window position. The values
            // are therefore read from private Window fields by reflection instead.
            if (window.WindowState == WindowState.Maximized)
            {
                FieldInfo fieldActualLeft = typeof(Window).GetField("_actualLeft", BindingFlags.Instance | BindingFlags.NonPublic);
                FieldInfo fieldActualTop = typeof(Window).GetField("_actualTop", BindingFlags.Instance | BindingFlags.NonPublic);
                return new Point((double)fieldActualLeft.GetValue(window), (double)fieldActualTop.GetValue(window));
            }

            // In normal or minimized state, Left and Top are returned as they are.
            return new Point(window.Left, window.Top);
        }


        /// <summary>
        /// Projects each indexed edge to screen space and keeps the edge nearest to mousePos. An
        /// edge counts only when its closest point lies within the segment (0 ≤ u ≤ 1) and is
        /// closer than minDist. minDist and nearestEdge go in and out by ref, so calls for several
        /// meshes chain into one search. The first call needs a high minDist, such as
        /// double.MaxValue. Edges whose closest point falls past an end are skipped, not measured
        /// to that end.
        /// </summary>
        private void FindClosestEdge(Point2D mousePos, IList<IndexLine> edges, IList<Point3D> vertices, ref double minDist, ref Segment2D nearestEdge)
        {
            if (edges == null) return;

            foreach (var i in edges)
            {
                // V1 and V2 are indices into vertices. They have to lie within the list.
                Point3D start = vertices[i.V1];
                Point3D end = vertices[i.V2];

                //transform to 2d
                Point2D p1 = base.WorldToScreen(start);
                // Projection uses the model's current camera, so the result changes whenever the
                // view moves and must be recomputed after any zoom or rotation.
                Point2D p2 = base.WorldToScreen(end);

                // Save both points in a segment
                Segment2D seg = new Segment2D(p1, p2);

                //Get u point of closestpoint on curve
                double u = seg.ClosestPointTo(mousePos);

                // Example: for segment (0,0)–(10,0) and mouse (4,3), u = 0.4 and the distance is
                // 3. For mouse (12,1), u is above 1 and the edge is ignored.
                if (u >= 0 && u <= 1)
                {
                    double distCandidate = Point2D.Distance(mousePos, seg.PointAt(u));

                    if (distCandidate < minDist)
                    {
                        minDist = distCandidate;
                        nearestEdge = seg;
                    }
                }

            }

        }

        /// <summary>
        /// Returns false only when both segments exist and their start and end points each match
        /// within 1e-6 in X and Y. A segment with swapped ends counts as different. A null on
        /// either side always returns true.
        /// </summary>
        private bool Different(Segment2D seg1, Segment2D seg2)
        {
            if (seg1 != null && seg2 != null)
            {
                if (Math.Abs(seg1.P0.X - seg2.P0.X) < 0.000001 && Math.Abs(seg1.P0.Y - seg2.P0.Y) < 0.000001 &&
                    Math.Abs(seg1.P1.X - seg2.P1.X) < 0.000001 && Math.Abs(seg1.P1.Y - seg2.P1.Y) < 0.000001)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Queues an empty delegate at Background priority and waits for it to run. Before it does,
        /// the dispatcher runs all pending work of higher priority, such as rendering and input.
        /// </summary>
        public static void DoEvents()
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                (ThreadStart)delegate { });
        }

        /// <summary>
        /// Creates a named linear dimension with no arrowheads, precision 1, thin lines and the
        /// EntityData tag "NamedDim". istVal is the real value and minVal its lower limit. A
        /// negative istVal shows "∞" in taller text. A value below minVal turns red. A positive
        /// value that differs from the drawn distance by more than 0.01 replaces the text with
        /// "(istVal)". Example: C1 = 450 is drawn clamped to 300, so Distance is 300 and the text
        /// reads "(450)".
        /// </summary>
        protected NamedLinearDim MakeLinearDim(Plane dimPlane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos,
                                                string propName = "", double minVal = 0, double istVal = -1,
                                                double textHeight = 12)
        {
            NamedLinearDim ret;
            ret = new NamedLinearDim(dimPlane, extLine1, extLine2, dimLinePos, textHeight);
            // Simplify is off and both arrowheads are None, so every dimension is drawn the same
            // way.
            ret.LeftArrowhead = arrowheadType.None;
            ret.RightArrowhead = arrowheadType.None;
            ret.Simplify = false;
            ret.ArrowheadSize = 15;
            ret.StyleName = "Arial"; //Stylename vom Field "textFamily"
            ret.Precision = 1;

            // The tag is set on every dimension, whichever name it gets.
            ret.EntityData = "NamedDim";
            if (propName != "")
                ret.NameProp = propName;
            ret.MinVal = minVal;
            // The red check sits in an else branch, so a negative (infinite) value is never
            // coloured. Example: istVal = 250 with minVal = 270 is red and shows the drawn length.
            if (istVal < 0.0)
            {
                ret.TextOverride = "∞";
                ret.Height = textHeight + 10;
            }
            else if (istVal < minVal)
            {
                ret.Color = System.Drawing.Color.Red;
                ret.ColorMethod = colorMethodType.byEntity;
            }
            // This check runs after the colour check. A value that is both too small and clamped
            // therefore gets the bracketed text and the red colour together.
            if (Math.Abs(ret.Distance - istVal) > 0.01 && istVal > 0.0)
            {
                ret.TextOverride = String.Format("({0:F0})", istVal);
            }

            ret.LineWeight = 0.1f;

            return ret;
        }

        /// <summary>
        /// Draws wall element 1 as a concrete slab. An outline with randomly perturbed sides is
        /// extruded by wallT, a rectangular recess is cut for nWallCase 0 to 2, and the slab is
        /// stood up by a 90° turn about X. The four sides are also added as separate selectable
        /// polylines with side tags, plus an "EL 1" text. Edges is a bit mask of straight sides: 8
        /// bottom, 2 right, 4 top, 1 left. The hR, tR and bR arguments are replaced by values from
        /// the coupler fastener.
        /// </summary>
        private Brep CreateWall_1(Point3D baseLP, Point3D baseTR,
                            int Edges, double wallT, int nWallCase, double offsetX, double offsetY, double hR = 125, double tR = 72, double bR = 74)
        {
            // Each call makes a new time-seeded Random, so every rebuild gives a different uneven
            // outline. offseth shifts points along a side by -10 to 9, and offsetv shifts them
            // across the side by -7 to 6.
            Random rnd = new Random();
            int offseth = 10;
            int offsetv = 7;
            // Spacing of the intermediate points. Example: a side 300 long gives Truncate(300 /
            // 25.1) = 11, and the loop adds 11 - 1 = 10 points, each about 25.1 ± 10 further
            // along.
            double lineDistance = 25.1;
            double x, y;
            // pts to pts4 hold the bottom, right, top and left sides for the edge polylines. pts5
            // is the closed outline through all of them, counter-clockwise, for the extruded
            // region. extpts5 holds the recess rectangle.
            IList<Point3D> pts = new List<Point3D>();
            IList<Point3D> pts2 = new List<Point3D>();
            IList<Point3D> pts3 = new List<Point3D>();
            IList<Point3D> pts4 = new List<Point3D>();
            IList<Point3D> pts5 = new List<Point3D>();

            List<Point3D> extpts5 = new List<Point3D>();

            // The outline starts here and ends at baseLP again, which closes the path for Region.
            pts5.Add(baseLP);
            pts.Add(new Point3D(baseLP.X, baseLP.Y, baseLP.Z));
            // A side is uneven only when its bit is clear. With the bit set, only the corner
            // points are added and the edge is straight.
            if ((Edges & 8) != 8)
            {
                int nLinesX = Convert.ToInt32(Math.Truncate((baseTR.X - baseLP.X) / lineDistance));
                x = baseLP.X;
                for (int i = 0; i < nLinesX - 1; i++)
                {
                    x = x + lineDistance + rnd.Next(-offseth, offseth);
                    Point3D pt = new Point3D(x, baseLP.Y + rnd.Next(-offsetv, offsetv), baseLP.Z);
                    pts.Add(pt);
                    //store the additional outline pt to create the extraction outline
                    pts5.Add(new Point3D(pt.X, pt.Y, pt.Z));
                }
            }

            // Each corner goes into both neighbouring side lists but into pts5 only once. Adjacent
            // polylines therefore meet, and the outline has no repeated corner.
            pts.Add(new Point3D(baseTR.X, baseLP.Y, baseLP.Z));
            pts5.Add(new Point3D(baseTR.X, baseLP.Y, baseLP.Z));

            pts2.Add(new Point3D(baseTR.X, baseLP.Y, baseLP.Z));

            if ((Edges & 2) != 2)
            {
                int nLinesY = Convert.ToInt32(Math.Truncate((baseTR.Y - baseLP.Y) / lineDistance));
                y = baseLP.Y;
                for (int i = 0; i < nLinesY - 1; i++)
                {
                    y = y + lineDistance + rnd.Next(-offseth, offseth);
                    Point3D pt = new Point3D(baseTR.X + rnd.Next(-offsetv, offsetv), y, baseLP.Z);
                    pts2.Add(pt);
                    //store the additional outline pt to create the extraction outline
                    pts5.Add(new Point3D(pt.X, pt.Y, pt.Z));
                }
            }

            pts2.Add(new Point3D(baseTR.X, baseTR.Y, baseTR.Z));

            pts3.Add(new Point3D(baseTR.X, baseTR.Y, baseTR.Z));
            pts5.Add(new Point3D(baseTR.X, baseTR.Y, baseTR.Z));

            if ((Edges & 4) != 4)
            {
                int nLinesX = Convert.ToInt32(Math.Truncate((baseTR.X - baseLP.X) / lineDistance));
                x = baseTR.X;
                for (int i = 0; i < nLinesX - 1; i++)
                {
                    // The top side is walked from right to left, so each step subtracts the
                    // spacing.
                    x = x - lineDistance + rnd.Next(-offseth, offseth);
                    Point3D pt = new Point3D(x, baseTR.Y + rnd.Next(-offsetv, offsetv), baseLP.Z);
                    pts3.Add(pt);
                    //store the additional outline pt to create the extraction outline
                    pts5.Add(new Point3D(pt.X, pt.Y, pt.Z));
                }
            }

            pts3.Add(new Point3D(baseLP.X, baseTR.Y, baseLP.Z));
            pts5.Add(new Point3D(baseLP.X, baseTR.Y, baseLP.Z));

            pts4.Add(new Point3D(baseLP.X, baseTR.Y, baseLP.Z));

            if ((Edges & 1) != 1)
            {
                int nLinesY = Convert.ToInt32(Math.Truncate((baseTR.Y - baseLP.Y) / lineDistance));
                y = baseTR.Y;
                for (int i = 0; i < nLinesY - 1; i++)
                {
                    y = y - lineDistance + rnd.Next(-offseth, offseth);
                    Point3D pt = new Point3D(baseLP.X + rnd.Next(-offsetv, offsetv), y, baseLP.Z);
                    pts4.Add(pt);
                    //store the additional outline pt to create the extraction outline
                    pts5.Add(new Point3D(pt.X, pt.Y, pt.Z));
                }
            }

            pts5.Add(baseLP);

            // The closed outline in the XY plane becomes a planar region, extruded along +Z by
            // wallT into a solid Brep.
            LinearPath outline = new LinearPath(Plane.XY, pts5.ToArray());
            Region ff = new Region(outline);

            // The slab exists from here on, but it is added to the scene only after the recess cut
            // and the rotation.
            Brep r = ff.ExtrudeAsBrep(wallT);


            // One of the two fasteners must be an IPrecastCoupler. Fastener2 is cast without a
            // check when Fastener1 is not a coupler, and a failed cast ends CreatePrecast1 through
            // its catch before anything is added.
            var it = Pos2Draw.Fastener1 is IPrecastCoupler ? Pos2Draw.Fastener1 : Pos2Draw.Fastener2;

            tR = ((IPrecastCoupler)it).tR;
            bR = ((IPrecastCoupler)it).bR;
            hR = ((IPrecastCoupler)it).HRmax;

            // ZShift sets where the recess cut starts and how deep it goes. It starts as element
            // 1's HR, becomes TR in case 0 and wallT in case 1, and is HR again in case 2.
            double ZShift = Pos2Draw.PrecastEL1.HR[Linear.mm];
            // Case 0: the recess runs in from the left edge by hR, centred at height offsetY, with
            // height bR. Its corners are also appended to the left polyline. Example: offsetY =
            // 150, bR = 74 and hR = 125 give a box from (0,113) to (125,187).
            if (nWallCase == 0)
            {
                extpts5.Add(new Point3D(baseLP.X, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X + hR, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X + hR, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X, baseLP.Y + offsetY + bR / 2, baseLP.Z));

                pts4.Add(new Point3D(baseLP.X, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                pts4.Add(new Point3D(baseLP.X + hR, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                pts4.Add(new Point3D(baseLP.X + hR, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                pts4.Add(new Point3D(baseLP.X, baseLP.Y + offsetY - bR / 2, baseLP.Z));

                ZShift = Pos2Draw.PrecastEL1.TR[Linear.mm];
            }
            else if (nWallCase == 1)
            {
                extpts5.Add(new Point3D(baseLP.X + offsetX - tR / 2, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X + offsetX + tR / 2, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X + offsetX + tR / 2, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X + offsetX - tR / 2, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X + offsetX - tR / 2, baseLP.Y + offsetY + bR / 2, baseLP.Z));

                ZShift = wallT;
            }
            else if (nWallCase == 2)
            {
                extpts5.Add(new Point3D(baseLP.X, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X + offsetX + tR / 2, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X + offsetX + tR / 2, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseLP.X, baseLP.Y + offsetY + bR / 2, baseLP.Z));

                pts4.Add(new Point3D(baseLP.X, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                pts4.Add(new Point3D(baseLP.X + offsetX + tR / 2, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                pts4.Add(new Point3D(baseLP.X + offsetX + tR / 2, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                pts4.Add(new Point3D(baseLP.X, baseLP.Y + offsetY - bR / 2, baseLP.Z));

                ZShift = Pos2Draw.PrecastEL1.HR[Linear.mm];
            }

            // Closes the left polyline at the bottom-left corner, after any recess points that
            // were appended.
            pts4.Add(new Point3D(baseLP.X, baseLP.Y, baseLP.Z));



            // Only cases 0 to 2 fill the closed five-point rectangle. For case 3 and higher the
            // list stays empty and no recess is cut.
            if (extpts5.Count > 2)
            {

                var regionPath2 = new LinearPath(Plane.XY, extpts5.ToArray());
                Region region5 = new Region(regionPath2);
                // A positive ZShift starts the cut region at the top face, z = wallT. Zero or a
                // negative value moves it to z = -ZShift. The depth is always |ZShift|. Example:
                // TR = -30 in case 0 puts the region at z = 30 and removes 30.
                if (ZShift > 0.0)
                    region5.Translate(0, 0, wallT);
                else
                    region5.Translate(0, 0, -ZShift);

                // The depth is the absolute value, so a negative TR still gives a positive cut
                // depth.
                r.ExtrudeRemove(region5, Math.Abs(ZShift));
            }


            // The name must match the concrete material registered in the constructor.
            r.MaterialName = concreteMatName;
            r.LineWeight = 0.1f;


            double ZShift2 = Pos2Draw.PrecastEL1.C11[Linear.mm];
            double ZShift3 = Pos2Draw.PrecastEL1.C12[Linear.mm];

            // A +90° turn about X maps local Y (the wall height) to world Z and local Z (the
            // thickness) to world -Y. The same rotation is applied to every polyline and to the
            // label so they stay on the slab.
            var rotateFirst = new Rotation(Math.PI / 2, Vector3D.AxisX);
            r.TransformBy(rotateFirst);

            // After rotation the slab spans Y from -wallT to 0. Cases 0 and 3 shift it by C11,
            // giving C11 - wallT to C11. The other cases shift it by wallT, giving 0 to wallT.
            if (nWallCase == 0 || nWallCase == 3)
                r.Translate(0, ZShift2, 0);
            else
                r.Translate(0, wallT, 0);
            // The slab is drawn in translucent grey, alpha 50. RebuildPrecast1 removes it through
            // this layer name.
            Entities.Add(r, "V3D_WALL1", System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray));

            //Wall head after moving to the origin
            double ZVal1 = Pos2Draw.PrecastEL1.TR[Linear.mm] > 0.0 ? wallT : 0.0;

            // Each side becomes its own selectable polyline with its own EntityData tag, so a pick
            // identifies which side was hit.
            LinearPath lp = new LinearPath(pts.ToArray());
            lp.Selectable = true;
            lp.EntityData = "EdgeBottomMITALOR";
            // Translate, rotate and shift run in the same order as for the slab, so each polyline
            // lands on the slab's rotated face.
            lp.Translate(new Vector3D(0, 0, ZVal1));
            lp.ColorMethod = colorMethodType.byEntity;
            lp.Color = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray);
            lp.TransformBy(rotateFirst);
            if (nWallCase == 0 || nWallCase == 3)
                lp.Translate(0, ZShift2, 0);
            else
                lp.Translate(0, wallT, 0);
            Entities.Add(lp, "V3D_WALL1");

            lp = new LinearPath(pts2.ToArray());
            lp.Selectable = true;
            lp.EntityData = "EdgeRightMITALOR";
            lp.Translate(new Vector3D(0, 0, ZVal1));
            lp.ColorMethod = colorMethodType.byEntity;
            lp.Color = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray);
            lp.TransformBy(rotateFirst);
            if (nWallCase == 0 || nWallCase == 3)
                lp.Translate(0, ZShift2, 0);
            else
                lp.Translate(0, wallT, 0);
            Entities.Add(lp, "V3D_WALL1");

            lp = new LinearPath(pts3.ToArray());
            lp.Selectable = true;
            lp.EntityData = "EdgeTopMITALOR";
            lp.Translate(new Vector3D(0, 0, ZVal1));
            lp.ColorMethod = colorMethodType.byEntity;
            lp.Color = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray);
            lp.TransformBy(rotateFirst);
            if (nWallCase == 0 || nWallCase == 3)
                lp.Translate(0, ZShift2, 0);
            else
                lp.Translate(0, wallT, 0);
            Entities.Add(lp, "V3D_WALL1");

            lp = new LinearPath(pts4.ToArray());
            lp.Selectable = true;
            lp.EntityData = "EdgeLeftMITALOR";
            lp.Translate(new Vector3D(0, 0, ZVal1));
            lp.ColorMethod = colorMethodType.byEntity;
            // The left edge is drawn thick in slate grey, except in case 1. There the recess lies
            // inside the face, and the block below draws its outline thick instead.
            lp.LineWeight = nWallCase == 1 ? 0.1f : 3.0f;
            lp.Color = nWallCase == 1 ? System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray) : System.Drawing.Color.SlateGray;
            lp.TransformBy(rotateFirst);
            if (nWallCase == 0 || nWallCase == 3)
                lp.Translate(0, ZShift2, 0);
            else
                lp.Translate(0, wallT, 0);
            Entities.Add(lp, "V3D_WALL1");


            // Only case 1 gets this outline, because only there does the recess not touch the left
            // side.
            if (nWallCase == 1)
            {
                lp = new LinearPath(extpts5.ToArray());
                lp.Selectable = true;
                lp.EntityData = "EdgeOutMITALOR";
                // Moving the outline to z = -wallT before the X turn puts it at Y = wallT
                // afterwards. Unlike the other entities it gets no further shift, and in case 1
                // the slab's faces lie at 0 and wallT.
                lp.Translate(new Vector3D(0, 0, -wallT));
                lp.ColorMethod = colorMethodType.byEntity;
                lp.LineWeight = 3.0f;
                lp.Color = System.Drawing.Color.SlateGray;
                lp.TransformBy(rotateFirst);
                Entities.Add(lp, "V3D_WALL1");
            }

            // The text sits at z = wallT + 1, one unit off the top face before rotation, and is
            // placed near the top-left corner.
            var txt = new Text(Plane.XY, new Point3D(baseLP.X + 5, baseTR.Y - 35, wallT + 1), "EL 1", 14);
            txt.Color = System.Drawing.Color.White;
            txt.Selectable = false;
            txt.TransformBy(rotateFirst);

            if (nWallCase == 0 || nWallCase == 3)
                txt.Translate(0, ZShift2, 0);
            else
                txt.Translate(0, wallT, 0);

            Entities.Add(txt, "V3D_WALL1");
            // The slab is returned, but every entity is already in Entities. CreatePrecast1 stores
            // the result without using it.
            return r;
        }

        /// <summary>
        /// Builds wall element 2 like CreateWall_1, for the other side. A recess is cut only for
        /// nWallCase above 2, which means a coupler on Fastener2. It is cut in from the right edge,
        /// its depth comes from PrecastEL2.TR, and the right polyline is rebuilt around it. The
        /// slab and its four polylines are then rotated and shifted together. hR, tR and bR are
        /// replaced from the coupler fastener.
        /// </summary>
        private Brep CreateWall_2(Point3D baseLP, Point3D baseTR,
                            int Edges, double wallT, int nWallCase, double offsetX, double offsetY, double gap = 0.0, double off = 0.0, double hR = 125, double tR = 72, double bR = 74)
        {
            Random rnd = new Random();
            int offseth = 10;
            int offsetv = 7;
            double lineDistance = 25.1;
            double x, y;
            IList<Point3D> pts = new List<Point3D>();
            IList<Point3D> pts2 = new List<Point3D>();
            IList<Point3D> pts3 = new List<Point3D>();
            IList<Point3D> pts4 = new List<Point3D>();
            IList<Point3D> pts5 = new List<Point3D>();

            List<Point3D> extpts5 = new List<Point3D>();

            pts5.Add(baseLP);
            pts.Add(new Point3D(baseLP.X, baseLP.Y, baseLP.Z));
            // The side bits and the uneven-point loops work exactly as in CreateWall_1.
            if ((Edges & 8) != 8)
            {
                int nLinesX = Convert.ToInt32(Math.Truncate((baseTR.X - baseLP.X) / lineDistance));
                x = baseLP.X;
                for (int i = 0; i < nLinesX - 1; i++)
                {
                    x = x + lineDistance + rnd.Next(-offseth, offseth);
                    Point3D pt = new Point3D(x, baseLP.Y + rnd.Next(-offsetv, offsetv), baseLP.Z);
                    pts.Add(pt);
                    //store the additional outline pt to create the extraction outline
                    pts5.Add(new Point3D(pt.X, pt.Y, pt.Z));
                }
            }

            pts.Add(new Point3D(baseTR.X, baseLP.Y, baseLP.Z));
            pts5.Add(new Point3D(baseTR.X, baseLP.Y, baseLP.Z));

            pts2.Add(new Point3D(baseTR.X, baseLP.Y, baseLP.Z));

            if ((Edges & 2) != 2)
            {
                int nLinesY = Convert.ToInt32(Math.Truncate((baseTR.Y - baseLP.Y) / lineDistance));
                y = baseLP.Y;
                for (int i = 0; i < nLinesY - 1; i++)
                {
                    y = y + lineDistance + rnd.Next(-offseth, offseth);
                    Point3D pt = new Point3D(baseTR.X + rnd.Next(-offsetv, offsetv), y, baseLP.Z);
                    pts2.Add(pt);
                    //store the additional outline pt to create the extraction outline
                    pts5.Add(new Point3D(pt.X, pt.Y, pt.Z));
                }
            }

            pts2.Add(new Point3D(baseTR.X, baseTR.Y, baseTR.Z));
            pts3.Add(new Point3D(baseTR.X, baseTR.Y, baseTR.Z));

            pts5.Add(new Point3D(baseTR.X, baseTR.Y, baseTR.Z));

            if ((Edges & 4) != 4)
            {
                int nLinesX = Convert.ToInt32(Math.Truncate((baseTR.X - baseLP.X) / lineDistance));
                x = baseTR.X;
                for (int i = 0; i < nLinesX - 1; i++)
                {
                    x = x - lineDistance + rnd.Next(-offseth, offseth);
                    Point3D pt = new Point3D(x, baseTR.Y + rnd.Next(-offsetv, offsetv), baseLP.Z);
                    pts3.Add(pt);
                    //store the additional outline pt to create the extraction outline
                    pts5.Add(new Point3D(pt.X, pt.Y, pt.Z));
                }
            }

            pts3.Add(new Point3D(baseLP.X, baseTR.Y, baseLP.Z));
            pts4.Add(new Point3D(baseLP.X, baseTR.Y, baseLP.Z));
            pts5.Add(new Point3D(baseLP.X, baseTR.Y, baseLP.Z));

            if ((Edges & 1) != 1)
            {
                int nLinesY = Convert.ToInt32(Math.Truncate((baseTR.Y - baseLP.Y) / lineDistance));
                y = baseTR.Y;
                for (int i = 0; i < nLinesY - 1; i++)
                {
                    y = y - lineDistance + rnd.Next(-offseth, offseth);
                    Point3D pt = new Point3D(baseLP.X + rnd.Next(-offsetv, offsetv), y, baseLP.Z);
                    pts4.Add(pt);
                    //store the additional outline pt to create the extraction outline
                    pts5.Add(new Point3D(pt.X, pt.Y, pt.Z));
                }
            }

            pts4.Add(new Point3D(baseLP.X, baseLP.Y, baseLP.Z));
            pts5.Add(baseLP);

            LinearPath outline = new LinearPath(Plane.XY, pts5.ToArray());
            Region ff = new Region(outline);
            Brep r = ff.ExtrudeAsBrep(wallT);


            // The same rule as in CreateWall_1 applies: one of the fasteners must be an
            // IPrecastCoupler, or the cast throws and CreatePrecast2's catch ends the build.
            var it = Pos2Draw.Fastener1 is IPrecastCoupler ? Pos2Draw.Fastener1 : Pos2Draw.Fastener2;

            tR = ((IPrecastCoupler)it).tR;
            bR = ((IPrecastCoupler)it).bR;
            hR = ((IPrecastCoupler)it).HRmax;

            // Above case 2, the notch runs from the right edge inward by hR at height offsetY ±
            // bR/2.
            if (nWallCase > 2)
            {
                extpts5.Add(new Point3D(baseTR.X, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseTR.X - hR, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseTR.X - hR, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseTR.X, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                extpts5.Add(new Point3D(baseTR.X, baseLP.Y + offsetY - bR / 2, baseLP.Z));

                // pts2 is rebuilt as straight segments around the notch. Any uneven points
                // computed for the right side above are dropped from the polyline, although they
                // stay in the pts5 outline.
                pts2.Clear();
                pts2.Add(new Point3D(baseTR.X, baseLP.Y, baseLP.Z));
                pts2.Add(new Point3D(baseTR.X, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                pts2.Add(new Point3D(baseTR.X - hR, baseLP.Y + offsetY - bR / 2, baseLP.Z));
                pts2.Add(new Point3D(baseTR.X - hR, baseLP.Y + offsetY + bR / 2, baseLP.Z));
                pts2.Add(new Point3D(baseTR.X, baseLP.Y + offsetY + bR / 2, baseLP.Z));

                pts2.Add(new Point3D(baseTR.X, baseTR.Y, baseTR.Z));
            }
            // The edge polylines stay at z = wallT unless a recess is cut with TR at or below
            // zero, which drops them to z = 0.
            double ZShift = wallT;



            if (extpts5.Count > 2)
            {
                var regionPath = new LinearPath(Plane.XY, extpts5.ToArray());
                Region region5 = new Region(regionPath);

                // The recess depth comes from element 2's TR, not from a case choice as in
                // CreateWall_1.
                double recessDepth = Pos2Draw.PrecastEL2.TR[Linear.mm];
                // A positive TR starts the cut at the top face. Otherwise it starts at z = -TR
                // with depth |TR|. With TR = 0 the region sits at z = 0 and the depth is 0.
                if (recessDepth > 0.0)
                    region5.Translate(0, 0, wallT);
                else
                {
                    region5.Translate(0, 0, -recessDepth);
                    ZShift = 0.0;
                }

                r.ExtrudeRemove(region5, Math.Abs(recessDepth));
            }
            // No material name is set on this slab, unlike wall 1.
            r.LineWeight = 0.1f;


            // The four side polylines are built first and then transformed in one pass with the
            // slab below. Each carries its own side tag and translucent grey.
            LinearPath lpBottom = new LinearPath(pts.ToArray());
            lpBottom.Selectable = true;
            lpBottom.EntityData = "EdgeBottomGARSARIX";
            lpBottom.Translate(new Vector3D(0, 0, ZShift));
            lpBottom.ColorMethod = colorMethodType.byEntity;
            lpBottom.Color = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray);

            LinearPath lpRight = new LinearPath(pts2.ToArray());
            lpRight.Selectable = true;
            lpRight.EntityData = "EdgeRightGARSARIX";
            lpRight.Translate(new Vector3D(0, 0, ZShift));
            lpRight.ColorMethod = colorMethodType.byEntity;
            lpRight.Color = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray);

            LinearPath lpTop = new LinearPath(pts3.ToArray());
            lpTop.Selectable = true;
            lpTop.EntityData = "EdgeTopGARSARIX";
            lpTop.Translate(new Vector3D(0, 0, ZShift));
            lpTop.ColorMethod = colorMethodType.byEntity;
            lpTop.Color = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray);

            LinearPath lpLeft = new LinearPath(pts4.ToArray());
            lpLeft.Selectable = true;
            lpLeft.EntityData = "EdgeLeftGARSARIX";
            lpLeft.Translate(new Vector3D(0, 0, ZShift));
            lpLeft.ColorMethod = colorMethodType.byEntity;
            lpLeft.Color = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray);

            // C12 of element 2 is used in the shift below. C11 is read but not used in this
            // method.
            double ZShift2 = Pos2Draw.PrecastEL2.C11[Linear.mm];
            double ZShift3 = Pos2Draw.PrecastEL2.C12[Linear.mm];

            // Cases 0 and 3 keep the slab in the XZ plane, like wall 1, and shift it so its right
            // edge sits at X = -gap, with Y shifted by C12. The other cases turn it about Y here
            // and about X below, which maps local (x, y, z) to (z, x, y). After the shift, the
            // right edge lies at Y = -gap and the thickness starts at X = offsetX - C12. Example:
            // baseTR.X = 300 and gap = 10 give -300 - 10 + 300 = -10.
            Rotation rotate90 = new Rotation(Math.PI / 2, Vector3D.AxisX);
            Translation t2 = new Translation(-baseTR.X, 0, 0);
            if (nWallCase == 0 || nWallCase == 3)
            {
                rotate90 = new Rotation(Math.PI / 2, Vector3D.AxisX);
                t2 = new Translation(-baseTR.X - gap, ZShift3, 0);
            }
            else
            {
                rotate90 = new Rotation(Math.PI / 2, Vector3D.AxisY);
                t2 = new Translation(offsetX - ZShift3, -baseTR.X - gap, 0);
            }
            r.TransformBy(rotate90);
            lpBottom.TransformBy(rotate90);
            lpRight.TransformBy(rotate90);
            lpTop.TransformBy(rotate90);
            lpLeft.TransformBy(rotate90);


            // This second turn applies only to cases 1, 2, 4 and 5, the cases turned about Y
            // above.
            Rotation rotateX = new Rotation(Math.PI / 2, Vector3D.AxisX);
            switch (nWallCase)
            {
                case 1:
                case 2:
                case 4:
                case 5:
                    r.TransformBy(rotateX);
                    lpBottom.TransformBy(rotateX);
                    lpRight.TransformBy(rotateX);
                    lpTop.TransformBy(rotateX);
                    lpLeft.TransformBy(rotateX);
                    break;

            }


            // The shift comes last, after both rotations, so its components are in world axes.
            r.TransformBy(t2);
            lpBottom.TransformBy(t2);
            lpRight.TransformBy(t2);
            lpTop.TransformBy(t2);
            lpLeft.TransformBy(t2);

            // The slab is drawn in darker grey, alpha 100, than wall 1. All five pieces share
            // V3D_WALL2, which RebuildPrecast2 deletes.
            Entities.Add(r, "V3D_WALL2", System.Drawing.Color.FromArgb(100, System.Drawing.Color.DarkGray));
            Entities.Add(lpBottom, "V3D_WALL2");
            Entities.Add(lpRight, "V3D_WALL2");
            Entities.Add(lpTop, "V3D_WALL2");
            Entities.Add(lpLeft, "V3D_WALL2");

            // The label sits near the top-right corner and goes through the same rotations and
            // shift as the slab.
            var txt = new Text(Plane.XY, new Point3D(baseTR.X - 45, baseTR.Y - 35, wallT + 1), "EL 2", 14);
            txt.Color = System.Drawing.Color.White;
            txt.Selectable = false;
            txt.TransformBy(rotate90);
            switch (nWallCase)
            {
                case 1:
                case 2:
                case 4:
                case 5:
                    txt.TransformBy(rotateX);
                    break;

            }
            txt.TransformBy(t2);
            Entities.Add(txt, "V3D_WALL2");




            return r;
        }

        /// <summary>
        /// Adds a red arrow mesh along Z for load val, plus a PropLabel in viewport viewportNr. A
        /// -90° turn about Y is used for zero or positive val and +90° for negative val, so
        /// opposite loads point opposite ways. atPeak shifts the whole arrow by one arrow length
        /// (65). doublepeak adds a copy turned 180° about the anchor point.
        /// </summary>
        protected void createArrowFz(double offsetX, double offsetY, double offsetZ,
                            double val, string layer, int viewportNr,
                            bool doublepeak = false, Vector2D labelV = null,
                            bool atPeak = false, string label = "Vz")
        {
            try
            {
                // The arrow mesh is built with 64 slices around its axis and then placed by the
                // transform below.
                Mesh b = Mesh.CreateArrow(cylRadius, cylLength, coneRadius, coneLength, 64, Mesh.natureType.PlainCrease);
                b.EdgeStyle = Mesh.edgeStyleType.BoundaryEdges;

                // For atPeak, a zero val is treated as positive and shifts by +65.
                double vectTranslate = 0.0;
                if (atPeak == true)
                    vectTranslate = val >= 0.0 ? cylLength + coneLength : -(cylLength + coneLength);

                // The angle depends only on the sign of val. Its magnitude appears only in the
                // label text.
                var rotateZAngle = val < 0.0 ? Math.PI / 2 : -Math.PI / 2;
                var t = new Translation(offsetX, offsetY, offsetZ + vectTranslate);
                var ry = new Rotation(rotateZAngle, Vector3D.AxisY);
                // t * ry applies the rotation first, about the origin, and then the translation.
                // The arrow is turned in place before it is placed.
                var rt = t * ry;

                b.TransformBy(rt);

                b.EntityData = label;
                b.LineWeight = 0.1f;
                // The arrow is forced to red in the entity colour and tagged with the label string
                // in EntityData.
                Entities.Add(b, layer, System.Drawing.Color.Red);

                // The clone already carries the placement. Turning it 180° about the anchor point
                // gives a second arrow in the opposite direction from the same point.
                if (doublepeak)
                {
                    Mesh b2 = (Mesh)b.Clone();
                    rotateZAngle = Math.PI;

                    ry = new Rotation(rotateZAngle, Vector3D.AxisY, new Point3D(offsetX, offsetY, offsetZ + vectTranslate));

                    b2.TransformBy(ry);
                    Entities.Add(b2, layer, System.Drawing.Color.Red);
                }

                //The point that defines the position of the text label
                vectTranslate = 0.0;
                // Without atPeak, the label goes one arrow length from the offset point toward the
                // sign of val. With atPeak it stays at the offset point. Example: val = 12.5,
                // offsetZ = 300 and atPeak false give a label at z = 365 reading "12.50 kN".
                if (atPeak == false)
                    vectTranslate = val > 0.0 ? cylLength + coneLength : -(cylLength + coneLength);


                // Only Z is shifted, so X and Y of the label equal the arrow's anchor.
                Point3D txtLocation = new Point3D(offsetX, offsetY, offsetZ + vectTranslate);


                // Only the default label shows the magnitude, with the sign dropped by Math.Abs.
                // Any other label string is shown as given.
                string txt = label == "Vz" ? Math.Abs(val).ToString("0.00") + " kN" : label;

                // A null label vector falls back to the shared labelvec.
                if (labelV == null)
                    labelV = labelvec;

                PropLabel proplabel = new PropLabel(txtLocation,
                                                            txt,
                                                            labelfont,
                                                            labeltxtcolor,
                                                            labelV);
                proplabel.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
                proplabel.NameProp = label;
                proplabel.Selectable = true;
                // Labels belong to one viewport, unlike entities. This is why RedrawLoads clears
                // the labels of Viewports[2] and [3] separately from the load layers.
                Viewports[viewportNr].Labels.Add(proplabel);



            }
            catch (Exception)
            {
                // Rethrows unchanged, so errors end in the caller's catch, which for the load
                // arrows is in CreateLoads.
                throw;
            }
        }

        /// <summary>
        /// Works like createArrowFz, but the arrow turns about Z and is offset along Y. Positive
        /// val uses +90° and anything else -90°. An "Nd" label also shows the kN value, which is
        /// how CreateLoads draws the normal force along Y in cases 1 and 2.
        /// </summary>
        protected void createArrowFy(double offsetX, double offsetY, double offsetZ,
                            double val, string layer, int viewportNr,
                            bool doublepeak = false, Vector2D labelV = null,
                            bool atPeak = false, string label = "Vy")
        {
            try
            {
                Mesh b = Mesh.CreateArrow(cylRadius, cylLength, coneRadius, coneLength, 64, Mesh.natureType.PlainCrease);
                b.EdgeStyle = Mesh.edgeStyleType.BoundaryEdges;

                double vectTranslate = 0.0;
                if (atPeak == true)
                    vectTranslate = val >= 0.0 ? cylLength + coneLength : -(cylLength + coneLength);

                // Example: val = -8 and offsetY = 0 give -90° and a label at y = -65. val = 0 and
                // offsetY = 14 give +90° and a label at y = 79.
                double rotateZAngle = val > 0.0 ? Math.PI / 2 : -Math.PI / 2;

                // A zero load with a positive offsetY points toward +Y. In CreateLoads, fastener
                // 2's arrows have offsetY = 14 in cases 1 and 2.
                if (val == 0.0 && offsetY > 0)
                    rotateZAngle = Math.PI / 2;

                var t = new Translation(offsetX, offsetY + vectTranslate, offsetZ);
                var ry = new Rotation(rotateZAngle, Vector3D.AxisZ);
                var rt = t * ry;

                b.TransformBy(rt);

                b.EntityData = label;
                b.LineWeight = 0.1f;
                Entities.Add(b, layer, System.Drawing.Color.Red);

                if (doublepeak)
                {
                    Mesh b2 = (Mesh)b.Clone();
                    rotateZAngle = Math.PI;

                    ry = new Rotation(rotateZAngle, Vector3D.AxisZ, new Point3D(offsetX, offsetY + vectTranslate, offsetZ));

                    b2.TransformBy(ry);
                    Entities.Add(b2, layer, System.Drawing.Color.Red);
                }

                //The point that defines the position of the text label
                vectTranslate = 0.0;
                if (atPeak == false)
                    vectTranslate = val > 0.0 ? cylLength + coneLength : -(cylLength + coneLength);

                // Keeps the label on the +Y side in the same zero-load case, matching the arrow
                // direction chosen above.
                if (val == 0.0 && offsetY > 0)
                    vectTranslate = cylLength + coneLength;

                Point3D txtLocation = new Point3D(offsetX, offsetY + vectTranslate, offsetZ);

                // Both the default label "Vy" and "Nd" show the magnitude. Other strings are shown
                // as given.
                string txt = (label == "Vy" || label == "Nd") ? Math.Abs(val).ToString("0.00") + " kN" : label;

                if (labelV == null)
                    labelV = labelvec;

                PropLabel proplabel = new PropLabel(txtLocation,
                                                            txt,
                                                            labelfont,
                                                            labeltxtcolor,
                                                            labelV);
                proplabel.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
                proplabel.NameProp = label;
                proplabel.Selectable = true;
                Viewports[viewportNr].Labels.Add(proplabel);



            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Arrow along X: angle 0 for positive val and 180° about Z otherwise. A zero val with a
        /// positive offsetX also takes angle 0. "Nd" and "Vx" labels show the kN value, and other
        /// strings are shown as given.
        /// </summary>
        protected void createArrowFx(double offsetX, double offsetY, double offsetZ,
                            double val, string layer, int viewportNr,
                            bool doublepeak = false, Vector2D labelV = null,
                            bool atPeak = false, string label = "Nd")
        {
            try
            {
                Mesh b = Mesh.CreateArrow(cylRadius, cylLength, coneRadius, coneLength, 64, Mesh.natureType.PlainCrease);
                b.EdgeStyle = Mesh.edgeStyleType.BoundaryEdges;

                double vectTranslate = 0.0;
                // Here atPeak shifts the arrow +65 for a negative val and -65 otherwise, the
                // reverse of the Y and Z methods.
                if (atPeak == true)
                    vectTranslate = val < 0.0 ? cylLength + coneLength : -(cylLength + coneLength);

                var rotateZAngle = val > 0.0 ? 0 : Math.PI;

                if (val == 0.0 && offsetX > 0)
                    rotateZAngle = 0;

                var t = new Translation(offsetX + vectTranslate, offsetY, offsetZ);
                var ry = new Rotation(rotateZAngle, Vector3D.AxisZ);
                var rt = t * ry;

                b.TransformBy(rt);

                b.EntityData = label;
                b.LineWeight = 0.1f;
                Entities.Add(b, layer, System.Drawing.Color.Red);

                if (doublepeak)
                {
                    Mesh b2 = (Mesh)b.Clone();
                    rotateZAngle = Math.PI;

                    ry = new Rotation(rotateZAngle, Vector3D.AxisZ, new Point3D(offsetX, offsetY + vectTranslate, offsetZ));

                    b2.TransformBy(ry);
                    Entities.Add(b2, layer, System.Drawing.Color.Red);
                }

                //The point that defines the position of the text label
                vectTranslate = 0.0;
                // The label goes +65 for zero or positive val and -65 for negative val.
                if (atPeak == false)
                    vectTranslate = val >= 0.0 ? cylLength + coneLength : -(cylLength + coneLength);


                // A zero load at a negative offsetX puts its label on the -X side instead.
                // Example: val = 0 and offsetX = -10 give a label at x = -75.
                if (val == 0.0 && offsetX < 0)
                    vectTranslate = -(cylLength + coneLength);

                Point3D txtLocation = new Point3D(offsetX + vectTranslate, offsetY, offsetZ);

                // As in the other two methods, only the magnitude is printed; direction is shown
                // by the arrow alone.
                string txt = (label == "Nd" || label == "Vx") ? Math.Abs(val).ToString("0.00") + " kN" : label;

                if (labelV == null)
                    labelV = labelvec;

                PropLabel proplabel = new PropLabel(txtLocation,
                                                            txt,
                                                            labelfont,
                                                            labeltxtcolor,
                                                            labelV);
                proplabel.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
                proplabel.NameProp = label;
                proplabel.Selectable = true;
                Viewports[viewportNr].Labels.Add(proplabel);



            }
            catch (Exception)
            {

                throw;
            }
        }


        /// <summary>
        /// Replaces only the load arrows and their labels. Entities on the two load layers are
        /// collected with ToList before removal, so Entities is not modified while it is being
        /// queried. The labels of viewports 2 and 3 are cleared, and CreateLoads rebuilds both.
        /// Other entities, and the labels of viewports 0 and 1, stay. Any exception is swallowed
        /// and leaves the scene as far as it got.
        /// </summary>
        public void RedrawLoads()
        {

            try
            {
                // Without a position there is nothing to draw, so the existing arrows stay.
                if (Pos2Draw == null)
                    return;

                var delEntities = Entities.Where(x => x.LayerName == "LOAD_FASTNER1" ||
                                                        x.LayerName == "LOAD_FASTNER2").ToList();
                foreach (var ent in delEntities)
                {
                    Entities.Remove(ent);
                }

                // Needs at least four viewports, which OnHandleCreated guarantees once the
                // control's handle exists.
                Viewports[2].Labels.Clear();
                Viewports[3].Labels.Clear();

                CreateLoads();

                // Invalidate requests a repaint so the new arrows appear.
                Invalidate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws the loads Nd, Vz and Vx as arrows for both fasteners. Fastener 1's arrows go on
        /// LOAD_FASTNER1 with labels in viewport 2, and fastener 2's go on LOAD_FASTNER2 with
        /// labels in viewport 3. Each fastener 2 load uses the opposite sign of fastener 1's.
        /// ApplicationCase picks the axes and positions, and the two flags decide whether the shear
        /// arrows are drawn. All shear arrows are two-headed, because doublepeak is true.
        /// </summary>
        public void CreateLoads()
        {
            try
            {
                // Any exception from here on, including one from the arrow methods, ends in the
                // empty catch below, and the arrows drawn so far stay.
                if (Pos2Draw == null)
                    return;

                //ApplcationCase: 0 (x-axis), 1 (y-axis), 2 (symmetric)

                int ApplcationCase = Pos2Draw.ApplicationCase;


                // Set when either fastener is one of the listed types. Both fasteners then get a
                // Vz arrow. One type appears in both lists, so it turns on Vz and Vx together.
                bool flag1IsXY = false;
                bool flag2IsXY = false;

                if (Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR2L100 ||
                    Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR2L150 ||
                    Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR2U150 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR2L100 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR2L150 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR2U150 ||
                    Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR3L150 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR3L150 ||
                    Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR3L200 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR3L200)
                        flag1IsXY = true;

                // Works the same way for the Vx arrows.
                if (Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR2T100 ||
                    Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR2T150 ||
                    Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR2U150 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR2T100 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR2T150 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR2U150 ||
                    Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR3L100 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR3L100 ||
                    Pos2Draw.Fastener1.AnchorType == EAnchorType.MITALOR3T100 ||
                    Pos2Draw.Fastener2.AnchorType == EAnchorType.MITALOR3T100)
                        flag2IsXY = true;


                // extOffset (14) is the X or Y position of fastener 2's arrows, against -10 or 0
                // for fastener 1, so the two sets do not overlap. offsetZ is set to cz in every
                // case below.
                double ZShift = 0.0;
                double offsetZ = 300.0;
                double extOffset = 14;

                // Negative clearances are drawn as 300. Example: C2 = -1 gives cz = 300.
                double cy = Pos2Draw.PrecastEL1.C1[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C1[Linear.mm];
                double cx = Pos2Draw.PrecastEL1.C3[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C3[Linear.mm];
                double cz = Pos2Draw.PrecastEL1.C2[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C2[Linear.mm];

                // Values above 300 are capped. Example: C2 = 500 gives 300, and C2 = 180 stays
                // 180, which becomes the arrows' height.
                cy = Math.Min(300.0, cy);
                cz = Math.Min(300.0, cz);
                cx = Math.Min(300.0, cx);

                // Case 0: Nd runs along X, Vz along Z and Vx along Y, all at height cz and X near
                // 0.
                if (ApplcationCase == 0)
                {
                    offsetZ = cz;
                    // Fastener 1's normal force is drawn with the opposite sign of fastener 2's
                    // below.
                    createArrowFx(-10.0, 0.0, offsetZ,
                              -Pos2Draw.Loads.Nd[Pointload.kN],
                              "LOAD_FASTNER1", 2, false, new Vector2D(-100, -50), atPeak: false);

                    // The Vz pair gets no label vector, so the default labelvec is used.
                    if (flag1IsXY)
                        createArrowFz(-10.0, 0.0, offsetZ,
                            Pos2Draw.Loads.Vz[Pointload.kN], "LOAD_FASTNER1", 2, true);

                    if (flag2IsXY)
                        createArrowFy(-10.0, 0.0, offsetZ,
                        Pos2Draw.Loads.Vx[Pointload.kN], "LOAD_FASTNER1", 2, true,
                        new Vector2D(-80, -30), atPeak: false);


                    // offsetZ is assigned the same value again before fastener 2's arrows.
                    offsetZ = cz;
                    createArrowFx(extOffset, 0.0, offsetZ,
                                   Pos2Draw.Loads.Nd[Pointload.kN],
                                   "LOAD_FASTNER2", 3, false, new Vector2D(20, 20), atPeak: false);

                    if (flag1IsXY)
                        createArrowFz(extOffset, 0.0, offsetZ,
                            -Pos2Draw.Loads.Vz[Pointload.kN], "LOAD_FASTNER2", 3, true,
                            new Vector2D(-30, -30), atPeak: false);

                    if (flag2IsXY)
                        createArrowFy(extOffset, 0.0, offsetZ,
                            -Pos2Draw.Loads.Vx[Pointload.kN], "LOAD_FASTNER2", 3, true,
                            new Vector2D(-100, -20), atPeak: false);
                }
                else if (ApplcationCase == 1)
                {
                    // Case 1: arrows sit at X = cx, which is the clamped C3, and at height cz. Nd
                    // runs along Y, and Vx along X.
                    ZShift = cx;
                    offsetZ = cz;
                    // The label "Nd" is passed explicitly so the Y method prints the value. Its
                    // default label is "Vy".
                    createArrowFy(ZShift, 0.0, offsetZ,
                              -Pos2Draw.Loads.Nd[Pointload.kN],
                              "LOAD_FASTNER1", 2, false, new Vector2D(-100, -40), atPeak: false, label: "Nd");

                    if (flag1IsXY)
                        createArrowFz(ZShift, 0.0, offsetZ,
                            Pos2Draw.Loads.Vz[Pointload.kN], "LOAD_FASTNER1", 2, true,
                            new Vector2D(-30, 30), atPeak: false);

                    if (flag2IsXY)
                        createArrowFx(ZShift, 0.0, offsetZ,
                        Pos2Draw.Loads.Vx[Pointload.kN], "LOAD_FASTNER1", 2, true,
                        labelvec, atPeak: false, label: "Vx");

                    // Fastener 2 sits at Y = 14 and shows Nd with the opposite sign.
                    createArrowFy(ZShift, extOffset, offsetZ,
                        Pos2Draw.Loads.Nd[Pointload.kN], "LOAD_FASTNER2", 3, false,
                        labelvec2, atPeak: false, label: "Nd");

                    if (flag1IsXY)
                        createArrowFz(ZShift, extOffset, offsetZ,
                            -Pos2Draw.Loads.Vz[Pointload.kN], "LOAD_FASTNER2", 3, true,
                            new Vector2D(-30, -30), atPeak: false);

                    if (flag2IsXY)
                        createArrowFx(ZShift, extOffset, offsetZ,
                            -Pos2Draw.Loads.Vx[Pointload.kN], "LOAD_FASTNER2", 3, true,
                            labelvec1, atPeak: false, label: "Vx");
                }
                else if (ApplcationCase == 2)
                {
                    // Case 2 matches case 1, except that fastener 1's arrows start at Y = -10 and
                    // the last label vector differs.
                    ZShift = cx;
                    offsetZ = cz;
                    // The negative sign of Nd for fastener 1 is the same as in cases 0 and 1.
                    createArrowFy(ZShift, -10.0, offsetZ,
                              -Pos2Draw.Loads.Nd[Pointload.kN],
                              "LOAD_FASTNER1", 2, false, new Vector2D(-100, -30), atPeak: false, label: "Nd");

                    if (flag1IsXY)
                        createArrowFz(ZShift, -10.0, offsetZ,
                            Pos2Draw.Loads.Vz[Pointload.kN], "LOAD_FASTNER1", 2, true,
                            new Vector2D(-30, 30), atPeak: false);

                    if (flag2IsXY)
                        createArrowFx(ZShift, -10.0, offsetZ,
                        Pos2Draw.Loads.Vx[Pointload.kN], "LOAD_FASTNER1", 2, true,
                        labelvec, atPeak: false, label: "Vx");


                    createArrowFy(ZShift, extOffset, offsetZ,
                                 Pos2Draw.Loads.Nd[Pointload.kN],
                                 "LOAD_FASTNER2", 3, false, labelvec2, atPeak: false, label: "Nd");

                    if (flag1IsXY)
                        createArrowFz(ZShift, extOffset, offsetZ,
                            -Pos2Draw.Loads.Vz[Pointload.kN], "LOAD_FASTNER2", 3, true,
                            new Vector2D(-30, -30), atPeak: false);

                    if (flag2IsXY)
                        createArrowFx(ZShift, extOffset, offsetZ,
                        -Pos2Draw.Loads.Vx[Pointload.kN], "LOAD_FASTNER2", 3, true,
                        new Vector2D(20, -20), atPeak: false, label: "Vx");

                }
            }

            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Deletes every entity on V3D_WALL1 (slab, edge polylines and label) and rebuilds wall 1
        /// with new random edges. Dimensions are not touched, so when sizes change, call
        /// RedrawDimOfPrecast1 as well.
        /// </summary>
        public void RebuildPrecast1()
        {

            try
            {
                if (Pos2Draw == null)
                    return;

                // The removal list is taken with ToList first, so removing does not modify the
                // sequence being enumerated.
                var delEntities = Entities.Where(x => x.LayerName == "V3D_WALL1").ToList();
                foreach (var ent in delEntities)
                {
                    Entities.Remove(ent);
                }

                // CreatePrecast1 does not check Pos2Draw itself. The null check above is what
                // protects it here.
                CreatePrecast1();
                Invalidate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works the same as RebuildPrecast1, for wall 2 on V3D_WALL2.
        /// </summary>
        public void RebuildPrecast2()
        {

            try
            {
                if (Pos2Draw == null)
                    return;

                var delEntities = Entities.Where(x => x.LayerName == "V3D_WALL2").ToList();
                foreach (var ent in delEntities)
                {
                    Entities.Remove(ent);
                }

                CreatePrecast2();
                Invalidate();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Derives wall 1's drawn size from the clamped clearances: width wxx = C1 + C3 and height
        /// wyy = C2 + C4. valAnchor adds 3 when fastener 1 is not a coupler, and that tells
        /// CreateWall_1 to skip the recess. Example: C1 = 200, C3 = 150, C2 = 120 and C4 = 300 give
        /// a 350 by 420 wall.
        /// </summary>
        public void CreatePrecast1()
        {
            try
            {
                //ApplcationCase: 0 (x-axis), 1 (y-axis), 2 (symmetric)

                int ApplcationCase = Pos2Draw.ApplicationCase;

                // Edges is copied, so setting a bit below does not change the value stored in the
                // position.
                int Edges = Pos2Draw.PrecastEL1.Edges;
                double cy = Pos2Draw.PrecastEL1.C1[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C1[Linear.mm];
                double cz = Pos2Draw.PrecastEL1.C2[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C2[Linear.mm];
                double cx = Pos2Draw.PrecastEL1.C3[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C3[Linear.mm];
                double offsetZ = Pos2Draw.PrecastEL1.C4[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C4[Linear.mm];

                cy = Math.Min(300.0, cy);
                cz = Math.Min(300.0, cz);
                cx = Math.Min(300.0, cx);
                // C4 is clamped like the others, so the wall height never exceeds 600.
                offsetZ = Math.Min(300.0, offsetZ);

                // Thickness is not clamped and is used as given.
                double wallT = Pos2Draw.PrecastEL1.Thickness[Linear.mm];

                // x and y become offsetX and offsetY in CreateWall_1. Case 0 uses x = 0 and y =
                // C2. Cases 1 and 2 use x = C3 and y = C2, so the recess centre lines up with the
                // fastener block.
                double x = 0.0;
                double y = 300.0;

                double wxx = cy + cx;
                double wyy = cz + offsetZ;
                // BottomLeftPoint of the wall
                Point3D baseLP = new Point3D(0, 0, 0);

                // Example: case 1 with a coupler gives 1, and case 1 with another fastener gives
                // 4.
                int valAnchor = (Pos2Draw.Fastener1 is IPrecastCoupler) ? ApplcationCase : ApplcationCase + 3;

                if (ApplcationCase == 0)
                {
                    IGarsarixAnchor fas1 = Pos2Draw.Fastener1 as IGarsarixAnchor;
                    // In case 0, an anchor fastener longer than 300 widens the wall to 400.
                    if (fas1 != null && fas1.Length[Linear.mm] > 300)
                        wxx = 400;

                    y = cz;

                    Brep f11;

                    // Sets bit 1 so the left edge is straight in case 0. Example: Edges = 4
                    // becomes 5, and Edges = 5 stays 5.
                    if ((((Edges) & 1) != 1))
                        Edges += 1;

                    // TopRightPoint of the wall
                    f11 = CreateWall_1(baseLP, new Point3D(wxx, wyy, 0), Edges, wallT, valAnchor, x, y,
                                        Pos2Draw.PrecastEL1.HR[Linear.mm]); //Precast 1 can have gussett or connector channel

                }
                else if (ApplcationCase == 1)
                {
                    // Cases 1 and 2 recompute the same wxx and wyy and call CreateWall_1 with the
                    // same arguments. valAnchor still differs, so the recess shape follows case 1
                    // or case 2.
                    x = cx;
                    y = cz;
                    wxx = cy + cx;
                    wyy = cz + offsetZ;
                    Brep f22 = CreateWall_1(baseLP, new Point3D(wxx, wyy, 0), Edges, wallT, valAnchor, x, y,
                                             Pos2Draw.PrecastEL1.HR[Linear.mm]);

                }
                else if (ApplcationCase == 2)
                {
                    // Same arguments as case 1. Only valAnchor, and with it the recess shape,
                    // differs.
                    x = cx;
                    y = cz;
                    wxx = cy + cx;
                    wyy = cz + offsetZ;
                    Brep f22 = CreateWall_1(baseLP, new Point3D(wxx, wyy, 0), Edges, wallT, valAnchor, x, y,
                                             Pos2Draw.PrecastEL1.HR[Linear.mm]);
                }

            }
            catch (Exception ex)
            {
                // The message is captured but not shown. A failure leaves in the scene whatever
                // CreateWall_1 had added so far.
                var msg = ex.Message;
            }

        }

        /// <summary>
        /// Places wall 2 next to wall 1. Its lower corner sits at Y = C2 of element 1 minus C2 of
        /// element 2, and its size is (C1 + C3) by (C2 + C4) of element 2. Example: C2 values of
        /// 150 and 120 give a corner at 30, and the recess centre at 30 + 120 = 150, level with
        /// element 1's C2.
        /// </summary>
        public void CreatePrecast2()
        {
            try
            {

                int ApplcationCase = Pos2Draw.ApplicationCase;

                int Edges = Pos2Draw.PrecastEL2.Edges;

                // These three values come from element 1, under swapped names: cz holds C3 and cx
                // holds C2.
                double cy = Pos2Draw.PrecastEL1.C1[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C1[Linear.mm];
                double cz = Pos2Draw.PrecastEL1.C3[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C3[Linear.mm];
                double cx = Pos2Draw.PrecastEL1.C2[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C2[Linear.mm];

                cy = Math.Min(300.0, cy);
                cx = Math.Min(300.0, cx);
                cz = Math.Min(300.0, cz);


                // Element 2's clearances are clamped the same way, so a negative value is drawn as
                // 300 and a larger one is capped at 300.
                double _cx = Pos2Draw.PrecastEL2.C1[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL2.C1[Linear.mm];
                double _cz = Pos2Draw.PrecastEL2.C3[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL2.C3[Linear.mm];
                double _cy = Pos2Draw.PrecastEL2.C2[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL2.C2[Linear.mm];
                double _offsetZ = Pos2Draw.PrecastEL2.C4[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL2.C4[Linear.mm];

                _cx = Math.Min(300.0, _cx);
                _cz = Math.Min(300.0, _cz);
                _cy = Math.Min(300.0, _cy);
                _offsetZ = Math.Min(300.0, _offsetZ);


                // Element 1's thickness is read but only wallT2 is passed on.
                double wallT1 = Pos2Draw.PrecastEL1.Thickness[Linear.mm];
                double wallT2 = Pos2Draw.PrecastEL2.Thickness[Linear.mm];

                // Example: C1 = 200 and C3 = 150 of element 2 give a width of 350.
                double _wxx = _cx + _cz;
                double _wyy = _cy + _offsetZ;

                // An anchor on fastener 2 longer than 300 widens wall 2 to 400.
                IGarsarixAnchor fas1 = Pos2Draw.Fastener2 as IGarsarixAnchor;

                if (fas1 != null && fas1.Length[Linear.mm] > 300)
                    _wxx = 400;

                // The test is inverted from CreatePrecast1: valAnchor stays at the case number
                // when fastener 2 is an anchor. It rises above 2, which CreateWall_2 needs to cut
                // the recess, when fastener 2 is another type.
                int valAnchor = (Pos2Draw.Fastener2 is IGarsarixAnchor) ? ApplcationCase : ApplcationCase + 3;

                // The gap becomes the distance between the two walls' facing edges in
                // CreateWall_2's shift.
                double gap = Pos2Draw.PrecastEL2.Gap[Linear.mm];
                double off = 0.0;


                // Sets bit 2 so wall 2's right edge, the one moved to -gap, is straight. Example:
                // Edges = 1 becomes 3.
                if (ApplcationCase == 0)
                {
                    //1-connector
                    if ((((Edges) & 2) != 2))
                        Edges += 2;

                    // Case 0 passes offsetX 0 and element 1's HR as hR. CreateWall_2 replaces hR
                    // with the coupler's HRmax anyway.
                    Brep f31 = CreateWall_2(new Point3D(0.0, cx - _cy, 0.0), new Point3D(_wxx, cx - _cy + _wyy, 0.0), Edges, wallT2, valAnchor, 0.0, _cy,
                                            gap, off, Pos2Draw.PrecastEL1.HR[Linear.mm]);
                }
                else if (ApplcationCase == 1)
                {
                    //1-connector
                    if ((((Edges) & 2) != 2))
                        Edges += 2;

                    // Cases 1 and 2 pass cz, which holds element 1's C3, as offsetX. In
                    // CreateWall_2's shift this puts the slab's thickness at X = C3 - C12.
                    Brep f41 = CreateWall_2(new Point3D(0.0, cx - _cy, 0.0), new Point3D(_wxx, cx - _cy + _wyy, 0.0), Edges, wallT2, valAnchor, cz, _cy,
                                            gap, off);

                }
                else if (ApplcationCase == 2)
                {

                    //1-connector
                    if ((((Edges) & 2) != 2))
                        Edges += 2;

                    // Same arguments as case 1. The valAnchor value carries the case difference.
                    Brep f31 = CreateWall_2(new Point3D(0.0, cx - _cy, 0.0), new Point3D(_wxx, cx - _cy + _wyy, 0.0), Edges, wallT2, valAnchor, cz, _cy,
                                            gap, off);
                }

            }
            catch (Exception)
            {

            }

        }


        /// <summary>
        /// Removes all four dimension layers of wall 1, text layers included, and recreates them.
        /// Dimensions placed on other layers would survive and be duplicated.
        /// </summary>
        public void RedrawDimOfPrecast1()
        {

            try
            {
                if (Pos2Draw == null)
                    return;


                // ToList takes the list before removing, so Entities is not changed while the
                // query runs.
                var delEntities = Entities.Where(x => x.LayerName == "DIM_WALL1" ||
                                                        x.LayerName == "DIM_WALL1_VTOP" ||
                                                        x.LayerName == "DIM_WALL1_DT" ||
                                                        x.LayerName == "DIM_WALL1_Top_DT").ToList();
                foreach (var ent in delEntities)
                {
                    Entities.Remove(ent);
                }

                CreateDimOfPrecast1();

                Invalidate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds wall 1's dimensions and their texts. Each dimension gets a lower limit from the
        /// fastener and the real value, so MakeLinearDim can show it red or in brackets, while
        /// drawn lengths use clamped values. Case 0 covers the top edge, the left side and the
        /// thickness at x = wxx. Cases 1 and 2 split the top edge into C3 and C1. Coupler-only
        /// dimensions (bR, lR, hR) appear only when fastener 1 is a coupler.
        /// </summary>
        public void CreateDimOfPrecast1()
        {
            try
            {

                // As in the other Create methods, a null Pos2Draw throws here and ends in the
                // empty catch.
                int ApplcationCase = Pos2Draw.ApplicationCase;

                int Edges = Pos2Draw.PrecastEL1.Edges;
                double cy = Pos2Draw.PrecastEL1.C1[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C1[Linear.mm];
                double cz = Pos2Draw.PrecastEL1.C2[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C2[Linear.mm];
                double cx = Pos2Draw.PrecastEL1.C3[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C3[Linear.mm];
                double offsetZ = Pos2Draw.PrecastEL1.C4[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C4[Linear.mm];

                cy = Math.Min(300.0, cy);
                cz = Math.Min(300.0, cz);
                cx = Math.Min(300.0, cx);
                offsetZ = Math.Min(300.0, offsetZ);

                // Thickness is not clamped, so the thickness dimension shows the real value
                // without brackets.
                double wallT = Pos2Draw.PrecastEL1.Thickness[Linear.mm];

                double wxx = cy + cx;
                double wyy = cz + offsetZ;

                // The same rule as in CreatePrecast1: case for a coupler on fastener 1, case + 3
                // otherwise.
                int valAnchor = (Pos2Draw.Fastener1 is IPrecastCoupler) ? ApplcationCase : ApplcationCase + 3;

                double c1, c1min, c2, c3, c4;

                // With a coupler on fastener 1 (valAnchor < 3), c1 = 100 + Cnom and the limits
                // come from C1min and C2min. Otherwise c1 = Hnom + Cnom and all limits equal the
                // anchor's Cmin. Example: Cnom = 30 gives c1 = 130 for a coupler.
                c1 = valAnchor < 3 ? 100.0 + Pos2Draw.PrecastEL1.Cnom[Linear.mm] : ((IGarsarixAnchor)Pos2Draw.Fastener1).Hnom + Pos2Draw.PrecastEL1.Cnom[Linear.mm];
                c1min = valAnchor < 3 ? ((IPrecastCoupler)Pos2Draw.Fastener1).C1min : ((IGarsarixAnchor)Pos2Draw.Fastener1).Cmin;
                c2 = valAnchor < 3 ? ((IPrecastCoupler)Pos2Draw.Fastener1).C2min : ((IGarsarixAnchor)Pos2Draw.Fastener1).Cmin;
                c4 = valAnchor < 3 ? ((IPrecastCoupler)Pos2Draw.Fastener1).C1min : ((IGarsarixAnchor)Pos2Draw.Fastener1).Cmin;
                // The thickness limit is twice c1min. Example: c1min = 60 gives 120.
                c3 = c1min * 2;


                // These recess sizes are taken unclamped from element 1 and used for both drawing
                // and text.
                double BR = Pos2Draw.PrecastEL1.BR[Linear.mm];
                double HR = Pos2Draw.PrecastEL1.HR[Linear.mm];
                double TR = Pos2Draw.PrecastEL1.TR[Linear.mm];

                // When fastener 1 is not a coupler, fastener 2 must be, or the cast throws and the
                // catch ends the build.
                double tR = (Pos2Draw.Fastener1 is IPrecastCoupler) ?
                    ((IPrecastCoupler)Pos2Draw.Fastener1).tR : ((IPrecastCoupler)Pos2Draw.Fastener2).tR;


                double _C11 = Pos2Draw.PrecastEL1.C11[Linear.mm];
                double _C12 = Pos2Draw.PrecastEL1.C12[Linear.mm];

                if (ApplcationCase == 0)
                {
                    IGarsarixAnchor fas1 = Pos2Draw.Fastener1 as IGarsarixAnchor;

                    if (fas1 != null && fas1.Length[Linear.mm] > 300)
                        wxx = 400;

                    NamedLinearDim dimC1EL1 = MakeLinearDim(Plane.XZ, new Point3D(0, 0, wyy), new Point3D(wxx, 0, wyy),
                                                new Point3D(wxx / 2, 0, wyy + dimoffset), "C1_EL1", c1, Pos2Draw.PrecastEL1.C1[Linear.mm], dimtxtH);
                    // Only dimensions tied to editable clearances are selectable. The recess size
                    // dimensions below are not.
                    dimC1EL1.Selectable = true;
                    // MaxVal is stored on the dimension; nothing in MakeLinearDim reads it.
                    dimC1EL1.MaxVal = -1.0;
                    Entities.Add(dimC1EL1, "DIM_WALL1");

                    // A ZX plane turned 180° about Z is the drawing plane for the side dimensions,
                    // placed at x = -2 × dimoffset = -100.
                    Plane easyPlane = Plane.ZX;
                    easyPlane.Rotate(-Math.PI, Vector3D.AxisZ, Point3D.Origin);

                    NamedLinearDim dimC2EL1 = MakeLinearDim(easyPlane, new Point3D(0, 0, 0), new Point3D(0, 0, cz),
                                                new Point3D(-dimoffset * 2, 0, cz / 2), "C2_EL1", c2, Pos2Draw.PrecastEL1.C2[Linear.mm], dimtxtH);
                    dimC2EL1.Selectable = true;
                    dimC2EL1.MaxVal = -1.0;
                    Entities.Add(dimC2EL1, "DIM_WALL1");

                    // C4 uses c2 as its limit, the same as C2.
                    NamedLinearDim dimC4EL1 = MakeLinearDim(easyPlane, new Point3D(0, 0, cz), new Point3D(0, 0, cz + offsetZ),
                                       new Point3D(-dimoffset * 2, 0, cz + offsetZ / 2), "C4_EL1", c2, Pos2Draw.PrecastEL1.C4[Linear.mm], dimtxtH);
                    dimC4EL1.Selectable = true;
                    dimC4EL1.MaxVal = -1.0;
                    Entities.Add(dimC4EL1, "DIM_WALL1");



                    // zb picks the thickness position for the coupler dimensions: -C12 when TR is
                    // positive, C11 otherwise. ddd is the matching direction, -1 or 1, for the hR
                    // line offset.
                    double zb = TR > 0.0 ? -_C12 : _C11;
                    double ddd = TR > 0.0 ? -1 : 1;

                    // The bR dimension is added only for a coupler on fastener 1, since only then
                    // does CreateWall_1 cut a recess.
                    if (Pos2Draw.Fastener1 is IPrecastCoupler)
                    {
                        NamedLinearDim dimBR1EL1 = MakeLinearDim(easyPlane, new Point3D(HR, zb, cz - BR / 2), new Point3D(HR, zb, cz + BR / 2),
                                    new Point3D(HR + dimoffset, zb, cz), "BR_EL1", BR, BR, dimtxtH);
                        dimBR1EL1.Selectable = false;
                        Entities.Add(dimBR1EL1, "DIM_WALL1");
                    }

                    easyPlane = Plane.YX;
                    easyPlane.Rotate(Math.PI, Vector3D.AxisY, Point3D.Origin);

                    // C12 and C11 are measured across the thickness on either side of Y = 0 at x =
                    // wxx. Each has a lower limit of 50 and a max of wallT - 50.
                    NamedLinearDim dimC121EL1 = MakeLinearDim(easyPlane, new Point3D(wxx, -_C12, cz), new Point3D(wxx, 0, cz),
                                                new Point3D(wxx + dimoffset, -_C12 / 2, cz), "C12_EL1", 50, _C12, dimtxtH);
                    dimC121EL1.Selectable = true;
                    dimC121EL1.MaxVal = wallT - 50;
                    Entities.Add(dimC121EL1, "DIM_WALL1_VTOP");

                    NamedLinearDim dimC111EL1 = MakeLinearDim(easyPlane, new Point3D(wxx, 0, cz), new Point3D(wxx, _C11, cz),
                                                new Point3D(wxx + dimoffset, _C11 / 2, cz), "C11_EL1", 50, _C11, dimtxtH);
                    dimC111EL1.Selectable = true;
                    dimC111EL1.MaxVal = wallT - 50;

                    Entities.Add(dimC111EL1, "DIM_WALL1_VTOP");

                    // When C11's text is longer than two characters and C12 is under 65, C11's
                    // dimension line moves to y = C12. Regen rebuilds the changed dimension.
                    // Example: a text "120" with C12 = 40 moves the line to y = 40.
                    if (dimC111EL1.TextString.Length > 2 && _C12 < 65)
                    {
                        dimC111EL1.DimLinePosition = new Point3D(wxx + dimoffset, _C12, cz);
                        Entities.Regen();
                    }


                    NamedLinearDim dimWT21EL1 = MakeLinearDim(easyPlane, new Point3D(wxx, -_C12, cz), new Point3D(wxx, _C11, cz),
                                                new Point3D(wxx + dimoffset * 2 + dimtxtH, (-_C12 + _C11) / 2, cz),
                                                "WT2_EL1", c3, wallT, dimtxtH);
                    dimWT21EL1.Selectable = true;
                    dimWT21EL1.MaxVal = 10000.0;
                    Entities.Add(dimWT21EL1, "DIM_WALL1_VTOP");

                    // The lR and hR dimensions are drawn only for a coupler and sit at zb, the
                    // face chosen above.
                    if (Pos2Draw.Fastener1 is IPrecastCoupler)
                    {
                        double zzz = HR + dimoffset;
                        NamedLinearDim dimTR1EL1 = MakeLinearDim(easyPlane, new Point3D(HR, zb, cz), new Point3D(HR, zb + TR, cz),
                                                new Point3D(zzz, zb + TR / 2, cz),
                                                "TR_EL1", Math.Abs(TR), Math.Abs(TR), dimtxtH);
                        dimTR1EL1.Selectable = false;
                        Entities.Add(dimTR1EL1, "DIM_WALL1_VTOP");

                        //Height output
                        NamedLinearDim dimHR1EL1 = MakeLinearDim(Plane.XY,
                                            new Point3D(0, zb, cz),
                                            new Point3D(HR, zb, cz),
                                            new Point3D(HR / 2, zb + ddd * dimoffset, cz), "HR_EL1", HR, HR, dimtxtH);
                        // The hR dimension runs along X from 0 to HR, with its line offset 50 in
                        // direction ddd.
                        dimHR1EL1.Selectable = false;
                        Entities.Add(dimHR1EL1, "DIM_WALL1_VTOP");

                    }

                    // The MultilineText entries repeat each dimension's symbol and value 16 units
                    // from its line. They go on the *_DT and *_Top_DT layers, and their EntityData
                    // holds a tag string.
                    double textOffset = 16;

                    easyPlane = Plane.YX;
                    easyPlane.Rotate(Math.PI, Vector3D.AxisY, Point3D.Origin);
                    // The same turned YX plane as the C11 and C12 dimensions, so each text lies in
                    // the plane of its dimension.
                    MultilineText dtC12 = new MultilineText(easyPlane,
                                            new Point3D(wxx + dimoffset + textOffset, -_C12 / 2, cz),
                                            "C12", _C12, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC12.EntityData = "C12_EL1";
                    Entities.Add(dtC12, "DIM_WALL1_Top_DT");

                    MultilineText dtC11 = new MultilineText(easyPlane,
                                            new Point3D(wxx + dimoffset + textOffset, _C11 / 2, cz),
                                            "C11", _C11, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC11.EntityData = "C11_EL1";
                    Entities.Add(dtC11, "DIM_WALL1_Top_DT");

                    // These texts match the coupler-only dimensions above and share their
                    // condition.
                    if (Pos2Draw.Fastener1 is IPrecastCoupler)
                    {
                        MultilineText dtTR = new MultilineText(easyPlane,
                                        new Point3D(HR + dimoffset + textOffset, zb + TR / 2, cz),
                                        "lR", TR, textOffset, textOffset + 12,
                                        Text.alignmentType.MiddleCenter, "Arial");
                        dtTR.EntityData = "TR_EL1";
                        Entities.Add(dtTR, "DIM_WALL1_Top_DT");


                        MultilineText dtHR = new MultilineText(Plane.XY,
                                new Point3D(HR / 2, zb + ddd * dimoffset - textOffset, cz),
                                "hR", HR, textOffset, textOffset + 12,
                                Text.alignmentType.MiddleCenter, "Arial");
                        dtHR.EntityData = "HR_EL1";
                        Entities.Add(dtHR, "DIM_WALL1_Top_DT");
                    }

                    // Turned ZX plane again, matching the C2 and C4 side dimensions at x = -100.
                    easyPlane = Plane.ZX;
                    easyPlane.Rotate(-Math.PI, Vector3D.AxisZ, Point3D.Origin);

                    // The value passed is cz, the clamped C2, not the real value.
                    MultilineText dtC2 = new MultilineText(easyPlane,
                                            new Point3D(-dimoffset * 2 + textOffset, 0, cz / 2),
                                            "C2", cz, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC2.EntityData = "C21_EL1";
                    Entities.Add(dtC2, "DIM_WALL1_DT");

                    // This text for C4 also passes cz, not offsetZ.
                    MultilineText dtC4 = new MultilineText(easyPlane,
                                            new Point3D(-dimoffset * 2 + textOffset, 0, cz + offsetZ / 2),
                                            "C4", cz, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC4.EntityData = "C22_EL1";
                    Entities.Add(dtC4, "DIM_WALL1_DT");

                    if (Pos2Draw.Fastener1 is IPrecastCoupler)
                    {
                        // The bR text is placed at y = -wallT / 2, while its dimension sits at zb.
                        MultilineText dtbR = new MultilineText(easyPlane,
                                                new Point3D(HR + dimoffset + textOffset, -wallT / 2, cz),
                                                "bR", BR, textOffset, textOffset + 12,
                                                Text.alignmentType.MiddleCenter, "Arial");
                        dtbR.EntityData = "BR_EL1";
                        Entities.Add(dtbR, "DIM_WALL1_DT");

                    }



                }
                else if (ApplcationCase == 1 || ApplcationCase == 2)
                {

                    // Cases 1 and 2 split the top edge: C3 from 0 to cx with limit c4, which is
                    // C1min for a coupler, and C1 from cx to cx + cy with limit c1min, both 50
                    // above wyy.
                    NamedLinearDim dimC31EL1 = MakeLinearDim(Plane.XZ, new Point3D(0, 0, wyy), new Point3D(cx, 0, wyy),
                                                new Point3D(cx / 2, 0, wyy + dimoffset), "C3_EL1", c4, Pos2Draw.PrecastEL1.C3[Linear.mm], dimtxtH);
                    dimC31EL1.Selectable = true;
                    dimC31EL1.MaxVal = -1.0;
                    Entities.Add(dimC31EL1, "DIM_WALL1");

                    // Shares the name C1_EL1 with the case 0 dimension, with c1min as its limit
                    // instead of c1.
                    NamedLinearDim dimC11EL1 = MakeLinearDim(Plane.XZ, new Point3D(cx, 0, wyy), new Point3D(cx + cy, 0, wyy),
                                                new Point3D(cx + cy / 2, 0, wyy + dimoffset), "C1_EL1", c1min,
                                                Pos2Draw.PrecastEL1.C1[Linear.mm], dimtxtH);
                    dimC11EL1.Selectable = true;
                    dimC11EL1.MaxVal = -1.0;
                    Entities.Add(dimC11EL1, "DIM_WALL1");

                    if (Pos2Draw.Fastener1 is IPrecastCoupler)
                    {
                        // The lR dimension is drawn along X below the fastener at height cz - 100
                        // - 50. It is named TR_EL1 and is not selectable.
                        NamedLinearDim dimBR11EL1 = MakeLinearDim(Plane.XZ, new Point3D(cx + tR / 2 - TR, 0, cz - BR / 2),
                                                    new Point3D(cx + tR / 2, 0, cz - BR / 2),
                                                    new Point3D(cx + tR / 2 - TR / 2, 0, cz - 100 - dimoffset), "TR_EL1", TR, TR, dimtxtH);
                        dimBR11EL1.Selectable = false;
                        Entities.Add(dimBR11EL1, "DIM_WALL1");

                    }

                    // The side C2 and C4 dimensions match case 0, at x = -100.
                    Plane easyPlane = Plane.ZX;
                    easyPlane.Rotate(-Math.PI, Vector3D.AxisZ, Point3D.Origin);

                    NamedLinearDim dimC21EL1 = MakeLinearDim(easyPlane, new Point3D(0, 0, 0),
                                                new Point3D(0, 0, cz),
                                                new Point3D(-dimoffset * 2, 0, cz / 2), "C2_EL1", c2, Pos2Draw.PrecastEL1.C2[Linear.mm], dimtxtH);
                    dimC21EL1.Selectable = true;
                    dimC21EL1.MaxVal = -1.0;
                    Entities.Add(dimC21EL1, "DIM_WALL1");

                    NamedLinearDim dimC41EL1 = MakeLinearDim(easyPlane, new Point3D(0, 0, cz),
                                                new Point3D(0, 0, cz + offsetZ),
                                                new Point3D(-dimoffset * 2, 0, cz + offsetZ / 2), "C4_EL1", c2, Pos2Draw.PrecastEL1.C4[Linear.mm], dimtxtH);
                    dimC41EL1.Selectable = true;
                    dimC41EL1.MaxVal = -1.0;
                    Entities.Add(dimC41EL1, "DIM_WALL1");

                    if (Pos2Draw.Fastener1 is IPrecastCoupler)
                    {
                        // bR is drawn vertically at the recess, offset 100 to the right.
                        NamedLinearDim dimBR2EL1 = MakeLinearDim(easyPlane, new Point3D(cx + tR / 2, 0, cz - BR / 2),
                                                    new Point3D(cx + tR / 2, 0, cz + BR / 2),
                                                    new Point3D(cx + tR / 2 + 2 * dimoffset, 0, cz), "BR_EL1", BR, BR, dimtxtH);
                        dimBR2EL1.Selectable = false;
                        Entities.Add(dimBR2EL1, "DIM_WALL1");
                    }

                    easyPlane = Plane.YX;
                    easyPlane.Rotate(Math.PI, Vector3D.AxisY, Point3D.Origin);
                    // The thickness from y = 0 to wallT at x = wxx matches where CreateWall_1
                    // shifts the slab for cases 1 and 2.
                    NamedLinearDim dimWT21EL1 = MakeLinearDim(easyPlane, new Point3D(wxx, 0, cz), new Point3D(wxx, wallT, cz),
                                                new Point3D(wxx + dimoffset, wallT / 2, cz),
                                                "WT2_EL1", c3, wallT, dimtxtH);
                    dimWT21EL1.Selectable = true;
                    dimWT21EL1.MaxVal = 10000.0;
                    // A coupler in case 1 sets MaxVal to its HRmax instead of 10000.
                    if (Pos2Draw.Fastener1 is IPrecastCoupler && Pos2Draw.ApplicationCase == 1)
                        dimWT21EL1.MaxVal = ((IPrecastCoupler)Pos2Draw.Fastener1).HRmax;
                    Entities.Add(dimWT21EL1, "DIM_WALL1_VTOP");


                    // valAnchor 2 means case 2 with a coupler on fastener 1. Only then is hR
                    // dimensioned.
                    if (valAnchor == 2)
                    {
                        NamedLinearDim dimHR1EL1 = MakeLinearDim(easyPlane,
                                            new Point3D(0, 0, cz),
                                            new Point3D(0, HR, cz),
                                            new Point3D(-dimoffset, HR / 2, cz), "HR_EL1", HR, HR, dimtxtH);
                        dimHR1EL1.Selectable = false;
                        Entities.Add(dimHR1EL1, "DIM_WALL1_VTOP");
                    }

                    easyPlane = Plane.XY;

                    // The top view repeats C3 and C1 at y = wallT + 50 on the VTOP layer, with the
                    // same limits as the front view.
                    NamedLinearDim dimC31EL12 = MakeLinearDim(easyPlane, new Point3D(0, wallT, cz),
                                                new Point3D(cx, wallT, cz),
                                                new Point3D(cx / 2, wallT + dimoffset, cz), "C3_EL1", c4, Pos2Draw.PrecastEL1.C3[Linear.mm], dimtxtH);
                    dimC31EL12.Selectable = true;
                    dimC31EL12.MaxVal = -1.0;
                    Entities.Add(dimC31EL12, "DIM_WALL1_VTOP");

                    NamedLinearDim dimC11EL12 = MakeLinearDim(easyPlane, new Point3D(cx, wallT, cz),
                                                new Point3D(cx + cy, wallT, cz), new Point3D(cx + cy / 2, wallT + dimoffset, cz), "C1_EL1", c1min,
                                                Pos2Draw.PrecastEL1.C1[Linear.mm], dimtxtH);
                    dimC11EL12.Selectable = true;
                    dimC11EL12.MaxVal = -1.0;
                    Entities.Add(dimC11EL12, "DIM_WALL1_VTOP");

                    // The same 16-unit text offset as in case 0.
                    double textOffset = 16;

                    easyPlane = Plane.XY;
                    // These two texts carry wallT / 2 as their value, not C12 or C11.
                    MultilineText dtxC12 = new MultilineText(easyPlane,
                            new Point3D(cx + cy / 2, wallT + dimoffset - textOffset, cz),
                            "C12", wallT / 2, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                    dtxC12.EntityData = "C12_EL1";
                    Entities.Add(dtxC12, "DIM_WALL1_Top_DT");
                    MultilineText dtxC11 = new MultilineText(easyPlane,
                            new Point3D(cx / 2, wallT + dimoffset - textOffset, cz),
                            "C11", wallT / 2, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                    dtxC11.EntityData = "C11_EL1";
                    Entities.Add(dtxC11, "DIM_WALL1_Top_DT");

                    // The turned YX plane is used for the hR text, matching the hR dimension.
                    easyPlane = Plane.YX;
                    easyPlane.Rotate(Math.PI, Vector3D.AxisY, Point3D.Origin);
                    if (valAnchor == 2)
                    {
                        MultilineText dtxhR = new MultilineText(easyPlane,
                            new Point3D(-dimoffset + textOffset, HR / 2, cz),
                            "hR", HR, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                        dtxhR.EntityData = "HR_EL1";
                        Entities.Add(dtxhR, "DIM_WALL1_Top_DT");
                    }

                    // The side texts for C2 and C4 match case 0 and pass cz for both.
                    easyPlane = Plane.ZX;
                    easyPlane.Rotate(-Math.PI, Vector3D.AxisZ, Point3D.Origin);
                    MultilineText dtxC2 = new MultilineText(easyPlane,
                            new Point3D(-dimoffset * 2 + textOffset, 0, cz / 2),
                            "C2", cz, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                    dtxC2.EntityData = "C21_EL1";
                    Entities.Add(dtxC2, "DIM_WALL1_DT");

                    MultilineText dtxC4 = new MultilineText(easyPlane,
                                new Point3D(-dimoffset * 2 + textOffset, 0, cz + offsetZ / 2),
                                "C4", cz, textOffset, textOffset + 12,
                                Text.alignmentType.MiddleCenter, "Arial");
                    dtxC4.EntityData = "C22_EL1";
                    Entities.Add(dtxC4, "DIM_WALL1_DT");

                    // The coupler-only texts for bR and lR sit beside their dimensions.
                    if (Pos2Draw.Fastener1 is IPrecastCoupler)
                    {
                        MultilineText dtxbR = new MultilineText(easyPlane,
                            new Point3D(cx + tR / 2 + 2 * dimoffset + textOffset, 0, cz),
                            "bR", BR, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                        dtxbR.EntityData = "BR_EL1";
                        Entities.Add(dtxbR, "DIM_WALL1_DT");

                        MultilineText dtxTR = new MultilineText(Plane.XZ,
                            new Point3D(cx + tR / 2 - TR / 2, 0, cz - 100 - dimoffset - textOffset),
                            "lR", TR, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                        dtxTR.EntityData = "TR_EL1";
                        Entities.Add(dtxTR, "DIM_WALL1_DT");
                    }

                    // The texts for C3 and C1 above the top edge use the EntityData tags C11_EL1
                    // and C12_EL1.
                    MultilineText dtxC3 = new MultilineText(Plane.XZ,
                            new Point3D(cx / 2, 0, wyy + dimoffset - textOffset),
                            "C11", cx, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                    dtxC3.EntityData = "C11_EL1";
                    Entities.Add(dtxC3, "DIM_WALL1_DT");

                    MultilineText dtxC1 = new MultilineText(Plane.XZ,
                            new Point3D(cx + cy / 2, 0, wyy + dimoffset - textOffset),
                            "C12", cy, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                    dtxC1.EntityData = "C12_EL1";
                    Entities.Add(dtxC1, "DIM_WALL1_DT");
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works like RedrawDimOfPrecast1 for wall 2's four layers.
        /// </summary>
        public void RedrawDimOfPrecast2()
        {
            try
            {
                if (Pos2Draw == null)
                    return;

                // ToList takes the list first so that removing does not change the sequence being
                // read.
                var delEntities = Entities.Where(x => x.LayerName == "DIM_WALL2" ||
                                                        x.LayerName == "DIM_WALL2_VTOP" ||
                                                        x.LayerName == "DIM_WALL2_DT" ||
                                                        x.LayerName == "DIM_WALL2_Top_DT").ToList();
                foreach (var ent in delEntities)
                {
                    Entities.Remove(ent);
                }

                CreateDimOfPrecast2();
                Invalidate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Wall 2's dimensions mirror wall 1's on the negative side. In case 0 they lie at x from
        /// -wxx - gap to -gap. In cases 1 and 2 they run along -Y at x = _cx, element 1's C3. This
        /// matches where CreateWall_2 moved the slab. Heights are offset by _cz - cz, the
        /// difference between the two elements' C2 values. A gap dimension with limit 0 and max 20
        /// is added for a positive gap.
        /// </summary>
        public void CreateDimOfPrecast2()
        {
            try
            {

                int ApplcationCase = Pos2Draw.ApplicationCase;

                int Edges = Pos2Draw.PrecastEL1.Edges;

                // Element 2's clearances under their plain names: cy is C1, cz is C2, cx is C3 and
                // offsetZ is C4, each clamped to 300.
                double cy = Pos2Draw.PrecastEL2.C1[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL2.C1[Linear.mm];
                double cz = Pos2Draw.PrecastEL2.C2[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL2.C2[Linear.mm];
                double cx = Pos2Draw.PrecastEL2.C3[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL2.C3[Linear.mm];
                double offsetZ = Pos2Draw.PrecastEL2.C4[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL2.C4[Linear.mm];

                cy = Math.Min(300.0, cy);
                cx = Math.Min(300.0, cx);
                cz = Math.Min(300.0, cz);
                offsetZ = Math.Min(300.0, offsetZ);


                // Element 2's thickness and recess sizes, used unclamped.
                double wallT = Pos2Draw.PrecastEL2.Thickness[Linear.mm];
                double BR = Pos2Draw.PrecastEL2.BR[Linear.mm];
                double HR = Pos2Draw.PrecastEL2.HR[Linear.mm];

                double TR = Pos2Draw.PrecastEL2.TR[Linear.mm];

                // fasttt is whichever fastener is a coupler. If neither is, it is null, reading tR
                // throws, and the catch ends the build.
                IPrecastCoupler fasttt = Pos2Draw.Fastener1 is IPrecastCoupler ? Pos2Draw.Fastener1 as IPrecastCoupler : Pos2Draw.Fastener2 as IPrecastCoupler;

                double tR = fasttt.tR;
                double wxx = cy + cx;
                double wyy = cz + offsetZ;

                // An anchor on fastener 2 longer than 300 widens the drawn width to 400, matching
                // CreatePrecast2.
                IGarsarixAnchor anc2 = (Pos2Draw.Fastener2 as IGarsarixAnchor);
                if (anc2 != null && anc2.Length[Linear.mm] > 300)
                {
                    wxx = 400;
                }

                // valAnchor is the case number, case + 3 when fastener 1 is not a coupler, or case
                // + 6 when both are. Example: case 1 with two couplers gives 7.
                int valAnchor = (Pos2Draw.Fastener1 is IPrecastCoupler) ? ApplcationCase : ApplcationCase + 3;

                // Both couplers take precedence over the test above.
                if ((Pos2Draw.Fastener1 is IPrecastCoupler) && (Pos2Draw.Fastener2 is IPrecastCoupler))
                    valAnchor = ApplcationCase + 6;

                double c1, c2, c3;

                // When valAnchor is above 2, fastener 2 is read as a coupler: c1 = 100 + Cnom, c2
                // = C2min and c3 = 2 × C1min. Otherwise it is read as an anchor, with Hnom and
                // Cmin. A cast to the wrong interface throws and ends the build.
                c1 = valAnchor > 2 ? 100.0 + Pos2Draw.PrecastEL2.Cnom[Linear.mm] : ((IGarsarixAnchor)Pos2Draw.Fastener2).Hnom + Pos2Draw.PrecastEL2.Cnom[Linear.mm];
                c2 = valAnchor > 2 ? ((IPrecastCoupler)Pos2Draw.Fastener2).C2min : ((IGarsarixAnchor)Pos2Draw.Fastener2).Cmin;
                c3 = valAnchor > 2 ? ((IPrecastCoupler)Pos2Draw.Fastener2).C1min * 2.0 : ((IGarsarixAnchor)Pos2Draw.Fastener2).Cmin * 2.0;


                // Element 1's clearances locate wall 2's dimensions at the shared fastener point:
                // _cz is element 1's C2 height and _cx its C3.
                double _cy = Pos2Draw.PrecastEL1.C1[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C1[Linear.mm];
                double _cz = Pos2Draw.PrecastEL1.C2[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C2[Linear.mm];
                double _cx = Pos2Draw.PrecastEL1.C3[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C3[Linear.mm];

                _cy = Math.Min(300.0, _cy);
                _cz = Math.Min(300.0, _cz);
                _cx = Math.Min(300.0, _cx);


                // The gap shifts every case 0 dimension along X and every case 1 or 2 dimension
                // along Y.
                double gap = Pos2Draw.PrecastEL2.Gap[Linear.mm];

                double C11 = Pos2Draw.PrecastEL2.C11[Linear.mm];
                double C12 = Pos2Draw.PrecastEL2.C12[Linear.mm];

                // In case 0, wall 2 lies at negative X, mirrored across the gap from wall 1.
                if (ApplcationCase == 0)
                {
                    // C3 of wall 2 runs along its top edge from x = -wxx - gap to -gap, at height
                    // _cz - cz + wyy. Example: _cz = 150, cz = 120 and wyy = 420 give a height of
                    // 450.
                    NamedLinearDim dimC31EL12 = MakeLinearDim(Plane.XZ, new Point3D(-wxx - gap, 0, _cz - cz + wyy), new Point3D(-gap, 0, _cz - cz + wyy),
                                                new Point3D(-wxx / 2 - gap, 0, _cz - cz + wyy + dimoffset), "C3_EL2", c1, Pos2Draw.PrecastEL2.C3[Linear.mm], dimtxtH);
                    dimC31EL12.Selectable = true;
                    dimC31EL12.MaxVal = -1.0;
                    Entities.Add(dimC31EL12, "DIM_WALL2");


                    Plane easyPlane = Plane.ZX;
                    easyPlane.Rotate(-Math.PI, Vector3D.AxisZ, Point3D.Origin);
                    // C2 of wall 2 spans from wall 2's base, _cz - cz, up to the fastener at _cz.
                    // It is drawn at x = +100, on the side away from wall 1's side dimensions.
                    NamedLinearDim dimC21EL12 = MakeLinearDim(easyPlane, new Point3D(0, 0, _cz - cz), new Point3D(0, 0, _cz),
                                                new Point3D(dimoffset * 2, 0, cz / 2), "C2_EL2", c2, Pos2Draw.PrecastEL2.C2[Linear.mm], dimtxtH);
                    dimC21EL12.Selectable = true;
                    dimC21EL12.MaxVal = -1.0;
                    Entities.Add(dimC21EL12, "DIM_WALL2");


                    NamedLinearDim dimC41EL12 = MakeLinearDim(easyPlane, new Point3D(0, 0, _cz), new Point3D(0, 0, _cz + offsetZ),
                                               new Point3D(dimoffset * 2, 0, _cz + offsetZ / 2), "C4_EL2", c2, Pos2Draw.PrecastEL2.C4[Linear.mm], dimtxtH);
                    dimC41EL12.Selectable = true;
                    dimC41EL12.MaxVal = -1.0;
                    Entities.Add(dimC41EL12, "DIM_WALL2");

                    // The mirror of wall 1's choice: -C11 when TR is positive, C12 otherwise.
                    double zb = TR > 0.0 ? -C11 : C12;
                    double ddd = TR > 0.0 ? -1 : 1;

                    // The bR dimension appears only for a coupler on fastener 2, at x = -HR - gap.
                    if (Pos2Draw.Fastener2 is IPrecastCoupler)
                    {
                        NamedLinearDim dimBR2EL2 = MakeLinearDim(easyPlane, new Point3D(-HR - gap, zb, _cz - BR / 2), new Point3D(-HR - gap, zb, _cz + BR / 2),
                                    new Point3D(-HR - gap - dimoffset, zb, _cz), "BR_EL2", BR, BR, dimtxtH);
                        dimBR2EL2.Selectable = false;
                        Entities.Add(dimBR2EL2, "DIM_WALL2");
                    }




                    easyPlane = Plane.YX;
                    easyPlane.Rotate(Math.PI, Vector3D.AxisY, Point3D.Origin);
                    // C11 and C12 across the thickness at x = -wxx, each with a lower limit of 50.
                    NamedLinearDim dimC121EL12 = MakeLinearDim(easyPlane, new Point3D(-wxx, -C11, _cz), new Point3D(-wxx, 0, _cz),
                                                new Point3D(-wxx - dimoffset, -C11 / 2, _cz), "C11_EL2", 50, C11, dimtxtH);
                    dimC121EL12.Selectable = true;
                    dimC121EL12.MaxVal = wallT - 50;

                    Entities.Add(dimC121EL12, "DIM_WALL2_VTOP");

                    NamedLinearDim dimC111EL12 = MakeLinearDim(easyPlane, new Point3D(-wxx, 0, _cz),
                                                new Point3D(-wxx, C12, _cz),
                                                new Point3D(-wxx - dimoffset, C12 / 2, _cz), "C12_EL2", 50, C12, dimtxtH);
                    dimC111EL12.Selectable = true;
                    dimC111EL12.MaxVal = wallT - 50;
                    Entities.Add(dimC111EL12, "DIM_WALL2_VTOP");

                    // When C12's text is longer than two characters and C12 is under 65, its line
                    // moves to y = C12, as for wall 1. Regen rebuilds it.
                    if (dimC111EL12.TextString.Length > 2 && C12 < 65)
                    {
                        dimC111EL12.DimLinePosition = new Point3D(-wxx - dimoffset, C12, _cz);
                        Entities.Regen();
                    }

                    // The total thickness from -C11 to C12 sits 100 beyond -wxx, with limit c3.
                    NamedLinearDim dimWT21EL12 = MakeLinearDim(easyPlane, new Point3D(-wxx, -C11, _cz), new Point3D(-wxx, C12, _cz),
                                                new Point3D(-wxx - dimoffset * 2, (-C11 + C12) / 2, _cz),
                                                "WT2_EL2", c3, wallT, dimtxtH);
                    dimWT21EL12.Selectable = true;
                    dimWT21EL12.MaxVal = 10000.0;
                    Entities.Add(dimWT21EL12, "DIM_WALL2_VTOP");
                    // The lR and hR dimensions run from the gap outward, so they start at -gap and
                    // extend to -gap - HR.
                    if (Pos2Draw.Fastener2 is IPrecastCoupler)
                    {
                        double zz = -(gap + HR + dimoffset);
                        NamedLinearDim dimTR2EL12 = MakeLinearDim(easyPlane, new Point3D(-(gap + HR), zb, _cz),
                                                new Point3D(-(gap + HR), zb + TR, _cz),
                                                new Point3D(zz, zb + TR / 2, _cz),
                                                "TR_EL2", Math.Abs(TR), Math.Abs(TR), dimtxtH);
                        dimTR2EL12.Selectable = false;
                        Entities.Add(dimTR2EL12, "DIM_WALL2_VTOP");

                        //Height output
                        NamedLinearDim dimHR1EL2 = MakeLinearDim(Plane.XY,
                                            new Point3D(-gap, zb, _cz),
                                            new Point3D(-gap - HR, zb, _cz),
                                            new Point3D(-gap - HR / 2, zb + ddd * dimoffset, _cz), "HR_EL2", HR, HR, dimtxtH);
                        dimHR1EL2.Selectable = false;
                        Entities.Add(dimHR1EL2, "DIM_WALL2_VTOP");
                    }

                    // The gap dimension spans x = -gap to 0 at y = C12 and is shown only for a
                    // positive gap, with max 20.
                    if (Pos2Draw.PrecastEL2.Gap[Linear.mm] > 0.0)
                    {
                        NamedLinearDim dimGapEL2 = MakeLinearDim(Plane.XY,
                                            new Point3D(-gap, C12, _cz),
                                            new Point3D(0, C12, _cz),
                                            new Point3D(-gap / 2, C12 + dimoffset, _cz), "GAP_EL2", 0.0, gap, dimtxtH);
                        dimGapEL2.Selectable = true;
                        dimGapEL2.MaxVal = 20.0;
                        Entities.Add(dimGapEL2, "DIM_WALL2_VTOP");
                    }


                    // The same 16-unit text offset as the other dimension texts.
                    double textOffset = 16;

                    easyPlane = Plane.YX;
                    easyPlane.Rotate(Math.PI, Vector3D.AxisY, Point3D.Origin);
                    MultilineText dtC11 = new MultilineText(easyPlane,
                                            new Point3D(-wxx - dimoffset + textOffset, -C11 / 2, _cz),
                                            "C11", C11, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC11.EntityData = "C11_EL2";
                    Entities.Add(dtC11, "DIM_WALL2_Top_DT");

                    MultilineText dtC12 = new MultilineText(easyPlane,
                                            new Point3D(-wxx - dimoffset + textOffset, C12 / 2, _cz),
                                            "C12", C12, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC12.EntityData = "C12_EL2";
                    Entities.Add(dtC12, "DIM_WALL2_Top_DT");

                    if (Pos2Draw.Fastener2 is IPrecastCoupler)
                    {
                        MultilineText dtTR = new MultilineText(easyPlane,
                                        new Point3D(-(gap + HR + dimoffset) + textOffset, zb + TR / 2, _cz),
                                        "lR", TR, textOffset, textOffset + 12,
                                        Text.alignmentType.MiddleCenter, "Arial");

                        dtTR.EntityData = "TR_EL2";
                        Entities.Add(dtTR, "DIM_WALL2_Top_DT");

                        MultilineText dtHR = new MultilineText(Plane.XY,
                                                new Point3D(-gap - HR / 2, zb + ddd * dimoffset - textOffset, _cz),
                                                "hR", HR, textOffset, textOffset + 12,
                                                Text.alignmentType.MiddleCenter, "Arial");
                        dtHR.EntityData = "TR_EL2";
                        Entities.Add(dtHR, "DIM_WALL2_Top_DT");

                    }

                    // The side texts match the C2 and C4 dimensions at x = +100. The C4 text
                    // passes offsetZ, unlike wall 1's.
                    easyPlane = Plane.ZX;
                    easyPlane.Rotate(-Math.PI, Vector3D.AxisZ, Point3D.Origin);

                    MultilineText dtC2 = new MultilineText(easyPlane,
                                            new Point3D(dimoffset * 2 + textOffset, 0, cz / 2),
                                            "C2", cz, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC2.EntityData = "C21_EL2";
                    Entities.Add(dtC2, "DIM_WALL2_DT");

                    MultilineText dtC4 = new MultilineText(easyPlane,
                                            new Point3D(dimoffset * 2 + textOffset, 0, _cz + offsetZ / 2),
                                            "C4", offsetZ, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC4.EntityData = "C22_EL2";
                    Entities.Add(dtC4, "DIM_WALL2_DT");

                    if (Pos2Draw.Fastener2 is IPrecastCoupler)
                    {
                        MultilineText dtbR = new MultilineText(easyPlane,
                            new Point3D(-HR - gap - dimoffset + textOffset, -wallT / 2, _cz),
                            "bR", BR, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                        dtbR.EntityData = "BR_EL2";
                        Entities.Add(dtbR, "DIM_WALL2_DT");
                    }

                    // The C3 text above the top edge carries wxx, the drawn width.
                    MultilineText dtC3 = new MultilineText(Plane.XZ,
                                            new Point3D(-wxx / 2 - gap, 0, _cz - cz + wyy + dimoffset - textOffset),
                                            "C3", wxx, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC3.EntityData = "C3_EL2";
                    Entities.Add(dtC3, "DIM_WALL2_DT");
                }
                else if (ApplcationCase == 1 || ApplcationCase == 2)
                {
                    // Cases 1 and 2: wall 2 stands along -Y, so its C3 runs on the YZ plane from y
                    // = -wxx - gap to -gap at x = _cx.
                    NamedLinearDim dimC31EL12 = MakeLinearDim(Plane.YZ, new Point3D(_cx, -wxx - gap, _cz - cz + wyy), new Point3D(_cx, -gap, _cz - cz + wyy),
                                                new Point3D(_cx, -wxx / 2 - gap, _cz - cz + wyy + dimoffset), "C3_EL2", c1, Pos2Draw.PrecastEL2.C3[Linear.mm], dimtxtH);
                    dimC31EL12.Selectable = true;
                    dimC31EL12.MaxVal = -1.0;
                    Entities.Add(dimC31EL12, "DIM_WALL2");


                    // A ZY plane turned 180° about Z holds the side dimensions at y = +100.
                    Plane easyPlane = Plane.ZY;
                    easyPlane.Rotate(-Math.PI, Vector3D.AxisZ, Point3D.Origin);
                    NamedLinearDim dimC21EL12 = MakeLinearDim(easyPlane, new Point3D(_cx, 0, _cz - cz), new Point3D(_cx, 0, _cz),
                                                new Point3D(_cx, dimoffset * 2, cz / 2), "C2_EL2", c2, Pos2Draw.PrecastEL2.C2[Linear.mm], dimtxtH);
                    dimC21EL12.Selectable = true;
                    dimC21EL12.MaxVal = -1.0;
                    Entities.Add(dimC21EL12, "DIM_WALL2");


                    NamedLinearDim dimC41EL12 = MakeLinearDim(easyPlane, new Point3D(_cx, 0, _cz),
                                                new Point3D(_cx, 0, _cz + offsetZ),
                                                new Point3D(_cx, dimoffset * 2, _cz + offsetZ / 2), "C4_EL2", c2, Pos2Draw.PrecastEL2.C4[Linear.mm], dimtxtH);
                    dimC41EL12.Selectable = true;
                    dimC41EL12.MaxVal = -1.0;
                    Entities.Add(dimC41EL12, "DIM_WALL2");

                    // The signs are flipped relative to case 0: zb = C11 or -C12, and ddd = 1 or
                    // -1.
                    double zb = TR > 0.0 ? C11 : -C12;
                    double ddd = TR > 0.0 ? 1 : -1;

                    if (Pos2Draw.Fastener2 is IPrecastCoupler)
                    {
                        // The bR dimension sits at x = _cx + zb on the chosen face, at y = -HR -
                        // gap.
                        NamedLinearDim dimBR2EL12 = MakeLinearDim(easyPlane, new Point3D(_cx + zb, -HR - gap, _cz - BR / 2),
                                                    new Point3D(_cx + zb, -HR - gap, _cz + BR / 2),
                                                    new Point3D(_cx + zb, -HR - gap - dimoffset, _cz), "BR_EL2", BR, BR, dimtxtH);
                        dimBR2EL12.Selectable = false;
                        Entities.Add(dimBR2EL12, "DIM_WALL2");
                    }




                    // Thickness dimensions here lie in XY along the wall's top edge at y = -wxx -
                    // gap, since after CreateWall_2's turn the thickness runs along X.
                    easyPlane = Plane.XY;
                    NamedLinearDim dimC121EL12 = MakeLinearDim(easyPlane, new Point3D(_cx - C12, -wxx - gap, _cz), new Point3D(_cx, -wxx - gap, _cz),
                                                new Point3D(_cx - C12 / 2, -wxx - gap - dimoffset, _cz), "C12_EL2", 50, C12, dimtxtH);
                    dimC121EL12.Selectable = true;
                    dimC121EL12.MaxVal = wallT - 50;

                    Entities.Add(dimC121EL12, "DIM_WALL2_VTOP");

                    NamedLinearDim dimC111EL12 = MakeLinearDim(easyPlane, new Point3D(_cx, -wxx - gap, _cz),
                                                new Point3D(_cx + C11, -wxx - gap, _cz),
                                                new Point3D(_cx + C11 / 2, -wxx - gap - dimoffset, _cz), "C11_EL2", 50, C11, dimtxtH);
                    dimC111EL12.Selectable = true;
                    dimC111EL12.MaxVal = wallT - 50;
                    Entities.Add(dimC111EL12, "DIM_WALL2_VTOP");

                    // The same text-length rule as above, but it tests C11 and moves the line to x
                    // = _cx + C11.
                    if (dimC111EL12.TextString.Length > 2 && C11 < 65)
                    {
                        dimC111EL12.DimLinePosition = new Point3D(_cx + C11, -wxx - gap - dimoffset, _cz);
                        Entities.Regen();
                    }

                    // The total thickness from _cx - C12 to _cx + C11 sits 124 beyond the edge,
                    // with limit c3.
                    NamedLinearDim dimWT21EL12 = MakeLinearDim(easyPlane, new Point3D(_cx - C12, -wxx - gap, _cz), new Point3D(_cx + C11, -wxx - gap, _cz),
                                                new Point3D(_cx + (-C12 + C11) / 2, -wxx - gap - dimoffset * 2 - dimtxtH, _cz),
                                                "WT2_EL2", c3, wallT, dimtxtH);
                    dimWT21EL12.Selectable = true;
                    dimWT21EL12.MaxVal = 10000.0;
                    Entities.Add(dimWT21EL12, "DIM_WALL2_VTOP");

                    easyPlane = Plane.YX;
                    easyPlane.Rotate(Math.PI, Vector3D.AxisY, Point3D.Origin);

                    // A gap dimension is added only for a positive gap. It spans y = 0 to -gap at
                    // x = _cx + zb.
                    if (Pos2Draw.PrecastEL2.Gap[Linear.mm] > 0.0)
                    {
                        // When the gap line would fall at negative X, its line moves to y = -gap
                        // and the text to the upper position. Example: _cx = 100, zb = -40 and ddd
                        // = -1 give 100 - 40 - 50 = 10, so the default applies.
                        double hhh = _cx + zb + ddd * dimoffset < 0 ? -gap : 0.0;
                        NamedLinearDim dimGapEL2 = MakeLinearDim(easyPlane,
                                            new Point3D(_cx + zb, 0, _cz),
                                            new Point3D(_cx + zb, -gap, _cz),
                                            new Point3D(_cx + zb + ddd * dimoffset, hhh, _cz),
                                            "GAP_EL2", 0.0, gap, dimtxtH);
                        dimGapEL2.Selectable = true;
                        dimGapEL2.MaxVal = 20.0;
                        // The same negative-X test as above picks where the text goes.
                        dimGapEL2.TextLocation = (_cx + zb + ddd * dimoffset < 0) ? elementPositionType.Upper : elementPositionType.Default;
                        Entities.Add(dimGapEL2, "DIM_WALL2_VTOP");
                    }

                    // hR runs along -Y from the gap, and lR along X.
                    if (Pos2Draw.Fastener2 is IPrecastCoupler)
                    {
                        //Height output
                        NamedLinearDim dimHR1EL2 = MakeLinearDim(easyPlane,
                                            new Point3D(_cx + zb, -gap, _cz),
                                            new Point3D(_cx + zb, -gap - HR, _cz),
                                            new Point3D(_cx + zb + ddd * dimoffset, -gap - HR / 2, _cz),
                                            "HR_EL2", HR, HR, dimtxtH);
                        dimHR1EL2.Selectable = false;
                        Entities.Add(dimHR1EL2, "DIM_WALL2_VTOP");

                        // The lR dimension starts half of tR from _cx, on the side opposite ddd,
                        // and extends by TR along X.
                        NamedLinearDim dimTR2EL12 = MakeLinearDim(Plane.XY,
                                                new Point3D(_cx - tR / 2 * ddd, -(gap + HR), _cz),
                                                new Point3D(_cx - tR / 2 * ddd + TR, -(gap + HR), _cz),
                                                new Point3D(_cx - tR / 2 * ddd + TR / 2, -(gap + HR + dimoffset), _cz),
                                                "TR_EL2", Math.Abs(TR), Math.Abs(TR), dimtxtH);
                        dimTR2EL12.Selectable = false;
                        Entities.Add(dimTR2EL12, "DIM_WALL2_VTOP");
                    }


                    // The texts in cases 1 and 2 follow the same 16-unit offset, placed beside
                    // each dimension.
                    double textOffset = 16;

                    easyPlane = Plane.XY;
                    MultilineText dtC11 = new MultilineText(easyPlane,
                                            new Point3D(_cx + C11 / 2, -wxx - dimoffset - textOffset * 2, _cz),
                                            "C11", C11, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC11.EntityData = "C11_EL2";
                    Entities.Add(dtC11, "DIM_WALL2_Top_DT");

                    MultilineText dtC12 = new MultilineText(easyPlane,
                                            new Point3D(_cx - C12 / 2, -wxx - dimoffset - textOffset * 2, _cz),
                                            "C12", C12, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC12.EntityData = "C12_EL2";
                    Entities.Add(dtC12, "DIM_WALL2_Top_DT");

                    if (Pos2Draw.Fastener2 is IPrecastCoupler)
                    {
                        MultilineText dtTR = new MultilineText(easyPlane,
                            new Point3D(_cx - tR / 2 * ddd + TR / 2, -(gap + HR + dimoffset + textOffset), _cz),
                            "lR", TR, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                        dtTR.EntityData = "TR_EL2";
                        Entities.Add(dtTR, "DIM_WALL2_Top_DT");

                        easyPlane = Plane.YX;
                        easyPlane.Rotate(Math.PI, Vector3D.AxisY, Point3D.Origin);
                        MultilineText dthR = new MultilineText(easyPlane,
                                               new Point3D(_cx + zb + ddd * dimoffset + textOffset, -HR / 2, _cz),
                                               "hR", HR, textOffset, textOffset + 12,
                                               Text.alignmentType.MiddleCenter, "Arial");
                        dthR.EntityData = "HR_EL2";
                        Entities.Add(dthR, "DIM_WALL2_Top_DT");
                    }
                    // Turned ZY plane again for the side texts at y = +100.
                    easyPlane = Plane.ZY;
                    easyPlane.Rotate(-Math.PI, Vector3D.AxisZ, Point3D.Origin);
                    MultilineText dtC2 = new MultilineText(easyPlane,
                                            new Point3D(_cx, dimoffset * 2 + textOffset, cz / 2),
                                            "C2", cz, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC2.EntityData = "C21_EL2";
                    Entities.Add(dtC2, "DIM_WALL2_DT");

                    MultilineText dtC4 = new MultilineText(easyPlane,
                                            new Point3D(_cx, dimoffset * 2 + textOffset, _cz + offsetZ / 2),
                                            "C4", offsetZ, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC4.EntityData = "C22_EL2";
                    Entities.Add(dtC4, "DIM_WALL2_DT");
                    if (Pos2Draw.Fastener2 is IPrecastCoupler)
                    {
                        MultilineText dtbR = new MultilineText(easyPlane,
                            new Point3D(_cx + zb, -HR - gap - dimoffset + textOffset, _cz),
                            "bR", BR, textOffset, textOffset + 12,
                            Text.alignmentType.MiddleCenter, "Arial");
                        dtbR.EntityData = "BR_EL2";
                        Entities.Add(dtbR, "DIM_WALL2_DT");
                    }
                    // The C3 text on the YZ plane above wall 2's top edge, carrying wxx.
                    MultilineText dtC3 = new MultilineText(Plane.YZ,
                                            new Point3D(_cx, -wxx / 2 - gap, _cz - cz + wyy + dimoffset - textOffset),
                                            "C3", wxx, textOffset, textOffset + 12,
                                            Text.alignmentType.MiddleCenter, "Arial");
                    dtC3.EntityData = "C3_EL2";
                    Entities.Add(dtC3, "DIM_WALL2_DT");
                }

            }
            catch (Exception)
            {

            }

        }




        /// <summary>
        /// Removes all block inserts on V3D_FASTNER1 and inserts them again from the current
        /// fastener 1.
        /// </summary>
        public void RebuildFastner1()
        {
            try
            {
                if (Pos2Draw == null)
                    return;

                // ToList first, so removing does not change the sequence being enumerated.
                var delEntities = Entities.Where(x => x.LayerName == "V3D_FASTNER1").ToList();
                foreach (var ent in delEntities)
                {
                    Entities.Remove(ent);
                }

                CreateFastner1();
                Invalidate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works the same way for fastener 2 on V3D_FASTNER2.
        /// </summary>
        public void RebuildFastner2()
        {
            try
            {
                if (Pos2Draw == null)
                    return;

                var delEntities = Entities.Where(x => x.LayerName == "V3D_FASTNER2").ToList();
                foreach (var ent in delEntities)
                {
                    Entities.Remove(ent);
                }

                CreateFastner2();

                Invalidate();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Maps an anchor-interface fastener to a block name built from its type and either its
        /// length or its thread. The name has to exist as a block definition for the insert to show
        /// anything. Any other fastener, and any unlisted anchor type, gives "". Example: an HDB of
        /// length 300 gives its prefix followed by "300".
        /// </summary>
        public string GetGARSARIXBlockName(IFastener fastener)
        {

            string strInstance = "";

            // Non-anchor fasteners skip the switch and return the initial "".
            if (fastener is IGarsarixAnchor)
            {
                IGarsarixAnchor PMUin = (IGarsarixAnchor)fastener;
                switch (fastener.AnchorType)
                {
                    case EAnchorType.HDB:
                    case EAnchorType.HDBC:
                        strInstance += "TFIXX_";
                        // The "#" format writes the rounded whole number with no decimals: 300
                        // gives "300", 299.6 gives "300", and 0 gives an empty string.
                        strInstance += PMUin.Length[Linear.mm].ToString("#");
                        break;

                    case EAnchorType.HLC:
                    case EAnchorType.HLD:
                    case EAnchorType.HLC_O:
                    case EAnchorType.HLC_O_V:
                        strInstance = "Bolt_1988_";
                        strInstance += PMUin.Length[Linear.mm].ToString("#");
                        break;

                    // Plate names use the thread text plus one suffix for HSKB and another for the
                    // ring and lit variants.
                    case EAnchorType.HSKB:
                        strInstance = "Plate_1980_";
                        strInstance += fastener.Thread + "_FV";
                        break;

                    case EAnchorType.HSKB_Ring:
                    case EAnchorType.HSKB_Lit:
                        strInstance = "Plate_1980_";
                        strInstance += fastener.Thread + "_GV";
                        break;

                    // Unlisted anchor types return "" at once.
                    default:
                        return "";
                }

            }

            // CreateFastner1 and CreateFastner2 test the first five or six characters of this
            // result, so an empty name makes their Substring calls throw.
            return strInstance;
        }

        /// <summary>
        /// Inserts fastener 1 as block references on V3D_FASTNER1. A coupler uses a block chosen
        /// from its anchor type, turned about Z and placed at the clearance point. An anchor uses a
        /// name built from its type. Bolt names add a clip and a sleeve, and the name family
        /// checked second adds a clip plus a start piece and an end piece, the end piece moved by
        /// the anchor length.
        /// </summary>
        public void CreateFastner1()
        {
            try
            {
                //ApplcationCase: 0 (x-axis), 1 (y-axis), 2 (symmetric)

                int ApplcationCase = Pos2Draw.ApplicationCase;
                String blkstr;

                // Several types share a block: two map to one L100 block and two to one T100
                // block. An unlisted type leaves the name empty.
                switch (Pos2Draw.Fastener1.AnchorType)
                {
                    case EAnchorType.MITALOR3L150:
                    case EAnchorType.MITALOR3L200:
                        blkstr = "MITALOR-3-L100";
                        break;

                    case EAnchorType.MITALOR3L100:
                    case EAnchorType.MITALOR3T100:
                        blkstr = "MITALOR-3-T100";
                        break;

                    case EAnchorType.MITALOR2L100:
                        blkstr = "MITALOR-2-L100";
                        break;

                    case EAnchorType.MITALOR2T100:
                        blkstr = "MITALOR-2-T100";
                        break;

                    case EAnchorType.MITALOR2L150:
                        blkstr = "MITALOR-2-L150";
                        break;

                    case EAnchorType.MITALOR2T150:
                        blkstr = "MITALOR-2-T150";
                        break;

                    case EAnchorType.MITALOR2U150:
                        blkstr = "MITALOR-2-U150";
                        break;

                    default:
                        blkstr = "";
                        break;
                }

                // Here cz holds C3 and cx holds C2, so Translate(cz, 0, cx) puts a block at x =
                // C3, z = C2. That is the point where CreateLoads draws the arrows in cases 1 and
                // 2.
                double cy = Pos2Draw.PrecastEL1.C1[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C1[Linear.mm];
                double cz = Pos2Draw.PrecastEL1.C3[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C3[Linear.mm];
                double cx = Pos2Draw.PrecastEL1.C2[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C2[Linear.mm];

                cy = Math.Min(300.0, cy);
                cx = Math.Min(300.0, cx);
                cz = Math.Min(300.0, cz);

                // A coupler is placed by this branch; any other fastener goes through the
                // block-name lookup below.
                if (Pos2Draw.Fastener1 is IPrecastCoupler)
                {

                    double TR = Pos2Draw.PrecastEL1.TR[Linear.mm];

                    if (ApplcationCase == 0)
                    {
                        // Case 0: the block is turned +90° about Z and raised to z = C2 at x = 0,
                        // on wall 1's left edge.
                        var bl1 = new BlockReference(new Point3D(0.0, 0.0, 0.0), blkstr, 0);
                        bl1.Rotate(Math.PI / 2, Vector3D.AxisZ, new Point3D(0.0, 0.0, 0.0));
                        bl1.Translate(0.0, 0.0, cx);
                        Entities.Add(bl1, "V3D_FASTNER1");
                    }
                    else if (ApplcationCase == 1)
                    {
                        // Cases 1 and 2 turn the block 180° about Z and move it to x = C3, z = C2.
                        BlockReference bl1 = new BlockReference(new Point3D(0.0, 0.0, 0.0), blkstr, 0);
                        bl1.Rotate(Math.PI, Vector3D.AxisZ, new Point3D(0.0, 0.0, 0.0));
                        bl1.Translate(cz, 0.0, cx);
                        Entities.Add(bl1, "V3D_FASTNER1");
                    }
                    else if (ApplcationCase == 2)
                    {
                        BlockReference bl1 = new BlockReference(new Point3D(0.0, 0.0, 0.0), blkstr, 0);
                        bl1.Rotate(Math.PI, Vector3D.AxisZ, new Point3D(0.0, 0.0, 0.0));
                        bl1.Translate(cz, 0.0, cx);
                        Entities.Add(bl1, "V3D_FASTNER1");
                    }
                }
                else
                {
                    double TR = Pos2Draw.PrecastEL2.TR[Linear.mm];
                    // An empty name from the lookup makes the Substring checks below throw. The
                    // catch then ends the method with nothing inserted.
                    blkstr = GetGARSARIXBlockName(Pos2Draw.Fastener1);
                    // The sleeve name is built from the anchor's material name. Only bolt anchors
                    // use it.
                    string strSleeve = "Sleeve_1988_" + ((IGarsarixAnchor)Pos2Draw.Fastener1).MatName;

                    if (ApplcationCase == 0)
                    {

                        double x = 0.0;
                        double by = Pos2Draw.PrecastEL2.Thickness[Linear.mm];
                        var blk = new BlockReference(new Point3D(0, 0, 0), blkstr, 0);
                        // Plate blocks turn -90° about Y, the other anchors +90°.
                        if (blkstr.Substring(0, 6) == "Plate_")
                            blk.Rotate(-Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                        else
                            blk.Rotate(Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                        blk.Translate(0, x, cx);
                        blk.ColorMethod = colorMethodType.byLayer;
                        Entities.Add(blk, "V3D_FASTNER1");

                        // Bolt anchors add a clip and the sleeve at the same point and orientation
                        // as the bolt.
                        if (blkstr.Substring(0, 5) == "Bolt_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            blkttt.Translate(0, x, cx);
                            blkttt.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt, "V3D_FASTNER1");

                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), strSleeve, 0);
                            blkttt1.Rotate(Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            blkttt1.Translate(0, x, cx);
                            blkttt1.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt1, "V3D_FASTNER1");
                        }
                        else if (blkstr.Substring(0, 6) == "TFIXX_")
                        {
                            // This family gets a clip and a start piece at the insert point, with
                            // the end piece added below.
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            blkttt.Translate(0, x, cx);
                            blkttt.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt, "V3D_FASTNER1");

                            var blkttt2 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_0", 0);
                            blkttt2.Rotate(Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            blkttt2.Translate(0, x, cx);
                            blkttt2.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt2, "V3D_FASTNER1");


                            // The end piece is shifted by the anchor length along X. Example: a
                            // length of 300 puts it at x = 300.
                            double l = ((IGarsarixAnchor)Pos2Draw.Fastener1).Length[Linear.mm];
                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_1", 0);
                            blkttt1.Rotate(Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            blkttt1.Translate(l, x, cx);
                            blkttt1.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt1, "V3D_FASTNER1");
                        }

                    }
                    else if (ApplcationCase == 1)
                    {


                        // Cases 1 and 2 turn about X instead, so the anchor runs along Y, and
                        // place it at x = C3, z = C2.
                        var blk = new BlockReference(new Point3D(0, 0, 0), blkstr, 0);
                        if (blkstr.Substring(0, 6) == "Plate_")
                            blk.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                        else
                            blk.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                        blk.Translate(cz, 0, cx);
                        blk.ColorMethod = colorMethodType.byLayer;
                        Entities.Add(blk, "V3D_FASTNER1");


                        // The extra pieces share the anchor's rotation and position.
                        if (blkstr.Substring(0, 5) == "Bolt_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt.Translate(cz, 0, cx);
                            blkttt.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt, "V3D_FASTNER1");

                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), strSleeve, 0);
                            blkttt1.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt1.Translate(cz, 0, cx);
                            blkttt1.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt1, "V3D_FASTNER1");
                        }
                        else if (blkstr.Substring(0, 6) == "TFIXX_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt.Translate(cz, 0, cx);
                            blkttt.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt, "V3D_FASTNER1");

                            var blkttt2 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_0", 0);
                            blkttt2.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt2.Translate(cz, 0, cx);
                            blkttt2.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt2, "V3D_FASTNER1");

                            // In these cases the end piece moves by the length along Y.
                            double l = ((IGarsarixAnchor)Pos2Draw.Fastener1).Length[Linear.mm];
                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_1", 0);
                            blkttt1.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt1.Translate(cz, l, cx);
                            blkttt1.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt1, "V3D_FASTNER1");
                        }
                    }
                    else if (ApplcationCase == 2)
                    {

                        // Case 2 repeats case 1's placement exactly.
                        var blk = new BlockReference(new Point3D(0, 0, 0), blkstr, 0);
                        if (blkstr.Substring(0, 6) == "Plate_")
                            blk.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                        else
                            blk.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                        blk.Translate(cz, 0, cx);
                        blk.ColorMethod = colorMethodType.byLayer;
                        Entities.Add(blk, "V3D_FASTNER1");


                        if (blkstr.Substring(0, 5) == "Bolt_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt.Translate(cz, 0, cx);
                            blkttt.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt, "V3D_FASTNER1");

                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), strSleeve, 0);
                            blkttt1.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt1.Translate(cz, 0, cx);
                            blkttt1.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt1, "V3D_FASTNER1");

                        }
                        else if (blkstr.Substring(0, 6) == "TFIXX_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt.Translate(cz, 0, cx);
                            blkttt.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt, "V3D_FASTNER1");

                            var blkttt2 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_0", 0);
                            blkttt2.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt2.Translate(cz, 0, cx);
                            blkttt2.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt2, "V3D_FASTNER1");

                            double l = ((IGarsarixAnchor)Pos2Draw.Fastener1).Length[Linear.mm];
                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_1", 0);
                            blkttt1.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt1.Translate(cz, l, cx);
                            blkttt1.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt1, "V3D_FASTNER1");
                        }

                    }
                }

            }

            catch (Exception ex)
            {
                var msg = ex.Message;
            }

        }



        /// <summary>
        /// The mirror of CreateFastner1 for fastener 2 on V3D_FASTNER2. Every insert is moved by
        /// -gap, along X in case 0 and along Y otherwise, and turned the opposite way from fastener
        /// 1. Coordinates still come from element 1's clearances, so both fasteners share the same
        /// C3/C2 point.
        /// </summary>
        public void CreateFastner2()
        {
            try
            {
                //ApplcationCase: 0 (x-axis), 1 (y-axis), 2 (symmetric)

                int ApplcationCase = Pos2Draw.ApplicationCase;

                // Same type-to-block mapping as in CreateFastner1; an unlisted type leaves the
                // name empty.
                String blkstr = "";
                switch (Pos2Draw.Fastener2.AnchorType)
                {
                    case EAnchorType.MITALOR3L150:
                    case EAnchorType.MITALOR3L200:
                        blkstr = "MITALOR-3-L100";
                        break;

                    case EAnchorType.MITALOR3L100:
                    case EAnchorType.MITALOR3T100:
                        blkstr = "MITALOR-3-T100";
                        break;

                    case EAnchorType.MITALOR2L100:
                        blkstr = "MITALOR-2-L100";
                        break;

                    case EAnchorType.MITALOR2T100:
                        blkstr = "MITALOR-2-T100";
                        break;

                    case EAnchorType.MITALOR2L150:
                        blkstr = "MITALOR-2-L150";
                        break;

                    case EAnchorType.MITALOR2T150:
                        blkstr = "MITALOR-2-T150";
                        break;

                    case EAnchorType.MITALOR2U150:
                        blkstr = "MITALOR-2-U150";
                        break;

                    default:
                        blkstr = "";
                        break;
                }

                // Element 1's clearances under the same swapped names: cz holds C3 and cx holds
                // C2.
                double cy = Pos2Draw.PrecastEL1.C1[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C1[Linear.mm];
                double cz = Pos2Draw.PrecastEL1.C3[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C3[Linear.mm];
                double cx = Pos2Draw.PrecastEL1.C2[Linear.mm] < 0.0 ? 300.0 : Pos2Draw.PrecastEL1.C2[Linear.mm];

                // The gap is not clamped.
                double gap = Pos2Draw.PrecastEL2.Gap[Linear.mm];

                cy = Math.Min(300.0, cy);
                cx = Math.Min(300.0, cx);
                cz = Math.Min(300.0, cz);

                // A coupler on fastener 2 is placed by this branch; any other fastener goes
                // through the name lookup below.
                if (Pos2Draw.Fastener2 is IPrecastCoupler)
                {
                    if (ApplcationCase == 0)
                    {
                        BlockReference bl1 = new BlockReference(new Point3D(0, 0, 0), blkstr, 0);
                        // The block is turned -90° about Z, the opposite of fastener 1's +90°, and
                        // moved to x = -gap at height C2.
                        bl1.Rotate(-Math.PI / 2, Vector3D.AxisZ, new Point3D(0, 0, 0));
                        bl1.Translate(-gap, 0, cx);
                        Entities.Add(bl1, "V3D_FASTNER2");


                    }
                    else if (ApplcationCase == 1)
                    {
                        // Cases 1 and 2 insert the coupler block unrotated at (C3, -gap, C2).
                        // Fastener 1 uses 180° about Z in these cases.
                        BlockReference bl1 = new BlockReference(new Point3D(0, 0, 0), blkstr, 0);
                        bl1.Translate(cz, -gap, cx);
                        Entities.Add(bl1, "V3D_FASTNER2");
                    }
                    else if (ApplcationCase == 2)
                    {
                        // Case 2 repeats case 1.
                        BlockReference bl1 = new BlockReference(new Point3D(0, 0, 0), blkstr, 0);
                        bl1.Translate(cz, -gap, cx);
                        Entities.Add(bl1, "V3D_FASTNER2");
                    }

                }
                else
                {
                    double TR = Pos2Draw.PrecastEL1.TR[Linear.mm];
                    // As for fastener 1, an empty name throws at the Substring checks and ends in
                    // the catch.
                    blkstr = GetGARSARIXBlockName(Pos2Draw.Fastener2);
                    string strSleeve = "Sleeve_1988_" + ((IGarsarixAnchor)Pos2Draw.Fastener2).MatName;

                    if (ApplcationCase == 0)
                    {
                        double x = 0.0;
                        double by = Pos2Draw.PrecastEL1.Thickness[Linear.mm];
                        var blk = new BlockReference(new Point3D(0, 0, 0), blkstr, 0);

                        // The rotation signs are reversed from fastener 1: plates turn +90° about
                        // Y, the others -90°.
                        if (blkstr.Substring(0, 6) == "Plate_")
                            blk.Rotate(Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                        else
                            blk.Rotate(-Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                        blk.Translate(-gap, x, cx);
                        blk.ColorMethod = colorMethodType.byLayer;
                        Entities.Add(blk, "V3D_FASTNER2");



                        // Unlike the other inserts, the bolt clip and sleeve keep their default
                        // colour method here.
                        if (blkstr.Substring(0, 5) == "Bolt_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(-Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            blkttt.Translate(-gap, x, cx);
                            Entities.Add(blkttt, "V3D_FASTNER2");

                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), strSleeve, 0);
                            blkttt1.Rotate(-Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            blkttt1.Translate(-gap, x, cx);
                            Entities.Add(blkttt1, "V3D_FASTNER2");
                        }
                        else if (blkstr.Substring(0, 6) == "TFIXX_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(-Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            blkttt.Translate(-gap, x, cx);
                            blkttt.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt, "V3D_FASTNER2");

                            var blkttt2 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_0", 0);
                            blkttt2.Rotate(-Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            blkttt2.Translate(-gap, x, cx);
                            blkttt2.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt2, "V3D_FASTNER2");

                            double l = ((IGarsarixAnchor)Pos2Draw.Fastener2).Length[Linear.mm];
                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_1", 0);
                            blkttt1.Rotate(-Math.PI / 2, Vector3D.AxisY, new Point3D(0, 0, 0));
                            // The end piece goes to -gap - length, extending away from wall 1.
                            blkttt1.Translate(-gap - l, x, cx);
                            blkttt1.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt1, "V3D_FASTNER2");
                        }
                    }
                    else if (ApplcationCase == 1)
                    {
                        // Cases 1 and 2 turn about X with signs opposite to fastener 1 and sit at
                        // (C3, -gap, C2).
                        var blk = new BlockReference(new Point3D(0, 0, 0), blkstr, 0);

                        if (blkstr.Substring(0, 6) == "Plate_")
                            blk.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                        else
                            blk.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));

                        // The -gap shift along Y places this fastener on wall 2's side of the
                        // joint.
                        blk.Translate(cz, -gap, cx);
                        blk.ColorMethod = colorMethodType.byLayer;
                        Entities.Add(blk, "V3D_FASTNER2");


                        if (blkstr.Substring(0, 5) == "Bolt_")
                        {

                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt.Translate(cz, -gap, cx);
                            Entities.Add(blkttt, "V3D_FASTNER2");

                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), strSleeve, 0);
                            blkttt1.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt1.Translate(cz, -gap, cx);
                            Entities.Add(blkttt1, "V3D_FASTNER2");
                        }
                        else if (blkstr.Substring(0, 6) == "TFIXX_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt.Translate(cz, -gap, cx);
                            blkttt.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt, "V3D_FASTNER2");

                            var blkttt2 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_0", 0);
                            blkttt2.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt2.Translate(cz, -gap, cx);
                            blkttt2.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt2, "V3D_FASTNER2");

                            double l = ((IGarsarixAnchor)Pos2Draw.Fastener2).Length[Linear.mm];
                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_1", 0);
                            blkttt1.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            // The end piece moves to y = -gap - length.
                            blkttt1.Translate(cz, -gap - l, cx);
                            blkttt1.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt1, "V3D_FASTNER2");
                        }
                    }
                    else if (ApplcationCase == 2)
                    {
                        // Case 2 repeats case 1's placement.
                        var blk = new BlockReference(new Point3D(0, 0, 0), blkstr, 0);
                        if (blkstr.Substring(0, 6) == "Plate_")
                            blk.Rotate(-Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                        else
                            blk.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));

                        blk.Translate(cz, -gap, cx);
                        blk.ColorMethod = colorMethodType.byLayer;
                        Entities.Add(blk, "V3D_FASTNER2");


                        if (blkstr.Substring(0, 5) == "Bolt_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt.Translate(cz, -gap, cx);
                            Entities.Add(blkttt, "V3D_FASTNER2");

                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), strSleeve, 0);
                            blkttt1.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt1.Translate(cz, -gap, cx);
                            Entities.Add(blkttt1, "V3D_FASTNER2");
                        }
                        else if (blkstr.Substring(0, 6) == "TFIXX_")
                        {
                            var blkttt = new BlockReference(new Point3D(0, 0, 0), "DataClip", 0);
                            blkttt.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt.Translate(cz, -gap, cx);
                            blkttt.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt, "V3D_FASTNER2");

                            var blkttt2 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_0", 0);
                            blkttt2.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt2.Translate(cz, -gap, cx);
                            blkttt2.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt2, "V3D_FASTNER2");

                            double l = ((IGarsarixAnchor)Pos2Draw.Fastener2).Length[Linear.mm];
                            var blkttt1 = new BlockReference(new Point3D(0, 0, 0), "TFIXX_1", 0);
                            blkttt1.Rotate(Math.PI / 2, Vector3D.AxisX, new Point3D(0, 0, 0));
                            blkttt1.Translate(cz, -gap - l, cx);
                            blkttt1.ColorMethod = colorMethodType.byLayer;
                            Entities.Add(blkttt1, "V3D_FASTNER2");
                        }
                    }
                }

            }

            catch (Exception ex)
            {
                var msg = ex.Message;
            }

        }



        /// <summary>
        /// A full rebuild from Pos2Draw. It clears all entities and every viewport's labels, builds
        /// walls, fasteners, loads and dimensions in that order, sets the views for the application
        /// case and zooms each viewport to fit. Viewport 0 keeps its current view. A null Pos2Draw
        /// throws at ApplicationCase after the clear, which leaves the scene empty.
        /// </summary>
        public void Redraw3dModel()
        {
            try
            {

                // Clearing everything first means stale entities on any layer disappear, including
                // ones a partial rebuild would leave.
                Entities.Clear();

                // Labels live on viewports, not in Entities, so they are cleared separately.
                foreach (Viewport vp in Viewports)
                    vp.Labels.Clear();

                // Needs Viewports[1] to [3], which exist only after OnHandleCreated.
                int ApplcationCase = Pos2Draw.ApplicationCase;

                // Each wall is built before its fastener. Every Create method catches its own
                // errors, so one failing part does not stop the rest.
                CreatePrecast1();
                CreateFastner1();
                CreatePrecast2();
                CreateFastner2();

                // Loads and dimensions follow the geometry. The dimension methods call
                // Entities.Regen in some cases, which works on everything added so far.
                CreateLoads();
                CreateDimOfPrecast1();
                CreateDimOfPrecast2();




                // Case 0 sets a trimetric overview, a dimetric view tilted 5° about X for fastener
                // 1's loads, and a front view for fastener 2's loads.
                if (ApplcationCase == 0)
                {
                    Viewports[1].SetView(viewType.Trimetric);
                    Viewports[2].SetView(viewType.Dimetric);
                    Viewports[2].RotateCamera(Vector3D.AxisX, -5, false);
                    Viewports[3].SetView(viewType.Front);

                }
                else if (ApplcationCase == 1)
                {
                    // Cases 1 and 2 use front views, with viewport 3 turned 85° about Z.
                    Viewports[1].SetView(viewType.Trimetric);
                    Viewports[2].SetView(viewType.Front);
                    Viewports[3].SetView(viewType.Front);
                    Viewports[3].RotateCamera(Vector3D.AxisZ, -85, false);

                }
                else if (ApplcationCase == 2)
                {
                    Viewports[1].SetView(viewType.Trimetric);
                    Viewports[2].SetView(viewType.Front);
                    Viewports[3].SetView(viewType.Front);
                    Viewports[3].RotateCamera(Vector3D.AxisZ, -85, false);
                }

                // ZoomFit runs after the views are set, so each fit uses the final camera
                // direction.
                foreach (Viewport vp in Viewports)
                    vp.ZoomFit(100);

                // Requests a repaint once, after all changes.
                Invalidate();
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }

        }

        private enum materialEnum
        {
            Beton,
            Metal
        };
        #region DOWNLOAD


        /// <summary>
        /// Loads three more embedded drawings synchronously and adds each to the scene, so their
        /// block definitions are available for later inserts. Unlike the constructor, it does not
        /// clear Entities afterwards, so any visible entities from these drawings stay in the
        /// scene.
        /// </summary>
        public void ReadBlocksFromStream()
        {
            // The first reader is given a null second argument, as in the constructor. The other
            // two use the one-argument constructor.
            Stream mem = MITALOR.DataSet.DataSet.GetStream("TFIXX2.dwg");
            ReadAutodesk dwgread = new ReadAutodesk(mem, null);
            DoWork(dwgread);
            dwgread.AddToScene(this);
            mem.Close();

            // Each stream is closed only after AddToScene, once the synchronous read has finished
            // with it.
            Stream mem2 = MITALOR.DataSet.DataSet.GetStream("1988.dwg");
            ReadAutodesk dwgread2 = new ReadAutodesk(mem2);
            DoWork(dwgread2);

            dwgread2.AddToScene(this);
            mem2.Close();


            Stream mem3 = MITALOR.DataSet.DataSet.GetStream("1980.dwg");
            ReadAutodesk dwgread3 = new ReadAutodesk(mem3);
            DoWork(dwgread3);

            dwgread3.AddToScene(this);
            mem3.Close();
        }

        /// <summary>
        /// Adds the result of a completed ReadAutodesk unit to the scene. Work units of other types
        /// are ignored.
        /// </summary>
        void viewportLayout1_WorkCompleted(object sender, WorkCompletedEventArgs e)
        {
            if (e.WorkUnit is ReadAutodesk)
            {
                ReadAutodesk dwgread = (ReadAutodesk)e.WorkUnit;
                dwgread.AddToScene(this);
            }
        }

        /// <summary>
        /// Shows the failed unit's error text in a message box. No scene state is changed.
        /// </summary>
        void viewportLayout1_WorkFailed(object sender, WorkFailedEventArgs e)
        {
            string msg = string.Format("Asynchronous read failed. Error details:{0}{1}", System.Environment.NewLine, e.Error);
            System.Windows.MessageBox.Show(msg);
        }

        /// <summary>
        /// Shows a fixed message when a work unit is cancelled. Nothing is added to the scene.
        /// </summary>
        void viewportLayout1_WorkCancelled(object sender, EventArgs e)
        {
            System.Windows.MessageBox.Show("Asynchronous read interrupted by user.");
        }

        #endregion
    }
}
