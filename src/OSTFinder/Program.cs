using System;
using System.Windows.Forms;
using TORTEZA.PrinoVex.Recovery.OSTFinder.UI;

namespace TORTEZA.PrinoVex.Recovery.OSTFinder
{
    /// <summary>
    /// Start of the program.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Runs the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
