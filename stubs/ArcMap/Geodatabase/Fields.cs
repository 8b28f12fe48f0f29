// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): field, field set, geometry definition and index objects.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public class FieldClass : IFieldEdit
    {
        public string Name { get; set; }
        public esriFieldType Type { get; set; }
        public int Length { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
        public bool Editable { get { return Type != esriFieldType.esriFieldTypeOID; } }
        public object DefaultValue { get; private set; }
        public IGeometryDef GeometryDef { get; set; }
        public string Name_2 { set { Name = value; } }
        public esriFieldType Type_2 { set { Type = value; } }
        public IGeometryDef GeometryDef_2 { set { GeometryDef = value; } }
        public object DefaultValue_2 { set { DefaultValue = value; } }

        internal FieldClass Copy()
        {
            var copy = (FieldClass)MemberwiseClone();
            var def = GeometryDef as GeometryDefClass;
            if (def != null)
                copy.GeometryDef = def.Copy();
            return copy;
        }
    }

    public class FieldsClass : IFieldsEdit, IClone
    {
        internal readonly List<IField> List = new List<IField>();

        public int FieldCount { get { return List.Count; } }

        public IField get_Field(int index)
        {
            return List[index];
        }

        public int FindField(string name)
        {
            return List.FindIndex(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public void AddField(IField field)
        {
            List.Add(field);
        }

        public IClone Clone()
        {
            var copy = new FieldsClass();
            foreach (IField f in List)
                copy.List.Add(((FieldClass)f).Copy());
            return copy;
        }
    }

    public class GeometryDefClass : IGeometryDefEdit
    {
        public esriGeometryType GeometryType { get; set; }
        public ISpatialReference SpatialReference { get; set; }
        /// <summary>
        /// Z and M are always reported absent in this stub, unlike ArcObjects, where a geometry
        /// definition reports the HasZ and HasM it was given.
        /// </summary>
        public bool HasZ { get { return false; } }
        public bool HasM { get { return false; } }
        public esriGeometryType GeometryType_2 { set { GeometryType = value; } }
        public ISpatialReference SpatialReference_2 { set { SpatialReference = value; } }

        internal GeometryDefClass Copy()
        {
            return (GeometryDefClass)MemberwiseClone();
        }
    }

    public class IndexClass : IIndex, IIndexEdit
    {
        public string Name { get; private set; }
        public IFields Fields { get; private set; }
        public IFields Fields_2 { set { Fields = value; } }
        public string Name_2 { set { Name = value; } }
    }

    public class QueryFilterClass : IQueryFilter
    {
        public string WhereClause { get; set; }
        public string SubFields { get; set; }
    }

    public class QueryFilter : QueryFilterClass
    {
    }

    public class SpatialFilterClass : QueryFilterClass, ISpatialFilter
    {
        public IGeometry Geometry { get; set; }
        public string GeometryField { get; set; }
        public esriSpatialRelEnum SpatialRel { get; set; }
    }

    public class SpatialFilter : SpatialFilterClass
    {
    }
}
