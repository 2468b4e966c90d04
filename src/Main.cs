/*
 * A form that takes an employee number, name, year, statement PDF and password, and stores the
 * statement's deductions in the database. On load it reads the connection string into
 * GlobalVariable.dbConnctionString and the last used year from dralevia.ini through IniLoad. Both
 * import buttons go through 가져오기, which checks the fields, runs one job and, only when the job
 * returns true, writes the year back to the ini. The XML job pulls the XML embedded in the PDF and
 * hands XmlPaser's tables to SqlQuery. The PDF job extracts each page's text with PdfPig and hands
 * pdfPaser's tables to fewer SqlQuery sections.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using UglyToad.PdfPig.Exceptions;

namespace PDF_Txt
{
    public partial class Main : Form
    {
        public Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DB 연결 정보와 마지막 귀속연도를 dralevia.ini에서 읽는다.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            // IniRead leaves its answer in strResult, and "error" means the file, section or key
            // was not found.
            IniLoad ini = new IniLoad();

            ini.IniRead("DB", "ConnectionString");
            // On a missing key the global is left as it was, so the form still opens and later
            // database calls use whatever value it already held.
            if (ini.strResult == "error")
                MessageBox.Show("dralevia.ini에 DB 연결 정보(ConnectionString)가 없습니다.");
            else
                GlobalVariable.dbConnctionString = ini.strResult;

            // The same IniLoad is reused, so strResult now holds the year read and each check must
            // directly follow its read.
            ini.IniRead("PDF_Txt", "YEAR");
            if (ini.strResult != "error")
                txtYear.Text = ini.strResult;
        }

        /// <summary>
        /// 사번, 성명, 귀속연도, PDF 파일 중 빈 칸이 있으면 알리고 false.
        /// </summary>
        private bool 입력확인()
        {
            // Only the first empty field is reported, in this order, and a field of spaces counts
            // as empty. The password is not checked, so an empty one is passed on.
            if (txtEmpno.Text.Trim() == "")
                MessageBox.Show("사번을 입력하세요.");
            else if (txtEmpnm.Text.Trim() == "")
                MessageBox.Show("성명을 입력하세요.");
            else if (txtYear.Text.Trim() == "")
                MessageBox.Show("귀속연도를 입력하세요.");
            else if (txtFile.Text.Trim() == "")
                MessageBox.Show("PDF 파일을 선택하세요.");
            else
                return true;

            // Reached only after one of the messages above was shown.
            return false;
        }

        /// <summary>
        /// 빈 칸이 없으면 job을 실행하고, job이 저장을 마치면(true) 귀속연도를 dralevia.ini에 남기고 알린다.
        /// </summary>
        private void 가져오기(Func<string, string, string, bool> job)
        {
            // On a failed check no job runs and the ini is not touched.
            if (!입력확인())
                return;

            // Trimmed once so the job and the ini get the same year.
            string year = txtYear.Text.Trim();

            try
            {
                // A job returns false after showing its own message, so then neither the ini nor
                // the success message is touched. Any exception from the job ends in the catch
                // below, which also skips the ini write.
                if (job(txtEmpno.Text.Trim(), txtEmpnm.Text.Trim(), year))
                {
                    new IniLoad().IniWrite("PDF_Txt", "YEAR", year);
                    MessageBox.Show("저장되었습니다.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("가져오는 중 오류가 발생했습니다.\r\n" + ex.Message);
            }
        }

        private void btnXml_Click(object sender, EventArgs e)
        {
            // Each button passes its job as a method group, so both share the checks, the year
            // write and the error handling.
            가져오기(XML가져오기);
        }

        private void btnPdf_Click(object sender, EventArgs e)
        {
            가져오기(PDF가져오기);
        }

        /// <summary>
        /// PDF 안의 국세청 XML을 읽어 공제 항목별로 저장한다.
        /// </summary>
        private bool XML가져오기(string empno, string empnm, string year)
        {
            // The first call only asks for the size of the embedded XML; zero or less is treated
            // as an unreadable file or a wrong password.
            int size = EXPFile.NTS_GetFileSize(txtFile.Text, txtPassword.Text, "XML", 0);
            if (size <= 0)
            {
                MessageBox.Show("PDF에서 XML을 읽을 수 없습니다. 파일과 비밀번호를 확인하세요.");
                return false;
            }

            // The buffer is sized from the first call and filled by the second, with the same file
            // and password.
            byte[] buffer = new byte[size];
            EXPFile.NTS_GetFileBuf(txtFile.Text, txtPassword.Text, "XML", buffer, 0);
            string xml = Encoding.UTF8.GetString(buffer);

            // SqlQuery is created before parsing because XmlPaser takes its familyDt, and sqlInit
            // below only runs once parsing has succeeded.
            SqlQuery sq = new SqlQuery(empno, year, 0);
            XmlPaser xp = new XmlPaser(xml, empnm, sq.familyDt);
            // A failed parse returns before sqlInit, so nothing is written.
            if (!xp.startXmlParser())
                return false;

            sq.sqlInit(empno, year);
            sq.인적공제_초기화(empno, year, xp.소득기준초과부양가족);
            sq.장애인증명서_장애인반영(empno, year, xp.장애인대상가족);
            sq.보험료(empno, year, xp.보험료);
            sq.보험료_상세(empno, year, xp.보험료_상세);
            sq.의료비(empno, empnm, year, xp.의료비);
            sq.교육비(empno, year, xp.교육비);
            sq.교육비_상세(empno, year, xp.교육비_상세);
            sq.신용카드(empno, empnm, year, xp.신용카드);
            sq.신용카드_상세(empno, year, xp.신용카드_상세);
            sq.개인연금저축(empno, year, xp.연금저축);
            // The same 연금저축 table feeds both 개인연금저축 and 연금저축.
            sq.연금저축(empno, year, xp.연금저축);
            sq.퇴직연금저축(empno, year, xp.퇴직연금);
            sq.기부금(empno, empnm, year, xp.기부금);
            sq.장기집합(empno, year, xp.장기집합투자증권저축);
            sq.주택임차차입금(empno, year, xp.주택임차차입금);
            sq.장기주택저당차입금(empno, year, xp.장기주택저당차입금);
            sq.주택마련저축(empno, year, xp.주택마련저축);
            sq.벤처기업투자신탁(empno, year, xp.벤처기업투자);
            sq.건강보험(empno, year, xp.건강보험료);
            sq.국민연금(empno, year, xp.국민연금);
            sq.월세(empno, year, xp.월세);
            // The results of the section calls are not checked, so any run that gets here counts
            // as saved.
            return true;
        }

        /// <summary>
        /// PDF의 쪽별 글자를 읽어 공제 항목별로 저장한다.
        /// </summary>
        private bool PDF가져오기(string empno, string empnm, string year)
        {
            // ToArray reads every page while the document is still open; without it extraction
            // would run lazily after the using block disposed the document.
            string[] pages;
            try
            {
                using (PdfDocument pdf = PdfDocument.Open(txtFile.Text, new ParsingOptions { Password = txtPassword.Text }))
                    pages = pdf.GetPages().Select(page => ContentOrderTextExtractor.GetText(page)).ToArray();
            }
            catch (PdfDocumentEncryptedException)
            {
                // Only the encrypted-document exception is handled here; any other failure, in
                // opening or in pdfPaser, reaches the message in 가져오기.
                MessageBox.Show("PDF를 열 수 없습니다. 비밀번호를 확인하세요.");
                return false;
            }

            // Execution runs to the end before SqlQuery is even created, so an exception while
            // parsing leaves the database unchanged.
            pdfPaser pp = new pdfPaser(pages, empno, empnm, year);
            pp.Execution();

            SqlQuery sq = new SqlQuery(empno, year, 0);
            sq.sqlInit(empno, year);
            sq.보험료(empno, year, pp.dt1);
            sq.의료비(empno, empnm, year, pp.dt2);
            sq.교육비(empno, year, pp.dt3);
            sq.신용카드(empno, empnm, year, pp.dt4);
            sq.개인연금저축(empno, year, pp.dt5);
            // As in the XML job, dt5 feeds both pension sections.
            sq.연금저축(empno, year, pp.dt5);
            sq.기부금(empno, empnm, year, pp.dt6);
            sq.장기주택저당차입금(empno, year, pp.dt7);
            sq.퇴직연금저축(empno, year, pp.dt8);
            sq.장기집합(empno, year, pp.dt9);
            sq.주택임차차입금(empno, year, pp.dt10);
            sq.주택마련저축(empno, year, pp.dt11);
            return true;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // The path changes only when the dialog returns OK, so a cancel keeps the typed path.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtFile.Text = openFileDialog1.FileName;
        }
    }
}
