// SHELL: replaced by the real stand-in classes (issue 3).
using System;
using System.Collections;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.DataSourcesGDB
{
    public class AccessWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd) { throw new NotImplementedException(); }
        public bool ContainsWorkspace(string parentDirectory, IFileNames fileNames) { throw new NotImplementedException(); }
        public bool IsWorkspace(string fileName) { throw new NotImplementedException(); }
        public IWorkspaceName Create(string parentDirectory, string name, IPropertySet connectionProperties, int hWnd) { throw new NotImplementedException(); }
    }
}

namespace ESRI.ArcGIS.DataSourcesFile
{
    public class ShapefileWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd) { throw new NotImplementedException(); }
        public bool ContainsWorkspace(string parentDirectory, IFileNames fileNames) { throw new NotImplementedException(); }
        public bool IsWorkspace(string fileName) { throw new NotImplementedException(); }
        public IWorkspaceName Create(string parentDirectory, string name, IPropertySet connectionProperties, int hWnd) { throw new NotImplementedException(); }
    }
}

