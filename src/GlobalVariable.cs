/*
 * Holds one process-wide connection string, empty until some code assigns it.
 */
using System.Windows.Forms;

namespace PDF_Txt
{
    public static class GlobalVariable
    {
        public static string dbConnctionString = "";
    }
}
