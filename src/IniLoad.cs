/*
 * Reads and writes string values in an INI file through the Win32 profile functions. The path
 * starts beside the executable. On any call that finds no file there, it switches to a fixed
 * fallback path, which the instance keeps from then on. IniRead stores its value in strResult
 * instead of returning it, so a caller reads that field after each call.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace PDF_Txt
{
    public class IniLoad
    {
        private string inifile = Application.StartupPath + "\\dralevia.ini";
        public string strResult = "";

        [DllImport("kernel32.dll")]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);

        public void IniRead(string section, string key)
        {
            StringBuilder its_StringBuilder = new StringBuilder(512);

            if (File.Exists(inifile) == false)
                inifile = "C:\\dralevia\\subjects\\dralevia.ini";

            // Yields "error" when the section or key is absent; a value longer than the
            // 512-character buffer comes back truncated.
            GetPrivateProfileString(section, key, "error", its_StringBuilder, 512, inifile);

            strResult = its_StringBuilder.ToString();
        }

        public void IniWrite(string section, string key, string value)
        {
            if (File.Exists(inifile) == false)
                inifile = "C:\\dralevia\\subjects\\dralevia.ini";

            WritePrivateProfileString(section, key, value, inifile);
        }
    }
}
