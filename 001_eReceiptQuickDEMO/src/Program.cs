using System;
using System.Windows.Forms;

namespace eReceiptQuickDEMO
{
    static class Program
    {
        /// <summary>
        /// Runs the screen named by the first argument (frmDEMOstd, frmWELNELIX, frmT810Config,
        /// frmWD304 or frmRESTful) on the serial port named by the second, for example
        /// "frmT810Config /dev/ttyUSB0".
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: eReceiptQuickDEMO.exe frmDEMOstd|frmWELNELIX|frmT810Config|frmWD304|frmRESTful PORT");
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Type screen = Type.GetType("eReceiptQuickDEMO." + args[0], true);
            Application.Run((Form)Activator.CreateInstance(screen, args[1]));
        }
    }
}
