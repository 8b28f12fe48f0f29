// Stand-in for ArcGIS Desktop add-ins (ESRI.ArcGIS.Desktop.AddIns): the Button and Tool base classes
// that the host creates from the add-in manifest.
using System;

namespace ESRI.ArcGIS.Desktop.AddIns
{
    /// <summary>What the host hands to the add-in: its application object.</summary>
    public static class AddInHost
    {
        public static object Hook { get; internal set; }
    }

    public abstract class Button
    {
        public bool Enabled { get; set; } = true;
        public bool Checked { get; set; }
        public string Caption { get; set; }
        public string Tooltip { get; set; }

        protected Button()
        {
        }

        protected object Hook
        {
            get { return AddInHost.Hook; }
        }

        protected virtual void OnClick()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        internal void Click()
        {
            OnClick();
        }

        /// <summary>
        /// OnUpdate runs only when the host calls this, unlike ArcGIS, which calls it on its own at
        /// intervals to refresh Enabled and Checked.
        /// </summary>
        internal void Update()
        {
            OnUpdate();
        }
    }

    public abstract class Tool
    {
        public bool Enabled { get; set; } = true;
        public bool Checked { get; set; }
        public string Caption { get; set; }
        public string Tooltip { get; set; }
        public System.Windows.Forms.Cursor Cursor { get; set; }

        protected Tool()
        {
        }

        protected object Hook
        {
            get { return AddInHost.Hook; }
        }

        public class MouseEventArgs
        {
            public MouseEventArgs(System.Windows.Forms.MouseButtons button, bool shift, int x, int y)
            {
                Button = button;
                Shift = shift;
                X = x;
                Y = y;
            }

            public System.Windows.Forms.MouseButtons Button { get; private set; }
            public bool Shift { get; private set; }
            public int X { get; private set; }
            public int Y { get; private set; }
        }

        protected virtual void OnActivate() { }
        protected virtual bool OnDeactivate() { return true; }
        protected virtual void OnUpdate() { }
        protected virtual void OnRefresh(int hDC) { }
        protected virtual void OnMouseDown(MouseEventArgs arg) { }
        protected virtual void OnMouseUp(MouseEventArgs arg) { }
        protected virtual void OnMouseMove(MouseEventArgs arg) { }
        protected virtual void OnDoubleClick() { }

        internal void Activate() { OnActivate(); }
        internal bool Deactivate() { return OnDeactivate(); }
        internal void Update() { OnUpdate(); }
        internal void Refresh(int hDC) { OnRefresh(hDC); }
        internal void MouseDown(MouseEventArgs arg) { OnMouseDown(arg); }
        internal void MouseUp(MouseEventArgs arg) { OnMouseUp(arg); }
        internal void MouseMove(MouseEventArgs arg) { OnMouseMove(arg); }
        internal void DoubleClick() { OnDoubleClick(); }
    }
}
