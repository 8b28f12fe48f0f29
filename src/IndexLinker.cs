/*
 * Keeps one link per data grid row that ties the row's position and first-cell text to the object
 * IDs of the matching table row and feature, once those are filled in. The linker is built from a
 * grid's rows. PopulateTableIndices and PopulateFeatureIndices then scan a table and a feature
 * class and copy each record's OID into the link whose text equals that record's key field. The
 * Find methods look a link up by any of the four values and return the shared IndexLink.NULL
 * object instead of null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using System.Runtime.InteropServices;
using System.Linq;   //To link an arbitrary number of things, regardless of order, idea from https://stackoverflow.com/questions/12069545/alternatives-for-biactionary-dictionary/17340371#17340371

namespace WashGUI_ArcMap10
{
    /// <summary>
    /// Class that holds information linking related indices of different grids, tables and feature classes
    /// </summary>
    class IndexLinker
    {
        /// <summary>
        /// Set once the table scan finishes and never reset, so later calls to PopulateTableIndices
        /// return at once, even for another table.
        /// </summary>
        private bool _PopulatedTableIndices = false;
        public bool PopulatedTableIndices
        {
            get { return _PopulatedTableIndices; }
        }

        private bool _PopulatedFeatureIndices = false;
        public bool PopulatedFeatureIndices
        {
            get { return _PopulatedFeatureIndices; }
        }

        public readonly List<IndexLink> LinkCollection = new List<IndexLink>();

        public IndexLinker(DataGridView gv)
        {
            foreach (DataGridViewRow r in gv.Rows)
            {
                LinkCollection.Add(new IndexLink(r));
            }
        }

        public IndexLink AddRow(DataGridViewRow dgRow)
        {
            IndexLink il = new IndexLink(dgRow);
            LinkCollection.Add(il);
            return il;
        }

        /// <summary>
        /// Linear search that returns the first match. Unfilled links hold -1, so asking
        /// FindByTableIndex or FindByFeatureIndex for -1 returns the first unfilled link rather
        /// than NULL.
        /// </summary>
        public IndexLink FindByGridIndex(int idx)
        {
            return LinkCollection.FirstOrDefault(x => x.GridIndex == idx) ?? IndexLink.NULL;
        }

        public IndexLink FindByTableIndex(int idx)
        {
            return LinkCollection.FirstOrDefault(x => x.TableIndex == idx) ?? IndexLink.NULL;
        }

        public IndexLink FindByFeatureIndex(int idx)
        {
            return LinkCollection.FirstOrDefault(x => x.FeatureIndex == idx) ?? IndexLink.NULL;
        }

        public IndexLink FindByTextID(string id)
        {
            return LinkCollection.FirstOrDefault(x => x.TextID == id) ?? IndexLink.NULL;
        }

        public void PopulateTableIndices(ITable tbl, string keyFieldName)
        {
            if (PopulatedTableIndices) return;
            // FindField gives -1 when the field is missing, and that is turned into an exception
            // before any link is touched.
            int keyInt = tbl.FindField(keyFieldName);
            if (keyInt < 0) throw new Exception(String.Format("Error in IndexLinker.PopulateTableIndices: Could not find the field [{0}] in the table.", keyFieldName));
            // A null filter returns every row. The second argument asks for a recycling cursor, so
            // each row's value is read before NextRow moves on.
            ICursor cur = tbl.Search(null, true);
            IRow row = cur.NextRow();
            while (row != null)
            {
                string id = row.get_Value(keyInt).ToString();
                IndexLink x = LinkCollection.FirstOrDefault(xx => xx.TextID == id);
                // Rows whose key matches no grid text are skipped. If several rows share a key,
                // the OID of the last one read is kept; if several links share a text, only the
                // first is filled.
                if (x != null) x.TableIndex = row.OID;
                row = cur.NextRow();
            }
            Util.ReleaseComObject(cur);
            _PopulatedTableIndices = true;
        }

        public void PopulateFeatureIndices(IFeatureClass fc, string keyFieldName)
        {
            if (PopulatedFeatureIndices) return;
            int keyInt = fc.FindField(keyFieldName);
            if (keyInt < 0) throw new Exception(String.Format("Error in IndexLinker.PopulateFeatureIndices: Could not find the field [{0}] in the feature class.", keyFieldName));
            IFeatureCursor cur = fc.Search(null, true);
            IFeature row = cur.NextFeature();
            while (row != null)
            {
                string id = row.get_Value(keyInt).ToString();
                IndexLink x = this.FindByTextID(id);
                // FindByTextID never yields null here, so the NULL comparison is what keeps a
                // feature with no matching row from writing its OID into the shared sentinel.
                if (x != null && x != IndexLink.NULL) x.FeatureIndex = row.OID;
                row = cur.NextFeature();
            }
            Util.ReleaseComObject(cur);
            _PopulatedFeatureIndices = true;
        }
    }
    /// <summary>
    /// Class for holding information about how a particular item in a datagridview relates to a table or feature class, for easy linking.  Not associated with a particular datagridview.
    /// </summary>
    class IndexLink
    {
        public int GridIndex { get; set; }
        public int TableIndex { get; set; }
        public int FeatureIndex { get; set; }
        public string TextID { get; set; }

        /// <summary>
        /// Both object indices start at -1 until a populate call fills them. The first cell's value
        /// must be non-null for ToString to succeed.
        /// </summary>
        public IndexLink(DataGridViewRow dgRow)
        {
            this.GridIndex = dgRow.Index;
            this.TableIndex = -1;
            this.FeatureIndex = -1;
            this.TextID = dgRow.Cells[0].Value.ToString();
        }

        private static IndexLink _NULL = null;
        private IndexLink() { }
        /// <summary>
        /// Created on first use and shared afterwards, with all three indices -1 and no text, so
        /// callers can test a lookup result by comparing it to NULL.
        /// </summary>
        public static IndexLink NULL
        {
            get
            {
                if (_NULL == null)
                {
                    _NULL = new IndexLink();
                    _NULL.GridIndex = _NULL.TableIndex = _NULL.FeatureIndex = -1;
                }
                return _NULL;
            }
        }
    }
}
