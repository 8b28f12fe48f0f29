// Stand-in for ArcObjects (ESRI.ArcGIS.esriSystem): the types the add-in calls, for running it without ArcGIS.
using System;

namespace ESRI.ArcGIS.esriSystem
{
    /// <summary>
    /// Stores any value here; ArcObjects accepts only a GUID or ProgID.
    /// </summary>
    public interface IName
    {
        object Open();
    }

    public interface UID
    {
        object Value { get; set; }
    }

    public class UIDClass : UID
    {
        public object Value { get; set; }
    }

    public interface IClone
    {
        IClone Clone();
    }

    public interface ITrackCancel
    {
        bool Continue();
        void Cancel();
    }

    public interface IStepProgressor
    {
        string Message { get; set; }
        int MaxRange { get; set; }
        int Position { get; set; }
    }

    public interface IStatisticsResults
    {
        double Sum { get; }
        double Minimum { get; }
        double Maximum { get; }
        int Count { get; }
    }

    public interface IFileNames
    {
        void Add(string name);
    }

    public class FileNamesClass : IFileNames
    {
        internal readonly System.Collections.Generic.List<string> Names = new System.Collections.Generic.List<string>();

        public void Add(string name)
        {
            Names.Add(name);
        }
    }

    public interface IPropertySet
    {
    }
}
