using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using iTextSharp.text;
using iTextSharp.text.pdf;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PDF_Txt.Tests
{
    /// <summary>
    /// A new database on the local Firebird server, made from db/schema.sql and the sample rows,
    /// with GlobalVariable.dbConnctionString pointed at it.
    /// </summary>
    public static class TestDb
    {
        public static string Create()
        {
            string password = Regex.Match(File.ReadAllText("/etc/firebird/3.0/SYSDBA.password"), "ISC_PASSWORD=\"?([^\"\\n]*)").Groups[1].Value;
            string file = Path.Combine(Path.GetTempPath(), "pdftxt-test-" + Guid.NewGuid().ToString("N") + ".fdb");
            string cs = "User=SYSDBA;Password=" + password + ";Database=" + file + ";DataSource=localhost;Port=3050;Charset=UTF8";
            FbConnection.CreateDatabase(cs, 16384, false, true);
            Run(cs, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            Run(cs, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.sql")));
            GlobalVariable.dbConnctionString = cs;
            return cs;
        }

        private static void Run(string cs, string script)
        {
            script = Regex.Replace(script, @"/\*.*?\*/", "", RegexOptions.Singleline);
            using (FbConnection conn = new FbConnection(cs))
            {
                conn.Open();
                foreach (string statement in script.Split(';'))
                {
                    if (statement.Trim().Length == 0 || statement.Trim().ToUpper() == "COMMIT") continue;
                    using (FbCommand cmd = new FbCommand(statement, conn))
                        cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>The first column of the first row, or null when there is no row.</summary>
        public static object Value(string sql, params object[] values)
        {
            object value = Command(sql, values, cmd => cmd.ExecuteScalar());
            return value is DBNull ? null : value;
        }

        public static decimal Amount(string sql, params object[] values)
        {
            return Convert.ToDecimal(Value(sql, values) ?? 0m);
        }

        public static void Execute(string sql, params object[] values)
        {
            Command(sql, values, cmd => cmd.ExecuteNonQuery());
        }

        private static object Command(string sql, object[] values, Func<FbCommand, object> run)
        {
            using (FbConnection conn = new FbConnection(GlobalVariable.dbConnctionString))
            {
                conn.Open();
                using (FbCommand cmd = new FbCommand(sql, conn))
                {
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    return run(cmd);
                }
            }
        }
    }

    /// <summary>
    /// Runs code on a Windows Forms thread and answers every message box it opens: a timer finds
    /// the box in Application.OpenForms, keeps its text and closes it.
    /// </summary>
    public static class Dialogs
    {
        public static List<string> Run(Action action)
        {
            List<string> texts = new List<string>();
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        if (text == null) continue;
                        texts.Add((string)text.GetValue(form));
                        form.Close();
                        break;
                    }
                };
                timer.Start();
                try { action(); }
                catch (Exception ex) { error = ex; }
                timer.Stop();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception("uncaught in the form thread", error);
            return texts;
        }
    }

    /// <summary>
    /// dralevia.ini beside the running program (Application.StartupPath), where IniLoad reads it.
    /// </summary>
    public static class Ini
    {
        public static readonly string Path = Application.StartupPath + "/dralevia.ini";

        public static void Write(string text)
        {
            File.WriteAllText(Path, text);
        }

        public static void Delete()
        {
            File.Delete(Path);
        }
    }

    /// <summary>The form Main as a user sees it: its fields by name, its buttons pressed.</summary>
    public class MainForm : IDisposable
    {
        public readonly Main Form = new Main();

        public MainForm()
        {
            Form.Show();
            Application.DoEvents();
        }

        public string this[string name]
        {
            get { return Form.Controls.Find(name, true)[0].Text; }
            set { Form.Controls.Find(name, true)[0].Text = value; }
        }

        public void Press(string button)
        {
            ((Button)Form.Controls.Find(button, true)[0]).PerformClick();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }

    /// <summary>Statement PDFs written for a test, protected with Password.</summary>
    public static class TestPdf
    {
        public const string Password = "pw1234";

        /// <summary>A PDF with the XML attached as a file whose name ends in ".xml".</summary>
        public static string WithXml(string xml)
        {
            return Write(writer => writer.AddFileAttachment("statement", PdfFileSpecification.FileEmbedded(writer, "statement.xml", "statement.xml", Encoding.UTF8.GetBytes(xml))),
                new[] { "연말정산 간소화 자료" });
        }

        /// <summary>A PDF with one page per text, each line of it written in NanumGothic.</summary>
        public static string WithPages(params string[] pages)
        {
            return Write(writer => { }, pages);
        }

        private static string Write(Action<PdfWriter> attach, string[] pages)
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "statement-" + Guid.NewGuid().ToString("N") + ".pdf");
            BaseFont font = BaseFont.CreateFont("/usr/share/fonts/truetype/nanum/NanumGothic.ttf", BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
            using (FileStream stream = File.Create(file))
            {
                Document doc = new Document();
                PdfWriter writer = PdfWriter.GetInstance(doc, stream);
                writer.SetEncryption(Encoding.ASCII.GetBytes(Password), Encoding.ASCII.GetBytes("owner"), PdfWriter.AllowPrinting, PdfWriter.STRENGTH128BITS);
                doc.Open();
                attach(writer);
                for (int i = 0; i < pages.Length; i++)
                {
                    if (i > 0) doc.NewPage();
                    foreach (string line in pages[i].Split('\n'))
                        doc.Add(new Paragraph(line, new Font(font, 9)));
                }
                doc.Close();
            }
            return file;
        }
    }

    /// <summary>
    /// A test of an import as a user runs it: a new database with the sample employee, and
    /// dralevia.ini beside the program pointing at it.
    /// </summary>
    public abstract class ImportTest : IDisposable
    {
        protected readonly string ConnectionString = TestDb.Create();

        protected ImportTest()
        {
            Ini.Write("[DB]\nConnectionString=" + ConnectionString + "\n");
        }

        /// <summary>Fills in the sample employee and the file, presses the button and gives the messages shown.</summary>
        protected List<string> Import(string button, string file, string password = TestPdf.Password, string empnm = "김철수")
        {
            return Dialogs.Run(() =>
            {
                using (var main = new MainForm())
                {
                    main["txtEmpno"] = "20240001";
                    main["txtEmpnm"] = empnm;
                    main["txtYear"] = "2024";
                    main["txtFile"] = file;
                    main["txtPassword"] = password;
                    main.Press(button);
                }
            });
        }

        public void Dispose()
        {
            Ini.Delete();
            FbConnection.ClearAllPools();
            FbConnection.DropDatabase(ConnectionString);
        }
    }
}
