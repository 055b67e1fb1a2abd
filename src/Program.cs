/*
 * Entry point: turns on visual styles and runs the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace CJoin
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormMain());
        }
    }
}
