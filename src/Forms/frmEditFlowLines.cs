/*
 * Gives the user a small tool window for tracing flow paths across grid cells by clicking in the
 * map. Each clicked point from the draw tool goes to AddShape, which finds the nearest grid cell.
 * The first click selects a cell. A click on an adjacent cell rewrites the selected cell's flow
 * line feature and moves the selection to the clicked cell, so a path can be drawn one step at a
 * time. The selected feature and its cached row and column are shared state, kept in step by the
 * SelectedCell setter. One instance is reached through Singleton; it registers with SimpleDrawTool
 * on Load and unregisters when closing.
 */
namespace WashGUI_ArcMap10.Forms
{
    using System;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.ArcMapUI;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using ESRI.ArcGIS.Carto;

    /// <summary>
    /// Dialog to create and modify flow lines in a grid.
    /// </summary>
	public class frmEditFlowLines : System.Windows.Forms.Form, IUseSimpleDrawTool 
    {
        #region Private Member Variables

        private System.Windows.Forms.CheckBox cbPathFlowLines;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// The cell the next path step starts from; null when nothing is selected.
        /// </summary>
        private IFeature m_SelectedCell;
        /// <summary>
        /// Grid row and column of m_SelectedCell, read from its gridRow and gridCol fields when it
        /// is set, or -1 when it is cleared.
        /// </summary>
        private int cellRow, cellCol;

        /// <summary>
        /// Set to null in FormClosing, so the next Singleton access builds a fresh form.
        /// </summary>
        private static frmEditFlowLines _Singleton;

        private System.ComponentModel.IContainer components = null;

        #endregion Private Member Variables

        public static frmEditFlowLines Singleton
        {
            get
            {
                if (_Singleton == null)
                {
                    _Singleton = new frmEditFlowLines();
                }
                return _Singleton;
            }
        }

        /// <summary>
        /// The selected feature for editing.
        /// </summary>
        public IFeature SelectedCell
        {
            set
            {
                try
                {
                    m_SelectedCell = value;
                    // The grid layer's selection is cleared and then given only the new cell, so
                    // the map highlights at most one cell.
                    IFeatureSelection gridFeatures = (IFeatureSelection)WashGUI.ActiveModel.TheWashGrid.MapLayer;

                    gridFeatures.Clear();

                    if (m_SelectedCell != null)
                    {
                        cellRow = Convert.ToInt32(m_SelectedCell.get_Value(m_SelectedCell.Fields.FindField("gridRow")));
                        cellCol = Convert.ToInt32(m_SelectedCell.get_Value(m_SelectedCell.Fields.FindField("gridCol")));

                        gridFeatures.Add(value);
                    }
                    else
                    {
                        // AddShape checks SelectedCell for null before it uses these values, so -1
                        // only marks the empty state.
                        cellRow = -1;
                        cellCol = -1;
                    }

                    // Redraws the map so the changed highlight appears.
                    ArcMap.Document.ActiveView.Refresh();
                }
                catch (Exception e)
                {
                    Util.ReportException("Error in frmEditFlowLines.setSelectedCell", e);
                }
            }
            get
            {
                return m_SelectedCell;
            }
        }

        /// <summary>
        /// Private constructor to support singleton access.
        /// </summary>

        private frmEditFlowLines()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Each construction, including one after the form is closed and rebuilt, adds the flow
            // line layer to the map.
            WashGUI.ActiveModel.Layers[WashLayerType.FlowLines].AddToMap();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbPathFlowLines = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbPathFlowLines
            // 
            this.cbPathFlowLines.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbPathFlowLines.Location = new System.Drawing.Point(12, 12);
            this.cbPathFlowLines.Name = "cbPathFlowLines";
            this.cbPathFlowLines.Size = new System.Drawing.Size(120, 24);
            this.cbPathFlowLines.TabIndex = 0;
            this.cbPathFlowLines.Text = "Path Flow Lines";
            this.cbPathFlowLines.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbPathFlowLines.UseVisualStyleBackColor = true;
            this.cbPathFlowLines.CheckedChanged += new System.EventHandler(this.cbPathFlowLines_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(12, 42);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(120, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Finish";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmEditFlowLines
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(144, 79);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.cbPathFlowLines);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditFlowLines";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Edit Flow Lines";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditFlowLines_FormClosing);
            this.Load += new System.EventHandler(this.frmEditFlowLines_Load);
            this.ResumeLayout(false);

        } // end of InitializeComponent

        #region Public Methods

        public void AddShape(IGeometry shape)
        {
            try
            {
                IFeature closest;

                // A click that lands near no grid cell returns null and is ignored.
                closest = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.TheWashGrid.FeatureClass, shape, 1.0, 0.0);

                if (closest == null)
                    return;

                // Clicks do nothing while the path toggle is off.
                if (cbPathFlowLines.Checked)
                {
                    if (SelectedCell == null)
                    {
                        SelectedCell = closest;
                        return;
                    }

                    int row, col;
                    row = Convert.ToInt32(closest.get_Value(closest.Fields.FindField("gridRow")));
                    col = Convert.ToInt32(closest.get_Value(closest.Fields.FindField("gridCol")));

                    // A click on a cell that is not an adjacent neighbour starts a new path there
                    // instead of drawing. For example, selected (3,3) and clicked (5,4) gives a
                    // row difference of 2, so the selection simply moves.
                    if ((Math.Abs(cellRow - row) > 1) || (Math.Abs(cellCol - col)) > 1)
                    {
                        SelectedCell = closest;
                        return;
                    }

                    // Clicking the selected cell again clears the selection.
                    if (cellRow == row && cellCol == col)
                    {
                        SelectedCell = null;
                        return;
                    }

                    IQueryFilter qf = new QueryFilterClass();
                    // For cellRow 3 and cellCol 3 the clause is Row_Col = '3-3'. Only the first
                    // matching flow line is edited.
                    qf.WhereClause = "Row_Col = '" + cellRow + "-" + cellCol + "'";

                    IFeatureCursor lineCursor = WashGUI.ActiveModel.Layers[WashLayerType.FlowLines].FeatureClass.Search(qf, false);

                    IFeature f = lineCursor.NextFeature();

                    // If the selected cell has no flow line, nothing is changed and the selection
                    // stays where it is.
                    if (f == null)
                    {
                        Util.ReleaseComObject(lineCursor);
                        return;
                    }

                    // The clicked neighbour becomes the cell that the selected cell drains to.
                    f.set_Value(f.Fields.FindField("DrainRow"), row);
                    f.set_Value(f.Fields.FindField("DrainCol"), col);

                    // Aspect comes from the direction of the step. For example, from (5,5) to
                    // (4,6), cellRow is greater than row and cellCol is less than col, so Aspect
                    // is 45.
                    if (cellRow == row)
                    {
                        if (cellCol == col)
                        {
                            return;
                        }
                        else if (cellCol > col)
                        {
                            f.set_Value(f.Fields.FindField("Aspect"), 270);
                        }
                        else if (cellCol < col)
                        {
                            f.set_Value(f.Fields.FindField("Aspect"), 90);
                        }
                    }
                    else if (cellRow > row)
                    {
                        if (cellCol == col)
                        {
                            f.set_Value(f.Fields.FindField("Aspect"), 0);
                        }
                        else if (cellCol > col)
                        {
                            f.set_Value(f.Fields.FindField("Aspect"), 315);
                        }
                        else if (cellCol < col)
                        {
                            f.set_Value(f.Fields.FindField("Aspect"), 45);
                        }
                    }
                    else if (cellRow < row)
                    {
                        if (cellCol == col)
                        {
                            f.set_Value(f.Fields.FindField("Aspect"), 180);
                        }
                        else if (cellCol > col)
                        {
                            f.set_Value(f.Fields.FindField("Aspect"), 225);
                        }
                        else if (cellCol < col)
                        {
                            f.set_Value(f.Fields.FindField("Aspect"), 135);
                        }
                    }

                    Util.ReleaseComObject(lineCursor);

                    // Replaces the flow line's geometry with a two-point line from the selected
                    // cell's centroid to the clicked cell's centroid.
                    IPointCollection pointGeo = new PolylineClass();
                    IArea start = (IArea)SelectedCell.Shape;
                    object missing = Type.Missing;
                    pointGeo.AddPoint(start.Centroid, ref missing, ref missing);
                    IArea end = (IArea)closest.Shape;
                    pointGeo.AddPoint(end.Centroid, ref missing, ref missing);
                    f.Shape = (IGeometry)pointGeo;

                    // Saves the drain cell, Aspect and shape together.
                    f.Store();

                    // Moves the selection to the clicked cell, so the next adjacent click
                    // continues the same path.
                    SelectedCell = closest;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error in frmEditFlowLines.drawTool_ShapeDrawn: " + WashGUI.GetError(e));
                Trace.WriteLine(e.StackTrace);
                Trace.Flush();
                MessageBox.Show("Error Editing Flow Lines: " + WashGUI.GetError(e), "Error");
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void cbPathFlowLines_CheckedChanged(object sender, System.EventArgs e)
        {
            // The toggle and the draw tool mirror each other. Unchecking it also drops the current
            // path start.
            SimpleDrawTool.IsActive = cbPathFlowLines.Checked;
            if (!cbPathFlowLines.Checked)
                SelectedCell = null;
        }

        #endregion Private Methods

        #region Event Handlers

        private void frmEditFlowLines_Load(object sender, System.EventArgs e)
        {
            // The form asks SimpleDrawTool to send it drawn shapes.
            if (!SimpleDrawTool.RegisterActiveUser(this))
            {
                MessageBox.Show("");          
            }
        }

        private void frmEditFlowLines_FormClosing(object sender, FormClosingEventArgs e)
        {
            frmEditFlowLines._Singleton = null;
            // Clicks are no longer passed to this form once it unregisters.
            SimpleDrawTool.UnregisterActiveUser(this);
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #endregion Event Handlers

        #region IUseSimpleDrawTool Members

        public bool DigitizeEnabled
        {
            get { return true; }
        }

        public esriGeometryType SelectedGeometryType
        {
            // Requests point geometry, so each map click reaches AddShape as a point.
            get { return esriGeometryType.esriGeometryPoint; }
        }

        public void DrawToolIsActiveChanged(bool IsActive)
        {
            // Keeps the toggle in step when the draw tool is switched on or off elsewhere.
            this.cbPathFlowLines.Checked = IsActive;
        }

        #endregion IUseSimpleDrawTool Members
    }
}
