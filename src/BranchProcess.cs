/*
 * Keeps two lengths for each branch ID, both starting at double.MaxValue until set, in a
 * collection keyed by that ID, so adding a second item with an existing ID throws.
 */
using System;
using System.Collections.ObjectModel;

namespace WashGUI_ArcMap10
{
    class BranchProcess
    {
        public int BranchID;
        public double LengthOnFrom = double.MaxValue;
        public double LengthOnTo = double.MaxValue;
        public BranchProcess(int branchID)
        {
            BranchID = branchID;
        }
        /// <summary>
        /// While either length is still unset, the larger is double.MaxValue.
        /// </summary>
        public double MaxLength
        {
            get
            {
                return Math.Max(LengthOnFrom, LengthOnTo);
            }
        }
    }
    class BranchProcessCollection : KeyedCollection<int, BranchProcess>
    {
        protected override int GetKeyForItem(BranchProcess item)
        {
            return item.BranchID;
        }
    }
}
