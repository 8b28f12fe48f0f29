/*
 * Map tool that lets one registered form at a time digitize a point, a polygon or a rectangle and
 * receive the result through AddShape. A form claims the tool with RegisterActiveUser, makes it
 * current by setting IsActive, and gives it up with UnregisterActiveUser. The user's
 * SelectedGeometryType decides what the first click starts. Mouse events drive an ArcObjects
 * display feedback held in DrawTool and record the clicked vertices in lstPoints, while GetPoint
 * snaps each position when ArcMap snapping is on. Activation and deactivation notify the user, set
 * up or release the snap marker, and drop any shape still being drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;

namespace WashGUI_ArcMap10
{
    /// <summary>
    /// A tool that provides a way to draw shapes in the ArcMap object, and assign them to a particular IUseDrawTool object.
    /// </summary>
    public class SimpleDrawTool : ESRI.ArcGIS.Desktop.AddIns.Tool
    {
        /// <summary>
        /// The object currently using the drawing tool, or null if there is none.
        /// </summary>
        public static IUseSimpleDrawTool ActiveUser { get; private set; }

        /// <summary>
        /// tells if either the drawing tool has an active user attached.
        /// </summary>
        public static bool IsRegistered
        {
            get
            {
                return ActiveUser != null;
            }
        }

        /// <summary>
        /// Register an object to use DrawTool.
        /// </summary>
        /// <param name="user"></param>
        /// <returns>True if the object was registered, false if another object is already using DrawTool</returns>
        public static bool RegisterActiveUser(IUseSimpleDrawTool user)
        {
            // Only the first caller wins; a second form gets false until the first one
            // unregisters.
            if (ActiveUser == null)
            {
                ActiveUser = user;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unregister an object using DrawTool.
        /// </summary>
        /// <param name="user"></param>
        /// <returns>true if the object is unregistered. False if it wasn't found, or was performed by a different object.</returns>
        public static bool UnregisterActiveUser(IUseSimpleDrawTool user)
        {
            // Compared by reference, so only the registered object can release the tool.
            if (ActiveUser == user)
            {
                // The tool is released while ActiveUser is still set, so if deactivation runs
                // during this call it can still notify the user.
                IsActive = false;
                ActiveUser = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tracks whether ArcMap has this tool as current: OnActivate and OnDeactivate set it,
        /// while the IsActive setter only asks ArcMap to switch tools.
        /// </summary>
        private static bool _IsActive = false;
        /// <summary>
        /// Set this value to <b>true</b> to make DrawTool the current tool.
        /// </summary>
        public static bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                // True looks the tool's command up by its add-in ID and makes it ArcMap's current
                // tool; if the command is not found, nothing changes.
                if (value)
                {
                    ICommandItem cmd = ArcMap.Application.Document.CommandBars.Find(ThisAddIn.ToUID(ThisAddIn.IDs.SimpleDrawTool), false, false);
                    if (cmd == null)
                        return;
                    ArcMap.Application.CurrentTool = cmd;
                }
                else
                {
                    // False clears the current tool only while this tool is active, so a different
                    // tool the user picked is left alone.
                    if (_IsActive)
                    {
                        ArcMap.Application.CurrentTool = null;                        
                    }
                }
            }
        }

        /// <summary>
        /// Snapping environment, looked up once and kept across activations.
        /// </summary>
        ISnappingEnvironment SnapEnv;
        /// <summary>
        /// Draws the snap marker; created on each activation and released on deactivation.
        /// </summary>
        ISnappingFeedback SnapFeedback;
        /// <summary>
        /// The shape in progress, held as a polygon or envelope feedback, or null when nothing is
        /// being drawn.
        /// </summary>
        IDisplayFeedback DrawTool;
        /// <summary>
        /// Map points clicked for the current shape, kept so the last polygon vertex can be removed
        /// by rebuilding the feedback from them.
        /// </summary>
        System.Collections.Generic.List<IPoint> lstPoints = new System.Collections.Generic.List<IPoint>();

        public SimpleDrawTool()
        {
                        
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            _IsActive = true;
            if (ActiveUser != null)
                ActiveUser.DrawToolIsActiveChanged(true);
            base.Cursor = System.Windows.Forms.Cursors.Cross;
            // Each activation needs a new snap marker because deactivation releases the old one.
            if (SnapEnv != null) //Already snapping.            
            {
                SnapFeedback = new SnappingFeedback();
                SnapFeedback.Initialize(this.Hook, SnapEnv, true);
            }            
            else
            {
                SnapEnv = ArcMap.Application.FindExtensionByName("ESRI Snapping") as ISnappingEnvironment;
                // Without the snapping extension the tool still draws, and GetPoint returns
                // unsnapped points.
                if (SnapEnv == null) return;  //Not running a version that supports Snapping.                
                SnapFeedback = new SnappingFeedback();
                SnapFeedback.Initialize(this.Hook, SnapEnv, true);
            }
        }

        protected override bool OnDeactivate()
        {
            _IsActive = false;
            if (ActiveUser != null)
                ActiveUser.DrawToolIsActiveChanged(false);

            if (SnapFeedback != null)
            {
                SnapFeedback.UnInitialize();
                SnapFeedback = null;
            }

            // A shape still being drawn is stopped and dropped without reaching the user.
            if (this.DrawTool is INewPolygonFeedback)
            {
                (this.DrawTool as INewPolygonFeedback).Stop();
                DrawTool = null;
            }
            else if (this.DrawTool is INewEnvelopeFeedback2)
            {
                (this.DrawTool as INewEnvelopeFeedback2).Stop();
                DrawTool = null;
            }

            return base.OnDeactivate();
        }

        /// <summary>
        /// Update the Enabled status of the control to make it available for mouse interaction
        /// </summary>
        protected override void OnUpdate()
        {
            //Its a simple draw tool, so enable it any time there's a user to handle it.
            try
            {
                // Any exception from the user's DigitizeEnabled disables the tool instead of
                // reaching ArcMap.
                base.Enabled = ActiveUser != null && ActiveUser.DigitizeEnabled;
            }
            catch
            {
                base.Enabled = false;
            }
        }

        protected override void OnRefresh(int hDC)
        {
            // Redraws the snap marker and the rubber-band shape after the display repaints, so
            // they stay visible over the map.
            base.OnRefresh(hDC);
            if (this.SnapFeedback != null)
                SnapFeedback.Refresh(hDC);
            if (this.DrawTool != null)
                this.DrawTool.Refresh(hDC);
        }

        protected override void OnMouseDown(MouseEventArgs args)
        {
            // Right and middle clicks are ignored.
            if (args.Button != System.Windows.Forms.MouseButtons.Left) return; //only consider left button;            
            if (ArcMap.Document.FocusMap.SpatialReference == null)
            {                
            }
            
            IPoint point;

            // Without Shift, a click places a point; with Shift, it removes the last polygon
            // vertex or cancels a rectangle.
            if (!args.Shift) //start drawing, or add a vertex point
            {
                point = GetPoint(args.X, args.Y);
                if (this.DrawTool == null)
                {
                    // The first click either delivers a point at once or starts a polygon or
                    // rectangle at that spot; other geometry types start nothing.
                    switch (ActiveUser.SelectedGeometryType)
                    { 
                        case ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint:
                            ActiveUser.AddShape(point);
                            break;
                        case esriGeometryType.esriGeometryPolygon:
                            this.DrawTool = new NewPolygonFeedback();
                            this.DrawTool.Display = ArcMap.Document.ActiveView.ScreenDisplay;
                            (this.DrawTool as INewPolygonFeedback).Start(point);
                            // Starting a new shape clears the vertices left from the previous one.
                            lstPoints.Clear();
                            lstPoints.Add(point);
                            break;
                        case esriGeometryType.esriGeometryEnvelope:
                            this.DrawTool = new NewEnvelopeFeedback();
                            this.DrawTool.Display = ArcMap.Document.ActiveView.ScreenDisplay;
                            (this.DrawTool as INewEnvelopeFeedback2).Start(point);
                            lstPoints.Clear();
                            lstPoints.Add(point);
                            break;
                    }                    
                }
                else if (this.DrawTool is INewPolygonFeedback)
                {
                    (this.DrawTool as INewPolygonFeedback).AddPoint(point);
                    lstPoints.Add(point);

                }
                else if (this.DrawTool is INewEnvelopeFeedback2)
                {
                    // A second click finishes a rectangle that was not dragged: the far corner
                    // moves to the click and the envelope goes to the user.
                    this.DrawTool.MoveTo(point);
                    ESRI.ArcGIS.Geometry.IGeometry shape = (this.DrawTool as INewEnvelopeFeedback2).Stop();
                    this.DrawTool = null;
                    lstPoints.Clear();
                    ActiveUser.AddShape(shape);
                    // Clears the snap marker once the shape is handed over.
                    if (SnapFeedback != null)
                        SnapFeedback.Update(null, 0);
                }
            }
            else
            {
                if (this.DrawTool is INewPolygonFeedback)
                {
                    INewPolygonFeedback tmpFeedback = (this.DrawTool as INewPolygonFeedback);
                    tmpFeedback.Stop();
                    // Only the start point exists, so there is nothing to remove and the polygon
                    // is abandoned.
                    if (lstPoints.Count < 2)
                    {
                        this.DrawTool = null;

                    }
                    else
                    {

                        // Removes the last vertex by restarting the feedback at the first point
                        // and re-adding every vertex except the last. With A, B and C clicked, it
                        // restarts at A, adds B, leaves lstPoints as A and B, and stretches the
                        // rubber band to the cursor.
                        List<IPoint> tmpLstPoints = new List<IPoint>();
                        tmpFeedback.Start(lstPoints[0]);
                        tmpLstPoints.Add(lstPoints[0]);
                        for (int i = 1; i < (lstPoints.Count - 1); i++)
                        {
                            tmpFeedback.AddPoint(lstPoints[i]);
                            tmpLstPoints.Add(lstPoints[i]);
                        }
                        lstPoints = tmpLstPoints;

                        point = GetPoint(args.X, args.Y);
                        tmpFeedback.MoveTo(point);


                        //NewPolygonFeedback renews her self
                        //but it didn't copy the points.
                        //The code above copies the point in a
                        //new list (tmpLstPoints) and renew the feed back.
                        //with the shift point. 
                    }
                }
                else if (this.DrawTool is INewEnvelopeFeedback2)
                {
                    (this.DrawTool as INewEnvelopeFeedback2).Stop();
                    // Shift during a rectangle cancels it without sending anything to the user.
                    this.DrawTool = null;
                    lstPoints.Clear();
                    if (SnapFeedback != null)
                        SnapFeedback.Update(null, 0);

                }
            }           

            
        }

        protected override void OnMouseUp(MouseEventArgs arg)
        {
            // Finishes a rectangle drawn by dragging; lstPoints[0] holds its first corner.
            if (this.DrawTool is INewEnvelopeFeedback2 && lstPoints.Count>0)
            {
                IPoint pFirstMapPoint = lstPoints[0];
                IPoint point = GetPoint(arg.X, arg.Y);
                IProximityOperator pProxiOperator = pFirstMapPoint as IProximityOperator;
                double dx = pProxiOperator.ReturnDistance(point);
                // The map distance between the corners is turned into display points, so the
                // threshold does not depend on map scale. A release 10 points away returns early
                // and leaves the rectangle waiting for a second click, while one 30 points away
                // finishes it here.
                double px = ArcMap.Document.ActiveView.ScreenDisplay.DisplayTransformation.ToPoints(dx);

                // circumwent flickering when drawing Rectangle poly for selection in map
                if (px < 24) return;
                this.DrawTool.MoveTo(point);
                ESRI.ArcGIS.Geometry.IGeometry shape = (this.DrawTool as INewEnvelopeFeedback2).Stop();
                this.DrawTool = null;
                lstPoints.Clear();
                ActiveUser.AddShape(shape);
                if (SnapFeedback != null)
                    SnapFeedback.Update(null, 0);
            }
        }

        protected override void OnMouseMove(MouseEventArgs arg)
        {
            if (this.DrawTool != null)
            {
                // The rubber band follows the cursor, snapped the same way as clicks.
                IPoint point = GetPoint(arg.X, arg.Y);
                this.DrawTool.MoveTo(point);
            }            
        }

        protected override void OnDoubleClick()
        {
            if (this.DrawTool is INewPolygonFeedback)
            {
                // Double-click finishes the polygon with the vertices placed so far.
                ESRI.ArcGIS.Geometry.IGeometry shape = (this.DrawTool as INewPolygonFeedback).Stop();
                ESRI.ArcGIS.Geometry.ITopologicalOperator4 top = shape as ESRI.ArcGIS.Geometry.ITopologicalOperator4;
                // Marking the geometry as not known simple makes Simplify actually run, so the
                // user receives a topologically simplified polygon.
                top.IsKnownSimple = false;
                top.Simplify();
                this.DrawTool = null;

                ActiveUser.AddShape(shape);
                if (SnapFeedback != null)
                    SnapFeedback.Update(null, 0);
            }
            // The polygon branch has already cleared DrawTool, so at most one of these two
            // branches delivers a shape per double-click.
            if (this.DrawTool is INewEnvelopeFeedback2)
            {
                ESRI.ArcGIS.Geometry.IGeometry shape = (this.DrawTool as INewEnvelopeFeedback2).Stop();
                this.DrawTool = null;

                ActiveUser.AddShape(shape);
                if (SnapFeedback != null)
                    SnapFeedback.Update(null, 0);

            }
        }

        #region Utility Functions
        /// <summary>
        /// Performs any required snapping of map points, converts the given screen point to a map point, and returns the result.
        /// </summary>        
        protected IPoint GetPoint(int X, int Y)
        {
            // Converts the screen pixel to map coordinates, then snaps the point if snapping is
            // enabled.
            IPoint point = ArcMap.Document.ActiveView.ScreenDisplay.DisplayTransformation.ToMapPoint(X, Y);
            if (SnapEnv == null || !SnapEnv.Enabled) return point;
            ISnappingResult sr = SnapEnv.PointSnapper.Snap(point);
            // Updating the feedback draws or clears the snap marker; when nothing is snapped, the
            // raw point is returned.
            if (SnapFeedback != null)
                SnapFeedback.Update(sr, 0);            
            if (sr != null)
                return sr.Location;
            return point;
        }
        #endregion
                
    }
}
