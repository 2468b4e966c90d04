using System;
using System.Windows.Forms;

namespace PDF_Txt
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Visual styles and text rendering are set before this first form is created, as they
            // must be.
            Application.Run(new Main());
        }
    }
}
