/*
 * Runs FormWdSetup in the Windows Forms message loop until it closes; both rendering settings come
 * first because they must precede any window.
 */
using System;
using System.Windows.Forms;

namespace LorvaTor
{
    static class Program
    {
        /// <summary>
        /// Starts the display setup tool.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormWdSetup());
        }
    }
}
