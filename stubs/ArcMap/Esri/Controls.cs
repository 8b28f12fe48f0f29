// Stand-in for ArcObjects (ESRI.ArcGIS.Controls): snapping. The stand-in host has no snapping
// (FindExtensionByName returns null), so these types are declared for the add-in to compile.
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Controls
{
    public interface ISnappingEnvironment
    {
        bool Enabled { get; }
        IPointSnapper PointSnapper { get; }
    }

    public interface IPointSnapper
    {
        ISnappingResult Snap(IPoint point);
    }

    public interface ISnappingResult
    {
        IPoint Location { get; }
    }

    public interface ISnappingFeedback
    {
        void Initialize(object hook, ISnappingEnvironment environment, bool drawFeedback);
        void UnInitialize();
        void Refresh(int hDC);
        void Update(ISnappingResult result, int hDC);
    }

    public class SnappingFeedback : ISnappingFeedback
    {
        public void Initialize(object hook, ISnappingEnvironment environment, bool drawFeedback) { }
        public void UnInitialize() { }
        public void Refresh(int hDC) { }
        public void Update(ISnappingResult result, int hDC) { }
    }
}
