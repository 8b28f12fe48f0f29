// Stand-in for ArcMap 10: the host program that loads the add-in.
using System;
using System.Windows.Forms;

namespace ArcMapHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            HostApplication application = Host.Start(true);
            Application.Run(application.MainWindow);
        }
    }
}
