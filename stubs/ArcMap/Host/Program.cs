// Stand-in for ArcMap 10: the host program that loads the add-in.
using System;

namespace ArcMapHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
        }
    }
}
