// Stand-in for ArcObjects (ESRI.ArcGIS.DataSourcesGDB, ESRI.ArcGIS.DataSourcesFile and the workspace objects of
// ESRI.ArcGIS.Geodatabase): the personal-geodatabase and shapefile workspace factories, workspaces, workspace names and
// dataset enumerations. The data itself lives in the stores of Storage.cs.
using System;
using System.Collections.Generic;
using System.IO;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.DataSourcesGDB
{
    /// <summary>Personal geodatabase: here a SQLite database file at the .mdb path.</summary>
    public class AccessWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            return new GdbWorkspace(AccessStore.At(fileName));
        }

        public bool ContainsWorkspace(string parentDirectory, IFileNames fileNames)
        {
            foreach (string name in ((FileNamesClass)fileNames).Names)
                if (!IsWorkspace(Path.Combine(GdbStore.NativePath(parentDirectory), name)))
                    return false;
            return true;
        }

        public bool IsWorkspace(string fileName)
        {
            return AccessStore.IsDatabase(fileName);
        }

        public IWorkspaceName Create(string parentDirectory, string name, IPropertySet connectionProperties, int hWnd)
        {
            string path = Path.Combine(GdbStore.NativePath(parentDirectory), name);
            AccessStore.Create(path);
            return new GdbWorkspaceName(this, path);
        }
    }
}

namespace ESRI.ArcGIS.DataSourcesFile
{
    /// <summary>Shapefiles: the workspace is a folder, each feature class a .shp file (with .shx, .dbf, .prj) in it.</summary>
    public class ShapefileWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            return new GdbWorkspace(ShapefileStore.At(fileName));
        }

        public bool ContainsWorkspace(string parentDirectory, IFileNames fileNames)
        {
            string dir = GdbStore.NativePath(parentDirectory);
            foreach (string name in ((FileNamesClass)fileNames).Names)
                if (!File.Exists(Path.Combine(dir, Path.HasExtension(name) ? name : name + ".shp")))
                    return false;
            return true;
        }

        public bool IsWorkspace(string fileName)
        {
            return Directory.Exists(GdbStore.NativePath(fileName));
        }

        public IWorkspaceName Create(string parentDirectory, string name, IPropertySet connectionProperties, int hWnd)
        {
            string path = Path.Combine(GdbStore.NativePath(parentDirectory), name);
            Directory.CreateDirectory(path);
            return new GdbWorkspaceName(this, path);
        }
    }
}

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>A workspace: a view on the one store of its path.</summary>
    internal class GdbWorkspace : IWorkspace, IWorkspace2, IFeatureWorkspace
    {
        private readonly GdbStore store;

        internal GdbWorkspace(GdbStore store)
        {
            this.store = store;
        }

        private static bool IsOfType(GdbTable table, esriDatasetType type)
        {
            if (type == esriDatasetType.esriDTAny)
                return true;
            return (table is GdbFeatureClass) == (type == esriDatasetType.esriDTFeatureClass);
        }

        public IEnumDataset get_Datasets(esriDatasetType datasetType)
        {
            var list = new List<IDataset>();
            foreach (string name in store.DatasetNames())
            {
                GdbTable table = store.Open(name);
                if (IsOfType(table, datasetType))
                    list.Add(table);
            }
            return new GdbEnumDataset(list);
        }

        public bool get_NameExists(esriDatasetType type, string name)
        {
            return store.Exists(name) && IsOfType(store.Open(name), type);
        }

        public IFeatureClass OpenFeatureClass(string name)
        {
            var fc = store.Open(name) as IFeatureClass;
            if (fc == null)
                throw new InvalidOperationException("\"" + name + "\" is a table, not a feature class.");
            return fc;
        }

        public ITable OpenTable(string name)
        {
            return store.Open(name);
        }

        public ITable CreateTable(string name, IFields fields, UID clsid, UID extClsid, string configKeyword)
        {
            // The clsid, extClsid and configKeyword arguments are ignored in this stub, and the
            // table is built only from its name and fields, whereas ArcObjects uses them to choose
            // the class and storage settings of the new table.
            return store.Create(name, fields);
        }

        public IFeatureClass CreateFeatureClass(string name, IFields fields, UID clsid, UID extClsid, esriFeatureType featureType, string shapeFieldName, string configKeyword)
        {
            // featureType, shapeFieldName, clsid, extClsid and configKeyword are ignored in this
            // stub, and the result is only cast to IFeatureClass, whereas ArcObjects uses
            // shapeFieldName to pick the geometry field and featureType to set the kind of feature
            // class.
            return (IFeatureClass)store.Create(name, fields);
        }
    }

    /// <summary>What IWorkspaceFactory.Create gives: Open() opens the new workspace.</summary>
    internal class GdbWorkspaceName : IWorkspaceName
    {
        private readonly IWorkspaceFactory factory;
        private readonly string path;

        internal GdbWorkspaceName(IWorkspaceFactory factory, string path)
        {
            this.factory = factory;
            this.path = path;
        }

        public object Open()
        {
            return factory.OpenFromFile(path, 0);
        }
    }

    internal class GdbEnumDataset : IEnumDataset
    {
        private readonly List<IDataset> list;
        private int next;

        internal GdbEnumDataset(List<IDataset> list)
        {
            this.list = list;
        }

        public IDataset Next()
        {
            return next < list.Count ? list[next++] : null;
        }
    }
}
