/*
 * Starts the Windows Forms message loop on frmMain, after pointing the static serial port at a
 * port name given as the first argument.
 */
using System;
using System.Windows.Forms;

namespace GPRS_Utility
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0)
                frmMain.serialPort1.PortName = args[0]; // the serial port named on the command line
            Application.Run(new frmMain());
        }
    }
}
