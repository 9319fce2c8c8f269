/*
 * Runs FormMain as the main window on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace Grid
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new FormMain());
        }
    }
}
