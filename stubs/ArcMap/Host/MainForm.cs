// Stand-in for ArcMap 10: the main window with the add-in's menus and toolbar (built from the manifest) and the map panel.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ArcMapHost
{
    internal class MainForm : Form
    {
        private readonly HostApplication application;
        private readonly MenuStrip menuStrip = new MenuStrip();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly Timer updateTimer = new Timer();
        internal readonly MapPanel MapPanel;

        internal MainForm(HostApplication application)
        {
            this.application = application;
            Text = "Untitled - ArcMap";
            ClientSize = new Size(1000, 700);
            MapPanel = new MapPanel(application) { Dock = DockStyle.Fill };
            Controls.Add(MapPanel);
            Controls.Add(toolStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
        }

        /// <summary>One menu per manifest menu, one toolbar strip for the manifest toolbars and the select tool.</summary>
        internal void BuildBars()
        {
            foreach (CommandBar menu in application.Menus)
            {
                var top = new ToolStripMenuItem(menu.Caption);
                foreach (CommandItem item in menu.Items)
                    top.DropDownItems.Add(NewItem(new ToolStripMenuItem(), item));
                top.DropDownOpening += (s, e) => UpdateItems(top.DropDownItems);
                menuStrip.Items.Add(top);
            }
            foreach (CommandBar toolbar in application.Toolbars)
            {
                if (toolStrip.Items.Count > 0)
                    toolStrip.Items.Add(new ToolStripSeparator());
                foreach (CommandItem item in toolbar.Items)
                    toolStrip.Items.Add(NewItem(new ToolStripButton(), item));
            }
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(NewItem(new ToolStripButton(), application.Commands[HostApplication.SelectToolId]));
            UpdateItems(toolStrip.Items);
            updateTimer.Interval = 500;
            updateTimer.Tick += (s, e) => UpdateItems(toolStrip.Items);
            updateTimer.Start();
        }

        private ToolStripItem NewItem(ToolStripItem button, CommandItem item)
        {
            button.Text = item.Caption;
            button.ToolTipText = item.Tooltip;
            button.Tag = item;
            button.Click += OnItemClick;
            return button;
        }

        /// <summary>Calls each command's OnUpdate and shows its Enabled, Checked, Caption and Tooltip.</summary>
        private void UpdateItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem button in items)
            {
                var item = button.Tag as CommandItem;
                if (item == null)
                    continue;
                try
                {
                    button.Enabled = item.Update();
                }
                catch (Exception ex)
                {
                    button.Enabled = false;
                    Trace.WriteLine("ArcMap: OnUpdate of " + item.Id + " failed: " + ex.Message);
                }
                button.Text = item.Caption;
                button.ToolTipText = item.Tooltip;
                if (button is ToolStripMenuItem)
                    ((ToolStripMenuItem)button).Checked = item.Checked;
                else if (button is ToolStripButton)
                    ((ToolStripButton)button).Checked = item.Checked;
            }
        }

        private void OnItemClick(object sender, EventArgs e)
        {
            var item = (CommandItem)((ToolStripItem)sender).Tag;
            try
            {
                item.Execute();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ArcMap: " + item.Id + " failed: " + ex);
                MessageBox.Show(this, ex.Message, "ArcMap", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            UpdateItems(toolStrip.Items);
        }

        /// <summary>The current tool changed: its cursor over the map, its button checked.</summary>
        internal void ToolChanged()
        {
            CommandItem item = application.CurrentToolItem;
            MapPanel.Cursor = item != null && item.Tool.Cursor != null ? item.Tool.Cursor : Cursors.Default;
            UpdateItems(toolStrip.Items);
        }
    }
}
