/*
 * Hosts an Eyeshot layout of four viewports and sets it up to show the bound model's position.
 * Setup replaces each toolbar's button list with a trimmed list plus a separator and Apply and
 * Calculate buttons, whose clicks run the shared Apply and Calculate commands on the model's
 * Position. ZoomGraphic3d reloads and redraws the geometry, gives each viewport a fixed view and
 * zoom, locks rotation in viewports 1 to 3 and stores the resulting camera as the default view.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using devDept.Graphics;
using MITALOR.ViewModel;
using MITALOR.Windows.Commands;
using MITALOR.ViewModel.Resources;

namespace MITALOR.Windows.Controls
{
	/// <summary>
	/// Interaktionslogik für GraphicPane3D.xaml
	/// </summary>
	public partial class GraphicPane3D : UserControl
	{
		public GraphicPane3D()
		{
			InitializeComponent();
			// The setup indexes Viewports[0] to [3] and their first toolbar directly, so the XAML
			// layout must provide four viewports with a toolbar each.
			initializeViewport();
		}
		private void initializeViewport()
		{
			try
			{
				viewportLayout1.ActiveViewport.Grid.Visible = true;
				viewportLayout1.ActiveViewport.Grid.AutoSize = true;
				viewportLayout1.ActiveViewport.Grid.AutoStep = false;
				// With AutoStep off the grid spacing stays fixed at 50 units while AutoSize still
				// sizes the grid to the model.
				viewportLayout1.ActiveViewport.Grid.Step = 50;

				viewportLayout1.Viewports[0].ToolBars[0].Position = devDept.Eyeshot.ToolBar.positionType.HorizontalTopLeft;

				if (viewportLayout1.ActiveViewport.OriginSymbol != null)
					viewportLayout1.ActiveViewport.OriginSymbol.Visible = false;
				viewportLayout1.DisplayMode = displayType.Rendered;
				viewportLayout1.Rotate.RotationCenter = rotationCenterType.CursorLocation;
				viewportLayout1.Rendered.EdgeThickness = 1;
				viewportLayout1.Rendered.ShowEdges = false;
				viewportLayout1.Rendered.PlanarReflections = false;
				viewportLayout1.Viewports[0].ShowVertices = false;
				viewportLayout1.ShowCurveDirection = false;
				viewportLayout1.Viewports[0].SortLabels = false;
				viewportLayout1.AutoHideLabels = false;
				viewportLayout1.SelectionColor = System.Drawing.Color.Orange;
				viewportLayout1.Rendered.ShadowMode = shadowType.None;
				viewportLayout1.ViewportsGap = 0;

				// The new list keeps the first six built-in buttons of viewport 0, then appends a
				// separator, Apply and Calculate, which end up at indexes 6, 7 and 8.
				ToolBarButtonList tool3D = new ToolBarButtonList(viewportLayout1.Viewports[0].ToolBars[0]);
				tool3D.Add(viewportLayout1.Viewports[0].ToolBars[0].Buttons[0]);
				tool3D.Add(viewportLayout1.Viewports[0].ToolBars[0].Buttons[1]);
				tool3D.Add(viewportLayout1.Viewports[0].ToolBars[0].Buttons[2]);
				tool3D.Add(viewportLayout1.Viewports[0].ToolBars[0].Buttons[3]);
				tool3D.Add(viewportLayout1.Viewports[0].ToolBars[0].Buttons[4]);
				tool3D.Add(viewportLayout1.Viewports[0].ToolBars[0].Buttons[5]);
				tool3D.Add(new ToolBarButton(null, "Separator", "", ToolBarButton.styleType.Separator, true));

				// The button tooltip texts come from label properties on the layout's model.
				var sApply = viewportLayout1.model.Apply_label;
				// Pack URIs load the images from this assembly's resources; ApplyPic and CalcPic
				// are reused for the 2D toolbars below.
				BitmapImage ApplyPic = new BitmapImage(new Uri("pack://application:,,,/MITALOR.Windows.Controls;component/Images/apply64_black.png"));
				tool3D.Add(new ToolBarButton(ApplyPic, "Apply", sApply, ToolBarButton.styleType.PushButton, true));

				var sCalc = viewportLayout1.model.Calculate_label;
				BitmapImage CalcPic = new BitmapImage(new Uri("pack://application:,,,/MITALOR.Windows.Controls;component/Images/calculater64.png"));
				tool3D.Add(new ToolBarButton(CalcPic, "Calculate", sCalc, ToolBarButton.styleType.PushButton, true));

				viewportLayout1.Viewports[0].ToolBars[0].Buttons = tool3D;
				// Handlers are attached after the list is assigned, using indexes 7 and 8 of the
				// new list.
				viewportLayout1.Viewports[0].ToolBars[0].Buttons[7].Click += ApplyPushButtonClickEventHandler;
				viewportLayout1.Viewports[0].ToolBars[0].Buttons[8].Click += CalculatePushButtonClickEventHandler;

				// This list keeps only four built-in buttons, so here Apply and Calculate sit at
				// indexes 5 and 6.
				ToolBarButtonList tool2D = new ToolBarButtonList(viewportLayout1.Viewports[1].ToolBars[0]);
				tool2D.Add(viewportLayout1.Viewports[1].ToolBars[0].Buttons[0]);
				tool2D.Add(viewportLayout1.Viewports[1].ToolBars[0].Buttons[1]);
				tool2D.Add(viewportLayout1.Viewports[1].ToolBars[0].Buttons[2]);
				tool2D.Add(viewportLayout1.Viewports[1].ToolBars[0].Buttons[3]);
				tool2D.Add(new ToolBarButton(null, "Separator", "", ToolBarButton.styleType.Separator, true));
				tool2D.Add(new ToolBarButton(ApplyPic, "Apply", sApply, ToolBarButton.styleType.PushButton, true));
				tool2D.Add(new ToolBarButton(CalcPic, "Calculate", sCalc, ToolBarButton.styleType.PushButton, true));

				viewportLayout1.Viewports[1].ToolBars[0].Buttons = tool2D;
				viewportLayout1.Viewports[1].ToolBars[0].Buttons[5].Click += ApplyPushButtonClickEventHandler;
				viewportLayout1.Viewports[1].ToolBars[0].Buttons[6].Click += CalculatePushButtonClickEventHandler;
				viewportLayout1.Viewports[1].ToolBars[0].Position = devDept.Eyeshot.ToolBar.positionType.HorizontalTopLeft;

				// Viewports 2 and 3 reuse the same list as viewport 1, so indexes 5 and 6 point to
				// the same button objects; each handler is removed before it is added so it stays
				// subscribed once.
				viewportLayout1.Viewports[2].ToolBars[0].Buttons = tool2D;
				viewportLayout1.Viewports[2].ToolBars[0].Buttons[5].Click -= ApplyPushButtonClickEventHandler;
				viewportLayout1.Viewports[2].ToolBars[0].Buttons[5].Click += ApplyPushButtonClickEventHandler;
				viewportLayout1.Viewports[2].ToolBars[0].Buttons[6].Click -= CalculatePushButtonClickEventHandler;
				viewportLayout1.Viewports[2].ToolBars[0].Buttons[6].Click += CalculatePushButtonClickEventHandler;
				viewportLayout1.Viewports[2].ToolBars[0].Position = devDept.Eyeshot.ToolBar.positionType.VerticalBottomRight;

				viewportLayout1.Viewports[3].ToolBars[0].Buttons = tool2D;
				viewportLayout1.Viewports[3].ToolBars[0].Buttons[5].Click -= ApplyPushButtonClickEventHandler;
				viewportLayout1.Viewports[3].ToolBars[0].Buttons[5].Click += ApplyPushButtonClickEventHandler;
				viewportLayout1.Viewports[3].ToolBars[0].Buttons[6].Click -= CalculatePushButtonClickEventHandler;
				viewportLayout1.Viewports[3].ToolBars[0].Buttons[6].Click += CalculatePushButtonClickEventHandler;
				viewportLayout1.Viewports[3].ToolBars[0].Position = devDept.Eyeshot.ToolBar.positionType.VerticalBottomRight;
				viewportLayout1.setCalcButtonBinding();
				viewportLayout1.Invalidate();
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// The Apply command is switched to silent mode before it runs on the model's Position; the
		/// cast requires cmdApply to be a PositionApplyCommand.
		/// </summary>
		public void ApplyPushButtonClickEventHandler(object sender, EventArgs e)
		{
			((PositionApplyCommand)CommandProvider.cmdApply).SetSilence(true);
			CommandProvider.cmdApply.Execute(this.viewportLayout1.model.Position);
		}

		public void CalculatePushButtonClickEventHandler(object sender, EventArgs e)
		{
			// Calculate receives the same Position object that Apply uses.
			CommandProvider.cmdCalculation.Execute(this.viewportLayout1.model.Position);
		}

		public void ZoomGraphic3d()
		{
			// Geometry is reloaded and redrawn first, because the ZoomFit calls below fit to the
			// entities currently in the scene.
			viewportLayout1.ReadBlocksFromStream();
			viewportLayout1.Redraw3dModel();

			// Viewport 0 is the freely rotating axonometric view; viewport 1 is a parallel front
			// view fitted with a wider margin (130) than viewports 2 and 3 (100).
			viewportLayout1.Viewports[0].SetView(viewType.Axonometric);
			viewportLayout1.Viewports[0].ZoomFit();

			viewportLayout1.Viewports[1].SetView(viewType.Front);
			viewportLayout1.Viewports[1].Camera.ProjectionMode = projectionType.Parallel;
			viewportLayout1.Viewports[1].ZoomFit(130);
			viewportLayout1.Viewports[2].SetView(viewType.Axonometric);
			// For SingleDesign, viewport 2 becomes trimetric turned by -10 about Z and viewport 3
			// stays axonometric; in every other case viewport 2 stays axonometric and viewport 3
			// is turned by -85 about Z.
			if (viewportLayout1.model.Position.ApplicationCase == enApplicationCase.SingleDesign)
			{
				viewportLayout1.Viewports[2].SetView(viewType.Trimetric);
				viewportLayout1.Viewports[2].RotateCamera(Vector3D.AxisZ, -10);
			}
			viewportLayout1.Viewports[2].ZoomFit(100);
			viewportLayout1.Viewports[3].SetView(viewType.Axonometric);
			if (viewportLayout1.model.Position.ApplicationCase != enApplicationCase.SingleDesign)
				viewportLayout1.Viewports[3].RotateCamera(Vector3D.AxisZ, -85);
			viewportLayout1.Viewports[3].ZoomFit(100);
			viewportLayout1.Viewports[0].Focus();
			viewportLayout1.Invalidate();

			// One RotateSettings with Enabled false is shared by viewports 1 to 3, so only
			// viewport 0 keeps rotation.
			RotateSettings noRotate = new RotateSettings();
			noRotate.Enabled = false;
			viewportLayout1.Viewports[1].Rotate = noRotate;
			viewportLayout1.Viewports[2].Rotate = noRotate;
			viewportLayout1.Viewports[3].Rotate = noRotate;

			// SaveView runs last so the stored default camera reflects the views and zooms set
			// above.
			devDept.Eyeshot.Camera c = null;
			viewportLayout1.SaveView(ref c);
			viewportLayout1.DefaultViewCamera = c;

		}
	}
}
