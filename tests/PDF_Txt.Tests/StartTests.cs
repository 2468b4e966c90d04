/*
 * Tests for how the form reads dralevia.ini on load, and for IniLoad's reading and writing rules.
 * Each test writes its own ini, and Dispose deletes it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace PDF_Txt.Tests
{
    public class StartTests : IDisposable
    {
        public void Dispose()
        {
            Ini.Delete();
        }

        [Fact]
        public void Main_loads_connection_string_and_year_from_ini()
        {
            // The spaces around "=" are not kept in the value read, and the blank line between
            // sections does not end the file.
            Ini.Write("[DB]\nConnectionString = User=SYSDBA;Database=/tmp/x.fdb\n\n[PDF_Txt]\nYEAR=2023\n");
            // Cleared first, so the assertion shows that loading set it.
            GlobalVariable.dbConnctionString = "";
            string year = null;

            var messages = Dialogs.Run(() =>
            {
                using (var main = new MainForm())
                    year = main["txtYear"];
            });

            Assert.Empty(messages);
            Assert.Equal("User=SYSDBA;Database=/tmp/x.fdb", GlobalVariable.dbConnctionString);
            Assert.Equal("2023", year);
        }

        [Fact]
        public void Main_says_when_the_connection_string_is_missing()
        {
            // Without a DB section the form warns once and still fills in the year.
            Ini.Write("[PDF_Txt]\nYEAR=2022\n");

            var messages = Dialogs.Run(() =>
            {
                using (var main = new MainForm())
                    Assert.Equal("2022", main["txtYear"]);
            });

            Assert.Contains("ConnectionString", Assert.Single(messages));
        }

        [Fact]
        public void IniRead_gives_error_for_a_missing_file_section_or_key()
        {
            // With no file at all, the result is "error".
            Ini.Delete();
            var missing = new IniLoad();
            missing.IniRead("DB", "ConnectionString");
            Assert.Equal("error", missing.strResult);

            var ini = new IniLoad();
            // A key found only under another section is not returned; the lookup of "OTHER" in
            // "db" shows that key names match without regard to case.
            Ini.Write("[db]\nother=1\n[PDF_Txt]\nConnectionString=wrong section\n");
            ini.IniRead("DB", "ConnectionString");
            Assert.Equal("error", ini.strResult);
            ini.IniRead("db", "OTHER");
            Assert.Equal("1", ini.strResult);
        }

        [Fact]
        public void IniWrite_adds_a_key_then_replaces_it()
        {
            Ini.Write("[DB]\nConnectionString=cs\n");
            var ini = new IniLoad();

            ini.IniWrite("PDF_Txt", "YEAR", "2023");
            ini.IniRead("PDF_Txt", "YEAR");
            Assert.Equal("2023", ini.strResult);

            // Lower-case section and key names replace the existing line instead of adding a
            // second one, and the other section survives the write.
            ini.IniWrite("pdf_txt", "year", "2024");
            ini.IniRead("PDF_Txt", "YEAR");
            Assert.Equal("2024", ini.strResult);

            string[] lines = File.ReadAllLines(Ini.Path);
            Assert.Single(lines, l => l.StartsWith("year", StringComparison.OrdinalIgnoreCase));
            ini.IniRead("DB", "ConnectionString");
            Assert.Equal("cs", ini.strResult);
        }
    }
}
