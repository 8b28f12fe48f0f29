/*
 * Shared static helpers for an ArcMap extension that keeps its model data in an Access (.mdb)
 * geodatabase and in shapefiles. Most database helpers reach the model database through
 * GetWashModelWorkspace. It builds the path from the active model's folder and the settings, and
 * creates the database when it is absent. The table helpers then open, create or delete datasets
 * in it, and GetWashModelTableName supplies the dataset name for each table kind. Other helpers
 * ask the user for missing files or folders, find features by distance, collect distinct field
 * values, parse numbers and copy folder trees. Most methods catch, log to Trace with the stack
 * trace and rethrow; OpenFeatureClassFromFile instead returns null.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.GeoDatabaseUI;
using ESRI.ArcGIS.esriSystem;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10
{
  /// <summary>
  /// Keeps no fields. Members that touch the model or map read WashGUI.ActiveModel,
  /// WashGUI.mySettings or the ArcMap document at call time, so their results follow whatever model
  /// is active when they are called.
  /// </summary>
  public static class Util
  {
    /// <summary>
    /// Joins folder and file with a backslash and hands the result to the single-path overload. It
    /// then splits the path, possibly replaced by the user, back into its two parts. Example:
    /// folder C:\data and a missing file a.shp, where the user picks D:\new\b.shp, leaves
    /// folderPath D:\new and fileName b.shp. On false both arguments are left untouched.
    /// </summary>
    public static bool VerifyFileExists(ref string folderPath, ref string fileName)
    {
      var path = folderPath + "\\" + fileName;            
      if (VerifyFileExists(ref path))
      {
        folderPath = System.IO.Path.GetDirectoryName(path);
        fileName = System.IO.Path.GetFileName(path);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns true at once when the file exists. Otherwise it shows frmFileDialog modally over the
    /// ArcMap window so the user can point to the file. On OK the dialog's FileName replaces path
    /// and true is returned; on any other result path keeps its old value and false is returned.
    /// </summary>
    public static bool VerifyFileExists(ref string path)
    {
      //check that the file can still be found in supplied path.
      if (System.IO.File.Exists(path))
      {
        return true;
      }
      else
      {
        //file cannot be found. get user to provide us with new path to existing file.
        //show save file dialog.

        var inputDialog = new frmFileDialog();            

        // The dialog starts with the missing path as its FileName and a message that names that
        // path.
        inputDialog.FileName = path;
        inputDialog.LabelText = "The file \"" + path + "\" could not be found on this computer. Please provide the correct path to this file.";
        inputDialog.BrowseDialogText = "Locate correct path for " + System.IO.Path.GetFileName(path);

        System.Windows.Forms.DialogResult result = inputDialog.ShowDialog(WashGUI.ArcMapParent);
        // The chosen name is copied out before the dialog is disposed, and only this copy is used
        // afterwards.
        string chosen = inputDialog.FileName;
        inputDialog.Dispose();

        if (result == System.Windows.Forms.DialogResult.OK)
        {
          path = chosen;
          return true;
        }
        else
          return false;
      }
    }

    /// <summary>
    /// Reports the outcome through the return value rather than a ref argument. It returns the same
    /// path when the folder exists, the folder picked in frmFolderDialog on OK, or null when the
    /// user cancels, so callers must test for null.
    /// </summary>
    public static string VerifyFolderExists(string path)
    {
      //check that the folder can still be found in supplied path.
      if (System.IO.Directory.Exists(path))
      {
        return path;
      }
      else
      {
        //folder cannot be found. get user to provide us with new path to existing folder.
        //show folder dialog.

        var folderDialog = new frmFolderDialog();
        folderDialog.FolderPath = path;
        folderDialog.LabelText = "The folder \"" + path + "\" could not be found on this computer. Please provide the correct path to this folder.";

        System.Windows.Forms.DialogResult result = folderDialog.ShowDialog(WashGUI.ArcMapParent);

        return (result == System.Windows.Forms.DialogResult.OK)
          ? folderDialog.FolderPath
          : null;
      }
    }

    //taken from:  http://edndoc.esri.com/arcobjects/9.2/NET/3d032a28-8c05-46d6-845d-6319f6b29178.htm
    public static IFeatureClass OpenFeatureClassFromFile(string dataPath, string nameOfShapefile)
    {
      // Opens a shapefile in the folder dataPath as a feature class. Returns null both when the
      // folder does not hold nameOfShapefile and when any step throws; the error goes to Trace
      // instead of being rethrown. A null result therefore does not say which of the two cases
      // happened.
      try
      {
        IWorkspaceFactory workspaceFactory = new ShapefileWorkspaceFactoryClass();
        IFileNames files = new FileNamesClass();
        files.Add(nameOfShapefile);

        // ContainsWorkspace confirms that dataPath is a shapefile workspace holding the listed
        // file name before anything is opened.
        if (workspaceFactory.ContainsWorkspace(dataPath, files))
        {
          IFeatureWorkspace workspace =
          (IFeatureWorkspace)workspaceFactory.OpenFromFile(dataPath, 0);
          IFeatureClass featureClass = workspace.OpenFeatureClass(nameOfShapefile);
          return featureClass;
        }
        else
        {
          // Debug output appears only in builds with DEBUG defined, so release builds return null
          // here without any message.
          Debug.WriteLine("The shapefile is not in the folder.");
          return null;
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(WashGUI.GetError(ex), "FeatureClass Open Problem");
        return null;
      }
    }

    //based from: http://edndoc.esri.com/arcobjects/9.2/NET/6c414b1f-2764-4559-b885-a2a7e738cc2a.htm

    public static IFeatureClass OpenFeatureClassFromMDB(string path, string name)
    {
      // Opens a feature class from the Access database at path. Each failure (a missing file, a
      // file that is not an Access workspace, or no feature class of that name) is raised as an
      // exception, logged with its stack trace and rethrown. Callers therefore get a feature class
      // or an exception, never a quiet null for these cases.
      try
      {
        IWorkspaceFactory wksFactory = new AccessWorkspaceFactoryClass();

        IFeatureWorkspace ws = null;
        if (System.IO.File.Exists(path))
        {
          if (wksFactory.IsWorkspace(path))
            ws = (IFeatureWorkspace)wksFactory.OpenFromFile(path, ArcMap.Application.hWnd);
          else
            throw new Exception("The file \"" + path + "\" is not a valid workspace");
        }
        else
          throw new FileNotFoundException("Couldn't find the file \"" + path + "\"");

        // The cast to IWorkspace2 is there only for get_NameExists, so a missing name is reported
        // with its own message before OpenFeatureClass is tried.
        IWorkspace2 workspace = ws as IWorkspace2;

        // Make sure the feature class exists
        if (!workspace.get_NameExists(esriDatasetType.esriDTFeatureClass, name))
          throw new Exception("The feature class \"" + name + "\" does not exist in this workspace");

        return ws.OpenFeatureClass(name);
      }
      catch (Exception ex)
      {
        // A bare throw keeps the original stack trace for the caller; the same log-and-rethrow
        // pattern closes most methods below.
        Trace.WriteLine("Error in Util.OpenFeatureClassFromMDB: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static IFeatureClass CreateWashModelFeatureClass(string tableName, IFields fields)
    {
      // Creates a simple feature class in the model database. Any feature class already using
      // tableName is deleted first, so the new one takes that name from scratch. Returns null only
      // when GetWashModelWorkspace does. The geometry field in fields is expected to be named
      // Shape, the shape field name passed to CreateFeatureClass.
      try
      {
        IFeatureWorkspace ws = GetWashModelWorkspace();

        if (ws == null)
          return null;

        // The existence test needs IWorkspace2. DeleteWashModelTable then opens the same database
        // again by its own path and removes the dataset there.
        IWorkspace2 workspace = ws as IWorkspace2;

        //if it already exists - delete it first
        if (workspace.get_NameExists(esriDatasetType.esriDTFeatureClass, tableName))
          DeleteWashModelTable(tableName);

        return ws.CreateFeatureClass(tableName, fields, null, null, esriFeatureType.esriFTSimple, "Shape", "");
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.CreateWashModelFeatureClass: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }


    public static void DeleteWashModelTable(string tableName)
    {
      // Deletes the first dataset of any type whose name equals tableName exactly, using an
      // ordinal, case-sensitive compare in enumeration order. Returns quietly when the database
      // file is missing, is not an Access workspace, or holds no matching dataset. A dataset whose
      // CanDelete is false is only logged.
      try
      {
				//check if the .mdb file exists
				IWorkspaceFactory wsFactory = new AccessWorkspaceFactoryClass();

				// The path is ModelFolder and ModelMDBPath joined by plain concatenation, the same
				// rule GetWashModelWorkspace uses, so both resolve to the same file.
				string path = WashGUI.ActiveModel.ModelFolder + WashGUI.mySettings.ModelMDBPath;
				// Unlike GetWashModelWorkspace, this method never creates the database; with
				// nothing to delete from, it simply returns.
				if (!System.IO.File.Exists(path) || !wsFactory.IsWorkspace(path))
					return;
				
        IWorkspace workspace = wsFactory.OpenFromFile(path, ArcMap.Application.hWnd);

        IEnumDataset enumDataSets = workspace.get_Datasets(esriDatasetType.esriDTAny);

        IDataset ds = enumDataSets.Next();
        
        while (ds != null)
        {
          // Only the first match is handled; the return below ends the scan whether or not the
          // delete happened.
          if (ds.Name == tableName)
          {
            if (ds.CanDelete())
              ds.Delete();
            else
            {
              Trace.WriteLine("Tried to delete the dataset named " + ds.Name + " but CanDelete returned false.");
              Trace.Flush();
            }
            return;
          }

          ds = enumDataSets.Next();
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.DeleteWashModelTable: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static ITable GetSeedTable(string tableName)
    {
      // Opens a table from SeedTables.mdb in the active model's seed folder. A missing file, a
      // file that is not an Access workspace, or a missing table each write a Trace message and
      // return null, so callers must test for null. Only unexpected exceptions are logged and
      // rethrown.
      try
      {
        //get SeedTables.mdb file
        IWorkspaceFactory wsFactory = new AccessWorkspaceFactoryClass();
        // Path.Combine supplies the separator here, unlike the plain concatenation used for the
        // model database path.
        string path = System.IO.Path.Combine(WashGUI.ActiveModel.SeedFolder, "SeedTables.mdb");
        
        IFeatureWorkspace ws = null;
        if (System.IO.File.Exists(path))
        {
          if (wsFactory.IsWorkspace(path))
            ws = (IFeatureWorkspace)wsFactory.OpenFromFile(path, ArcMap.Application.hWnd);
          else
          {
            Trace.WriteLine("Invalid SeedTables.mdb file. File is not a workspace.");
            Trace.Flush();
            return null;
          }
        }
        else
        {
          Trace.WriteLine("Could not find SeedTables.mdb file.");
          Trace.Flush();
          return null;
        }

        IWorkspace2 workspace = ws as IWorkspace2;

        // Make sure tableName exists
        if (!workspace.get_NameExists(esriDatasetType.esriDTTable, tableName))
        {
          Trace.WriteLine("Could not find " + tableName + " in SeedTables.mdb file.");
          Trace.Flush();
          return null;
        }
        else
          return ws.OpenTable(tableName);
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.GetSeedTable: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static IFieldEdit CreateNewField(string name, esriFieldType type, int precision, int scale)
    {
      // Builds an unattached field with the given name, type, precision and scale. It is returned
      // as IFieldEdit so the caller can keep editing it, while the two overloads below return
      // IField. CreateWashModelTable uses it to make Output_Option an integer with precision 1 and
      // scale 0.
      try
      {
        IFieldEdit f = new FieldClass();

        f.Name = name;
        f.Type = type;
        f.Precision = precision;
        f.Scale = scale;

        return f;
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.CreateNewField (1): " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static IField CreateNewField(string name, esriFieldType type, int length)
    {
      // Sets only name, type and length. CreateWashModelTable uses it for string columns, for
      // example 20 characters for ModelName and 255 for the file-name columns.
      try
      {
        IFieldEdit f = new FieldClass();

        f.Name = name;
        f.Type = type;
        f.Length = length;

        return f;
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.CreateNewField (2): " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static IField CreateNewField(string name, esriFieldType type)
    {
      // Leaves length, precision and scale at the new field object's defaults.
      // CreateWashModelTable uses it for the OID, integer, double and date columns.
      try
      {
        IFieldEdit f = new FieldClass();

        f.Name = name;
        f.Type = type;

        return f;
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.CreateNewField (3): " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static IFeatureWorkspace GetWashModelWorkspace()
    {
      // Returns the model database workspace, creating the database when needed. There are three
      // cases. An existing Access workspace is opened. An existing file that is not a workspace is
      // deleted and replaced by a new empty database of the same name. A missing file is created.
      // Any failure is logged and rethrown.
      try
      {
        IWorkspaceFactory WsFactory = new AccessWorkspaceFactoryClass();
        // The split below needs at least one backslash in this path, because with none LastIndexOf
        // gives -1 and Substring throws. Example: C:\models\run1\model.mdb splits into folder
        // C:\models\run1 and name model.mdb.
        string path = WashGUI.ActiveModel.ModelFolder + WashGUI.mySettings.ModelMDBPath;
        if (System.IO.File.Exists(path))
        {
          if (WsFactory.IsWorkspace(path))
          {
            return (IFeatureWorkspace)WsFactory.OpenFromFile(path, ArcMap.Application.hWnd);
          }
          else
          {
            // Whatever this file held is lost, since the new database is created under the same
            // name.
            System.IO.File.Delete(path);
            //path actually needs to refer to the .mdb path and NOT the tablename. Their is something discrepancy with argument naming here and what the argument represents.


						IName name = WsFactory.Create(path.Substring(0, path.LastIndexOf("\\")), path.Substring(path.LastIndexOf("\\") + 1), null, ArcMap.Application.hWnd);
            // Create returns a name object, and Open turns it into the workspace, cast to
            // IFeatureWorkspace like the other branches.
            return (IFeatureWorkspace)name.Open();
          }
        }
        else
        {
          //doesn't exist either, create new workspace
          IName name = WsFactory.Create(path.Substring(0, path.LastIndexOf("\\")), path.Substring(path.LastIndexOf("\\") + 1), null, ArcMap.Application.hWnd);
          return (IFeatureWorkspace)name.Open();
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.GetWashModelWorkspace: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static ITable CreateWashModelTable(WashTable table)
    {
      // Creates one model table and returns it. The two CellData kinds take their field sets from
      // frmTableEditor, are filled by PopulateTable and return at once, so the OID field built
      // here is unused for them. Every other kind starts with the OID field, adds its own columns
      // in the switch and is created after it. All tables are named by GetWashModelTableName. This
      // method does not check whether the name is taken; GetWashModelTable calls it only when the
      // table is absent.
      try
      {
        // Each call opens the model database through GetWashModelWorkspace, which creates the file
        // when it is missing.
        IFeatureWorkspace ws = GetWashModelWorkspace();

        IFieldsEdit fields = new FieldsClass();
        // Added before the switch so it is the first column of every table built from this list.
        fields.AddField(CreateNewField("OID", esriFieldType.esriFieldTypeOID));

        switch (table)
        {
          case WashTable.CellData_1:
            ITable CellData1_Table = ws.CreateTable(GetWashModelTableName(table), frmTableEditor.getCellData1Fields(), null, null, "");
						// PopulateTable receives 1 or 2 to match the table kind, and runs right
						// after creation so the table is returned already filled.
						frmTableEditor.PopulateTable(CellData1_Table, 1);
            return CellData1_Table;

          case WashTable.CellData_2:
            ITable CellData2_Table = ws.CreateTable(GetWashModelTableName(table), frmTableEditor.getCellData2Fields(), null, null, "");
						frmTableEditor.PopulateTable(CellData2_Table, 2);
						return CellData2_Table;

          case WashTable.ModelWide_Parameters:
            fields.AddField(CreateNewField("ModelName", esriFieldType.esriFieldTypeString, 20));
            fields.AddField(CreateNewField("ModelDescription", esriFieldType.esriFieldTypeString, 255));
            fields.AddField(CreateNewField("CellSize", esriFieldType.esriFieldTypeInteger));
            fields.AddField(CreateNewField("TransportOption", esriFieldType.esriFieldTypeString, 50));	//1-Yes; 2-No
            fields.AddField(CreateNewField("Start_Date", esriFieldType.esriFieldTypeDate));
            fields.AddField(CreateNewField("End_Date", esriFieldType.esriFieldTypeDate));
            fields.AddField(CreateNewField("Evaporation_File", esriFieldType.esriFieldTypeString, 255));
            fields.AddField(CreateNewField("SolarRadiation_File", esriFieldType.esriFieldTypeString, 255));
            fields.AddField(CreateNewField("Temperature_File", esriFieldType.esriFieldTypeString, 255));
            break;

          case WashTable.OutputControl:
            fields.AddField(CreateNewField("Feature_Type", esriFieldType.esriFieldTypeString, 20));
            fields.AddField(CreateNewField("Feature_ID", esriFieldType.esriFieldTypeString, 20));
            fields.AddField(CreateNewField("Output_Name", esriFieldType.esriFieldTypeString, 255));
            fields.AddField(CreateNewField("Output_Option", esriFieldType.esriFieldTypeInteger, 1, 0));
            break;

					case WashTable.PointSource:
            fields.AddField(CreateNewField("Feature_Type", esriFieldType.esriFieldTypeString, 20));		//Junction|Element
            fields.AddField(CreateNewField("Feature_ID", esriFieldType.esriFieldTypeString, 20));
            fields.AddField(CreateNewField("FileName", esriFieldType.esriFieldTypeString, 255));
            break;

          case WashTable.ReachCrawler_Connected_Branches:
            fields.AddField(CreateNewField("BRANCH_ID", esriFieldType.esriFieldTypeInteger));//OID of the feature_class rsConnectedBranches file
            fields.AddField(CreateNewField("KIN_ID", esriFieldType.esriFieldTypeInteger)); //OID on the original reach shapefile. This OID is the source when doing an outup join.
            fields.AddField(CreateNewField("NODE_MATCHED", esriFieldType.esriFieldTypeString, 5));//Yes | No
            break;

          case WashTable.ReachCrawler_Connected_Segments:
            fields.AddField(CreateNewField("SEG_ID", esriFieldType.esriFieldTypeInteger));//Reach ID number. This is re-numbered during the run as KIN_ID only numbers the flowlets found in rsConnectedBraches not all flowlets in rsConnectedSegments
            fields.AddField(CreateNewField("KIN_ID", esriFieldType.esriFieldTypeInteger));
            fields.AddField(CreateNewField("NODE_MATCHED", esriFieldType.esriFieldTypeString, 5));//Yes | No
            fields.AddField(CreateNewField("BRANCH_ID", esriFieldType.esriFieldTypeInteger));//The branch associated with this segment
            break;

          case WashTable.ReachGrid:
            fields.AddField(CreateNewField("SEG_ID", esriFieldType.esriFieldTypeInteger));
            fields.AddField(CreateNewField("Row_Col", esriFieldType.esriFieldTypeString, 20));
            fields.AddField(CreateNewField("ISectLength", esriFieldType.esriFieldTypeDouble));
            break;

          case WashTable.ResGrid:
            fields.AddField(CreateNewField("RES_ID", esriFieldType.esriFieldTypeInteger));
            fields.AddField(CreateNewField("Row_Col", esriFieldType.esriFieldTypeString, 20));
            fields.AddField(CreateNewField("ISectArea", esriFieldType.esriFieldTypeDouble));
            break;

          case WashTable.Structure_Culvert:
            fields.AddField(CreateNewField("STRUCT_NAME", esriFieldType.esriFieldTypeString, 50));
            fields.AddField(CreateNewField("BOTTOM_INVERT_ELEV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("CULVERT_LENGTH", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("CULVERT_TYPE", esriFieldType.esriFieldTypeString, 50));
            fields.AddField(CreateNewField("HEIGHT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("WIDTH", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("ROUGHNESS", esriFieldType.esriFieldTypeDouble));
            break;

          // Gate columns follow a repeating layout. Each group has a one-character IS_..._CONSTANT
          // flag, a single constant value, and twelve monthly values from JAN to DEC. There are
          // three groups: upstream open, downstream open and upstream close elevations.
          case WashTable.Structure_Gate:
            fields.AddField(CreateNewField("STRUCT_NAME", esriFieldType.esriFieldTypeString, 50));
            fields.AddField(CreateNewField("GATE_WIDTH", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("BOTTOM_ELEV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("OPEN_RATE", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("CLOSING_RATE", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("MAX_OPENING", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("IS_UP_OPEN_ELEV_CONSTANT", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_CONSTANT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_JAN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_FEB", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_MAR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_APR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_MAY", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_JUN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_JUL", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_AUG", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_SEP", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_OCT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_NOV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_OPEN_ELEV_DEC", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("IS_DOWN_OPEN_ELEV_CONSTANT", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_CONSTANT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_JAN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_FEB", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_MAR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_APR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_MAY", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_JUN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_JUL", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_AUG", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_SEP", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_OCT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_NOV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_OPEN_ELEV_DEC", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("IS_UP_CLOSE_ELEV_CONSTANT", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_CONSTANT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_JAN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_FEB", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_MAR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_APR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_MAY", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_JUN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_JUL", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_AUG", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_SEP", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_OCT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_NOV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_CLOSE_ELEV_DEC", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("TIME_SERIES_FILE", esriFieldType.esriFieldTypeString, 255));
            fields.AddField(CreateNewField("CLOSING_TIME", esriFieldType.esriFieldTypeInteger));
            fields.AddField(CreateNewField("OPENING_TIME", esriFieldType.esriFieldTypeInteger));
            break;

          // Pump columns start with one-character flags and values for the up and down pump rates.
          // They then use the same flag, constant and twelve-month layout for the four elevation
          // groups UP_UP, UP_DOWN, DOWN_UP and DOWN_DOWN.
          case WashTable.Structure_Pump:
            fields.AddField(CreateNewField("STRUCT_NAME", esriFieldType.esriFieldTypeString, 50));
            fields.AddField(CreateNewField("IS_UP_PUMP_RATE", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("UP_PUMP_RATE", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("IS_DOWN_PUMP_RATE", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("DOWN_PUMP_RATE", esriFieldType.esriFieldTypeDouble));            
            fields.AddField(CreateNewField("IS_UP_UP_ELEV_CONSTANT", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("UP_UP_ELEV_CONSTANT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_JAN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_FEB", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_MAR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_APR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_MAY", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_JUN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_JUL", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_AUG", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_SEP", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_OCT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_NOV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_UP_ELEV_DEC", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("IS_UP_DOWN_ELEV_CONSTANT", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_CONSTANT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_JAN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_FEB", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_MAR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_APR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_MAY", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_JUN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_JUL", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_AUG", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_SEP", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_OCT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_NOV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("UP_DOWN_ELEV_DEC", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("IS_DOWN_UP_ELEV_CONSTANT", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_CONSTANT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_JAN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_FEB", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_MAR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_APR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_MAY", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_JUN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_JUL", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_AUG", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_SEP", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_OCT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_NOV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_UP_ELEV_DEC", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("IS_DOWN_DOWN_ELEV_CONSTANT", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_CONSTANT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_JAN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_FEB", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_MAR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_APR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_MAY", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_JUN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_JUL", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_AUG", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_SEP", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_OCT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_NOV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("DOWN_DOWN_ELEV_DEC", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("TIME_SERIES_FILE", esriFieldType.esriFieldTypeString, 255));
            break;

          // Weir height has one flag, a constant WEIR_HEIGHT, and twelve monthly HT_ columns.
          case WashTable.Structure_Weir:
            fields.AddField(CreateNewField("STRUCT_NAME", esriFieldType.esriFieldTypeString, 50));
            fields.AddField(CreateNewField("WEIR_WIDTH", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("IS_HEIGHT_CONSTANT", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("WEIR_HEIGHT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_JAN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_FEB", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_MAR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_APR", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_MAY", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_JUN", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_JUL", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_AUG", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_SEP", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_OCT", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_NOV", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("HT_DEC", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("COEF", esriFieldType.esriFieldTypeDouble));
            break;

          // After the tide and transport option flags and their values, the later constituents
          // come in pairs numbered 1 and 2, closed by a transport file name.
          case WashTable.Transport:
            fields.AddField(CreateNewField("SEG_ID", esriFieldType.esriFieldTypeInteger));
            fields.AddField(CreateNewField("TideOpt", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("Tide_Constant", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Tide_Filename", esriFieldType.esriFieldTypeString, 255));
            fields.AddField(CreateNewField("TransOpt", esriFieldType.esriFieldTypeString, 1));
            fields.AddField(CreateNewField("Transport_TSS", esriFieldType.esriFieldTypeDouble, 50));
            fields.AddField(CreateNewField("Transport_PartNitro", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_PartPhos", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_SolNitro", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_SolPhos", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_Ammonia1", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_Ammonia2", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_Nitrate1", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_Nitrate2", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_Orthophos1", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_Orthophos2", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_DisOxygen1", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_DisOxygen2", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_PhytoCarb1", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_PhytoCarb2", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_CBOD1", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_CBOD2", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_OrganNitro1", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_OrganNitro2", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_OrganPhos1", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_OrganPhos2", esriFieldType.esriFieldTypeDouble));
            fields.AddField(CreateNewField("Transport_Filename", esriFieldType.esriFieldTypeString, 255));
            break;
        }

        // Reached by every case except the two CellData ones. A value that no case matches gets a
        // table with only the OID field, named by whatever GetWashModelTableName returns for it.
        return ws.CreateTable(GetWashModelTableName(table), fields, null, null, "");
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.CreateWashModelTable: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static ITable GetWashModelTable(WashTable table)
    {
      // Opens the named model table, or creates it through CreateWashModelTable when the database
      // lacks it, so the first request both creates and returns the table. Returns null only when
      // the workspace comes back null.
      try
      {
				//get the mdb wsp
				IFeatureWorkspace ws = GetWashModelWorkspace();
				if (ws == null)
					return null;

        // Make sure New_Feature class exists
        IWorkspace2 workspace = ws as IWorkspace2;

        // The name is looked up as a plain table (esriDTTable), so a feature class of the same
        // name does not count as existing.
        return (workspace.get_NameExists(esriDatasetType.esriDTTable, GetWashModelTableName(table)))
          ? ws.OpenTable(GetWashModelTableName(table))
          : CreateWashModelTable(table);
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.GetWashModelTable: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

	/// <summary>
	/// Reports whether the model table exists. GetWashModelWorkspace creates the database file when
	/// it is absent, so even this check can leave an empty .mdb behind. Unlike its neighbours it
	/// has no catch, so errors reach the caller without a Trace entry.
	/// </summary>
	public static bool GetWashModelTableExists(WashTable table)
	{
		//get the mdb wsp
		IFeatureWorkspace ws = GetWashModelWorkspace();
		if (ws == null)
			return false;

		// Make sure New_Feature class exists
		IWorkspace2 workspace = ws as IWorkspace2;

		return workspace.get_NameExists(esriDatasetType.esriDTTable, GetWashModelTableName(table));
	}

	public static string GetWashModelTableName(WashTable table)	//returns the name of the table for certain enums
    {
			// Each listed kind maps to a name spelled like its enum member, and any other value
			// yields an empty string. CreateWashModelTable, GetWashModelTable and
			// GetWashModelTableExists all depend on this, so a new table kind needs a case both
			// here and in CreateWashModelTable.
			switch (table)
			{
				case WashTable.CellData_1:
					return "CellData_1";

				case WashTable.CellData_2:
					return "CellData_2";

				case WashTable.ModelWide_Parameters:
					return "ModelWide_Parameters";

				case WashTable.OutputControl:
					return "OutputControl";

				case WashTable.PointSource:
					return "PointSource";

				case WashTable.ReachCrawler_Connected_Branches:
					return "ReachCrawler_Connected_Branches";

				case WashTable.ReachCrawler_Connected_Segments:
					return "ReachCrawler_Connected_Segments";

				case WashTable.ReachGrid:
					return "ReachGrid";

				case WashTable.ResGrid:
					return "ResGrid";

				case WashTable.Structure_Culvert:
					return "Structure_Culvert";

				case WashTable.Structure_Gate:
					return "Structure_Gate";

				case WashTable.Structure_Pump:
					return "Structure_Pump";

				case WashTable.Structure_Weir:
					return "Structure_Weir";

        case WashTable.Transport:
          return "Transport";
			}
			return "";
    }

    public static IFeature GetFeatureClosestToShape(IFeatureClass featureClass, IGeometry shape)
    {
      // Converts three screen points to a map distance through the active view's display
      // transformation and uses it as the search limit, with a step of 100 map units. When that
      // limit is 100 or less, the stepped loop makes only its unbuffered pass. The search is then
      // the shape itself, followed by a buffer of the full limit.
      double metersSearchingOut = ArcMap.Document.ActiveView.ScreenDisplay.DisplayTransformation.FromPoints(3);
      return GetFeatureClosestToShape(featureClass, shape, 100, metersSearchingOut);     
    }

    public static IFeature GetFeatureClosestToShape(IFeatureClass featureClass, IGeometry shape, double incrDist, double maxDist)
    {
      // Searches outward from shape in growing buffers and returns as soon as one pass finds
      // anything. The first pass uses the shape itself at distance 0, then buffers of incrDist,
      // 2*incrDist and so on while below maxDist. Among one pass's hits it keeps the feature with
      // the smallest ReturnDistance. If no pass hits, a last search runs at exactly maxDist, and
      // null comes back when that also finds nothing. Example: incrDist 100 and maxDist 250 search
      // at 0, 100, 200 and then 250. incrDist must be positive for the loop to end.
      try
      {
        //Create 2 interfaces to the IGeometry
        ITopologicalOperator pTopo = shape as ITopologicalOperator;
        // shape must support both ITopologicalOperator and IProximityOperator. Otherwise the
        // as-casts give null and the first Buffer or ReturnDistance call fails.
        IProximityOperator pProx = shape as IProximityOperator;

        ISpatialFilter pFilter = new SpatialFilterClass();
        pFilter.SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects;        
        // Uses the class's own shape field name rather than a fixed one.
        pFilter.GeometryField = featureClass.ShapeFieldName;
        IFeature aFeature = null;
        double dist, shortestDist = double.MaxValue;

        for (dist = 0; dist < maxDist; dist += incrDist)
        {
          if (dist > 0)
            pFilter.Geometry = pTopo.Buffer(dist);
          else
            pFilter.Geometry = shape;

          // A non-recycling cursor is needed because aFeature is kept after the cursor moves on. A
          // recycling cursor would reuse one feature object for every row.
          IFeatureCursor fCursor = featureClass.Search(pFilter, false);
          IFeature feature = fCursor.NextFeature();

          while (feature != null)
          {
            dist = pProx.ReturnDistance(feature.Shape);
            if (dist < shortestDist)
            {
              shortestDist = dist;
              aFeature = feature;
            }

            feature = fCursor.NextFeature();
          }

          // Each pass's cursor is released before the next search, so cursors do not pile up
          // across passes.
          Util.ReleaseComObject(fCursor);

          if (aFeature != null)
            return aFeature;
        }

        // The final pass covers the gap between the last stepped buffer and maxDist.
        pFilter.Geometry = pTopo.Buffer(maxDist);

        IFeatureCursor cursor = featureClass.Search(pFilter, false);
        IFeature f = cursor.NextFeature();

        while (f != null)
        {
          dist = pProx.ReturnDistance(f.Shape);
          if (dist < shortestDist)
          {
            shortestDist = dist;
            aFeature = f;
          }

          f = cursor.NextFeature();
        }

        Util.ReleaseComObject(cursor);

        return aFeature;
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.GetFeatureClosestToShape: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static List<string> GetListOfDistinctValues(ITable inTable, string fieldName)
    {
      // Returns each distinct value of fieldName across all rows, as text in first-seen order.
      // Strings are wrapped in single quotes, dates become short date strings, and other types use
      // ToString. Null or DBNull becomes the bare word null, so a stored string 'null' stays
      // distinct from it. An empty table or a missing field gives an empty list.
      try
      {
        List<string> distinctValues = new List<string>();

        // No filter means every row is read. A recycling cursor works here because each value is
        // turned into a string before the next row is fetched.
        ICursor myCursor = inTable.Search(null, true);
        IRow myRow = myCursor.NextRow();
        // The first row is read before the loops so its Fields can give the index; the loops then
        // start from this row rather than fetching another.
        int nameIndex = (myRow == null) ? -1 : myRow.Fields.FindField(fieldName);
        if (nameIndex < 0)
        {
          Util.ReleaseComObject(myCursor);
          return distinctValues;
        }
        else
        {

          object valueObj;
          string valueStr;

          // The type is read from the table's Fields using the index found on the row, since both
          // share one field layout.
          esriFieldType fieldType = inTable.Fields.get_Field(nameIndex).Type;
          if (fieldType == esriFieldType.esriFieldTypeString)
          {
            while (myRow != null)
            {
              valueObj = myRow.get_Value(nameIndex);
              if (valueObj == null || valueObj == DBNull.Value)
                valueStr = "null";
              else
                valueStr = "'" + valueObj.ToString() + "'";

              // Contains is a linear scan over the list, so each new row is checked against every
              // value kept so far.
              if (!distinctValues.Contains(valueStr))
                distinctValues.Add(valueStr);

              myRow = myCursor.NextRow();
            }
          }
          else if (fieldType == esriFieldType.esriFieldTypeDate)
          {
            while (myRow != null)
            {
              valueObj = myRow.get_Value(nameIndex);
              // The value is cast to DateTime and only its short date form is kept, so two times
              // on the same day collapse into one entry.
              if (valueObj == null || valueObj == DBNull.Value)
                valueStr = "null";
              else
                valueStr = ((DateTime)valueObj).ToShortDateString();

              if (!distinctValues.Contains(valueStr))
                distinctValues.Add(valueStr);

              myRow = myCursor.NextRow();
            }
          }
          else  //assume integer or double
          {
            // Every type other than string and date lands here, including integer and double, and
            // is shown with ToString in the current culture.
            while (myRow != null)
            {
              valueObj = myRow.get_Value(nameIndex);
              if (valueObj == null || valueObj == DBNull.Value)
                valueStr = "null";
              else
                valueStr = valueObj.ToString();

              if (!distinctValues.Contains(valueStr))
                distinctValues.Add(valueStr);

              myRow = myCursor.NextRow();
            }
          }
          Util.ReleaseComObject(myCursor);
          return distinctValues;
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.GetListOfDistinctValues: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    /// <summary>
    /// Releases o when it is a COM object; any other object is left to the garbage collector.
    /// </summary>
    public static void ReleaseComObject(object o)
    {
      // The null test comes first because Marshal.IsComObject throws on null.
      if (o != null && System.Runtime.InteropServices.Marshal.IsComObject(o))
        System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
    }

    public static void ZoomToSelected()
    {
      // Looks up a command in the document's command bars by the UID set below and executes it;
      // the zoom itself is done by that command.
      try
      {

        UID uid = new UIDClass();
        uid.Value = @"{AB073B49-DE5E-11D1-AA80-00C04FA37860}";   //zoom to selected

        var cbItem = ArcMap.Application.Document.CommandBars.Find(uid, false, false);
        cbItem.Execute();
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.ZoomToSelected: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static ESRI.ArcGIS.Geodatabase.IFeatureCursor GetFeaturesWithin(ESRI.ArcGIS.Geodatabase.IFeatureClass aFeatureClass, ESRI.ArcGIS.Geometry.IGeometry pShape, double searchRadius)
    {
      // Returns a cursor over every feature in aFeatureClass that intersects a buffer of
      // searchRadius around pShape. The caller owns the cursor and releases it, for example
      // through ReleaseComObject. The geometry field is fixed as SHAPE, whereas
      // GetFeatureClosestToShape asks the class for its field name.
      try
      {
        //Create a Buffer around the point of interest
        ESRI.ArcGIS.Geometry.ITopologicalOperator pTopo = pShape as ESRI.ArcGIS.Geometry.ITopologicalOperator;
        ESRI.ArcGIS.Geodatabase.ISpatialFilter pFilter = new ESRI.ArcGIS.Geodatabase.SpatialFilterClass();
        pFilter.Geometry = pTopo.Buffer(searchRadius);
        pFilter.GeometryField = "SHAPE";
        pFilter.SpatialRel = ESRI.ArcGIS.Geodatabase.esriSpatialRelEnum.esriSpatialRelIntersects;

        // Non-recycling, so features taken from the cursor stay separate objects after later
        // NextFeature calls.
        return aFeatureClass.Search(pFilter, false);
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.GetFeaturesWithin: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    // creates the entire folder structure i.e. if "c:\test1\test2\test3" didn't exist it will create them all
    public static void EnsureFoldersExist(string path)
    {
      // Creates each missing ancestor folder from left to right, then the full path. Example: for
      // C:\a\b the loop tests C:, then tests C:\a and creates it if missing, finds no further
      // backslash, and the final step creates C:\a\b. A path that starts with a backslash stops
      // the loop at once, because index 0 fails i > 0, leaving only the final create.
      try
      {
        if (System.IO.Directory.Exists(path))
          return;

        // '\\' is same as '\' in .net
        for (int i = path.IndexOf("\\"); i > 0; i = path.IndexOf("\\", i + 1))
        {
          if (!System.IO.Directory.Exists(path.Substring(0, i)))
          {
            System.IO.Directory.CreateDirectory(path.Substring(0, i));
          }
        }

        // just incase there was no trailing slash
        if (!System.IO.Directory.Exists(path))
        {
          System.IO.Directory.CreateDirectory(path);
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.EnsureFoldersExist: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

		//Tries to parse the string to be either a double value
		public static bool isValidDouble(string str, bool isRequired)
		{
      try
      {
				// Blank, null or whitespace input is valid exactly when the field is optional:
				// isRequired false gives true and true gives false. Other text must parse as a
				// double under the current culture, so the accepted decimal mark follows the
				// user's settings.
				if (string.IsNullOrWhiteSpace(str))
				{
					return !isRequired;
				}

				double d;
				return double.TryParse(str, out d);
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.isValidDouble: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
		}

		//Tries to parse the string to be an integer value
		public static bool isValidInteger(string str, bool isRequired)
		{
      try
      {
        // Uses the same rule for blank input as isValidDouble. Here the text must fit an Int32, so
        // 1.5 and 3000000000 are both rejected.
        if (string.IsNullOrWhiteSpace(str))
        {
          return !isRequired;
        }

        int i;
        return int.TryParse(str, out i);
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.isValidInteger: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
		}

    //Will return DBNull.Value if the string is empty or could not be parsed as an int/double
    public static object ParseNumber(string str)
    {
      try
      {
        // Tries int first and double second. So 42 comes back as a boxed int, 4.2 as a double, and
        // 3000000000, too big for int, as a double. Blank or unparseable text gives DBNull.Value.
        if (string.IsNullOrWhiteSpace(str))
        {
          return DBNull.Value;
        }

        int i;
        if (int.TryParse(str, out i))
          return i;

        double d;
        if (double.TryParse(str, out d))
          return d;

        //if could not parse value, return the DBNull.Value;
        return  DBNull.Value;
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.ParseNumber: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static bool IsWashModelLayer(IFeatureLayer layer)
    {
      // A layer counts as part of the active model in two cases: it is the model's grid layer,
      // whatever its visibility, or it is a layer in mdl.Layers whose IsVisible is set.
      // Comparisons are by reference, so a second layer object over the same data does not match.
      // Returns false when no model is active.
      WashModel mdl = WashGUI.ActiveModel;
      if (mdl == null)
        return false;

      if (mdl.TheWashGrid.MapLayer == layer)
        return true;

      foreach (WashLayer wLayer in mdl.Layers)
        if (wLayer.IsVisible && wLayer.MapLayer == layer)
          return true;

      return false;
    }

    public static bool IsInTOC(IFeatureLayer layer)
    {
      try
      {
        // Only the top-level layers of the focus map are checked, so a layer nested inside a group
        // layer is not found.
        for (int i = 0; i < ArcMap.Document.FocusMap.LayerCount; i++)
          if (ArcMap.Document.FocusMap.get_Layer(i) == layer)
            return true;

        return false;
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.IsInTOC: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

    public static ESRI.ArcGIS.Geometry.ISpatialReference DefaultSpatialReference
    {
      // Each read builds a new projected coordinate system from a fixed factory code, so callers
      // get a fresh object every time.
      get
      {
        //return the projected coordinate system with factory code 2881 for lack of a better existing option
        return new ESRI.ArcGIS.Geometry.SpatialReferenceEnvironmentClass().CreateProjectedCoordinateSystem(2881) as ESRI.ArcGIS.Geometry.ISpatialReference;
      }
    }

    public static bool IsEditableField(IField field)
    {
      // A field is editable only when ArcGIS marks it editable and it is not a geometry, object ID
      // or raster field.
      if (!field.Editable)
        return false;

      switch (field.Type)
      {
        case esriFieldType.esriFieldTypeGeometry:
        case esriFieldType.esriFieldTypeOID:
        case esriFieldType.esriFieldTypeRaster:
          return false;

        default:
          return true;
      }
    }

    public static void CopyFiles(string srcPath, string destPath)
    {
      // Copies a folder tree depth-first: first the files of srcPath, then each subfolder by
      // recursion into the matching destination subfolder. CreateDirectory does nothing when the
      // folder already exists. FileInfo.CopyTo without overwrite throws when a destination file
      // exists, so copying onto an earlier copy stops at the first clash with only part of the
      // tree copied.
      try
      {
        DirectoryInfo source = new DirectoryInfo(srcPath);

        //Ensure the root folder of the destination path has been created
        System.IO.Directory.CreateDirectory(destPath);

        foreach (FileInfo fi in source.GetFiles())
          fi.CopyTo(System.IO.Path.Combine(destPath, fi.Name));

        foreach (DirectoryInfo di in source.GetDirectories())
          CopyFiles(di.FullName, System.IO.Path.Combine(destPath, di.Name));
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in Util.CopyFiles: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        throw;
      }
    }

		/// <summary>
		/// Writes the message and the error text, separated by a tab, plus the stack trace to
		/// Trace. It then shows the same text split over two lines in a modal error box. Unlike the
		/// catch blocks above, it does not rethrow.
		/// </summary>
		public static void ReportException(string message, Exception ex)
		{
			string errorString = WashGUI.GetError(ex);
			Trace.WriteLine(string.Format("{0}:\t{1}", message, errorString));
			Trace.WriteLine(ex.StackTrace);
			Trace.Flush();

      MessageBox.Show(string.Format("{0}:\n{1}", message, errorString), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		
	}
}
