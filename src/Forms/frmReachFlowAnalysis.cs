/*
 * Runs a small ArcMap form for marking reach end points as outflows and then giving every reach
 * segment an UpOrDown flow direction. While the toggle button is checked, the shared
 * SimpleDrawTool sends clicked points to AddShape, which flips the nearest end point's Status
 * between "outflow" and empty. btnProcess_Click runs three phases in order. It seeds each outflow
 * branch's from and to lengths, spreads distances breadth-first to the branches joined upstream
 * through KIN_ID, and then writes "U" or "D" per branch. The form registers with the draw tool on
 * Load and unregisters, clearing the singleton, on closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace WashGUI_ArcMap10.Forms
{
	public partial class frmReachFlowAnalysis : Form, IUseSimpleDrawTool
	{
		#region Singleton Pattern

		/// <summary>
		/// Cleared in FormClosing, so the next Singleton access builds a new form instead of
		/// returning a closed one.
		/// </summary>
		private static frmReachFlowAnalysis _Singleton = null;

		public static frmReachFlowAnalysis Singleton
		{
			get { if ( _Singleton == null ) { _Singleton = new frmReachFlowAnalysis(); } return _Singleton; }
		}

		#endregion Singleton Pattern

		/// <summary>
		/// Private so that instances are only made through Singleton; asks both layers the analysis
		/// reads to add themselves to the map.
		/// </summary>
		private frmReachFlowAnalysis()
		{
			InitializeComponent();

			WashGUI.ActiveModel.Layers[WashLayerType.Reaches].AddToMap();
			WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].AddToMap();

		}

		private void cbOutflow_CheckedChanged(object sender, EventArgs e)
		{
			// DrawToolIsActiveChanged writes the tool state back to cbOutflow, so the button and
			// the tool stay in step either way.
			SimpleDrawTool.IsActive = (cbOutflow.Checked);

		}

		private void btnProcess_Click(object sender, EventArgs e)
		{
			try
			{
				// Show a progress dialog
				using (ProgressDialogSimplified f = new ProgressDialogSimplified())
				{
					f.Title = "Processing the Flow Analysis";
					f.Animation = esriProgressAnimationTypes.esriProgressSpiral;
					f.Show();

					// The set of all branches
					BranchProcessCollection allBranches = new BranchProcessCollection();

					// The queue of all branches that still need processing
					Queue<BranchProcess> branchesToProcess = new Queue<BranchProcess>();

					// The list of all processed branches
					List<BranchProcess> branchesProcessed = new List<BranchProcess>();

					// Shared by the outflow loop and the upstream walk; it only holds a value when
					// int.TryParse succeeds.
					int branchID;

					// There is just 1 reach feature class
					IFeatureClass reaches = WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass;
					// The reach feature class is used as a table for DataStatistics, for Search
					// with plain cursors and for UpdateSearchedRows.
					ITable reachTable = (ITable)reaches;

					IDataStatistics dataStats = new DataStatistics();
					dataStats.Field = "BRANCH_ID";
					ICursor allFeatures = reachTable.Search(null, false);
					dataStats.Cursor = allFeatures;

					// UniqueValues yields each BRANCH_ID once, so allBranches holds one
					// BranchProcess per distinct branch.
					IEnumerator uniqueValues = dataStats.UniqueValues;
					uniqueValues.Reset();
					while (uniqueValues.MoveNext())
					{
						allBranches.Add(new BranchProcess(Convert.ToInt32(uniqueValues.Current)));
					}

					if (f.isCanceled)
						return;

					f.MaxRange = allBranches.Count;

					f.Message = "Preprocessed " + branchesProcessed.Count + " out of " + allBranches.Count + " branches.";
					f.Position = branchesProcessed.Count;

					// The first statistics object only gathered IDs; a new one on SegLength sums
					// branch lengths from here on.
					Util.ReleaseComObject(dataStats);

					// Setup to find the total length of reaches for a given branch
					dataStats = new DataStatistics();
					dataStats.Field = "SegLength";

					// These will be reused when getting branch totals
					ITable bct = Util.GetWashModelTable(WashTable.ReachCrawler_Connected_Branches);
					// This filter is reused throughout, and its WhereClause is overwritten before
					// every search.
					IQueryFilter qf = new QueryFilter();
					qf.WhereClause = "Status = 'outflow'";
					IFeatureCursor fCur = WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].FeatureClass.Search(qf, false);
					IFeature outflowPoint = fCur.NextFeature();
					while (outflowPoint != null)
					{
						// Points whose BRANCH_ID is null or not an integer fail TryParse and are
						// skipped.
						if (int.TryParse(outflowPoint.get_Value(outflowPoint.Fields.FindField("BRANCH_ID")).ToString(), out branchID))
						{
							BranchProcess branch = allBranches[branchID];

							qf.WhereClause = "BRANCH_ID = " + branchID;
							// The previous cursor is released before a new one is handed to
							// dataStats.
							Util.ReleaseComObject(allFeatures);
							allFeatures = reachTable.Search(qf, false);
							dataStats.Cursor = allFeatures;

							// Sum of SegLength over the branch's reaches, for example 3 segments
							// of 100, 150 and 250 give 500.
							double atRoot = dataStats.Statistics.Sum;

							ICursor branchCursor = bct.Search(qf, true);
							IRow branchRow = branchCursor.NextRow();
							// With no connected-branch row, the outflow's own segment decides
							// which side is set to 0; the other side keeps its earlier value.
							if (branchRow == null)
							{
								ITable sct = Util.GetWashModelTable(WashTable.ReachCrawler_Connected_Segments);
								qf.WhereClause = "SEG_ID = " + outflowPoint.get_Value(outflowPoint.Fields.FindField("SEG_ID")).ToString();
								Util.ReleaseComObject(branchCursor);
								branchCursor = sct.Search(qf, false);
								branchRow = branchCursor.NextRow();
								if (branchRow != null)
								{
									if (branchRow.get_Value(branchRow.Fields.FindField("NODE_MATCHED")).ToString().ToUpper().Equals("FROM"))
									{
										branch.LengthOnTo = 0;
									}
									else
									{
										branch.LengthOnFrom = 0;
									}
								}
							}
							else
							{
								// With a 500 branch matched on FROM, LengthOnFrom becomes 500 and
								// LengthOnTo 0, so the write phase later marks it "D".
								if (branchRow.get_Value(bct.FindField("NODE_MATCHED")).ToString().ToUpper().Equals("FROM"))
								{
									branch.LengthOnFrom = atRoot;
									branch.LengthOnTo = 0;
								}
								else
								{
									branch.LengthOnFrom = 0;
									branch.LengthOnTo = atRoot;
								}
							}
							Util.ReleaseComObject(branchCursor);

							branchesToProcess.Enqueue(branch);
							// A branch with two outflow points is counted once, or it would hide a
							// branch that reaches none from the check below.
							if (!branchesProcessed.Contains(branch))
								branchesProcessed.Add(branch);

							f.Message = "Preprocessed " + branchesProcessed.Count + " out of " + allBranches.Count + " branches.";
							f.Position = branchesProcessed.Count;

							if (f.isCanceled)
							{
								Util.ReleaseComObject(fCur);
								return;
							}
						}
						outflowPoint = fCur.NextFeature();
					}
					Util.ReleaseComObject(fCur);

					// Breadth-first walk outward from the outflow branches. A branch whose MaxLength
					// drops on a later visit is enqueued again, so the shorter distance flows on
					// to the branches upstream of it.
					while (branchesToProcess.Count > 0)
					{
						BranchProcess currentBranch = branchesToProcess.Dequeue();
						// Rows whose KIN_ID is the current branch are the branches joined to it,
						// each with its NODE_MATCHED side.
						qf.WhereClause = "KIN_ID = " + currentBranch.BranchID;
						ICursor upFlow = bct.Search(qf, true);
						IRow branchRow = upFlow.NextRow();
						while (branchRow != null)
						{
							if (int.TryParse(branchRow.get_Value(bct.FindField("BRANCH_ID")).ToString(), out branchID))
							{
								BranchProcess branch = allBranches[branchID];
								// Kept so that a later drop in MaxLength can be detected and the
								// branch queued again.
								double before = branch.MaxLength;
								qf.WhereClause = "BRANCH_ID = " + branchID;
								Util.ReleaseComObject(allFeatures);
								allFeatures = reachTable.Search(qf, false);
								dataStats.Cursor = allFeatures;

								double atRoot = dataStats.Statistics.Sum;
								if (branchRow.get_Value(bct.FindField("NODE_MATCHED")).ToString().ToUpper().Equals("FROM"))
								{
									// NODE_MATCHED = "FROM"
									// The branch is joined to the from side, so the from flow uses the fitting KinStart flow, the 'to' flow adds the local chain
									branch.LengthOnFrom = Math.Min(currentBranch.MaxLength, branch.LengthOnFrom);
									// Math.Min keeps the shorter of the stored and the new
									// distance. For example, with MaxLength 300 and a branch sum
									// of 200, LengthOnFrom becomes at most 300 and LengthOnTo at
									// most 500.
									branch.LengthOnTo = Math.Min((currentBranch.MaxLength + atRoot), branch.LengthOnTo);
								}
								else
								{
									// NODE_MATCHED = 'TO'
									branch.LengthOnFrom = Math.Min((currentBranch.MaxLength + atRoot), branch.LengthOnFrom);
									branch.LengthOnTo = Math.Min(currentBranch.MaxLength, branch.LengthOnTo);
								}

								// A first visit counts toward progress; later visits only requeue
								// the branch when its distance fell.
								if (!branchesProcessed.Contains(branch))
								{
									branchesToProcess.Enqueue(branch);
									branchesProcessed.Add(branch);

									f.Message = "Preprocessed " + branchesProcessed.Count + " out of " + allBranches.Count + " branches.";
									f.Position = branchesProcessed.Count;
								}
								else if (branch.MaxLength < before)
									branchesToProcess.Enqueue(branch);
							}

							if (f.isCanceled)
							{
								Util.ReleaseComObject(upFlow);
								return;
							}

							branchRow = upFlow.NextRow();
						}
						Util.ReleaseComObject(upFlow);
					}

					// Branches never reached from any outflow are missing from branchesProcessed.
					// Answering No still runs the write phase with whatever lengths they hold.
					if (branchesProcessed.Count < allBranches.Count)
					{
						if (MessageBox.Show("It appears that there are some branches that can't reach an outflow point.\nDo you want to abort and add more outflow points?", "Isolated Branches", MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							return;
						}
					}

					// Now do the actual changing of the flow directions
					IRowBuffer attribute = reachTable.CreateRowBuffer();
					IQueryFilter qf2 = new QueryFilter();
					qf2.SubFields = "UpOrDown";

					int branchCount = 0;
					f.Position = 0;
					f.MaxRange = allBranches.Count;
					foreach (BranchProcess branch in allBranches)
					{
						qf2.WhereClause = "BRANCH_ID = " + branch.BranchID;
						// The larger side decides the direction: a greater from length gives "D",
						// a greater to length gives "U", and equal lengths split the branch.
						if (branch.LengthOnFrom > branch.LengthOnTo)
						{
							attribute.set_Value(reachTable.FindField("UpOrDown"), "D");
							reachTable.UpdateSearchedRows(qf2, attribute);
						}
						else if (branch.LengthOnTo > branch.LengthOnFrom)
						{
							attribute.set_Value(reachTable.FindField("UpOrDown"), "U");
							reachTable.UpdateSearchedRows(qf2, attribute);
						}
						else
						{
							// Mixed flow. Start at the middle
							// Use branch statistics to get the min & max SegID of the branch
							qf.WhereClause = "BRANCH_ID = " + branch.BranchID;
							// The statistics object is rebuilt on SEG_ID here, so SegLength sums
							// are no longer available after the first split.
							Util.ReleaseComObject(dataStats);
							Util.ReleaseComObject(allFeatures);
							dataStats = new DataStatistics();
							dataStats.Field = "SEG_ID";
							allFeatures = reachTable.Search(qf, false);
							dataStats.Cursor = allFeatures;
							IStatisticsResults sr = dataStats.Statistics;
							double segMin = sr.Minimum;
							double segMax = sr.Maximum;
							// IStatisticsResults.Count is an int, so the half is truncated. For
							// example, segMin 40 and 7 segments give mid 43: SEG_ID 40 to 43
							// become "U", and 44 up to segMax become "D".
							double mid = segMin + (sr.Count / 2);

							qf2.WhereClause = "SEG_ID >= " + segMin + " AND SEG_ID <= " + mid;
							attribute.set_Value(reachTable.FindField("UpOrDown"), "U");
							reachTable.UpdateSearchedRows(qf2, attribute);

							qf2.WhereClause = "SEG_ID > " + mid + " AND SEG_ID <= " + segMax;
							attribute.set_Value(reachTable.FindField("UpOrDown"), "D");
							reachTable.UpdateSearchedRows(qf2, attribute);
						}
						branchCount++;
						f.Position = branchCount;
						f.Message = "Processed " + branchCount + " out of " + allBranches.Count + " branches.";

						if (f.isCanceled)
							return;
					}
					Util.ReleaseComObject(allFeatures);
					Util.ReleaseComObject(dataStats);
				}
			}
			catch (Exception ex)
			{
				// Any COM or data error in the three phases ends up here, and the progress dialog
				// is disposed by the using block.
				Util.ReportException("Error in Flow Analysis Process", ex);
			}
		}
		#region IUseSimpleDrawTool Members

		/// <summary>
		/// Called by SimpleDrawTool with the clicked point. The end point nearest the shape toggles
		/// between "outflow" and a null Status, and Store writes it back before the map view
		/// redraws.
		/// </summary>
		public void AddShape(IGeometry shape)
		{
			try
			{
				// Check for nearby Outflow, if so, change to regular endvalue
				IFeature endPoint = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].FeatureClass, shape);
				if (endPoint != null)
				{
					// Confirm this is an endpoint/endvalue feature
					int statusIdx = endPoint.Fields.FindField("Status");
					// A nearest feature without a Status field is ignored and nothing is written.
					if (statusIdx < 0)
					{
						return;
					}

					if (endPoint.get_Value(statusIdx).ToString().Equals("outflow"))
					{
						// Switch the outflow to a 'normal' endpoint
						endPoint.set_Value(statusIdx, null);
					}
					else
					{
						endPoint.set_Value(statusIdx, "outflow");
					}
					endPoint.Store();
					ArcMap.Document.ActiveView.Refresh();
				}
			}
			catch (Exception ex)
			{
				Util.ReportException("Error in frmReachFlowAnalysis.drawTool_ShapeDrawn", ex);
			}
		}

		private void frmReachFlowAnalysis_Load(object sender, EventArgs e)
		{
			SimpleDrawTool.RegisterActiveUser(this);
		}

		/// <summary>
		/// Clearing the singleton and unregistering stops the draw tool from calling back into a
		/// closed form.
		/// </summary>
		private void frmReachFlowAnalysis_FormClosing(object sender, FormClosingEventArgs e)
		{
			_Singleton = null;
			SimpleDrawTool.UnregisterActiveUser(this);
		}
		public bool DigitizeEnabled
		{
			get { return true; }
		}

		/// <summary>
		/// Tells the draw tool to collect single points, which AddShape matches to the nearest end
		/// point.
		/// </summary>
		public ESRI.ArcGIS.Geometry.esriGeometryType SelectedGeometryType
		{
			get { return esriGeometryType.esriGeometryPoint; }
		}

		public void DrawToolIsActiveChanged(bool IsActive)
		{
			// If the value differs, this raises cbOutflow_CheckedChanged, which sets
			// SimpleDrawTool.IsActive to the same value.
			cbOutflow.Checked = IsActive;
		}
		#endregion
	}
}
