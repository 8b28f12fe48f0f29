/*
 * Wraps an ArcObjects progress dialog made by ProgressDialogFactoryClass. The same object is held
 * twice: as IStepProgressor for message, range and position, and as IProgressDialog2 for title,
 * animation, cancel button and show/hide. The CancelTracker passed to the factory ties the
 * dialog's cancel button to isCanceled, which callers poll between steps.
 */
using System;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;
namespace WashGUI_ArcMap10
{
    /// <summary>
    /// Summary description for ProgressDialog. This class encompasses
    /// a stepprogressor with label, progress bar, cancel button and label position.
    /// </summary>
    public class ProgressDialogSimplified:
        System.IDisposable
    {
        /// <summary>
        /// Both fields point at the one object returned by the factory.
        /// </summary>
        private IStepProgressor stepProgressor;
        private IProgressDialog2 progress;
        public CancelTracker cancelTracker;
    public bool ThrowExceptionOnCancel = false;

        public  ProgressDialogSimplified()
        {
            // The tracker is created first because the factory needs it to wire up the cancel
            // button.
            cancelTracker = new CancelTrackerClass();
            ProgressDialogFactoryClass progressDialogFactory = new ProgressDialogFactoryClass();
            // The dialog is parented to the ArcMap main window handle.
            stepProgressor = progressDialogFactory.Create((ITrackCancel)cancelTracker, ArcMap.Application.hWnd);
            progress = (IProgressDialog2)stepProgressor;
            progress.CancelEnabled = true;
            progress.Animation = esriProgressAnimationTypes.esriProgressSpiral;
        }

        public void Show()
        {
            progress.ShowDialog();
        }
        public void Hide()
        {
            progress.HideDialog();
        }

        public esriProgressAnimationTypes Animation
        {
            get { return progress.Animation; }
            set { progress.Animation = value; }
        }

        public string Title
        {
            get { return progress.Title; }
            set { progress.Title = value; }
        }

        public string Message
        {
            get { return stepProgressor.Message; }
            set { stepProgressor.Message = value; }
        }

        public int MaxRange
        {
            get { return stepProgressor.MaxRange; }
            set { stepProgressor.MaxRange = value; }
        }

        public int Position
        {
            get { return stepProgressor.Position; }
            set { stepProgressor.Position = value; }
        }

        public bool isCanceled
        {
            // Becomes true once the tracker's Continue returns false, that is, after the cancel
            // button is pressed or Cancel is called.
            get { return !((ITrackCancel)cancelTracker).Continue(); }
        }

        public bool CancelEnabled
        {
            get {return progress.CancelEnabled; }
            set {progress.CancelEnabled = value; }
        }

        public void Cancel()
        {
            ((ITrackCancel)(cancelTracker)).Cancel();
          // The tracker is already marked canceled before this throw, so isCanceled reads true
          // even when the exception is caught.
          if (ThrowExceptionOnCancel)
            throw new Exception("Process canceled by user");
        }

        /// <summary>
        /// This is an explicit interface implementation, so it runs only through an IDisposable
        /// reference or a using block, and it only hides the dialog.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            this.Hide();
        }
    }
}
