// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): tables, feature classes, rows, features, row buffers, cursors
// and ID selection sets. Rows live in a SQLite table of the dataset's store (Storage.cs), shapes as WKB.
using System;
using System.Collections.Generic;
using System.Globalization;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Geometries.Prepared;
using NetTopologySuite.Index.Strtree;
using NetTopologySuite.IO;
using NtsGeometry = NetTopologySuite.Geometries.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>A table: its schema and the SQL on its rows. Where clauses of query filters go into the SQL as given.</summary>
    internal class GdbTable : ITable, IDataset
    {
        internal readonly GdbStore Source;
        internal readonly string TableName;
        internal readonly FieldsClass FieldSet;
        internal readonly int OidIndex;
        internal readonly int ShapeIndex;
        private readonly string oidColumn;
        private readonly string columns;
        private STRtree<int> index;
        private Dictionary<int, NtsGeometry> shapes;

        internal GdbTable(GdbStore source, string name, FieldsClass fields)
        {
            Source = source;
            TableName = name;
            FieldSet = fields;
            OidIndex = fields.List.FindIndex(f => f.Type == esriFieldType.esriFieldTypeOID);
            ShapeIndex = fields.List.FindIndex(f => f.Type == esriFieldType.esriFieldTypeGeometry);
            // a table made without an OID field (plain SQLite) uses SQLite's own rowid
            oidColumn = OidIndex < 0 ? "rowid" : GdbStore.Quote(fields.List[OidIndex].Name);
            var names = new List<string>();
            foreach (IField f in fields.List)
                names.Add(GdbStore.Quote(f.Name));
            names.Add(oidColumn);
            columns = string.Join(", ", names);
        }

        internal esriGeometryType GeometryType
        {
            get { return ShapeIndex < 0 ? esriGeometryType.esriGeometryNull : FieldSet.List[ShapeIndex].GeometryDef.GeometryType; }
        }

        internal ISpatialReference SpatialRef
        {
            get { return ShapeIndex < 0 ? null : FieldSet.List[ShapeIndex].GeometryDef.SpatialReference; }
        }

        #region values

        /// <summary>value as a field of that type holds it: DBNull for null, int, short, float, double, string, DateTime.</summary>
        internal static object Coerce(esriFieldType type, object value, IFormatProvider culture)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            switch (type)
            {
                case esriFieldType.esriFieldTypeOID:
                case esriFieldType.esriFieldTypeInteger:
                    return Convert.ToInt32(value, culture);
                case esriFieldType.esriFieldTypeSmallInteger:
                    return Convert.ToInt16(value, culture);
                case esriFieldType.esriFieldTypeSingle:
                    return Convert.ToSingle(value, culture);
                case esriFieldType.esriFieldTypeDouble:
                    return Convert.ToDouble(value, culture);
                case esriFieldType.esriFieldTypeString:
                    return Convert.ToString(value, culture);
                case esriFieldType.esriFieldTypeDate:
                    return Convert.ToDateTime(value, culture);
                default:
                    return value;
            }
        }

        /// <summary>The value of field index as a row holds it, from what SQLite gave.</summary>
        internal object FromSql(int index, object value)
        {
            if (index == ShapeIndex)
                return value is byte[] ? FromNts(new WKBReader().Read((byte[])value)) : DBNull.Value;
            return Coerce(FieldSet.List[index].Type, value, CultureInfo.InvariantCulture);
        }

        internal object FromNts(NtsGeometry g)
        {
            return GeometryBridge.FromNts(g, GeometryType, SpatialRef);
        }

        /// <summary>A row value as a SQL parameter: shapes become WKB.</summary>
        internal static object ToSql(object value)
        {
            var shape = value as IGeometry;
            if (shape != null)
                return new WKBWriter().Write(GeometryBridge.ToNts(shape));
            return value ?? DBNull.Value;
        }

        /// <summary>The values of a new row: the fields' default values, else null.</summary>
        internal object[] Defaults()
        {
            var values = new object[FieldSet.FieldCount];
            for (int i = 0; i < values.Length; i++)
            {
                IField f = FieldSet.List[i];
                values[i] = f.Type == esriFieldType.esriFieldTypeGeometry ? DBNull.Value : Coerce(f.Type, f.DefaultValue, CultureInfo.InvariantCulture);
            }
            return values;
        }

        #endregion

        #region SQL

        private static string Where(IQueryFilter filter)
        {
            return filter == null || string.IsNullOrWhiteSpace(filter.WhereClause) ? "" : " WHERE (" + filter.WhereClause + ")";
        }

        private static bool IsSpatial(IQueryFilter filter)
        {
            var sf = filter as ISpatialFilter;
            return sf != null && sf.Geometry != null;
        }

        /// <summary>The raw records (every field, then the OID) in OID order.</summary>
        internal List<object[]> Records(string where, params object[] args)
        {
            return Source.Query("SELECT " + columns + " FROM " + GdbStore.Quote(TableName) + where + " ORDER BY " + oidColumn, args);
        }

        /// <summary>The rows the filter selects: its where clause in SQL, then its geometry (intersects, touching included).</summary>
        internal List<GdbRow> Rows(IQueryFilter filter)
        {
            // The filter's spatial relation is never read. Any geometry selects by intersection,
            // touching included, while ArcObjects applies the relation the filter sets.
            if (!IsSpatial(filter) || ShapeIndex < 0)
                return Rows(Where(filter), new object[0]);
            // the OIDs whose shapes the filter geometry intersects, then those of them the where clause selects
            List<int> oids = Intersecting(GeometryBridge.ToNts(((ISpatialFilter)filter).Geometry));
            string where = Where(filter);
            where += (where.Length == 0 ? " WHERE " : " AND ") + oidColumn + " IN (";
            var rows = new List<GdbRow>();
            for (int start = 0; start < oids.Count; start += 500)
            {
                var marks = new List<string>();
                var args = new List<object>();
                for (int i = start; i < Math.Min(start + 500, oids.Count); i++)
                {
                    marks.Add("@p" + args.Count);
                    args.Add(oids[i]);
                }
                rows.AddRange(Rows(where + string.Join(", ", marks) + ")", args.ToArray()));
            }
            return rows;
        }

        private List<GdbRow> Rows(string where, object[] args)
        {
            var rows = new List<GdbRow>();
            foreach (object[] record in Records(where, args))
            {
                var values = new object[FieldSet.FieldCount];
                for (int i = 0; i < values.Length; i++)
                    values[i] = FromSql(i, record[i]);
                rows.Add(new GdbRow(this, Convert.ToInt32(record[record.Length - 1]), values));
            }
            return rows;
        }

        /// <summary>The OIDs (in order) of the rows whose shape g intersects, through an index of the shapes kept until the next change.</summary>
        private List<int> Intersecting(NtsGeometry g)
        {
            if (index == null)
            {
                shapes = new Dictionary<int, NtsGeometry>();
                index = new STRtree<int>();
                var reader = new WKBReader();
                foreach (object[] r in Source.Query("SELECT " + oidColumn + ", " + GdbStore.Quote(FieldSet.List[ShapeIndex].Name) + " FROM " + GdbStore.Quote(TableName)))
                {
                    if (!(r[1] is byte[]))
                        continue;
                    int oid = Convert.ToInt32(r[0]);
                    NtsGeometry shape = reader.Read((byte[])r[1]);
                    shapes[oid] = shape;
                    index.Insert(shape.EnvelopeInternal, oid);
                }
                index.Build();
            }
            IPreparedGeometry test = PreparedGeometryFactory.Prepare(g);
            var oids = new List<int>();
            foreach (int oid in index.Query(g.EnvelopeInternal))
                if (test.Intersects(shapes[oid]))
                    oids.Add(oid);
            oids.Sort();
            return oids;
        }

        /// <summary>After every change to the rows: the shape index is out of date, and the store may write back.</summary>
        private void Modified()
        {
            index = null;
            shapes = null;
            Source.Changed(this);
        }

        internal GdbRow RowOf(int oid)
        {
            List<GdbRow> rows = Rows(" WHERE " + oidColumn + " = @p0", new object[] { oid });
            return rows.Count == 0 ? null : rows[0];
        }

        /// <summary>Inserts a row with these values (the OID's slot is ignored) and gives its OID.</summary>
        internal int Insert(object[] values)
        {
            var record = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
                record[i] = i == OidIndex ? null : ToSql(values[i]);
            if (OidIndex >= 0)
                record[OidIndex] = Source.NextOid(this);
            int oid = InsertRecord(record);
            Modified();
            return oid;
        }

        /// <summary>Inserts SQL values (a null OID lets SQLite number the row) and gives the OID.</summary>
        internal int InsertRecord(object[] record)
        {
            var names = new List<string>();
            var args = new List<object>();
            for (int i = 0; i < record.Length; i++)
            {
                if (i == OidIndex && record[i] == null)
                    continue;
                names.Add(GdbStore.Quote(FieldSet.List[i].Name));
                args.Add(record[i]);
            }
            var marks = new List<string>();
            for (int i = 0; i < args.Count; i++)
                marks.Add("@p" + i);
            string sql = "INSERT INTO " + GdbStore.Quote(TableName) +
                (names.Count == 0 ? " DEFAULT VALUES" : " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", marks) + ")");
            lock (Source)
            {
                Source.Execute(sql, args.ToArray());
                return Convert.ToInt32(Source.Scalar("SELECT last_insert_rowid()"));
            }
        }

        /// <summary>Writes the listed fields of values to the rows that where selects (its own parameters come first).</summary>
        internal void UpdateRecords(List<int> fields, object[] values, string where, params object[] whereArgs)
        {
            var args = new List<object>(whereArgs);
            var sets = new List<string>();
            foreach (int i in fields)
            {
                if (i == OidIndex)
                    continue;
                sets.Add(GdbStore.Quote(FieldSet.List[i].Name) + " = @p" + args.Count);
                args.Add(ToSql(values[i]));
            }
            if (sets.Count == 0)
                return;
            Source.Execute("UPDATE " + GdbStore.Quote(TableName) + " SET " + string.Join(", ", sets) + where, args.ToArray());
            Modified();
        }

        internal void UpdateRow(int oid, List<int> fields, object[] values)
        {
            UpdateRecords(fields, values, " WHERE " + oidColumn + " = @p0", oid);
        }

        internal void DeleteRow(int oid)
        {
            Source.Execute("DELETE FROM " + GdbStore.Quote(TableName) + " WHERE " + oidColumn + " = @p0", oid);
            Modified();
        }

        #endregion

        #region IDataset

        public string Name
        {
            get { return TableName; }
        }

        public bool CanDelete()
        {
            return true;
        }

        public void Delete()
        {
            Source.Delete(this);
        }

        #endregion

        #region IClass, ITable

        public int FindField(string name)
        {
            return FieldSet.FindField(name);
        }

        public IFields Fields
        {
            get { return FieldSet; }
        }

        public void AddIndex(IIndex index)
        {
            // SQLite and the in-memory shapefile tables need no index here.
        }

        /// <summary>
        /// The recycling flag is ignored. Each row is its own object and stays valid, while a
        /// recycling ArcObjects cursor hands back one row object refilled at each NextRow.
        /// </summary>
        public ICursor Search(IQueryFilter queryFilter, bool recycling)
        {
            return new GdbCursor(this, Rows(queryFilter));
        }

        public ICursor Update(IQueryFilter queryFilter, bool recycling)
        {
            return new GdbCursor(this, Rows(queryFilter));
        }

        public IRow CreateRow()
        {
            object[] values = Defaults();
            int oid = Insert(values);
            if (OidIndex >= 0)
                values[OidIndex] = oid;
            return new GdbRow(this, oid, values);
        }

        public IRow GetRow(int oid)
        {
            // An OID with no row gives null in this stub, unlike ArcObjects, whose GetRow throws.
            return RowOf(oid);
        }

        public IRowBuffer CreateRowBuffer()
        {
            return new GdbBuffer(this);
        }

        public void UpdateSearchedRows(IQueryFilter queryFilter, IRowBuffer buffer)
        {
            var values = (GdbValues)buffer;
            var fields = new List<int>();
            string subFields = queryFilter == null ? null : queryFilter.SubFields;
            if (!string.IsNullOrWhiteSpace(subFields) && subFields.Trim() != "*")
            {
                foreach (string name in subFields.Split(','))
                {
                    int i = FindField(name.Trim());
                    if (i < 0)
                        throw new ArgumentException("SubFields names a field that does not exist: " + name);
                    fields.Add(i);
                }
            }
            else
            {
                for (int i = 0; i < values.Changed.Length; i++)
                    if (values.Changed[i])
                        fields.Add(i);
            }

            // The add-in passes no spatial filter here: the where clause selects the rows.
            UpdateRecords(fields, values.Values, Where(queryFilter));
        }

        public void DeleteSearchedRows(IQueryFilter queryFilter)
        {
            // The add-in passes no spatial filter here: the where clause selects the rows.
            Source.Execute("DELETE FROM " + GdbStore.Quote(TableName) + Where(queryFilter));
            Modified();
        }

        public int RowCount(IQueryFilter queryFilter)
        {
            if (IsSpatial(queryFilter))
                return Rows(queryFilter).Count;
            return Convert.ToInt32(Source.Scalar("SELECT COUNT(*) FROM " + GdbStore.Quote(TableName) + Where(queryFilter)));
        }

        /// <summary>
        /// The query filter, selection type and container are ignored, so every option gives a new,
        /// empty set. ArcObjects would select the rows the filter matches for the other options.
        /// </summary>
        public ISelectionSet Select(IQueryFilter queryFilter, esriSelectionType selType, esriSelectionOption selOption, IWorkspace selectionContainer)
        {
            // esriSelectionOptionEmpty, the only option the add-in uses: a new, empty ID set
            return new GdbSelectionSet(this);
        }

        #endregion
    }

    /// <summary>A feature class: a table with a shape field. Also an ITable (its ICursor yields the features as rows).</summary>
    internal class GdbFeatureClass : GdbTable, IFeatureClass, IGeoDataset
    {
        internal GdbFeatureClass(GdbStore source, string name, FieldsClass fields)
            : base(source, name, fields)
        {
        }

        public string ShapeFieldName
        {
            get { return FieldSet.List[ShapeIndex].Name; }
        }

        public esriGeometryType ShapeType
        {
            get { return GeometryType; }
        }

        public ISpatialReference SpatialReference
        {
            get { return SpatialRef; }
        }

        IFeatureCursor IFeatureClass.Search(IQueryFilter filter, bool recycling)
        {
            return new GdbCursor(this, Rows(filter));
        }

        public int FeatureCount(IQueryFilter queryFilter)
        {
            return RowCount(queryFilter);
        }

        public IFeature CreateFeature()
        {
            return (IFeature)CreateRow();
        }

        public IFeature GetFeature(int oid)
        {
            // An OID with no feature gives null in this stub, unlike ArcObjects, whose GetFeature
            // throws.
            return RowOf(oid);
        }

        public IFeatureBuffer CreateFeatureBuffer()
        {
            return new GdbBuffer(this);
        }

        /// <summary>
        /// The buffering flag is ignored. Each InsertFeature on this cursor writes its row to the
        /// table at once, buffered or not.
        /// </summary>
        public IFeatureCursor Insert(bool useBuffering)
        {
            return new GdbCursor(this, new List<GdbRow>());
        }
    }

    /// <summary>Values of one row of a table, and which of them were set.</summary>
    internal abstract class GdbValues : IRowBuffer
    {
        internal readonly GdbTable Owner;
        internal readonly object[] Values;
        internal readonly bool[] Changed;

        protected GdbValues(GdbTable owner, object[] values)
        {
            Owner = owner;
            Values = values;
            Changed = new bool[values.Length];
        }

        public object get_Value(int index)
        {
            return Values[index];
        }

        public void set_Value(int index, object value)
        {
            if (index == Owner.ShapeIndex)
                Values[index] = (object)(value as IGeometry) ?? DBNull.Value;
            else
                Values[index] = GdbTable.Coerce(Owner.FieldSet.List[index].Type, value, CultureInfo.CurrentCulture);
            Changed[index] = true;
        }

        public IFields Fields
        {
            get { return Owner.FieldSet; }
        }

        public IGeometry Shape
        {
            get { return Owner.ShapeIndex < 0 ? null : Values[Owner.ShapeIndex] as IGeometry; }
            set { set_Value(Owner.ShapeIndex, value); }
        }
    }

    /// <summary>A row buffer (CreateRowBuffer, CreateFeatureBuffer): values not yet in the table.</summary>
    internal class GdbBuffer : GdbValues, IFeatureBuffer
    {
        internal GdbBuffer(GdbTable owner)
            : base(owner, owner.Defaults())
        {
        }
    }

    /// <summary>A row or feature of the table; its values stay in memory until Store.</summary>
    internal class GdbRow : GdbValues, IFeature
    {
        private readonly int oid;

        internal GdbRow(GdbTable owner, int oid, object[] values)
            : base(owner, values)
        {
            this.oid = oid;
        }

        public void Store()
        {
            var fields = new List<int>();
            for (int i = 0; i < Changed.Length; i++)
                if (Changed[i])
                    fields.Add(i);
            if (fields.Count == 0)
                return;
            Owner.UpdateRow(oid, fields, Values);
            Array.Clear(Changed, 0, Changed.Length);
        }

        public void Delete()
        {
            Owner.DeleteRow(oid);
        }

        public int OID
        {
            get { return oid; }
        }

        public ITable Table
        {
            get { return Owner; }
        }

        public RowValues Value
        {
            get { return new RowValues(this); }
        }

        public IGeometry ShapeCopy
        {
            get
            {
                IGeometry shape = Shape;
                if (shape == null)
                    return null;
                return GeometryBridge.FromNts(GeometryBridge.ToNts(shape), shape.GeometryType, shape.SpatialReference);
            }
        }
    }

    /// <summary>Search, update and insert cursors. Search results are read at once; the rows stay usable afterwards.</summary>
    internal class GdbCursor : ICursor, IFeatureCursor
    {
        private readonly GdbTable table;
        private readonly List<GdbRow> rows;
        private int next;

        internal GdbCursor(GdbTable table, List<GdbRow> rows)
        {
            this.table = table;
            this.rows = rows;
        }

        public IRow NextRow()
        {
            return next < rows.Count ? rows[next++] : null;
        }

        public IFeature NextFeature()
        {
            return (IFeature)NextRow();
        }

        public object InsertFeature(IFeatureBuffer buffer)
        {
            return table.Insert(((GdbValues)buffer).Values);
        }

        /// <summary>Inserted rows are written at once, so there is nothing left to write.</summary>
        public void Flush()
        {
        }
    }

    /// <summary>An ID set selection of a table.</summary>
    internal class GdbSelectionSet : ISelectionSet2
    {
        private readonly GdbTable table;
        private readonly List<int> ids = new List<int>();
        private readonly HashSet<int> idSet = new HashSet<int>();

        internal GdbSelectionSet(GdbTable table)
        {
            this.table = table;
        }

        public void Add(int oid)
        {
            if (idSet.Add(oid))
                ids.Add(oid);
        }

        public int Count
        {
            get { return ids.Count; }
        }

        public IEnumIDs IDs
        {
            get { return new GdbEnumIDs(ids.ToArray()); }
        }

        public void Update(IQueryFilter queryFilter, bool recycling, out ICursor cursor)
        {
            cursor = new GdbCursor(table, table.Rows(queryFilter).FindAll(r => idSet.Contains(r.OID)));
        }
    }

    internal class GdbEnumIDs : IEnumIDs
    {
        private readonly int[] ids;
        private int next;

        internal GdbEnumIDs(int[] ids)
        {
            this.ids = ids;
        }

        public int Next()
        {
            return next < ids.Length ? ids[next++] : -1;
        }

        public void Reset()
        {
            next = 0;
        }
    }
}
