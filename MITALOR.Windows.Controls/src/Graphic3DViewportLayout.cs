/*
 * Shows a precast connection position in four Eyeshot viewports, lets the user edit dimensions,
 * load labels and edges in place, and writes PNG snapshots of the views. Hovering in OnMouseMove
 * finds a label, dimension or edge under the cursor, highlights it and stores it in labToEdit,
 * dimToEdit or nearestEdge. A left-button release then opens a DimEditor for the stored dimension
 * or label and writes the typed value into Pos2Draw, while a double click toggles the stored edge
 * on or off. View-model changes reach the drawing through OnViewModelPropertyChanged, which picks
 * the rebuild and redraw helpers to run. DrawViewport sets layer visibility by viewport name
 * before each viewport is drawn, and GetDefaultImage reshapes all four viewports for capture and
 * restores them afterwards.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Environment;
using devDept.Geometry;
using devDept.Graphics;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using devDept.Eyeshot.Labels;
using SellaVia.Measurement;
using MITALOR.Services;
using System.Windows.Media.Imaging;
using MITALOR.Windows.Commands;
using MITALOR.ViewModel;
using MITALOR.Contracts;
using SellaVia.WPF.Controlls;
using Colors = System.Drawing.Color;
using Layer = devDept.Eyeshot.Layer;
using Line = devDept.Eyeshot.Entities.Line;
using Label = devDept.Eyeshot.Labels.Label;

namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// Provides visualization of building structures, dimensions and anchors
    /// </summary>
    public class Graphic3DViewportLayout : Graphic3DViewportLayoutBase
    {
        /// <summary>
        /// Dimension found under the cursor by OnMouseMove. OnMouseLeftButtonUp edits it only while
        /// its Selected flag is still set, so a reference left over from an earlier hover does
        /// nothing once the flag has been cleared.
        /// </summary>
        private Dimension dimToEdit;

        /// <summary>
        /// PropLabel that OnMouseMove marked as editable. It is set only when the label passes the
        /// fastener and application-case test, and it is cleared after an accepted edit.
        /// </summary>
        private Label labToEdit;

        /// <summary>
        /// Edge path currently highlighted under the cursor. It holds line weight 6 while hovered
        /// and goes back to weight 3 and null when the cursor leaves, so OnDoubleClick acts only on
        /// an edge hovered by the most recent move.
        /// </summary>
        private LinearPath nearestEdge;

        /// <summary>
        /// View model whose Position supplies Pos2Draw and whose PropertyChanged events drive all
        /// redrawing in OnViewModelPropertyChanged.
        /// </summary>
        public GraphicPane3DViewModel model = new GraphicPane3DViewModel();

        /// <summary>
        /// Screen location for the DimEditor dialog. OnMouseMove updates it on every move, before
        /// any early return, so the dialog opens near the last cursor position.
        /// </summary>
        Point wLocation;
        /// <summary>
        /// Pos2Draw is taken from model.Position here and taken again only when IModel or
        /// ApplicationCase change. Toolbar tooltips follow the culture command through
        /// OnCultureChanged.
        /// </summary>
        public Graphic3DViewportLayout()
        {
            Pos2Draw = model.Position;
            model.PropertyChanged += OnViewModelPropertyChanged;
            CommandProvider.cmdCultureChange.Executed += OnCultureChanged;
        }

        /// <summary>
        /// Binds the enabled state of the calculate buttons to <c>CalcEnabled</c>
        /// </summary>
        public void setCalcButtonBinding()
        {            
            // The one-way binding makes the calculate buttons follow model.CalcEnabled. Viewport 0
            // has the button at index 8 and the other three at index 6, the same indexes
            // DrawViewport and OnCultureChanged use. All four viewports and their first toolbars
            // must exist before this is called, or the indexing throws.
            Binding myBinding = new Binding();
            myBinding.Source = model;
            myBinding.Path = new PropertyPath("CalcEnabled");
            myBinding.Mode = BindingMode.OneWay;
            // DrawViewport also sets this Enabled flag directly on every draw from
            // cmdCalculation.CanExecute, so both sources write the same property.
            Viewports[0].ToolBars[0].Buttons[8].SetBinding(ToolBarButton.EnabledProperty, myBinding);
            Viewports[1].ToolBars[0].Buttons[6].SetBinding(ToolBarButton.EnabledProperty, myBinding);
            Viewports[2].ToolBars[0].Buttons[6].SetBinding(ToolBarButton.EnabledProperty, myBinding);
            Viewports[3].ToolBars[0].Buttons[6].SetBinding(ToolBarButton.EnabledProperty, myBinding);
        }

        /// <summary>
        /// Saves images of the viewports and generates the image path of the current position.
        /// </summary>
        /// <returns>The generated image path.</returns>
        public String GetDefaultImage()
        {
            string imgFullPath = "";
            // Sizes and cameras of all four viewports are saved before the capture steps change
            // them, and the finally block writes them back. The cameras are cloned so the saved
            // state stays apart from the live cameras that SetView and RotateCamera alter.
            var size = Viewports[0].Size;
            var size1 = Viewports[1].Size;
            var size2 = Viewports[2].Size;
            var size3 = Viewports[3].Size;

            var cam = (Camera)Viewports[0].Camera.Clone();
            var cam1 = (Camera)Viewports[1].Camera.Clone();
            var cam2 = (Camera)Viewports[2].Camera.Clone();
            var cam3 = (Camera)Viewports[3].Camera.Clone();

            // Maps the application case to one number per fastener family: a coupler keeps the
            // enum value and any other fastener adds 3. For example, an enum value of 2 gives 2
            // for a coupler and 5 otherwise, and both then select the same 600×800 top-view layout
            // below.
            int appCase = Pos2Draw.Fastener1 is IPrecastCoupler ? (int)Pos2Draw.ApplicationCase : (int)Pos2Draw.ApplicationCase + 3;

            try
            {
                // GetImagePath comes from the base class. The folder is created on first use so
                // the raster writes below have a target.
                string imgPath = GetImagePath;
                if (!Directory.Exists(imgPath)) Directory.CreateDirectory(imgPath);
                //Sets the imagepath for the images
                string name = Pos2Draw.Name;
                // Characters that Windows forbids in file names become underscores, so a position
                // named "A/1:B" produces "A_1_B" in every file name.
                name = name.Replace('\\', '_');
                name = name.Replace('/', '_');
                name = name.Replace(':', '_');
                name = name.Replace('*', '_');
                name = name.Replace('?', '_');
                name = name.Replace('\"', '_');
                name = name.Replace('<', '_');
                name = name.Replace('>', '_');
                name = name.Replace('|', '_');
                // The tick count of the current time gives this call a unique stem, and all four
                // raster files share it: Pos_<name>_<ticks> with the suffix _3D, _Top, _TRM or
                // _TRM2 added.
                var dirTime = DateTime.Now.Ticks.ToString();
                // The stem path stored on both results and returned has no file written under it
                // by this method. Only the suffixed variants are written below.
                imgFullPath = Path.Combine(imgPath, string.Format("Pos_{0}_{1}.{2}", name, dirTime, "png"));
                Pos2Draw.ResultsMITALOR.ImagePath = imgFullPath;

                imgFullPath = Path.Combine(imgPath, string.Format("Pos_{0}_{1}.{2}", name, dirTime, "png"));
                Pos2Draw.ResultsGARSARIX.ImagePath = imgFullPath;



                //Sets the 3D view Size
                Viewports[0].Size = new System.Drawing.Size(700, 700);

                //Sets the 3D view Isometric
                Viewports[0].SetView(viewType.Isometric);

                // Icon, labels and grid are hidden so the raster holds only the model. The finally
                // block puts them back.
                Viewports[0].CoordinateSystemIcon.Visible = false;
                Viewports[0].ShowLabels = false;
                Viewports[0].Grid.Visible = false;
                // The ZoomFit margin of 50 and the Invalidate before writing make sure the raster
                // shows the refitted, decluttered view instead of the last on-screen frame.
                Viewports[0].ZoomFit(50);
                Viewports[0].Invalidate();
                // The 3D snapshot is written with the _3D suffix at scale 1 as PNG.
                string viewpath = Path.Combine(imgPath, string.Format("Pos_{0}_{1}_3D.{2}", name, dirTime, "png"));
                //Saves the 3D view to the path
                Viewports[0].WriteToFileRaster(1F, viewpath, ImageFormat.Png, false, false);


                //Sets the top view Size
                if(appCase == 0 || appCase == 3) Viewports[1].Size = new System.Drawing.Size(700, 500);
                else if(appCase == 2 || appCase == 5) Viewports[1].Size = new System.Drawing.Size(600, 800);
                else Viewports[1].Size = new System.Drawing.Size(700, 700);

                //Sets the top view Top
                Viewports[1].SetView(viewType.Top);
                Viewports[1].CoordinateSystemIcon.Visible = false;
                Viewports[1].ShowLabels = false;

                // Zoom margins go with the sizes chosen above: cases 0/3 use 700×500 with 80,
                // cases 2/5 use 600×800 with 130, and the rest use 700×700 with 100.
                if(appCase == 0 || appCase == 3) Viewports[1].ZoomFit(80);
                else if (appCase == 2 || appCase == 5) Viewports[1].ZoomFit(130);
                else Viewports[1].ZoomFit(100);
                Viewports[1].Invalidate();

                // The DT1/DT2 top dimension layers are switched on only for the top snapshot and
                // switched off right after it, so they never appear in the interactive views.
                Layers[dimLayerTopDT1Index].Visible = true;
                Layers[dimLayerTopDT2Index].Visible = true;
                string topviewpath = Path.Combine(imgPath, string.Format("Pos_{0}_{1}_Top.{2}", name, dirTime, "png"));
                Viewports[1].WriteToFileRaster(1F, topviewpath, ImageFormat.Png, false, false);
                Layers[dimLayerTopDT1Index].Visible = false;
                Layers[dimLayerTopDT2Index].Visible = false;

                //Sets the DT view Size
                Viewports[2].Size = new System.Drawing.Size(700, 700);
                Viewports[2].SetView(viewType.Isometric);

                if(appCase == 0 || appCase == 3)
                {
                    Viewports[2].SetView(viewType.SE); //SE
                    Viewports[2].RotateCamera(new devDept.Geometry.Vector3D(0.0, 0.0, 1.0), -10.0, false); //씨 z축 10도 만큼 회전
                }
                else Viewports[2].SetView(viewType.Isometric);
                // Viewports 2 and 3 keep their labels and grid, unlike viewports 0 and 1, so load
                // labels and dimension text appear in these two rasters.
                Viewports[2].CoordinateSystemIcon.Visible = false;
                Viewports[2].ZoomFit(100);
                Viewports[2].Invalidate();

                // The DT1 dimension layer is visible only while viewport 2 is written.
                Layers[dimLayerDT1Index].Visible = true;
                string dtviewpath = Path.Combine(imgPath, string.Format("Pos_{0}_{1}_TRM.{2}", name, dirTime, "png"));
                // For a GARSARIX anchor, the _TRM and _TRM2 file names of viewports 2 and 3 are
                // swapped; line 186 mirrors this.
                if (Pos2Draw.Fastener1 is IGarsarixAnchor) dtviewpath = Path.Combine(imgPath, string.Format("Pos_{0}_{1}_TRM2.{2}", name, dirTime, "png"));
                Viewports[2].WriteToFileRaster(1F, dtviewpath, ImageFormat.Png, false, false);
                Layers[dimLayerDT1Index].Visible = false;                

                //Sets the DT2 view
                Viewports[3].Size = new System.Drawing.Size(700, 700);
                Viewports[3].SetView(viewType.Isometric);
                // In cases 0/3, viewport 3 stays plain isometric while viewport 2 was turned to
                // SE. In every other case, viewport 3 is the one rotated.
                if(!(appCase == 0 || appCase == 3)) Viewports[3].RotateCamera(new devDept.Geometry.Vector3D(0.0, 0.0, 1.0), -85.0, false); //씨 z축 85도 만큼 회전
                Viewports[3].CoordinateSystemIcon.Visible = false;
                Viewports[3].ZoomFit(100);
                Viewports[3].Invalidate();

                Layers[dimLayerDT2Index].Visible = true;
                // The default _TRM2 name for viewport 3 is swapped with viewport 2's _TRM name
                // when the first fastener is an IGarsarixAnchor.
                string dt2viewpath = Path.Combine(imgPath, string.Format("Pos_{0}_{1}_TRM2.{2}", name, dirTime, "png"));
                if (Pos2Draw.Fastener1 is IGarsarixAnchor) dt2viewpath = Path.Combine(imgPath, string.Format("Pos_{0}_{1}_TRM.{2}", name, dirTime, "png"));
                Viewports[3].WriteToFileRaster(1F, dt2viewpath, ImageFormat.Png, false, false);
                Layers[dimLayerDT2Index].Visible = false;

            }
            catch (Exception)
            {
                // On any failure, both results get imgFullPath. That is the empty string if the
                // failure came before the stem was built, and the stem otherwise. The same value
                // is returned below.
                Pos2Draw.ResultsMITALOR.ImagePath = imgFullPath;
                Pos2Draw.ResultsGARSARIX.ImagePath = imgFullPath;
            }
            finally
            {
                // Restoring runs whether or not the capture succeeded: size, coordinate icon, grid
                // and labels come back, and the view is reset from the saved rotation, target,
                // distance and zoom factor.
                Viewports[0].Size = size;
                Viewports[0].CoordinateSystemIcon.Visible = true;
                Viewports[0].Grid.Visible = true;
                Viewports[0].ShowLabels = true;

                Viewports[1].Camera = cam;
                Viewports[0].SetView(cam.Rotation, cam.Target, cam.Distance, cam.ZoomFactor);
                Viewports[0].Invalidate();

                // Viewports 1 to 3 get back size, icon and labels, and their camera is restored
                // both by assigning the saved clone and through SetView.
                Viewports[1].Size = size1;
                Viewports[1].CoordinateSystemIcon.Visible = true;
                Viewports[1].ShowLabels = true;
                Viewports[1].Camera = cam1;
                Viewports[1].SetView(cam1.Rotation, cam1.Target, cam1.Distance, cam1.ZoomFactor);
                Viewports[1].Invalidate();

                Viewports[2].Size = size2;
                Viewports[2].CoordinateSystemIcon.Visible = true;  
                Viewports[2].ShowLabels = true;
                Viewports[2].Camera = cam2;
                Viewports[2].SetView(cam2.Rotation, cam2.Target, cam2.Distance, cam2.ZoomFactor);
                Viewports[2].Invalidate();

                Viewports[3].Size = size3;
                Viewports[3].CoordinateSystemIcon.Visible = true;
                Viewports[3].ShowLabels = true;
                Viewports[3].Camera = cam3;
                Viewports[3].SetView(cam3.Rotation, cam3.Target, cam3.Distance, cam3.ZoomFactor);
                Viewports[3].Invalidate();
            }

            // Returns the shared stem path, or the empty string if building it failed.
            return imgFullPath;
        }

        /// <summary>
        /// Handles the MouseMove event of the graphic viewport layout.
        /// </summary>
        /// <param name="e">The MouseEventArgs object containing event data.</param>
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // 마우스 위치 -> 윈도우 기준
            wLocation = e.GetPosition(Application.Current.MainWindow);
            // 윈도우 위치
            var curWinPos = GetWindowActualPosition(Application.Current.MainWindow);
            // 마우스 위치 -> 모니터 기준
            wLocation.X += curWinPos.X + 20;
            // Offsets the dialog 20 units right of and 20 units above the cursor. For example, a
            // cursor at (100, 50) in a window at (300, 200) gives (420, 230).
            wLocation.Y += curWinPos.Y - 20;            

            // 현재 마우스 위치
            var curMPos = RenderContextUtility.ConvertPoint(GetMousePosition(e));

            // 현재 액션모드가 기본 상태가 아이거나 뷰포트의 툴바안에 마우스 커서가 속해 있으면 기본 이벤트를 발생한다.
            if ((ActionMode != actionType.None || Viewports[0].ToolBars[0].Contains(curMPos)))
            {
                // Only viewport 0's toolbar is tested. While an action mode runs, earlier
                // selections and the edge highlight are left exactly as they were.
                base.OnMouseMove(e);
                return;
            }



            // Selection is cleared on every move and set again only on the hovered item.
            // OnMouseLeftButtonUp relies on this, since a stored dimension or label is still
            // Selected only if the last move found it.
            try
            {
                // 모든 객체의 선택 상태를 초기화해준다. (기존 선택된 객체들)
                Entities.ClearSelection();

                // 선택된 라벨을 초기화해준다.
                Labels.ClearSelection();

                // 라벨이 있는지 확인 (현재 마우스 위치에서 찾아낸다.)
                var idxLabel = GetLabelUnderMouseCursor(curMPos);
                // Labels take priority over entities. Once a label is hit, the method returns
                // early, and base.OnMouseMove is not called for that move.
                if (idxLabel > -1)
                {
                    Label lab;
                    // 라벨
                    lab = Labels[idxLabel];

                    // A non-selectable label changes nothing beyond the selection reset, and the
                    // cursor keeps its previous shape.
                    if (lab.Selectable)
                    {
                        var entityLables = lab as PropLabel;
                        // Load labels are editable only for a GARSARIX anchor or outside Case_M.
                        // Otherwise the Help cursor marks them as read-only.
                        if (entityLables != null && (Pos2Draw.Fastener1 is IGarsarixAnchor || Pos2Draw.ApplicationCase != ApplicationCase.Case_M))
                        {
                            // Only this branch stores labToEdit. The Help-cursor branch below
                            // leaves any older reference in place, but its Selected flag is
                            // already cleared, so a mouse-up ignores it.
                            labToEdit = entityLables;
                            lab.Selected  = true;

                            // 핸드 모양 커서로 링크가 연결되어 있음을 알림
                            Cursor = Cursors.Hand;

                            // 화면 갱신
                            Invalidate();
                        }
                        else if (entityLables != null)
                        {
                            // Read-only load label: the cursor changes, but nothing is selected or
                            // stored.
                            Cursor = Cursors.Help;

                        }
                        else
                        {
                            // 기존 라벨과 거리가 멀어지면 기본 상태로...
                            Cursor = Cursors.Arrow;

                            // A selectable label that is not a PropLabel ends any earlier label
                            // highlight.
                            if (labToEdit != null)
                            {
                                // 기존 라벨 선택 해제..
                                labToEdit.Selected = false;
                                Invalidate();
                            }
                        }
                    }

                    // This early return skips base.OnMouseMove for every label hit.
                    return;
                }

                //Edge가 있는지
                var idxEntity = base.GetEntityUnderMouseCursor(curMPos);

                // A negative index means no entity under the cursor, which leads to the reset
                // branch at the end.
                if (idxEntity > -1)
                {
                    Entity entity = Entities[idxEntity];

                    // Edges are recognised by a string tag in EntityData. Entities with non-string
                    // data get null here and fall through to the reset branch.
                    string entityData = entity.EntityData as string;

                    //Dimension이 있는지
                    if (entity is Dimension)
                    {
                        // Any Dimension is highlighted and stored, but OnMouseLeftButtonUp edits
                        // only those that are NamedLinearDim.
                        dimToEdit = entity as Dimension;
                        dimToEdit.Selected = true;
                        // 핸드 모양 커서로 링크가 연결되어 있음을 알림
                        Cursor = Cursors.Hand;

                        // 화면 갱신
                        Invalidate();
                    }
                    else if (entity is LinearPath && (entityData == "EdgeLeftMITALOR" || entityData == "EdgeRightMITALOR" || entityData == "EdgeTopMITALOR" || entityData == "EdgeBottomMITALOR" || entityData == "EdgeLeftGARSARIX" || entityData == "EdgeRightGARSARIX" || entityData == "EdgeTopGARSARIX" || entityData == "EdgeBottomGARSARIX"))
                    {
                        // 핸드 모양 커서로 링크가 연결되어 있음을 알림
                        Cursor = Cursors.Hand;

                        // Highlights the edge by setting weight 6 per entity. The paths further
                        // down set weight 3 again and clear nearestEdge when the cursor leaves.
                        nearestEdge = entity as LinearPath;
                        nearestEdge.LineWeight = 6;
                        nearestEdge.LineWeightMethod = colorMethodType.byEntity;
                        nearestEdge.Selected = true;

                        // 화면 갱신
                        Invalidate();
                    }
                    else
                    {
                        // 기존 라벨과 거리가 멀어지면 기본 상태로...
                        Cursor = Cursors.Arrow;

                        // Leaving a dimension clears only its Selected flag. dimToEdit keeps the
                        // reference, which the Selected test in OnMouseLeftButtonUp then ignores.
                        if (dimToEdit != null)
                        {
                            // 기존 라벨 선택 해제..
                            dimToEdit.Selected = false;
                            Invalidate();
                        }

                        // Setting nearestEdge to null after the reset stops a later double click
                        // from toggling an edge the cursor has left.
                        if (nearestEdge != null)
                        {
                            nearestEdge.LineWeight = 3;
                            nearestEdge.LineWeightMethod = colorMethodType.byEntity;
                            nearestEdge.Selected = false;
                            Invalidate();

                            nearestEdge = null;
                        }
                    }
                }
                else
                {
                    // 기존 라벨과 거리가 멀어지면 기본 상태로...
                    Cursor = Cursors.Arrow;

                    // Same reset as above for empty space: the dimension loses its selection and
                    // the edge its highlight.
                    if (dimToEdit != null)
                    {
                        // 기존 라벨 선택 해제..
                        dimToEdit.Selected = false;
                        Invalidate();
                    }

                    if (nearestEdge != null)
                    {
                        nearestEdge.LineWeight = 3;
                        nearestEdge.LineWeightMethod = colorMethodType.byEntity;
                        nearestEdge.Selected = false;
                        Invalidate();

                        nearestEdge = null;
                    }
                }
            }
            catch (Exception)
            {
                //초기화 되지 않음
            }
            // Reached for entity hits and misses, and after a swallowed exception, so base hover
            // handling still runs.
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Handles the left mouse button up event.
        /// </summary>
        /// <param name="e">The MouseButtonEventArgs object containing event data.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // dimRect에 있는 객체가 선택되어 있다면
            if (dimToEdit != null && dimToEdit.Selected)
            {
                // Only a NamedLinearDim carries the NameProp key and the MinVal/MaxVal limits. Any
                // other dimension gets just the base handling.
                NamedLinearDim entityDimension = dimToEdit as NamedLinearDim;

                if (entityDimension == null)
                {
                    base.OnMouseLeftButtonUp(e);
                    return;
                }
                // The editor is modal and topmost, and opens at the screen point OnMouseMove
                // computed.
                DimEditor editor = new DimEditor();                
                editor.Topmost = true;
                editor.Location = wLocation;                

                // The start text is the override text if present, otherwise the measured distance
                // with at most two decimals. For example, 125.456 shows as "125.46" and 90 shows
                // as "90".
                if (dimToEdit.TextOverride == null)
                    editor.Dimtext = dimToEdit.Distance.ToString("0.##");
                else
                    editor.Dimtext = dimToEdit.TextOverride;


                // The allowed range comes from the dimension itself. The load-label editor below
                // instead uses the full double range.
                editor.MaxVal = entityDimension.MaxVal;
                editor.MinVal = entityDimension.MinVal;
                editor.ShowDialog();


                // A cancelled dialog changes no data. dimToEdit stays set, and base handling runs.
                if (editor.DialogResult.HasValue && editor.DialogResult.Value)
                {
                    // 값이 숫자가 아닐때 혹은 표식이 잘못됬을 때
                    double result = double.NaN;
                    // Parsing uses the current culture, so "12,5" reads as 12.5 where the comma is
                    // the decimal separator. On failure the method returns at once, without base
                    // handling and with dimToEdit still set.
                    if (!double.TryParse(editor.Dimtext, out result))
                        return;

                    if(dimToEdit != null)
                    {
                        if(entityDimension != null)
                        {
                            // Most cases copy the element through the factory, change the copy,
                            // optionally run CalculateTR on the copy, and then assign the copy
                            // back to Pos2Draw. The HR, OFFSET and GAP cases change the current
                            // element in place instead.
                            switch (entityDimension.NameProp)
                            {
                                #region Precast 1
                                case "C3_EL1":
                                    double mitalorValue;
                                    // The threshold is 90 for a coupler whose AnchorType is
                                    // Anchor_80, Anchor_70, Anchor_10 or EKD, and 125 otherwise.
                                    // The double negation is true exactly when the type is one of
                                    // the first three.
                                    mitalorValue = 125;
                                    if (Pos2Draw.Fastener1 is IPrecastCoupler && (!((Pos2Draw.Fastener1 as IPrecastCoupler).AnchorType != EAnchorType.Anchor_80 && (Pos2Draw.Fastener1 as IPrecastCoupler).AnchorType != EAnchorType.Anchor_70 && (Pos2Draw.Fastener1 as IPrecastCoupler).AnchorType != EAnchorType.Anchor_10) || (Pos2Draw.Fastener1 as IPrecastCoupler).AnchorType == EAnchorType.EKD))
                                        mitalorValue = 90;

                                    // The edge distance switches the case. With threshold 125,
                                    // typing 100 in Case_M_FL gives Case_M_FS, and typing 150 or a
                                    // negative value in Case_M_FS gives Case_M_FL. A value of 0
                                    // keeps either case.
                                    if (Pos2Draw.Fastener1 is IPrecastCoupler && Pos2Draw.ApplicationCase == ApplicationCase.Case_M_FL && result > 0 && result <= mitalorValue)
                                    {
                                        Pos2Draw.ApplicationCase = ApplicationCase.Case_M_FS;
                                    }
                                    else if(Pos2Draw.Fastener1 is IPrecastCoupler && Pos2Draw.ApplicationCase == ApplicationCase.Case_M_FS && (result > mitalorValue || result < 0))
                                    {
                                        Pos2Draw.ApplicationCase = ApplicationCase.Case_M_FL;
                                    }

                                    // The edit goes into a factory copy of element 1, not the live
                                    // element, until the final assignment.
                                    IPrecastElement CopyEl1_FG1 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL1);
                                    CopyEl1_FG1.C3[Linear.mm] = result;

                                    // A negative distance means the side has no edge. Bit tests
                                    // guard the += and -= on the flags, so a bit is never added or
                                    // removed twice. For example, with Edges = Left|Top and a
                                    // value of −1, Edges becomes Top.
                                    if (result < 0 && (CopyEl1_FG1.Edges & glEdge.Left) == glEdge.Left)
                                        CopyEl1_FG1.Edges -= glEdge.Left;
                                    else if (result >= 0 && !((CopyEl1_FG1.Edges & glEdge.Left) == glEdge.Left))
                                        CopyEl1_FG1.Edges += glEdge.Left;

                                    // The TR calculation sees the edited copy together with the
                                    // current element 2, before the copy replaces element 1.
                                    Pos2Draw.CalculateTR(CopyEl1_FG1, Pos2Draw.PrecastEL2);
                                    Pos2Draw.PrecastEL1 = CopyEl1_FG1;
                                    break;
                                case "C2_EL1":
                                    IPrecastElement CopyEl1_FG2 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL1);
                                    // The same edge rule applies to C2 and the Bottom flag. No TR
                                    // calculation follows for C2, C1 or C4.
                                    CopyEl1_FG2.C2[Linear.mm] = result;

                                    if (result < 0 && (CopyEl1_FG2.Edges & glEdge.Bottom) == glEdge.Bottom)
                                        CopyEl1_FG2.Edges -= glEdge.Bottom;
                                    else if (result >= 0 && !((CopyEl1_FG2.Edges & glEdge.Bottom) == glEdge.Bottom))
                                        CopyEl1_FG2.Edges += glEdge.Bottom;
                                    Pos2Draw.PrecastEL1 = CopyEl1_FG2;
                                    break;
                                case "C1_EL1":
                                    IPrecastElement CopyEl1_FG3 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL1);
                                    // C1 is tied to the Right flag by the same sign rule.
                                    CopyEl1_FG3.C1[Linear.mm] = result;

                                    if (result < 0 && (CopyEl1_FG3.Edges & glEdge.Right) == glEdge.Right)
                                        CopyEl1_FG3.Edges -= glEdge.Right;
                                    else if (result >= 0 && !((CopyEl1_FG3.Edges & glEdge.Right) == glEdge.Right))
                                        CopyEl1_FG3.Edges += glEdge.Right;
                                    Pos2Draw.PrecastEL1 = CopyEl1_FG3;
                                    break;
                                case "C4_EL1":
                                    IPrecastElement CopyEl1_FG4 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL1);
                                    // C4 is tied to the Top flag by the same sign rule.
                                    CopyEl1_FG4.C4[Linear.mm] = result;

                                    if (result < 0 && (CopyEl1_FG4.Edges & glEdge.Top) == glEdge.Top)
                                        CopyEl1_FG4.Edges -= glEdge.Top;
                                    else if (result >= 0 && !((CopyEl1_FG4.Edges & glEdge.Top) == glEdge.Top))
                                        CopyEl1_FG4.Edges += glEdge.Top;

                                    Pos2Draw.PrecastEL1 = CopyEl1_FG4;
                                    break;
                                case "C11_EL1":
                                    IPrecastElement CopyEl1_FG5 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL1);
                                    // C11 and C12 always add up to the current thickness. With a
                                    // thickness of 200 and C11 = 80, C12 becomes 120.
                                    CopyEl1_FG5.C11[Linear.mm] = result;
                                    CopyEl1_FG5.C12[Linear.mm] = Pos2Draw.PrecastEL1.Thickness[Linear.mm] - result;

                                    Pos2Draw.CalculateTR(CopyEl1_FG5, Pos2Draw.PrecastEL2);
                                    Pos2Draw.PrecastEL1 = CopyEl1_FG5;
                                    break;
                                case "C12_EL1":
                                    IPrecastElement CopyEl1_FG6 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL1);
                                    // Mirror of the C11 case: the typed C12 fixes C11 as thickness
                                    // minus C12.
                                    CopyEl1_FG6.C12[Linear.mm] = result;
                                    CopyEl1_FG6.C11[Linear.mm] = Pos2Draw.PrecastEL1.Thickness[Linear.mm] - result;

                                    Pos2Draw.CalculateTR(CopyEl1_FG6, Pos2Draw.PrecastEL2);
                                    Pos2Draw.PrecastEL1 = CopyEl1_FG6;
                                    break;
                                #endregion

                                #region Precast 2
                                case "C11_EL2":
                                    // Element 2 follows the same C11/C12 complement rule, using
                                    // its own thickness, and the TR calculation pairs the current
                                    // element 1 with the copy.
                                    IPrecastElement CopyEl2_FG1 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL2);
                                    CopyEl2_FG1.C11[Linear.mm] = result;
                                    CopyEl2_FG1.C12[Linear.mm] = Pos2Draw.PrecastEL2.Thickness[Linear.mm] - result;

                                    Pos2Draw.CalculateTR(Pos2Draw.PrecastEL1, CopyEl2_FG1);
                                    Pos2Draw.PrecastEL2 = CopyEl2_FG1;
                                    break;
                                case "C12_EL2":
                                    IPrecastElement CopyEl2_FG2 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL2);
                                    CopyEl2_FG2.C12[Linear.mm] = result;
                                    CopyEl2_FG2.C11[Linear.mm] = Pos2Draw.PrecastEL2.Thickness[Linear.mm] - result;

                                    Pos2Draw.CalculateTR(Pos2Draw.PrecastEL1, CopyEl2_FG2);
                                    Pos2Draw.PrecastEL2 = CopyEl2_FG2;
                                    break;
                                case "WT2_EL1":
                                    // A zero or negative thickness is ignored. The edit still
                                    // counts as accepted, so dimToEdit is cleared and the view
                                    // invalidated.
                                    if (result <= 0) break;

                                    // The thickness change is split evenly between both covers.
                                    // Going from 200 to 240 gives diff = 40, so C11 and C12 each
                                    // grow by 20 and still add up to the thickness if they did
                                    // before.
                                    var diff = result - Pos2Draw.PrecastEL1.Thickness[Linear.mm];
                                    IPrecastElement CopyEl1_FG8 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL1);
                                    CopyEl1_FG8.C11[Linear.mm] += diff / 2;
                                    CopyEl1_FG8.C12[Linear.mm] += diff / 2;
                                    CopyEl1_FG8.Thickness[Linear.mm] = result;
                                    Pos2Draw.CalculateTR(CopyEl1_FG8, Pos2Draw.PrecastEL2);

                                    // HR follows the case: Case_M_FL uses the full new thickness,
                                    // and Case_M_FS uses the smaller of HRmax and thickness (the
                                    // thickness if the fastener is not a coupler). For example,
                                    // HRmax 150 with thickness 240 gives 150. Other cases keep the
                                    // copied HR.
                                    if (Pos2Draw.ApplicationCase == ApplicationCase.Case_M_FL)
                                        CopyEl1_FG8.HR[Linear.mm] = CopyEl1_FG8.Thickness[Linear.mm];
                                    else if(Pos2Draw.ApplicationCase == ApplicationCase.Case_M_FS)
                                        CopyEl1_FG8.HR[Linear.mm] = Math.Min((Pos2Draw.Fastener1 as IPrecastCoupler)?.HRmax ?? CopyEl1_FG8.Thickness[Linear.mm], CopyEl1_FG8.Thickness[Linear.mm]);

                                    Pos2Draw.PrecastEL1 = CopyEl1_FG8;
                                    break;
                                case "WT2_EL2":
                                    if (result <= 0) break;

                                    // Same even split for element 2, without any HR adjustment.
                                    var diff2 = result - Pos2Draw.PrecastEL2.Thickness[Linear.mm];
                                    IPrecastElement CopyEl2_FG3 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL2);
                                    CopyEl2_FG3.C11[Linear.mm] += diff2 / 2;
                                    CopyEl2_FG3.C12[Linear.mm] += diff2 / 2;
                                    CopyEl2_FG3.Thickness[Linear.mm] = result;
                                    Pos2Draw.CalculateTR(Pos2Draw.PrecastEL1, CopyEl2_FG3);
                                    Pos2Draw.PrecastEL2 = CopyEl2_FG3;
                                    break;
                                case "HR_EL1":
                                    // Written straight into the live element, with no copy and no
                                    // new element assigned.
                                    Pos2Draw.PrecastEL1.HR[Linear.mm] = result;
                                    break;
                                case "C3_EL2":
                                    IPrecastElement CopyEl2_FG4 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL2);
                                    // Element 2 uses the same C3/C2/C1/C4 sign-to-edge-flag rule
                                    // as element 1, without the case switch or TR calculation.
                                    CopyEl2_FG4.C3[Linear.mm] = result;

                                    if (result < 0 && (CopyEl2_FG4.Edges & glEdge.Left) == glEdge.Left)
                                        CopyEl2_FG4.Edges -= glEdge.Left;
                                    else if (result >= 0 && !((CopyEl2_FG4.Edges & glEdge.Left) == glEdge.Left))
                                        CopyEl2_FG4.Edges += glEdge.Left;

                                    Pos2Draw.PrecastEL2 = CopyEl2_FG4;
                                    break;
                                case "C2_EL2":
                                    IPrecastElement CopyEl2_FG5 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL2);
                                    CopyEl2_FG5.C2[Linear.mm] = result;

                                    if (result < 0 && (CopyEl2_FG5.Edges & glEdge.Bottom) == glEdge.Bottom)
                                        CopyEl2_FG5.Edges -= glEdge.Bottom;
                                    else if (result >= 0 && !((CopyEl2_FG5.Edges & glEdge.Bottom) == glEdge.Bottom))
                                        CopyEl2_FG5.Edges += glEdge.Bottom;

                                    Pos2Draw.PrecastEL2 = CopyEl2_FG5;
                                    break;
                                case "C1_EL2":
                                    IPrecastElement CopyEl2_FG6 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL2);
                                    CopyEl2_FG6.C1[Linear.mm] = result;

                                    if (result < 0 && (CopyEl2_FG6.Edges & glEdge.Right) == glEdge.Right)
                                        CopyEl2_FG6.Edges -= glEdge.Right;
                                    else if (result >= 0 && !((CopyEl2_FG6.Edges & glEdge.Right) == glEdge.Right))
                                        CopyEl2_FG6.Edges += glEdge.Right;

                                    Pos2Draw.PrecastEL2 = CopyEl2_FG6;
                                    break;
                                case "C4_EL2":
                                    IPrecastElement CopyEl2_FG7 = ApplicationServices.getService<IFactoryService>().createPrecastElement(Pos2Draw.PrecastEL2);
                                    CopyEl2_FG7.C4[Linear.mm] = result;

                                    if (result < 0 && (CopyEl2_FG7.Edges & glEdge.Top) == glEdge.Top)
                                        CopyEl2_FG7.Edges -= glEdge.Top;
                                    else if (result >= 0 && !((CopyEl2_FG7.Edges & glEdge.Top) == glEdge.Top))
                                        CopyEl2_FG7.Edges += glEdge.Top;

                                    Pos2Draw.PrecastEL2 = CopyEl2_FG7;
                                    break;
                                case "HR_EL2":
                                    Pos2Draw.PrecastEL2.HR[Linear.mm] = result;
                                    break;
                                case "OFFSET_EL2":
                                    // Offset is written in place, and TR is recalculated from both
                                    // current elements.
                                    Pos2Draw.PrecastEL2.Offset[Linear.mm] = result;
                                    Pos2Draw.CalculateTR(Pos2Draw.PrecastEL1, Pos2Draw.PrecastEL2);
                                    break;
                                case "GAP_EL2":
                                    Pos2Draw.PrecastEL2.Gap[Linear.mm] = result;
                                    break;
                                #endregion
                                default:
                                    break;
                            }

                        }
                        // Cleared for every accepted, parsed value, including names that match no
                        // case.
                        dimToEdit = null;
                    }
                    Invalidate();
                }
            }
            else if (labToEdit != null && labToEdit.Selected)
            {
                // propLabToEdit에 있는 객체가 선택되어 있다면
                PropLabel entityDimension = labToEdit as PropLabel;

                if (entityDimension == null)
                    return;


                DimEditor editor = new DimEditor();
                editor.Topmost = true;
                editor.Location = wLocation;
                // Load values have no range limit in the editor.
                editor.MaxVal = double.MaxValue;
                editor.MinVal = double.MinValue;
                // The += appends to whatever text the editor starts with. Only the first
                // space-separated token of the label is used, so "12.5 kN" gives "12.5".
                editor.Dimtext += entityDimension.Text.Split(' ')[0];
                editor.ShowDialog();

                if (editor.DialogResult.HasValue && editor.DialogResult.Value)
                {
                    // 값이 숫자가 아닐때 혹은 표식이 잘못됬을 때
                    double result = double.NaN;
                    if (!double.TryParse(editor.Dimtext, out result))
                        return;

                    if (entityDimension != null)
                    {
                        switch (entityDimension.NameProp)
                        {
                            // Loads are written in kN through the Pointload indexer. Unknown names
                            // change nothing but still clear labToEdit.
                            case "Nd":
                                Pos2Draw.Loads.Nd[Pointload.kN] = result;
                                break;
                            case "Vx":
                            case "Vy":
                                Pos2Draw.Loads.Vx[Pointload.kN] = result;
                                break;
                            case "Vz":
                                Pos2Draw.Loads.Vz[Pointload.kN] = result;
                                break;
                            default:
                                break;
                        }

                        labToEdit = null;
                    }
                }
            }
            // Reached after every dimension edit that parsed and after any label edit that neither
            // failed to parse nor lacked a PropLabel.
            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Raises the DoubleClick event.
        /// </summary>
        /// <param name="e">The EventArgs instance containing the event data.</param>
        protected override void OnDoubleClick(EventArgs e)
        {
            // 선택된 Edge가 있으면
            if (nearestEdge != null)
            {
                // Toggles the edge under the last hovered position. Removing an edge sets its
                // distance to −1, which matches the negative-means-no-edge rule in
                // OnMouseLeftButtonUp, while adding one sets a default distance.
                string edgeName = nearestEdge.EntityData as string;
                switch (edgeName)
                {
                    // Left의 Edge가 선택됬을 때
                    case "EdgeLeftGARSARIX":
                        if ((Pos2Draw.PrecastEL2.Edges & glEdge.Left) == glEdge.Left)
                        {
                            Pos2Draw.PrecastEL2.C3[Linear.mm] = -1;
                            Pos2Draw.PrecastEL2.Edges -= glEdge.Left;
                        }
                        else
                        {
                            // The ?? binds after the +, so the value is the coupler's Hmin or, for
                            // an anchor, Hnom + Cnom of element 2. For example, Hnom 100 with Cnom
                            // 30 gives 130.
                            Pos2Draw.PrecastEL2.C3[Linear.mm] = (Pos2Draw.Fastener2 as IPrecastCoupler)?.Hmin ?? (Pos2Draw.Fastener2 as IGarsarixAnchor).Hnom + Pos2Draw.PrecastEL2.Cnom[Linear.mm];
                            Pos2Draw.PrecastEL2.Edges += glEdge.Left;
                        }
                        break;
                    // A double click on this edge changes nothing.
                    case "EdgeRightGARSARIX":

                        break;
                    // Top의 Edge가 선택됬을 때
                    case "EdgeTopGARSARIX":
                        if ((Pos2Draw.PrecastEL2.Edges & glEdge.Top) == glEdge.Top)
                        {
                            Pos2Draw.PrecastEL2.C4[Linear.mm] = -1;
                            Pos2Draw.PrecastEL2.Edges -= glEdge.Top;
                        }
                        else
                        {
                            // Top and bottom edges of element 2 default to the coupler's C2min, or
                            // 225 when the second fastener is not a coupler.
                            Pos2Draw.PrecastEL2.C4[Linear.mm] = (Pos2Draw.Fastener2 as IPrecastCoupler)?.C2min ?? 225;
                            Pos2Draw.PrecastEL2.Edges += glEdge.Top;
                        }
                        break;
                    // Bottom의 Edge가 선택됬을 때
                    case "EdgeBottomGARSARIX":
                        if ((Pos2Draw.PrecastEL2.Edges & glEdge.Bottom) == glEdge.Bottom)
                        {
                            Pos2Draw.PrecastEL2.C2[Linear.mm] = -1;
                            Pos2Draw.PrecastEL2.Edges -= glEdge.Bottom;
                        }
                        else
                        {
                            Pos2Draw.PrecastEL2.C2[Linear.mm] = (Pos2Draw.Fastener2 as IPrecastCoupler)?.C2min ?? 225;
                            Pos2Draw.PrecastEL2.Edges += glEdge.Bottom;
                        }
                        break;
                    // Left의 Edge가 선택됬을 때
                    case "EdgeLeftMITALOR":
                        //Anchor없을때는 pass
                        if (Pos2Draw.ApplicationCase == ApplicationCase.Case_M)
                        {
                            break;
                        }
                        else if (Pos2Draw.ApplicationCase == ApplicationCase.Case_M_FL)
                        {
                            if ((Pos2Draw.PrecastEL1.Edges & glEdge.Left) == glEdge.Left)
                            {
                                Pos2Draw.PrecastEL1.C3[Linear.mm] = -1;
                                Pos2Draw.PrecastEL1.Edges -= glEdge.Left;
                            }
                            else
                            {
                                // Defaults to the coupler's Ccr_N, or 225 when the first fastener
                                // is not a coupler.
                                Pos2Draw.PrecastEL1.C3[Linear.mm] = (Pos2Draw.Fastener1 as IPrecastCoupler)?.Ccr_N ?? 225;
                                Pos2Draw.PrecastEL1.Edges += glEdge.Left;
                            }
                            break;
                        }
                        else if (Pos2Draw.ApplicationCase == ApplicationCase.Case_M_FS)
                        {
                            break;
                        }
                        break;
                    //Right의 Edge가 선택됬을 때
                    case "EdgeRightMITALOR":
                        if ((Pos2Draw.PrecastEL1.Edges & glEdge.Right) == glEdge.Right)
                        {
                            Pos2Draw.PrecastEL1.C1[Linear.mm] = -1;
                            Pos2Draw.PrecastEL1.Edges -= glEdge.Right;
                        }
                        else
                        {
                            //Anchor없을때는 C1 min값으로 설정
                            if (Pos2Draw.ApplicationCase == ApplicationCase.Case_M)
                            {
                                // The null-conditional sum is null for a non-coupler, so ?? falls
                                // back to the anchor's Hnom + Cnom. For a coupler with Hmin 100
                                // and Cnom 30 the result is 130. In cases other than these three,
                                // C1 is kept but the Right flag is still added.
                                Pos2Draw.PrecastEL1.C1[Linear.mm] = (Pos2Draw.Fastener1 as IPrecastCoupler)?.Hmin + Pos2Draw.PrecastEL1.Cnom[Linear.mm] ?? (Pos2Draw.Fastener1 as IGarsarixAnchor).Hnom + Pos2Draw.PrecastEL1.Cnom[Linear.mm];
                            }
                            else if (Pos2Draw.ApplicationCase == ApplicationCase.Case_M_FL || Pos2Draw.ApplicationCase == ApplicationCase.Case_M_FS)
                            {
                                Pos2Draw.PrecastEL1.C1[Linear.mm] = (Pos2Draw.Fastener1 as IPrecastCoupler)?.Ccr_N ?? 225;
                            }
                            Pos2Draw.PrecastEL1.Edges += glEdge.Right;
                        }
                        break;
                    // Top의 Edge가 선택됬을 때
                    case "EdgeTopMITALOR":
                        if ((Pos2Draw.PrecastEL1.Edges & glEdge.Top) == glEdge.Top)
                        {
                            // Writes through model.Position, which is the same object as Pos2Draw
                            // as long as Pos2Draw was last taken from model.Position.
                            model.Position.PrecastEL1.C4[Linear.mm] = -1;
                            model.Position.PrecastEL1.Edges -= glEdge.Top;
                        }
                        else
                        {
                            model.Position.PrecastEL1.C4[Linear.mm] = (Pos2Draw.Fastener1 as IPrecastCoupler)?.C2min ?? 225;
                            model.Position.PrecastEL1.Edges += glEdge.Top;
                        }
                        break;
                    // Bottom의 Edge가 선택됬을 때
                    case "EdgeBottomMITALOR":
                        if ((Pos2Draw.PrecastEL1.Edges & glEdge.Bottom) == glEdge.Bottom)
                        {
                            Pos2Draw.PrecastEL1.C2[Linear.mm] = -1;
                            Pos2Draw.PrecastEL1.Edges -= glEdge.Bottom;
                        }
                        else
                        {
                            // The bottom edge of element 1 uses the same C2min-or-225 default as
                            // the top edge.
                            Pos2Draw.PrecastEL1.C2[Linear.mm] = (Pos2Draw.Fastener1 as IPrecastCoupler)?.C2min ?? 225;
                            Pos2Draw.PrecastEL1.Edges += glEdge.Bottom;
                        }
                        break;
                }
            }

            // Base handling runs after every toggle or no-op.
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Draws the viewport using the given DrawSceneParams.
        /// </summary>
        /// <param name="myParams">The DrawSceneParams used for drawing.</param>
        protected override void DrawViewport(DrawSceneParams myParams)
        {
            // All viewports share one Layers collection, so each viewport's layer visibility must
            // be set right before its own base draw. The index-based dimension layers are checked
            // against Layers.Count, but the named layers are not. If a lookup throws, the catch
            // swallows it and this viewport skips base.DrawViewport for that pass.
            try
            {
                //뷰포트 이름에 따라 Layer들을 Visible처리
                if (myParams.Viewport.Name == "V3D")
                {
                    //각 각Dimension Layer visible
                    if (dimLayer3DIndex < Layers.Count) Layers[dimLayer3DIndex].Visible = true;
                    if (dimLayerTop1Index < Layers.Count) Layers[dimLayerTop1Index].Visible = false;
                    if (dimLayerTop2Index < Layers.Count) Layers[dimLayerTop2Index].Visible = false;
                    if (dimLayerWall1Index < Layers.Count) Layers[dimLayerWall1Index].Visible = false;
                    if (dimLayerWall2Index < Layers.Count) Layers[dimLayerWall2Index].Visible = false;

                    // The 3D view shows both walls and fasteners with the 3D dimensions, and hides
                    // the section and load layers.
                    Layers["V3D"].Visible = true;
                    Layers["V3D_WALL1"].Visible = true;
                    Layers["V3D_WALL2"].Visible = true;
                    Layers["V3D_FASTNER1"].Visible = true;
                    Layers["V3D_FASTNER2"].Visible = true;
                    Layers["V2D_SECTION"].Visible = false;
                    Layers["LOAD_FASTNER1"].Visible = false;
                    Layers["LOAD_FASTNER2"].Visible = false;
                    // Enabled is set again from cmdCalculation.CanExecute on each draw of this
                    // viewport, next to the CalcEnabled binding.
                    Viewports[0].ToolBars[0].Buttons[8].Enabled = CommandProvider.cmdCalculation.CanExecute(System.EventArgs.Empty);
                }
                else if (myParams.Viewport.Name == "V2D")
                {
                    //각 각Dimension Layer visible
                    if (dimLayer3DIndex < Layers.Count) Layers[dimLayer3DIndex].Visible = false;
                    if (dimLayerTop1Index < Layers.Count) Layers[dimLayerTop1Index].Visible = true;
                    if (dimLayerTop2Index < Layers.Count) Layers[dimLayerTop2Index].Visible = true;
                    if (dimLayerWall1Index < Layers.Count) Layers[dimLayerWall1Index].Visible = false;
                    if (dimLayerWall2Index < Layers.Count) Layers[dimLayerWall2Index].Visible = false;

                    // The top view hides the V3D layer and shows the section layer and both top
                    // dimension layers.
                    Layers["V3D"].Visible = false;
                    Layers["V3D_WALL1"].Visible = true;
                    Layers["V3D_WALL2"].Visible = true;
                    Layers["V3D_FASTNER1"].Visible = true;
                    Layers["V3D_FASTNER2"].Visible = true;
                    Layers["V2D_SECTION"].Visible = true;
                    Layers["LOAD_FASTNER1"].Visible = false;
                    Layers["LOAD_FASTNER2"].Visible = false;
                    Viewports[1].ToolBars[0].Buttons[6].Enabled = CommandProvider.cmdCalculation.CanExecute(System.EventArgs.Empty);
                }
                else if (myParams.Viewport.Name == "V3DHEK")
                {
                    //각 각Dimension Layer visible
                    if (dimLayer3DIndex < Layers.Count) Layers[dimLayer3DIndex].Visible = false;
                    if (dimLayerTop1Index < Layers.Count) Layers[dimLayerTop1Index].Visible = false;
                    if (dimLayerTop2Index < Layers.Count) Layers[dimLayerTop2Index].Visible = false;
                    if (dimLayerWall1Index < Layers.Count) Layers[dimLayerWall1Index].Visible = true;
                    if (dimLayerWall2Index < Layers.Count) Layers[dimLayerWall2Index].Visible = false;

                    // This view shows only the first wall and fastener, with their loads and the
                    // first wall's dimensions.
                    Layers["V3D"].Visible = true;
                    Layers["V3D_WALL1"].Visible = true;
                    Layers["V3D_WALL2"].Visible = false;
                    Layers["V3D_FASTNER1"].Visible = true;
                    Layers["V3D_FASTNER2"].Visible = false;
                    Layers["V2D_SECTION"].Visible = false;
                    Layers["LOAD_FASTNER1"].Visible = true;
                    Layers["LOAD_FASTNER2"].Visible = false;
                    Viewports[2].ToolBars[0].Buttons[6].Enabled = CommandProvider.cmdCalculation.CanExecute(System.EventArgs.Empty);
                }
                else if (myParams.Viewport.Name == "V3DDEMU")
                {
                    //각 각Dimension Layer visible
                    if (dimLayer3DIndex < Layers.Count) Layers[dimLayer3DIndex].Visible = false;
                    if (dimLayerTop1Index < Layers.Count) Layers[dimLayerTop1Index].Visible = false;
                    if (dimLayerWall1Index < Layers.Count) Layers[dimLayerWall1Index].Visible = false;
                    if (dimLayerTop2Index < Layers.Count) Layers[dimLayerTop2Index].Visible = false;
                    if (dimLayerWall2Index < Layers.Count) Layers[dimLayerWall2Index].Visible = true;

                    // Counterpart for the second wall and fastener, with their loads and the
                    // second wall's dimensions.
                    Layers["V3D"].Visible = true;
                    Layers["V3D_WALL1"].Visible = false;
                    Layers["V3D_WALL2"].Visible = true;
                    Layers["V3D_FASTNER1"].Visible = false;
                    Layers["V3D_FASTNER2"].Visible = true;
                    Layers["V2D_SECTION"].Visible = false;
                    Layers["LOAD_FASTNER1"].Visible = false;
                    Layers["LOAD_FASTNER2"].Visible = true;
                    Viewports[3].ToolBars[0].Buttons[6].Enabled = CommandProvider.cmdCalculation.CanExecute(System.EventArgs.Empty);
                }

                // Viewports with any other name keep whatever visibility the previous viewport
                // left.
                base.DrawViewport(myParams);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Reapplies tooltips from the view model. Apply sits at index 7 and Calculate at index 8
        /// in viewport 0, and at 5 and 6 in the others, matching the calculate-button binding.
        /// </summary>
        private void OnCultureChanged(object sender, CultureInfo newCulture, CultureInfo oldCulture)
        {
            Viewports[0].ToolBars[0].Buttons[7].ToolTipText = model.Apply_label;
            Viewports[0].ToolBars[0].Buttons[8].ToolTipText = model.Calculate_label;

            Viewports[1].ToolBars[0].Buttons[5].ToolTipText = model.Apply_label;
            Viewports[1].ToolBars[0].Buttons[6].ToolTipText = model.Calculate_label;

            Viewports[2].ToolBars[0].Buttons[5].ToolTipText = model.Apply_label;
            Viewports[2].ToolBars[0].Buttons[6].ToolTipText = model.Calculate_label;

            Viewports[3].ToolBars[0].Buttons[5].ToolTipText = model.Apply_label;
            Viewports[3].ToolBars[0].Buttons[6].ToolTipText = model.Calculate_label;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the view model.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The PropertyChangedEventArgs containing the event data.</param>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Picks the smallest rebuild for each property. Names not listed here trigger no
            // redraw.
            switch (e.PropertyName)
            {
                // Only these two names take Pos2Draw from model.Position again before the full
                // redraw.
                case nameof(GraphicPane3DViewModel.IModel) :
                case nameof(GraphicPane3DViewModel.ApplicationCase):
                    Pos2Draw = model.Position;
                    Redraw3dModel();
                    break;
                // A replaced element gets a full redraw without Pos2Draw being taken again.
                case "PrecastEL1" :
                case "PrecastEL2":
                    Redraw3dModel();
                    break;
                // Gap triggers a rebuild of only the second fastener and element, plus the
                // element-2 dimensions.
                case "Gap":
                    RebuildFastner2();
                    RebuildPrecast2();
                    RedrawDimOfPrecast2();
                    break;
                // Offset rebuilds the element-2 side but redraws the dimensions of both elements.
                case "Offset" :
                    RebuildPrecast2();
                    RebuildFastner2();
                    RedrawDimOfPrecast1();
                    RedrawDimOfPrecast2();
                    break;
                case "Cnom1":
                    RedrawDimOfPrecast1();
                    break;
                case "Cnom2":
                    RedrawDimOfPrecast2();
                    break;
                // A fastener change rebuilds every part one by one, then the loads and both
                // dimension sets.
                case "Fastner1" :
                case "Fastner2":
                    RebuildPrecast1();
                    RebuildFastner1();
                    RebuildFastner2();
                    RebuildPrecast2();
                    RedrawLoads();
                    RedrawDimOfPrecast1();
                    RedrawDimOfPrecast2();
                    break;
                case "Loads":
                    RedrawLoads();
                    break;
                case "FOCUSED_BC" :
                case "FOCUSED_HC" :
                case "FOCUSED_LC" :
                    var nameProp = e.PropertyName;
                    // All three names are longer than eight characters, so Substring is in range.
                    // Stripping the 8-character prefix turns "FOCUSED_BC" into "BC", the NameProp
                    // of the dimensions to highlight.
                    if (nameProp.Substring(0, 8) == "FOCUSED_") nameProp = nameProp.Substring(8);
                    HighlightFocusedDim(nameProp);
                    break;
            }
        }

        /// <summary>
        /// Highlights the focused Dim based on the specified name.
        /// </summary>
        /// <param name="name">The name of the Dim to be highlighted.</param>
        protected void HighlightFocusedDim(string name)
        {
            // 선택된 객체를 초기화해줌
            Entities.ClearSelection();

            // name을 가진 Dim Lsit를 저장
            var dim = this.Entities.Where(x => x is NamedLinearDim && (x as NamedLinearDim).NameProp == name).ToList();

            // dim이 null이 아니고 Count가 0보다 크면...
            if (dim != null && dim.Count > 0)
            {
                // 해당 name의 Dim들을 전체 선택함
                foreach (Dimension x in dim)
                    x.Selected = true;
            }
            // 화면 갱신
            Invalidate();
        }
    }
}
