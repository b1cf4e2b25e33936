/*
 * Renders a position's 3D model off screen through a hidden Eyeshot viewport. The viewport is
 * built and configured once in the constructor, and the same instance is reused for every position
 * assigned to Pos2draw. ReadImageStreamInBackground loads block data into the viewport.
 * CreateGraphicImageInBackground then passes the current position to it and redraws on the thread
 * that created this object.
 */
using System;
using System.Windows.Threading;

using MITALOR.Contracts;
using devDept.Eyeshot;
using System.Drawing;
using devDept.Graphics;

namespace MITALOR.MergedReport
{
    public class GraphicImagen : DispatcherObject, IDisposable
    {
        private IPosition pos2draw;
        private Graphic3DHiddenViewport viewportLayout1;

        public GraphicImagen()
        {
                viewportLayout1 = new Graphic3DHiddenViewport();
                viewportLayout1.InitializeViewports();
                viewportLayout1.Viewports[0].Grids.Add(new Grid());
                // The hidden control gets a fixed 1457 by 984 pixel size before CreateControl
                // creates its handle, so drawing has a surface without a form.
                viewportLayout1.Size = new Size(1457, 984);
                viewportLayout1.CreateControl();
                viewportLayout1.ActiveViewport.Grid.Visible = false;
                viewportLayout1.Rotate.RotationCenter = rotationCenterType.CursorLocation;
                viewportLayout1.Rendered.EdgeThickness = 1.0f;
                viewportLayout1.Rendered.ShowEdges = false;
                viewportLayout1.Rendered.PlanarReflections = false;
                viewportLayout1.Viewports[0].ShowVertices = false;
                viewportLayout1.ShowCurveDirection = false;
                // Only the second viewport is switched to perspective projection; this constructor
                // leaves the first one's projection unchanged.
                viewportLayout1.Viewports[1].Camera.ProjectionMode = projectionType.Perspective;
        }

        /// <summary>
        /// This constructor creates the viewport like the parameterless one and sets the position
        /// to draw.
        /// </summary>
        public GraphicImagen(IPosition pos) : this()
        {
            Pos2draw = pos;
        }

        public IPosition Pos2draw { get {  return pos2draw; } set { pos2draw = value;  } }

        public void ReadImageStreamInBackground()
        {
            viewportLayout1.ReadBlocksFromStream();
        }
        
        public void CreateGraphicImageInBackground()
        {
            try
            {
                // With no position set, nothing is redrawn and the viewport keeps whatever model
                // it last drew.
                if (Pos2draw == null)
                    return;

                // Dispatcher.Invoke runs the drawing synchronously on the creating thread, so a
                // caller on another thread blocks until the redraw ends; the value GetDefaultImage
                // returns is not kept here.
                Dispatcher.Invoke(new Action(() =>
                {
                    viewportLayout1.Pos2Draw = Pos2draw;
                    viewportLayout1.Redraw3dModel();
                    viewportLayout1.GetDefaultImage();
                }));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Dispose()
        {
            viewportLayout1?.Dispose();
        }
    }
}
