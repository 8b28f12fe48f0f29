// Stand-in for ArcObjects (ESRI.ArcGIS.Display): the screen display, drawing feedbacks and the cancel tracker.
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Display
{
    public interface IScreenDisplay
    {
        IDisplayTransformation DisplayTransformation { get; }
    }

    public interface IDisplayTransformation
    {
        IPoint ToMapPoint(int x, int y);
        double ToPoints(double mapDistance);
        double FromPoints(double points);
    }

    public interface IDisplayFeedback
    {
        IScreenDisplay Display { get; set; }
        void MoveTo(IPoint point);
        void Refresh(int hDC);
    }

    public interface INewPolygonFeedback : IDisplayFeedback
    {
        void Start(IPoint point);
        void AddPoint(IPoint point);
        IPolygon Stop();
    }

    public interface INewEnvelopeFeedback2 : IDisplayFeedback
    {
        void Start(IPoint point);
        IEnvelope Stop();
    }

    public interface CancelTracker : ITrackCancel
    {
    }
}
