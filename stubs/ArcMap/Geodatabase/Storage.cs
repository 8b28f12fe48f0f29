// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase data sources): where the data of workspaces lives.
// One store per path within the process, so every workspace opened on a path sees the same tables and rows.
// - Personal geodatabase (.mdb path): a SQLite database file (Mono.Data.Sqlite). Each table or feature class is a SQLite
//   table whose columns are its fields, in order, with declared types OID "INTEGER PRIMARY KEY AUTOINCREMENT",
//   SMALLINT, INTEGER, FLOAT (Single), DOUBLE, VARCHAR(length), DATETIME, GEOMETRY (WKB), BLOB. The table
//   GDB_FieldInfo (TableName, FieldName, GeometryType, SpatialReference, DefaultValue) holds the geometry type
//   (esriGeometryType number) and spatial reference (GeometryBridge.ToWkt) of shape fields, and default values.
//   A table with a GEOMETRY column is a feature class.
// - Shapefiles (a folder): each .shp (with .shx, .dbf, .prj) read with NetTopologySuite.IO.Esri.Shapefile into an
//   in-memory SQLite table of the same form (FID, Shape, then the dBASE fields), so that the same where clauses run on
//   it, and written back to the files after changes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using Mono.Data.Sqlite;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>The data behind the workspaces of one path: a SQLite connection and the datasets opened on it.</summary>
    internal abstract class GdbStore
    {
        protected const string FieldInfo = "GDB_FieldInfo";

        private static readonly Dictionary<string, GdbStore> stores = new Dictionary<string, GdbStore>();

        private readonly SqliteConnection connection;
        protected readonly Dictionary<string, GdbTable> Tables = new Dictionary<string, GdbTable>(StringComparer.OrdinalIgnoreCase);

        protected GdbStore(string dataSource)
        {
            connection = new SqliteConnection("Data Source=" + dataSource);
            connection.Open();
        }

        #region the stores of the process

        /// <summary>The store of path (made with make the first time).</summary>
        protected static GdbStore Get(string path, Func<GdbStore> make)
        {
            lock (stores)
            {
                GdbStore store;
                if (!stores.TryGetValue(path, out store))
                    stores[path] = store = make();
                return store;
            }
        }

        /// <summary>Closes and forgets the store of path, if any (its file was replaced).</summary>
        protected static void Forget(string path)
        {
            lock (stores)
            {
                GdbStore store;
                if (stores.TryGetValue(path, out store))
                {
                    stores.Remove(path);
                    lock (store)
                        store.connection.Close();
                }
            }
        }

        protected static List<GdbStore> AllStores()
        {
            lock (stores)
                return new List<GdbStore>(stores.Values);
        }

        /// <summary>
        /// The path as native code (SQLite) needs it: '/' for '\', absolute, and each existing part spelled as on disk
        /// (MONO_IOMAP maps case only for managed file I/O).
        /// </summary>
        internal static string NativePath(string path)
        {
            string full = Path.GetFullPath(path.Replace('\\', '/'));
            string result = "/";
            foreach (string part in full.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = Path.Combine(result, part);
                if (Directory.Exists(result))
                {
                    string[] entries = Directory.GetFileSystemEntries(result);
                    if (Array.IndexOf(entries, next) < 0)
                    {
                        string match = Array.Find(entries, e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                        if (match != null)
                            next = match;
                    }
                }
                result = next;
            }
            return result;
        }

        #endregion

        #region SQL

        internal static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private SqliteCommand Command(string sql, object[] values)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                command.Parameters.Add(new SqliteParameter("@p" + i, values[i] ?? DBNull.Value));
            return command;
        }

        internal int Execute(string sql, params object[] values)
        {
            lock (this)
                using (SqliteCommand command = Command(sql, values))
                    return command.ExecuteNonQuery();
        }

        internal object Scalar(string sql, params object[] values)
        {
            lock (this)
                using (SqliteCommand command = Command(sql, values))
                    return command.ExecuteScalar();
        }

        internal List<object[]> Query(string sql, params object[] values)
        {
            var records = new List<object[]>();
            lock (this)
                using (SqliteCommand command = Command(sql, values))
                using (SqliteDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        var record = new object[reader.FieldCount];
                        reader.GetValues(record);
                        records.Add(record);
                    }
            return records;
        }

        #endregion

        #region schema

        private static string SqlType(IField f)
        {
            switch (f.Type)
            {
                case esriFieldType.esriFieldTypeOID: return "INTEGER PRIMARY KEY AUTOINCREMENT";
                case esriFieldType.esriFieldTypeSmallInteger: return "SMALLINT";
                case esriFieldType.esriFieldTypeInteger: return "INTEGER";
                case esriFieldType.esriFieldTypeSingle: return "FLOAT";
                case esriFieldType.esriFieldTypeDouble: return "DOUBLE";
                case esriFieldType.esriFieldTypeString: return "VARCHAR(" + f.Length + ") COLLATE NOCASE";
                case esriFieldType.esriFieldTypeDate: return "DATETIME";
                case esriFieldType.esriFieldTypeGeometry: return "GEOMETRY";
                default: return "BLOB";
            }
        }

        private static esriFieldType FieldTypeOf(string sqlType, bool primaryKey)
        {
            if (sqlType.Contains("INT"))
                return primaryKey ? esriFieldType.esriFieldTypeOID
                    : sqlType.Contains("SMALLINT") ? esriFieldType.esriFieldTypeSmallInteger : esriFieldType.esriFieldTypeInteger;
            if (sqlType == "" || sqlType.Contains("CHAR") || sqlType.Contains("TEXT") || sqlType.Contains("CLOB"))
                return esriFieldType.esriFieldTypeString;
            if (sqlType.Contains("GEOMETRY"))
                return esriFieldType.esriFieldTypeGeometry;
            if (sqlType.Contains("DATE") || sqlType.Contains("TIME"))
                return esriFieldType.esriFieldTypeDate;
            if (sqlType.Contains("BLOB"))
                return esriFieldType.esriFieldTypeBlob;
            if (sqlType.Contains("FLOAT"))
                return esriFieldType.esriFieldTypeSingle;
            return esriFieldType.esriFieldTypeDouble;
        }

        /// <summary>A copy of the fields given to CreateTable/CreateFeatureClass (strings without a length get 50).</summary>
        protected static FieldsClass CopyFields(IFields fields)
        {
            var copy = (FieldsClass)((IClone)fields).Clone();
            foreach (IField f in copy.List)
                if (f.Type == esriFieldType.esriFieldTypeString && f.Length <= 0)
                    ((FieldClass)f).Length = 50;
            return copy;
        }

        protected void EnsureFieldInfo()
        {
            Execute("CREATE TABLE IF NOT EXISTS " + FieldInfo + " (TableName TEXT, FieldName TEXT, GeometryType INTEGER, SpatialReference TEXT, DefaultValue)");
        }

        protected void CreateSqlTable(string name, FieldsClass fields)
        {
            lock (this)
            {
                EnsureFieldInfo();
                var columns = new List<string>();
                foreach (IField f in fields.List)
                    columns.Add(Quote(f.Name) + " " + SqlType(f));
                Execute("CREATE TABLE " + Quote(name) + " (" + string.Join(", ", columns) + ")");
                foreach (IField f in fields.List)
                {
                    IGeometryDef def = f.Type == esriFieldType.esriFieldTypeGeometry ? f.GeometryDef : null;
                    if (def != null || f.DefaultValue != null)
                        Execute("INSERT INTO " + FieldInfo + " VALUES (@p0, @p1, @p2, @p3, @p4)", name, f.Name,
                            def == null ? null : (object)(int)def.GeometryType,
                            def == null ? null : GeometryBridge.ToWkt(def.SpatialReference), f.DefaultValue);
                }
            }
        }

        protected void DropSqlTable(string name)
        {
            lock (this)
            {
                EnsureFieldInfo();
                Execute("DROP TABLE IF EXISTS " + Quote(name));
                Execute("DELETE FROM " + FieldInfo + " WHERE TableName = @p0 COLLATE NOCASE", name);
                Tables.Remove(name);
            }
        }

        /// <summary>The table or feature class of that name, read from the SQLite schema.</summary>
        protected GdbTable Load(string name)
        {
            lock (this)
            {
                var stored = Scalar("SELECT name FROM sqlite_master WHERE type = 'table' AND name = @p0 COLLATE NOCASE", name) as string;
                if (stored == null || stored == FieldInfo)
                    throw new ArgumentException("The dataset \"" + name + "\" does not exist.");
                var info = new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase);
                if (Scalar("SELECT name FROM sqlite_master WHERE type = 'table' AND name = @p0", FieldInfo) != null)
                    foreach (object[] r in Query("SELECT FieldName, GeometryType, SpatialReference, DefaultValue FROM " + FieldInfo + " WHERE TableName = @p0", stored))
                        info[(string)r[0]] = r;

                var fields = new FieldsClass();
                bool hasShape = false;
                foreach (object[] c in Query("SELECT name, type, pk FROM pragma_table_info(@p0) ORDER BY cid", stored))
                {
                    string sqlType = Convert.ToString(c[1]).ToUpperInvariant();
                    var f = new FieldClass { Name = (string)c[0], Type = FieldTypeOf(sqlType, Convert.ToInt32(c[2]) > 0) };
                    if (f.Type == esriFieldType.esriFieldTypeString)
                    {
                        int open = sqlType.IndexOf('('), close = sqlType.IndexOf(')');
                        int length;
                        f.Length = open >= 0 && close > open && int.TryParse(sqlType.Substring(open + 1, close - open - 1), out length) ? length : 255;
                    }
                    object[] r;
                    info.TryGetValue(f.Name, out r);
                    if (f.Type == esriFieldType.esriFieldTypeGeometry)
                    {
                        hasShape = true;
                        f.GeometryDef = new GeometryDefClass
                        {
                            GeometryType = r == null || r[1] is DBNull ? esriGeometryType.esriGeometryPolygon : (esriGeometryType)Convert.ToInt32(r[1]),
                            SpatialReference = r == null ? null : GeometryBridge.FromWkt(r[2] as string)
                        };
                    }
                    if (r != null && !(r[3] is DBNull))
                        f.DefaultValue_2 = r[3];
                    fields.AddField(f);
                }
                GdbTable table = hasShape ? new GdbFeatureClass(this, stored, fields) : new GdbTable(this, stored, fields);
                Tables[stored] = table;
                return table;
            }
        }

        #endregion

        #region datasets

        internal abstract List<string> DatasetNames();
        internal abstract bool Exists(string name);
        internal abstract GdbTable Open(string name);
        internal abstract GdbTable Create(string name, IFields fields);
        internal abstract void Delete(GdbTable table);

        /// <summary>The OID for a new row, or null to let SQLite number it.</summary>
        internal virtual object NextOid(GdbTable table)
        {
            return null;
        }

        /// <summary>Called after every change to the rows of table.</summary>
        internal virtual void Changed(GdbTable table)
        {
        }

        #endregion
    }

    /// <summary>A personal geodatabase: a SQLite database file.</summary>
    internal sealed class AccessStore : GdbStore
    {
        private AccessStore(string path)
            : base(path)
        {
            // commits need not wait for the disk (the file stays consistent for copies; only an OS crash could lose data)
            Execute("PRAGMA synchronous = OFF");
        }

        internal static bool IsDatabase(string fileName)
        {
            string path = NativePath(fileName);
            if (!File.Exists(path))
                return false;
            var head = new byte[16];
            using (FileStream s = File.OpenRead(path))
                if (s.Read(head, 0, head.Length) < head.Length)
                    return false;
            // Only SQLite files count as personal geodatabases here, so a Microsoft Access .mdb,
            // the format ArcGIS opens as a personal geodatabase, is rejected as though no database
            // were there.
            return Encoding.ASCII.GetString(head) == "SQLite format 3\0";
        }

        internal static AccessStore At(string fileName, bool create = false)
        {
            string path = NativePath(fileName);
            if (!create && !IsDatabase(path))
            {
                Forget(path);
                throw new FileNotFoundException("There is no personal geodatabase at \"" + fileName + "\".", fileName);
            }
            return (AccessStore)Get(path, () => new AccessStore(path));
        }

        /// <summary>Creates the database file at path (an earlier one there is forgotten).</summary>
        internal static void Create(string path)
        {
            path = NativePath(path);
            Forget(path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // the first table written makes the file a database
            At(path, true).EnsureFieldInfo();
        }

        internal override List<string> DatasetNames()
        {
            var names = new List<string>();
            foreach (object[] r in Query("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' AND name <> @p0 ORDER BY rowid", FieldInfo))
                names.Add((string)r[0]);
            return names;
        }

        internal override bool Exists(string name)
        {
            return DatasetNames().Exists(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        internal override GdbTable Open(string name)
        {
            lock (this)
            {
                GdbTable table;
                return Tables.TryGetValue(name, out table) ? table : Load(name);
            }
        }

        internal override GdbTable Create(string name, IFields fields)
        {
            FieldsClass copy = CopyFields(fields);
            if (copy.List.FindIndex(f => f.Type == esriFieldType.esriFieldTypeOID) < 0)
                copy.List.Insert(0, new FieldClass { Name = "OBJECTID", Type = esriFieldType.esriFieldTypeOID });
            lock (this)
            {
                CreateSqlTable(name, copy);
                return Load(name);
            }
        }

        internal override void Delete(GdbTable table)
        {
            DropSqlTable(table.TableName);
        }
    }

    /// <summary>A folder of shapefiles, each held in an in-memory SQLite table while open and written back after changes.</summary>
    internal sealed class ShapefileStore : GdbStore
    {
        private static readonly string[] extensions = { ".shp", ".shx", ".dbf", ".prj", ".cpg", ".sbn", ".sbx", ".shp.xml" };
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>Write-back state of one shapefile.</summary>
        private class FileState
        {
            internal bool Dirty;
            internal long LastWrite;
            internal long Cost;
            internal DateTime Stamp;
            internal Timer Timer;
        }

        private readonly string folder;
        private readonly Dictionary<string, FileState> states = new Dictionary<string, FileState>(StringComparer.OrdinalIgnoreCase);

        static ShapefileStore()
        {
            AppDomain.CurrentDomain.ProcessExit += delegate { WriteAllChanged(); };
        }

        private ShapefileStore(string folder)
            : base(":memory:")
        {
            this.folder = folder;
        }

        internal static ShapefileStore At(string directory)
        {
            string path = NativePath(directory);
            if (!Directory.Exists(path))
                throw new DirectoryNotFoundException("There is no folder \"" + directory + "\".");
            return (ShapefileStore)Get(path, () => new ShapefileStore(path));
        }

        private static string BaseName(string name)
        {
            return name.EndsWith(".shp", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 4) : name;
        }

        private string FileOf(string name, string extension)
        {
            return Path.Combine(folder, BaseName(name) + extension);
        }

        internal override List<string> DatasetNames()
        {
            var names = new List<string>();
            foreach (string file in Directory.GetFiles(folder, "*.shp"))
                names.Add(Path.GetFileNameWithoutExtension(file));
            return names;
        }

        internal override bool Exists(string name)
        {
            return File.Exists(FileOf(name, ".shp"));
        }

        internal override GdbTable Open(string name)
        {
            lock (this)
            {
                name = BaseName(name);
                string shp = FileOf(name, ".shp");
                GdbTable table;
                // the table in memory, unless the file changed on disk since it was read or written
                if (Tables.TryGetValue(name, out table) && (states[name].Dirty || (File.Exists(shp) && File.GetLastWriteTimeUtc(shp) == states[name].Stamp)))
                    return table;
                return Read(name);
            }
        }

        internal override GdbTable Create(string name, IFields fields)
        {
            FieldsClass copy = CopyFields(fields);
            copy.List.RemoveAll(f => f.Type == esriFieldType.esriFieldTypeOID);
            copy.List.Insert(0, new FieldClass { Name = "FID", Type = esriFieldType.esriFieldTypeOID });
            lock (this)
            {
                name = BaseName(name);
                // Any shapefile already under this name is deleted and replaced, whereas
                // ArcObjects will not create a dataset whose name already exists.
                foreach (string extension in extensions)
                    File.Delete(FileOf(name, extension));
                GdbTable table = Replace(name, copy);
                Write(table);
                return table;
            }
        }

        internal override void Delete(GdbTable table)
        {
            lock (this)
            {
                foreach (string extension in extensions)
                    File.Delete(FileOf(table.TableName, extension));
                DropSqlTable(table.TableName);
                states.Remove(table.TableName);
            }
        }

        internal override object NextOid(GdbTable table)
        {
            // shapefile FIDs count from 0
            return Scalar("SELECT IFNULL(MAX(FID) + 1, 0) FROM " + Quote(table.TableName));
        }

        /// <summary>A new in-memory table of that name and schema in place of any earlier one.</summary>
        private GdbTable Replace(string name, FieldsClass fields)
        {
            DropSqlTable(name);
            CreateSqlTable(name, fields);
            states[name] = new FileState();
            return Load(name);
        }

        #region reading and writing the files

        private static esriGeometryType GeometryTypeOf(ShapeType type)
        {
            string name = type.ToString();
            if (name.StartsWith("PolyLine"))
                return esriGeometryType.esriGeometryPolyline;
            if (name.StartsWith("Polygon"))
                return esriGeometryType.esriGeometryPolygon;
            if (name.StartsWith("MultiPoint"))
                return esriGeometryType.esriGeometryMultipoint;
            if (name.StartsWith("Point"))
                return esriGeometryType.esriGeometryPoint;
            return esriGeometryType.esriGeometryNull;
        }

        private static ShapeType ShapeTypeOf(esriGeometryType type)
        {
            switch (type)
            {
                case esriGeometryType.esriGeometryPoint: return ShapeType.Point;
                case esriGeometryType.esriGeometryMultipoint: return ShapeType.MultiPoint;
                case esriGeometryType.esriGeometryPolyline: return ShapeType.PolyLine;
                default: return ShapeType.Polygon;
            }
        }

        private static NetTopologySuite.Geometries.Geometry EmptyOf(ShapeType type)
        {
            var factory = new GeometryFactory();
            switch (type)
            {
                case ShapeType.Point: return factory.CreatePoint();
                case ShapeType.MultiPoint: return factory.CreateMultiPoint();
                case ShapeType.PolyLine: return factory.CreateMultiLineString();
                default: return factory.CreateMultiPolygon();
            }
        }

        private static esriFieldType FieldTypeOf(DbfField field)
        {
            if (field is DbfCharacterField || field is DbfLogicalField)
                return esriFieldType.esriFieldTypeString;
            if (field is DbfNumericInt32Field)
                return esriFieldType.esriFieldTypeInteger;
            if (field is DbfDateField)
                return esriFieldType.esriFieldTypeDate;
            // Every numeric dBASE field other than Int32 comes back as Double, and Write stores
            // SmallInteger and Single as Int32 and Double. After a reopen, such fields are
            // therefore Integer or Double, whereas ArcGIS keeps short and float types by the
            // field's width.
            return esriFieldType.esriFieldTypeDouble;
        }

        /// <summary>Adds the dBASE field that holds f (none for the FID and the shape).</summary>
        private static DbfField AddDbfField(List<DbfField> fields, IField f)
        {
            // dBASE field names have at most 10 characters
            string name = f.Name.Length > 10 ? f.Name.Substring(0, 10) : f.Name;
            switch (f.Type)
            {
                case esriFieldType.esriFieldTypeString:
                    return fields.AddCharacterField(name, Math.Min(Math.Max(f.Length, 1), 254));
                case esriFieldType.esriFieldTypeSmallInteger:
                case esriFieldType.esriFieldTypeInteger:
                    return fields.AddNumericInt32Field(name);
                case esriFieldType.esriFieldTypeSingle:
                case esriFieldType.esriFieldTypeDouble:
                    return fields.AddNumericDoubleField(name);
                case esriFieldType.esriFieldTypeDate:
                    return fields.AddDateField(name);
                default:
                    return null;
            }
        }

        /// <summary>Reads the shapefile into a new in-memory table.</summary>
        private GdbTable Read(string name)
        {
            string shp = FileOf(name, ".shp");
            if (!File.Exists(shp))
                throw new FileNotFoundException("There is no shapefile \"" + shp + "\".", shp);
            using (var reader = Shapefile.OpenRead(shp))
            {
                var fields = new FieldsClass();
                fields.AddField(new FieldClass { Name = "FID", Type = esriFieldType.esriFieldTypeOID });
                var def = new GeometryDefClass { GeometryType = GeometryTypeOf(reader.ShapeType), SpatialReference = GeometryBridge.FromWkt(reader.Projection) };
                fields.AddField(new FieldClass { Name = "Shape", Type = esriFieldType.esriFieldTypeGeometry, GeometryDef = def });
                foreach (DbfField d in reader.Fields)
                    fields.AddField(new FieldClass { Name = d.Name, Type = FieldTypeOf(d), Length = d.Length });

                GdbTable table = Replace(name, fields);
                var writer = new WKBWriter();
                Execute("BEGIN");
                try
                {
                    int fid = 0;
                    bool deleted;
                    while (reader.Read(out deleted))
                    {
                        if (deleted)
                            continue;
                        var record = new object[fields.FieldCount];
                        record[0] = fid++;
                        record[1] = reader.Geometry == null || reader.Geometry.IsEmpty ? (object)DBNull.Value : writer.Write(reader.Geometry);
                        for (int i = 0; i < reader.Fields.Count; i++)
                            record[i + 2] = GdbTable.Coerce(fields.List[i + 2].Type, reader.Fields[i].Value, System.Globalization.CultureInfo.InvariantCulture);
                        table.InsertRecord(record);
                    }
                    Execute("COMMIT");
                }
                catch
                {
                    Execute("ROLLBACK");
                    throw;
                }
                states[name].Stamp = File.GetLastWriteTimeUtc(shp);
                return table;
            }
        }

        /// <summary>
        /// Marks the shapefile changed and writes it: at once, unless the last write was recent (then at most ten times
        /// as long as that write took from it), so that many single changes in a row cost little.
        /// </summary>
        internal override void Changed(GdbTable table)
        {
            lock (this)
            {
                GdbTable current;
                if (!Tables.TryGetValue(table.TableName, out current) || current != table)
                    return;
                FileState state = states[table.TableName];
                state.Dirty = true;
                long wait = state.LastWrite + 10 * state.Cost - clock.ElapsedMilliseconds;
                if (wait <= 0)
                {
                    Write(table);
                    return;
                }
                if (state.Timer == null)
                    state.Timer = new Timer(delegate
                    {
                        lock (this)
                            if (state.Dirty && Tables.TryGetValue(table.TableName, out current) && current == table)
                                WriteLogged(table);
                    });
                state.Timer.Change(wait, Timeout.Infinite);
            }
        }

        /// <summary>Writes every changed shapefile of the process now (at exit, and before a command runs).</summary>
        internal static void WriteAllChanged()
        {
            foreach (GdbStore store in AllStores())
                if (store is ShapefileStore)
                    ((ShapefileStore)store).WriteAll();
        }

        private void WriteAll()
        {
            lock (this)
                foreach (GdbTable table in new List<GdbTable>(Tables.Values))
                    if (states[table.TableName].Dirty)
                        WriteLogged(table);
        }

        /// <summary>Write, off the caller's thread (timer, process exit): errors go to the trace.</summary>
        private void WriteLogged(GdbTable table)
        {
            try
            {
                Write(table);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error writing the shapefile " + FileOf(table.TableName, ".shp") + ": " + ex);
            }
        }

        /// <summary>Writes the table to its shapefile (.shp, .shx, .dbf, .prj).</summary>
        private void Write(GdbTable table)
        {
            FileState state = states[table.TableName];
            string shp = FileOf(table.TableName, ".shp");
            if (state.Stamp != default(DateTime) && !File.Exists(shp))
            {
                // the file was deleted behind the store's back: so is the dataset
                Tables.Remove(table.TableName);
                states.Remove(table.TableName);
                return;
            }
            long start = clock.ElapsedMilliseconds;
            var dbfFields = new List<DbfField>();
            var indexes = new List<int>();
            for (int i = 0; i < table.FieldSet.FieldCount; i++)
            {
                if (i == table.OidIndex)
                    continue;
                DbfField d = AddDbfField(dbfFields, table.FieldSet.get_Field(i));
                if (d != null)
                    indexes.Add(i);
            }
            ShapeType type = ShapeTypeOf(table.GeometryType);
            var options = new ShapefileWriterOptions(type, dbfFields.ToArray()) { Projection = GeometryBridge.ToWkt(table.SpatialRef) };
            var reader = new WKBReader();
            using (ShapefileWriter writer = Shapefile.OpenWrite(shp, options))
            {
                foreach (object[] record in table.Records(""))
                {
                    writer.Geometry = record[table.ShapeIndex] is byte[] ? reader.Read((byte[])record[table.ShapeIndex]) : EmptyOf(type);
                    for (int k = 0; k < dbfFields.Count; k++)
                    {
                        int i = indexes[k];
                        object value = GdbTable.Coerce(table.FieldSet.List[i].Type, record[i], System.Globalization.CultureInfo.InvariantCulture);
                        if (value is short || value is float)
                            value = value is short ? (object)Convert.ToInt32(value) : Convert.ToDouble(value);
                        dbfFields[k].Value = value is DBNull ? null : value;
                    }
                    writer.Write();
                }
            }
            state.Dirty = false;
            state.LastWrite = clock.ElapsedMilliseconds;
            state.Cost = state.LastWrite - start;
            state.Stamp = File.GetLastWriteTimeUtc(shp);
        }

        #endregion
    }
}
