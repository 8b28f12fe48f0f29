using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using System.Collections.ObjectModel;
using System.Xml;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using System.Linq;

namespace WashGUI_ArcMap10
{
	public class WashModel
	{
		#region Public Constants

		public const double Reach_SearchRadius = 100;

		public const string Elev_ResizedName = "Elev";
		public const string Elev_AspectName = "Aspect";
		public const string Elev_SlopeName = "Slope";

		#endregion

		#region Public Fields

		public readonly WashGrid TheWashGrid;

		//  the old rainfall file (that is now created by WashGUI and required for the wash model code) needs
		//  an additional `2002' in the years so RainfallSplitYear is used internally to call the dataset
		public int RainfallSplitYear = 2002;

		public DateTime StartDate = DateTime.MinValue;
		public DateTime EndDate = DateTime.MinValue;

		public double GlobalPanCoef = 1.0;

		public readonly WashLayerCollection Layers;

		#endregion

		#region Public Properties

		private string seedFolder;
		public string SeedFolder { get => seedFolder; private set => seedFolder = value; }

		private string folder;
		public string ModelFolder { get => folder; private set => folder = value; }

		private string name;
		public string ModelName { get => name; private set => name = value; }

		private string description;
		public string ModelDescription { get => description; private set => description = value; }

		private double cellSize;
		public double CellSize { get => cellSize; set => cellSize = value; }

		private string rainfallFile;
		public string RainfallFilePath { get => rainfallFile; set => rainfallFile = value; }

		private int rainfallOption;
		public int RainfallOption { get => rainfallOption; set => rainfallOption = value; }

		#endregion

		#region Constructors

		public WashModel(string folder, string name, string desc, string seed)
		{
			TheWashGrid = new WashGrid();
			Layers = new WashLayerCollection();

			ModelFolder = folder;
			ModelName = name;
			ModelDescription = desc;
			SeedFolder = seed;
		}
		// constructor for reading a wash model
		public WashModel(string path)
		{
			// The map is cleared before the grid and layers are built, so layers from the earlier
			// model are gone even when loading fails and the exception is rethrown.
			try
			{
				// clear the symbolized layers in the map from the previous model
				ArcMap.Document.FocusMap.ClearLayers();

				// read in parameters modified by the user
				ModelFolder = path.Substring(0, path.LastIndexOfAny(new char[] { '\\', '/' }));

				// create the wash grid first so it can be used to validate any layers added
				TheWashGrid = new WashGrid(ModelFolder + WashGUI.mySettings.WashGridPath);
				Layers = new WashLayerCollection();

				// read the main file
				ReadFromXML(path);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Error in WashModel.WashModel: " + WashGUI.GetError(ex));
				System.Diagnostics.Trace.WriteLine(ex.StackTrace);
				System.Diagnostics.Trace.Flush();
				throw;
			}
		}
		#endregion

		#region Public Methods

		public void WriteToXML()
		{
			XmlTextWriter xw = null;
			try
			{
				// write the model .cid file
				xw = new XmlTextWriter(ModelFolder + "\\" + ModelName + ".cid", System.Text.Encoding.Default);
				xw.Formatting = Formatting.Indented;
				xw.WriteStartDocument();

				xw.WriteStartElement("WashModel");
				xw.WriteElementString("ModelName", ModelName);
				xw.WriteElementString("ModelDescription", ModelDescription);
				xw.WriteElementString("ModelFolder", ModelFolder);
				xw.WriteElementString("SeedFolder", SeedFolder);

				// Written in the XML invariant format that ReadElementContentAsDouble reads back,
				// whatever the current culture's decimal separator.
				xw.WriteElementString("CellSize", XmlConvert.ToString(CellSize));

				xw.WriteElementString("RainfallFilePath", RainfallFilePath);
				xw.WriteElementString("RainfallOption", RainfallOption.ToString());
				xw.WriteElementString("RainfallSplitYear", RainfallSplitYear.ToString());

				// Dates are written in the current culture's short format and read back with
				// DateTime.TryParse, so a file moved between cultures may load with an unset or
				// misread date.
				xw.WriteElementString("StartDate", StartDate.ToShortDateString());
				xw.WriteElementString("EndDate", EndDate.ToShortDateString());

				xw.WriteElementString("GlobalPanCoef", GlobalPanCoef.ToString());

				// write the layers
				Layers.WriteToXML(xw);

				xw.WriteEndElement();

				xw.WriteEndDocument();
				xw.Close();
			}
			catch (Exception ex)
			{
				if (xw != null)
					xw.Close();
				System.Diagnostics.Trace.WriteLine("Error in WashModel.WriteToXML: " + WashGUI.GetError(ex));
				System.Diagnostics.Trace.WriteLine(ex.StackTrace);
				System.Diagnostics.Trace.Flush();
				throw;
			}
		}
		public void ReadFromXML(string filename)
		{
			XmlTextReader xr = null;
			try
			{
				xr = new XmlTextReader(filename);
				xr.XmlResolver = null;
				xr.WhitespaceHandling = WhitespaceHandling.None;

				xr.ReadStartElement("WashModel");
				// Each case must consume its element or call Read, otherwise the loop sees the
				// same node again and never ends.
				while (!xr.EOF) {
					switch (xr.LocalName) {
						case "ModelName":
							ModelName = xr.ReadElementString();
							break;
						case "ModelDescription":
							ModelDescription = xr.ReadElementString();
							break;
						case "SeedFolder":
							SeedFolder = xr.ReadElementString();
							if (!Directory.Exists(SeedFolder)) {
								// check if the folder on C:\ exists
								if (Directory.Exists("C:\\WashGUI_Seed")) {
									// if we found a folder, use that path instead
									SeedFolder = "C:\\WashGUI_Seed";
								}
								else {
									// default path was not found, warn the user
									WashGUI.MissingPaths.Add(SeedFolder);
									// The seed element was already consumed by ReadElementString,
									// so continue skips only the break and the loop goes on at the
									// next element.
									continue;
								}
							}
							break;
						case "CellSize":
							CellSize = xr.ReadElementContentAsDouble();
							break;
						
						case "RainfallFilePath":
							RainfallFilePath = xr.ReadElementString();
							if (string.IsNullOrWhiteSpace(RainfallFilePath) || File.Exists(RainfallFilePath) == false) {
								WashGUI.MissingPaths.Add(RainfallFilePath);
							}
							break;
						case "RainfallOption":
							RainfallOption = xr.ReadElementContentAsInt();
							break;
						case "RainfallSplitYear":
							RainfallSplitYear = xr.ReadElementContentAsInt();
							break;

						case "StartDate":
							// A missing or unparsable date leaves the field at DateTime.MinValue,
							// which the time summary form treats as "not set".
							DateTime.TryParse(xr.ReadElementString(), out StartDate);
							break;
						case "EndDate":
							DateTime.TryParse(xr.ReadElementString(), out EndDate);
							break;
						
						case "GlobalPanCoef":
							// A bad or empty coefficient falls back to 1.0, the same as a new
							// model.
							if (!double.TryParse(xr.ReadElementString(), out GlobalPanCoef))
								GlobalPanCoef = 1.0;
							break;
						
						case "Layers":
							// An empty Layers element is consumed whole here so that the subtree
							// reader is never handed an element with no content.
							if (xr.IsEmptyElement)
								xr.ReadElementString();
							else if (!xr.IsStartElement())
								xr.ReadEndElement(); // this is an empty Layers element
							else
								Layers.ReadFromXML(xr.ReadSubtree());
							break;
						
						default:
							xr.Read();
							break;
					} // switch (xr.LocalName)
				} // while (!xr.EOF)
				xr.Close();
			}
			catch (Exception ex)
			{
				if (xr != null)
					xr.Close();
				System.Diagnostics.Trace.WriteLine("Error in WashModel.ReadFromXML: " + WashGUI.GetError(ex));
				System.Diagnostics.Trace.WriteLine(ex.StackTrace);
				System.Diagnostics.Trace.Flush();
				throw;
			}
		}

		public void VerifyModelTables()
		{
			try
			{
				// just getting the tables with the wash model tables
				// geodatabase will create the tables if they are missing.
				Util.GetWashModelTable(WashTable.CellData_1);
				Util.GetWashModelTable(WashTable.CellData_2);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Error in WashModel.VerifyModelTables: " + WashGUI.GetError(ex));
				System.Diagnostics.Trace.WriteLine(ex.StackTrace);
				System.Diagnostics.Trace.Flush();
				throw;
			}
		}

		/// <summary>
		/// The source model is merged and saved first, then only its core folder and .cid are
		/// copied to destPath.
		/// </summary>
		public WashModel CopyModel(string destPath, string newName, string newDesc, bool mergeAllLayers = false)
		{
			try
			{
				// copy the wash model folder in its entirety
				var source = ModelFolder;
				if (mergeAllLayers)
				{
					// merge every temporary layer we can
					var tempLayers = Layers.Where(x => x.CanMergeIntoWashModel).ToArray();
					if (tempLayers.Any())
					{
						using (var pd = new ProgressDialogSimplified())
						{
							pd.Message = "Merging layers.";
							pd.MaxRange = tempLayers.Length;
							pd.Show();

							int i = 0;
							foreach (var layer in tempLayers)
							{
                                // Cancel if they clicked the button
                                if (pd.isCanceled)
                                {
									pd.Message = "Saving layers completed before canceling...";
									// save whatever layers were merged
									WashGUI.ActiveModel.WriteToXML();
                                    pd.Hide();
									throw new Exception(string.Format("Canceled after merging {0} layers.", i));
								}
								pd.Message = "Merging the " + layer.LayerTypeName + " layer...";
								// The progress bar restarts for each layer, and MergeIntoWashModel
								// drives it.
								pd.Position = 0;
								i++;

								// try merging the layer. If it fails, exit
								if (!layer.MergeIntoWashModel(pd))
								{
									// if we failed, make sure to save whatever changes were made
									//	and tell the user why we stopped
									pd.Message = "Saving layers completed before error...";
									this.WriteToXML();
									throw new Exception(string.Format("Failed to merge the {0} layer into the WashModel geodatabase.", layer.LayerTypeName));
								}
							}
							// save the changes to xml
							this.WriteToXML();
						}
					}
				}
				else
				{
					// just merge the flowlines
					if (Layers.Contains(WashLayerType.FlowLines) && Layers[WashLayerType.FlowLines].CanMergeIntoWashModel)
					{
						using (var pd = new ProgressDialogSimplified())
						{
							pd.Message = "Merging the FlowLines layer...";
                            if (true != Layers[WashLayerType.FlowLines].MergeIntoWashModel(pd))
                            {
                                throw new Exception("Failed to merge the FlowLines layer into the WashModel geodatabase.");
                            }
                            this.WriteToXML();
                        }
					}
				}
				// copy the entire folder
				Util.CopyFiles(source + "\\Core", destPath + "\\Core");

				// read the copied version to create a WashModel to return
				var configFileName = Path.Combine(destPath, newName + ".cid");
				var configFileCopy = Path.Combine(source, ModelName + ".cid");

				// read the code contents and replace the names
				var contents = File.ReadAllText(configFileCopy);
				// Every occurrence of the source folder path in the .cid text is rewritten to the
				// destination, for example C:\A\core becomes D:\B\core.
				contents = contents.Replace(source, destPath);
				File.WriteAllText(configFileName, contents);

				// set the new model name and description
				return new WashModel(configFileName) { ModelName = newName, ModelDescription = newDesc };
			}
			catch (Exception ex)
			{
				// Failures are reported here and null is returned, so callers must check for null
				// rather than catch.
				Util.ReportException("Error copying model", ex);
				// signal a failure
				return null;
			}
		}

		#endregion
	}
	[System.Runtime.InteropServices.ComVisible(false)]
	public class WashLayerCollection : KeyedCollection<WashLayerType, WashLayer>
	{
		#region Public Methods

		public WashLayer AddNewLayer(WashLayerType type, string clsType, string parent, string source, FieldNameCollection fields)
		{
			try
			{
				// remove any layers with this type, because there can be only 1 of each
				if (Contains(type))
				{
					Remove(type);
				}

				// add the new layer
				WashLayer newLayer = new WashLayer(type, clsType, parent, source, fields);
				Add(newLayer);
				// Every add saves the active model's .cid straight away, not necessarily the model
				// that owns this collection.
				WashGUI.ActiveModel.WriteToXML();

				return newLayer;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Error in WashLayerCollection.AddNewLayer: " + WashGUI.GetError(ex));
				System.Diagnostics.Trace.WriteLine(ex.StackTrace);
				System.Diagnostics.Trace.Flush();
				throw;
			}
		}
		#endregion

		#region Public Overrides

		/// <summary>
		/// This hides the base Remove, so it only runs when called through WashLayerCollection; it
		/// takes the layer off the map and may delete its dataset. A missing type counts as
		/// success.
		/// </summary>
		public new bool Remove(WashLayerType type)
		{
			try
			{
				if (this.Contains(type))
				{
					WashLayer existing = this[type];
					existing.RemoveFromMap();
					if (existing.CanDelete() && existing.FeatureClass is IDataset)
					{
						(existing.FeatureClass as IDataset).Delete();
					}
					return base.Remove(existing);
				}
				else
					return true;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Error in WashLayerCollection.Remove(type): " + WashGUI.GetError(ex));
				System.Diagnostics.Trace.WriteLine(ex.StackTrace);
				System.Diagnostics.Trace.Flush();
				throw;
			}
		}

		/// <summary>
		/// Deleting the dataset cannot be undone; the map layer is removed before the feature class
		/// is deleted.
		/// </summary>
		public new bool Remove(WashLayer item)
		{
			try
			{
				item.RemoveFromMap();
				if (item.CanDelete() && item.FeatureClass is IDataset)
				{	// the default action is to delete the underlying data as well as the map layer
					(item.FeatureClass as IDataset).Delete();
				}

				return base.Remove(item);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Error in WashLayerCollection.Remove(item): " + WashGUI.GetError(ex));
				System.Diagnostics.Trace.WriteLine(ex.StackTrace);
				System.Diagnostics.Trace.Flush();
				throw;
			}
		}

		protected override WashLayerType GetKeyForItem(WashLayer item)
		{
			return item.LayerType;
		}

		#endregion

		public void WriteToXML(XmlTextWriter xw)
		{
			xw.WriteStartElement("Layers");
			// Layers are written in collection order, and ReadFromXML adds them back in that
			// order.
			for (int i = 0; i < this.Count; i++)
				this[i].WriteToXML(xw);
			xw.WriteEndElement();
		}
		public void ReadFromXML(XmlReader xr)
		{
			xr.ReadStartElement("Layers");
			while (!xr.EOF) {
				// if we have a subtree, get the write layer
				if (xr.IsStartElement()) {
					WashLayer layer = WashLayer.ReadFromXML(xr.ReadSubtree());
					// A layer that ReadFromXML returns as null is skipped rather than stopping the
					// load.
					if (layer != null)
						Add(layer);
					// This closes the layer element that ReadSubtree left the outer reader on.
					xr.ReadEndElement();
				}
				else {
					xr.Read();
				}
			}
			xr.Close();
		}
	}
}
