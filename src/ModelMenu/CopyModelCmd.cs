/*
 * ArcMap add-in button that opens the model-copy dialog, enabled only while WashGUI.IsModelActive
 * is true.
 */
using System.Windows.Forms;

using WashGUI_ArcMap10.Forms;
using ESRI.ArcGIS.Desktop.AddIns;

namespace WashGUI_ArcMap10.ModelMenu
{
	public class CopyModelCmd : ESRI.ArcGIS.Desktop.AddIns.Button
	{
		public CopyModelCmd()
		{
		}

		protected override void OnClick()
		{
			var dialog = new frmCopyModel();
			// Show returns at once, unlike ShowDialog, so ArcMap stays usable while the dialog is
			// open.
			dialog.Show();
		}

		protected override void OnUpdate()
		{
			Enabled = WashGUI.IsModelActive;
		}
	}
}
