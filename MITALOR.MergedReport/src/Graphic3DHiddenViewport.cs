/*
 * Renders one report position into four PNG snapshots and picks which layers each viewport shows
 * at draw time. GetDefaultImage sets up each of four viewports in turn: size, name, camera and
 * zoom, then writes a raster file. DrawViewport reads the viewport's Name to choose its layer set,
 * so each viewport is named before it is written. All four files share a cleaned position name and
 * a tick stamp. The base path is stored on both result objects and returned.
 */
using devDept.Eyeshot;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MITALOR.Contracts;
using MITALOR.MergedReport;
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Runtime.InteropServices;

namespace MITALOR.MergedReport
{
	public class Graphic3DHiddenViewport : MITALOR.Windows.Controls.Graphic3DViewportLayoutBase
	{
		public Graphic3DHiddenViewport() : base()
		{
		}

        /// <summary>
        /// Runs before each viewport draw. It sets layer visibility from the viewport's Name, then
        /// lets the base class draw. A name that matches no branch keeps whatever visibility was
        /// set last. Any exception is caught and dropped, so a failed frame never reaches the
        /// caller.
        /// </summary>
        protected override void DrawViewport(devDept.Eyeshot.Environment.DrawSceneParams myParams)
        {
            try
			{
                // Full 3D view: shows the 3D dimension layer, the body and both walls and
                // fasteners; hides top dimensions, section and load layers.
                if (((FrameworkElement)myParams.Viewport).Name == "V3D")
                {
                    
                    // The index checks skip dimension layers that are not in Layers. For example,
                    // index 5 with only 5 layers is skipped. The named layers below are read
                    // without a check.
                    if (dimLayer3DIndex < Layers.Count) Layers[dimLayer3DIndex].Visible = true;
                    if (dimLayerTop1Index < Layers.Count) Layers[dimLayerTop1Index].Visible = false;
                    if (dimLayerTop2Index < Layers.Count) Layers[dimLayerTop2Index].Visible = false;
                    if (dimLayerWall1Index < Layers.Count) Layers[dimLayerWall1Index].Visible = false;
                    if (dimLayerWall2Index < Layers.Count) Layers[dimLayerWall2Index].Visible = false;
                    Layers["V3D"].Visible = true;
                    Layers["V3D_WALL1"].Visible = true;
                    Layers["V3D_WALL2"].Visible = true;
                    Layers["V3D_FASTNER1"].Visible = true;
                    Layers["V3D_FASTNER2"].Visible = true;
                    Layers["V2D_SECTION"].Visible = false;
                    Layers["LOAD_FASTNER1"].Visible = false;
                    Layers["LOAD_FASTNER2"].Visible = false;

                }
                else if (((FrameworkElement)myParams.Viewport).Name == "V2D")
                {
                    // Top view: shows the top dimensions and section instead of the 3D body and 3D
                    // dimensions.
                    if (dimLayer3DIndex < Layers.Count) Layers[dimLayer3DIndex].Visible = false;
                    if (dimLayerTop1Index < Layers.Count) Layers[dimLayerTop1Index].Visible = true;
                    if (dimLayerTop2Index < Layers.Count) Layers[dimLayerTop2Index].Visible = true;
                    if (dimLayerWall1Index < Layers.Count) Layers[dimLayerWall1Index].Visible = false;
                    if (dimLayerWall2Index < Layers.Count) Layers[dimLayerWall2Index].Visible = false;
                    Layers["V3D"].Visible = false;
                    Layers["V3D_WALL1"].Visible = true;
                    Layers["V3D_WALL2"].Visible = true;
                    Layers["V3D_FASTNER1"].Visible = true;
                    Layers["V3D_FASTNER2"].Visible = true;
                    Layers["V2D_SECTION"].Visible = true;
                    Layers["LOAD_FASTNER1"].Visible = false;
                    Layers["LOAD_FASTNER2"].Visible = false;
                }
                else if (((FrameworkElement)myParams.Viewport).Name == "V3DHEK")
                {
                    
                    // First detail view: shows only the first wall, first fastener, its load layer
                    // and the wall1 dimensions.
                    if (dimLayer3DIndex < Layers.Count) Layers[dimLayer3DIndex].Visible = false;
                    if (dimLayerTop1Index < Layers.Count) Layers[dimLayerTop1Index].Visible = false;
                    if (dimLayerTop2Index < Layers.Count) Layers[dimLayerTop2Index].Visible = false;
                    if (dimLayerWall1Index < Layers.Count) Layers[dimLayerWall1Index].Visible = true;
                    if (dimLayerWall2Index < Layers.Count) Layers[dimLayerWall2Index].Visible = false;
                    Layers["V3D"].Visible = true;
                    Layers["V3D_WALL1"].Visible = true;
                    Layers["V3D_WALL2"].Visible = false;
                    Layers["V3D_FASTNER1"].Visible = true;
                    Layers["V3D_FASTNER2"].Visible = false;
                    Layers["V2D_SECTION"].Visible = false;
                    Layers["LOAD_FASTNER1"].Visible = true;
                    Layers["LOAD_FASTNER2"].Visible = false;
                }
                else if (((FrameworkElement)myParams.Viewport).Name == "V3DDEMU")
                {
                    
                    // Second detail view: the mirror of the first, with only the second wall,
                    // fastener, load and wall2 dimensions.
                    if (dimLayer3DIndex < Layers.Count) Layers[dimLayer3DIndex].Visible = false;
                    if (dimLayerTop1Index < Layers.Count) Layers[dimLayerTop1Index].Visible = false;
                    if (dimLayerWall1Index < Layers.Count) Layers[dimLayerWall1Index].Visible = false;
                    if (dimLayerTop2Index < Layers.Count) Layers[dimLayerTop2Index].Visible = false;
                    if (dimLayerWall2Index < Layers.Count) Layers[dimLayerWall2Index].Visible = true;
                    Layers["V3D"].Visible = true;
                    Layers["V3D_WALL1"].Visible = false;
                    Layers["V3D_WALL2"].Visible = true;
                    Layers["V3D_FASTNER1"].Visible = false;
                    Layers["V3D_FASTNER2"].Visible = true;
                    Layers["V2D_SECTION"].Visible = false;
                    Layers["LOAD_FASTNER1"].Visible = false;
                    Layers["LOAD_FASTNER2"].Visible = true;
                }
                // Called after the visibility changes so this frame draws with the layer set just
                // chosen.
                base.DrawViewport(myParams);
            }
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns the base image path, or "" when there is no position. A viewport write can still
		/// fail after that path is set; in that case the path is stored and returned anyway.
		/// </summary>
		public string GetDefaultImage()
		{
			string text = "";
			// Couplers keep their application case and other fasteners add 3. So case 0 gives 0
			// for a coupler and 3 otherwise. Checks for 0 or 3 below therefore mean application
			// case 0 for either kind.
			int num = Pos2Draw == null ? 0 : ((Pos2Draw.Fastener1 is IPrecastCoupler) ? Pos2Draw.ApplicationCase : (Pos2Draw.ApplicationCase + 3));
			try
			{
				if (Pos2Draw == null)
					return "";
				
				string getImagePath = base.GetImagePath;
				if (!Directory.Exists(getImagePath))
					Directory.CreateDirectory(getImagePath);
				// Replaces characters that are not allowed in Windows file names, so "A/1:2"
				// becomes "A_1_2".
				string name = Pos2Draw.Name;
				name = name.Replace('\\', '_');
				name = name.Replace('/', '_');
				name = name.Replace(':', '_');
				name = name.Replace('*', '_');
				name = name.Replace('?', '_');
				name = name.Replace('"', '_');
				name = name.Replace('<', '_');
				name = name.Replace('>', '_');
				name = name.Replace('|', '_');
				DateTime now = DateTime.Now;
				// The tick count makes each call's names unique and ties its four files together.
				string text2 = now.Ticks.ToString();
				// The base path has no view suffix. The written files add _3D, _Top, _TRM or _TRM2
				// to the same stem.
				text = Path.Combine(getImagePath, $"Pos_{name}_{text2}.{"png"}");
				Pos2Draw.ResultsMITALOR.ImagePath = text;
				text = Path.Combine(getImagePath, $"Pos_{name}_{text2}.{"png"}");
				Pos2Draw.ResultsGARSARIX.ImagePath = text;
				// The overview images are 300×300 and the detail images 700×700. Each viewport is
				// named just before its write so DrawViewport shows the matching layers.
				base.Viewports[0].Size = new System.Drawing.Size(300, 300);
				((FrameworkElement)base.Viewports[0]).Name = "V3D";
				base.Viewports[0].SetView(viewType.Trimetric);
				base.Viewports[0].ShowLabels = false;
				base.Viewports[0].Grid.Visible = false;
				base.Viewports[0].ZoomFit(50);
				base.Viewports[0].Invalidate();
				string text3 = Path.Combine(getImagePath, $"Pos_{name}_{text2}_3D.{"png"}");
				base.Viewports[0].WriteToFileRaster(1f, text3, ImageFormat.Png, false, false);
				base.Viewports[1].Size = new System.Drawing.Size(300, 300);
				((FrameworkElement)base.Viewports[1]).Name = "V2D";
				base.Viewports[1].SetView(viewType.Top);
				base.Viewports[1].ShowLabels = false;
				base.Viewports[1].ZoomFit(50);
				base.Viewports[1].Invalidate();
				string text4 = Path.Combine(getImagePath, $"Pos_{name}_{text2}_Top.{"png"}");
				base.Viewports[1].WriteToFileRaster(1f, text4, ImageFormat.Png, false, false);
				base.Viewports[2].Size = new System.Drawing.Size(700, 700);
				((FrameworkElement)base.Viewports[2]).Name = "V3DHEK";
				base.Viewports[2].SetView(viewType.Trimetric);
				// For application case 0 the first detail uses a Rhino view turned −15° about Z;
				// other cases keep the trimetric view.
				if (num == 0 || num == 3)
				{
                    base.Viewports[2].SetView(viewType.Rhino);
                    base.Viewports[2].RotateCamera(Vector3D.AxisZ, -15.0, false);
                }
				else
					base.Viewports[2].SetView(viewType.Trimetric);
				base.Viewports[2].ZoomFit(50);
				base.Viewports[2].Invalidate();
				// This dimension layer is on only for this write and off right after, so the other
				// viewports never show it.
				Layers[dimLayerDT1Index].Visible = true;
				string text5 = Path.Combine(getImagePath, $"Pos_{name}_{text2}_TRM.{"png"}");
				// For a GARSARIX anchor the TRM and TRM2 names are swapped, so the report always finds
				// the first fastener's close-up under the name it expects.
				if (Pos2Draw.Fastener1 is IGarsarixAnchor)
					text5 = Path.Combine(getImagePath, $"Pos_{name}_{text2}_TRM2.{"png"}");
				base.Viewports[2].WriteToFileRaster(1f, text5, ImageFormat.Png, false, false);
				Layers[dimLayerDT1Index].Visible = false;
				base.Viewports[3].Size = new System.Drawing.Size(700, 700);
				((FrameworkElement)base.Viewports[3]).Name = "V3DDEMU";
				base.Viewports[3].SetView(viewType.Trimetric);
				// For cases other than 0, the second detail camera is turned −85° about Z; case 0
				// keeps the plain trimetric view.
				if (num != 0 && num != 3)
					base.Viewports[3].RotateCamera(Vector3D.AxisZ, -85.0, false);
				base.Viewports[3].ZoomFit(50);
				base.Viewports[3].Invalidate();
				Layers[dimLayerDT2Index].Visible = true;
				string text6 = Path.Combine(getImagePath, $"Pos_{name}_{text2}_TRM2.{"png"}");
				if (Pos2Draw.Fastener1 is IGarsarixAnchor)
					text6 = Path.Combine(getImagePath, $"Pos_{name}_{text2}_TRM.{"png"}");
				base.Viewports[3].WriteToFileRaster(1f, text6, ImageFormat.Png, false, false);
				Layers[dimLayerDT2Index].Visible = false;
			}
			catch (Exception ex)
			{
				string message = ex.Message;
				// Whatever path was built before the failure is still stored. It stays "" if the
				// failure came before the path was built.
				Pos2Draw.ResultsMITALOR.ImagePath = text;
				Pos2Draw.ResultsGARSARIX.ImagePath = text;
            }
			return text;
		}
	}
}
