// Stand-in for ArcObjects: field statistics and the feature geometry enumerator (ESRI.ArcGIS.Geodatabase), the field
// calculator and its dialog (ESRI.ArcGIS.GeoDatabaseUI).
// The calculator takes System.Data expressions (DataColumn.Expression): [Field] names, numbers, 'text', + - * / %,
// functions such as IIF, LEN, SUBSTRING, CONVERT. Pre-logic scripts (PreExpression) are not supported.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geodatabase
{
    public class DataStatistics : IDataStatistics
    {
        private string fieldName;
        private ICursor cursor;
        private List<object> values;   // the non-null values of Field over the cursor's rows, read once

        public string Field
        {
            get { return fieldName; }
            set { fieldName = value; values = null; }
        }

        public ICursor Cursor
        {
            get { return cursor; }
            set { cursor = value; values = null; }
        }

        private List<object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new List<object>();
                    for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                    {
                        int index = row.Fields.FindField(fieldName);
                        if (index < 0)
                            throw new ArgumentException("Field not found: " + fieldName);
                        object value = row.get_Value(index);
                        if (value != null && value != DBNull.Value)
                            values.Add(value);
                    }
                }
                return values;
            }
        }

        public IEnumerator UniqueValues
        {
            get { return Values.Distinct().OrderBy(v => v).ToList().GetEnumerator(); }
        }

        public IStatisticsResults Statistics
        {
            get { return new StatisticsResults(Values.Select(v => Convert.ToDouble(v)).ToList()); }
        }

        private class StatisticsResults : IStatisticsResults
        {
            private readonly List<double> numbers;

            public StatisticsResults(List<double> numbers)
            {
                this.numbers = numbers;
            }

            public double Sum { get { return numbers.Sum(); } }
            public double Minimum { get { return numbers.Count == 0 ? 0 : numbers.Min(); } }
            public double Maximum { get { return numbers.Count == 0 ? 0 : numbers.Max(); } }
            public int Count { get { return numbers.Count; } }
        }
    }

    public class EnumFeatureGeometryClass : IEnumGeometry
    {
        private IFeatureClass featureClass;
        private IQueryFilter filter;
        private IFeatureCursor cursor;

        /// <summary>Binds the enumeration to the shapes of the features of source (an IFeatureClass) that match the filter (null: all).</summary>
        public void BindGeometrySource(IQueryFilter outputFilter, object source)
        {
            // Only a feature class is accepted here; ArcObjects also binds to a selection set,
            // which throws in this stub.
            featureClass = source as IFeatureClass;
            if (featureClass == null)
                throw new ArgumentException("BindGeometrySource: the source must be a feature class.");
            filter = outputFilter;
            cursor = null;
        }

        public void Reset()
        {
            cursor = null;
        }

        public IGeometry Next()
        {
            if (featureClass == null)
                return null;
            if (cursor == null)
                cursor = featureClass.Search(filter, false);
            IFeature feature = cursor.NextFeature();
            return feature == null ? null : feature.Shape;
        }
    }
}

namespace ESRI.ArcGIS.GeoDatabaseUI
{
    public class CalculatorUIClass : ICalculatorUI2
    {
        public ITable Table { get; set; }
        public string Field { get; set; }
        public ISelectionSet SelectionSet { get; set; }
        public string Expression { get; set; }
        public string PreExpression { get; set; }

        /// <summary>Asks for the expression; true on OK. On Cancel, Expression is empty.</summary>
        public bool DoModal(int hWnd)
        {
            using (Form form = new Form())
            {
                form.Text = "Field Calculator";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ClientSize = new System.Drawing.Size(420, 300);

                Label lblFields = new Label { Text = "Fields (double-click to add):", Left = 10, Top = 10, Width = 400 };
                ListBox lstFields = new ListBox { Left = 10, Top = 30, Width = 400, Height = 150 };
                for (int i = 0; Table != null && i < Table.Fields.FieldCount; i++)
                    lstFields.Items.Add(Table.Fields.get_Field(i).Name);
                Label lblExpression = new Label { Text = "[" + Field + "] =", Left = 10, Top = 190, Width = 400 };
                TextBox txtExpression = new TextBox { Left = 10, Top = 210, Width = 400, Text = Expression ?? "" };
                Button btnOK = new Button { Text = "OK", Left = 250, Top = 260, Width = 75, DialogResult = DialogResult.OK };
                Button btnCancel = new Button { Text = "Cancel", Left = 335, Top = 260, Width = 75, DialogResult = DialogResult.Cancel };
                lstFields.DoubleClick += (s, e) =>
                {
                    if (lstFields.SelectedItem != null)
                        txtExpression.SelectedText = "[" + lstFields.SelectedItem + "]";
                };
                form.Controls.AddRange(new Control[] { lblFields, lstFields, lblExpression, txtExpression, btnOK, btnCancel });
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;

                Control owner = Control.FromHandle(new IntPtr(hWnd));
                bool ok = (owner != null ? form.ShowDialog(owner) : form.ShowDialog()) == DialogResult.OK;
                Expression = ok ? txtExpression.Text : "";
                PreExpression = "";
                return ok;
            }
        }
    }

    public class CalculatorClass : ICalculator
    {
        public ICursor Cursor { get; set; }
        public string Field { get; set; }
        public string PreExpression { get; set; }
        public string Expression { get; set; }

        /// <summary>Evaluates Expression for every row of Cursor and stores the result in Field.</summary>
        public object Calculate()
        {
            if (!string.IsNullOrWhiteSpace(PreExpression))
                throw new NotSupportedException("Pre-logic scripts are not supported; use a single expression.");
            DataTable table = null;
            DataColumn result = null;
            int target = -1;
            for (IRow row = Cursor.NextRow(); row != null; row = Cursor.NextRow())
            {
                IFields fields = row.Fields;
                if (table == null)
                {
                    target = fields.FindField(Field);
                    if (target < 0)
                        throw new ArgumentException("Field not found: " + Field);
                    // One column per field of the row, then the result column computed from them.
                    table = new DataTable();
                    for (int i = 0; i < fields.FieldCount; i++)
                        table.Columns.Add(fields.get_Field(i).Name, ColumnType(fields.get_Field(i).Type));
                    result = table.Columns.Add("\u0001Result", ColumnType(fields.get_Field(target).Type), Expression);
                }
                DataRow values = table.NewRow();
                for (int i = 0; i < fields.FieldCount; i++)
                    if (ColumnType(fields.get_Field(i).Type) != typeof(object))
                        values[i] = row.get_Value(i) ?? DBNull.Value;
                table.Rows.Clear();
                table.Rows.Add(values);
                row.set_Value(target, values[result]);
                row.Store();
            }
            return null;
        }

        private static Type ColumnType(esriFieldType type)
        {
            switch (type)
            {
                case esriFieldType.esriFieldTypeSmallInteger: return typeof(short);
                case esriFieldType.esriFieldTypeInteger:
                case esriFieldType.esriFieldTypeOID: return typeof(int);
                case esriFieldType.esriFieldTypeSingle: return typeof(float);
                case esriFieldType.esriFieldTypeDouble: return typeof(double);
                case esriFieldType.esriFieldTypeDate: return typeof(DateTime);
                case esriFieldType.esriFieldTypeString:
                case esriFieldType.esriFieldTypeGUID:
                case esriFieldType.esriFieldTypeGlobalID: return typeof(string);
                default: return typeof(object);   // geometry, blob, raster: left empty
            }
        }
    }
}
