// Stand-in for ArcObjects (ESRI.ArcGIS.Framework): the progress dialog and its factory, a plain modeless window
// with a title, a message, a bar and a Cancel button.
using System;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Framework
{
    public class ProgressDialogFactoryClass
    {
        /// <summary>A progress dialog (IStepProgressor and IProgressDialog2) whose Cancel button cancels the tracker.</summary>
        public IStepProgressor Create(ITrackCancel trackCancel, int hWnd)
        {
            return new ProgressDialog(trackCancel, hWnd);
        }
    }

    internal class ProgressDialog : IStepProgressor, IProgressDialog2
    {
        private readonly Form form = new Form();
        private readonly Label label = new Label();
        private readonly ProgressBar bar = new ProgressBar();
        private readonly System.Windows.Forms.Button cancel = new System.Windows.Forms.Button();
        private readonly int owner;

        internal ProgressDialog(ITrackCancel trackCancel, int hWnd)
        {
            owner = hWnd;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.ControlBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            label.SetBounds(12, 12, 356, 20);
            bar.SetBounds(12, 40, 356, 20);
            cancel.SetBounds(293, 72, 75, 26);
            cancel.Text = "Cancel";
            cancel.Enabled = false;
            cancel.Click += (s, e) =>
            {
                if (trackCancel != null)
                    trackCancel.Cancel();
                cancel.Enabled = false;
            };
            form.Controls.AddRange(new Control[] { label, bar, cancel });
            form.ClientSize = new Size(380, 124);
        }

        public string Message
        {
            get { return label.Text; }
            set
            {
                label.Text = value;
                Pump();
            }
        }

        public int MaxRange
        {
            get { return bar.Maximum; }
            set { bar.Maximum = value; }
        }

        public int Position
        {
            get { return bar.Value; }
            set
            {
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
                Pump();
            }
        }

        public bool CancelEnabled
        {
            get { return cancel.Enabled; }
            set { cancel.Enabled = value; }
        }

        /// <summary>
        /// The chosen animation is only stored and this window never shows it, unlike the ArcMap
        /// progress dialog, which plays the spiral, globe or download animation it is set to.
        /// </summary>
        public esriProgressAnimationTypes Animation { get; set; }

        public string Title
        {
            get { return form.Text; }
            set { form.Text = value; }
        }

        public void ShowDialog()
        {
            Control parent = Control.FromHandle(new IntPtr(owner));
            if (parent != null && parent.Visible)
                form.Show(parent);
            else
                form.Show();
            Pump();
        }

        public void HideDialog()
        {
            form.Hide();
        }

        /// <summary>Lets the window draw itself and take a click on Cancel while the caller works.</summary>
        private void Pump()
        {
            if (form.Visible)
                Application.DoEvents();
        }
    }
}
