/*
 * Tests for the PDF text import, driven through the form, through pdfPaser directly, and through
 * CompanyCode's name lookup. Each statement page is built from one text per page, with a bracketed
 * block heading, the shared 이름표 header, a name and resident number line, then the block's own
 * lines.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace PDF_Txt.Tests
{
    /// <summary>
    /// Deriving from ImportTest gives each test a new database with the sample employee, plus an
    /// ini that points at it.
    /// </summary>
    public class PdfImportTests : ImportTest
    {
        /// <summary>
        /// The column header that follows every block heading; internal so PdfPaserTests builds
        /// pages the same way.
        /// </summary>
        internal const string 이름표 = "성 명 주 민 등 록 번 호\n";

        [Fact]
        public void Pdf_import_writes_the_statement_pages_into_the_database()
        {
            // Four pages, one per block, cover insurance and medical costs for a child, and a
            // donation and a pension for the employee.
            string pdf = TestPdf.WithPages(
                "[보장성 보험, 장애인전용보장성보험]\n" + 이름표 + "김민준 150620-3******\n보장성\n삼성생명보험 종신\n300,000",
                "[의료비]\n" + 이름표 + "김민준 150620-3******\n인별합계금액 800,000",
                "[기부금]\n" + 이름표 + "김철수 850315-1******\n사업자번호 상호 기부유형 기부금액\n123-45-67890 대한적십자사 법정기부금 500,000\n인별합계금액 500,000",
                "[연금저축]\n" + 이름표 + "김철수 850315-1******\n계좌번호 금융회사 납입금액\n삼성생명보험 연금저축\n2024 12 4,000,000\n123-456-789\n순납입금액 합계 4,000,000");

            var messages = Import("btnPdf", pdf);

            // Exactly one message, the success one, and no error message.
            Assert.Equal(new[] { "저장되었습니다." }, messages);
            Assert.Equal(300000m, TestDb.Amount("select F_BOHUM from ENDDETAILFAMILY where f_name = '김민준'"));
            Assert.Equal(800000m, TestDb.Amount("select F_HOSPITAL from ENDDETAILFAMILY where f_name = '김민준'"));
            Assert.Equal(500000m, TestDb.Amount("select ETC14 from ENDDETAILFAMILY where f_name = '김철수'"));
            // The donation row keeps the business number without hyphens and the name on its line;
            // this test only checks the code and amount stored with it.
            Assert.Equal(500000m, TestDb.Amount("select GIBUAMT from ENDGIBU where GIBUCORNO = '1234567890' and GIBUNM = '대한적십자사' and GIBUGBN = '10' and ETC02 = '김철수'"));
            // AMOUNT2 of 600,000 is 15% of the 4,000,000 paid, and NAME2 holds a company code
            // rather than the company name.
            Assert.Equal(600000m, TestDb.Amount("select AMOUNT2 from ENDETC where DT_TYPE = '22' and NAME1 = '삼성생명보험' and NAME2 = '405' and AMOUNT1 = 4000000 and ACOUNT_NO = '123-456-789'"));
            // The ini is checked only for the year written after a successful save.
            Assert.Contains("YEAR=2024", File.ReadAllText(Ini.Path));
        }

        [Fact]
        public void Pdf_import_with_a_wrong_password_says_so()
        {
            string pdf = TestPdf.WithPages("[의료비]\n" + 이름표 + "김민준 150620-3******\n인별합계금액 800,000");

            // The wrong password fails when the document is opened, before any parsing.
            var messages = Import("btnPdf", pdf, "wrong");

            // A single message about the password, and no success message.
            Assert.Contains("비밀번호", Assert.Single(messages));
            Assert.Equal(0m, TestDb.Amount("select F_HOSPITAL from ENDDETAILFAMILY where f_name = '김민준'"));
        }

        [Fact]
        public void Pdf_import_saves_nothing_and_says_so_when_a_card_block_cannot_be_read()
        {
            // One loop iteration per card block heading, all on the same database; the medical
            // page comes first, so a nonzero amount would show a write made before the failure.
            foreach (string block in new[] { "[신용카드]", "[직불카드등]", "[현금영수증]" })
            {
                string pdf = TestPdf.WithPages("[의료비]\n" + 이름표 + "김민준 150620-3******\n인별합계금액 800,000",
                    block + "\n" + 이름표 + "김철수 850315-1******\n구분 금액\n일반 1,000,000 원");

                var messages = Import("btnPdf", pdf);

                // The last message comes from the catch in 가져오기.
                Assert.Contains("오류", messages.Last());
                Assert.DoesNotContain("저장되었습니다.", messages);
                Assert.Equal(0m, TestDb.Amount("select F_HOSPITAL from ENDDETAILFAMILY where f_name = '김민준'"));
            }
        }
    }

    /// <summary>
    /// Runs pdfPaser without a database or a form and checks the tables Execution fills.
    /// </summary>
    public class PdfPaserTests
    {
        private const string 이름표 = PdfImportTests.이름표;

        private static pdfPaser Parse(params string[] pages)
        {
            pdfPaser pp = new pdfPaser(pages, "20240001", "김철수", "2024");
            pp.Execution();
            return pp;
        }

        [Fact]
        public void Insurance_lines_are_summed_per_name_across_blocks()
        {
            // On the child's rows, 300,000 + 100,000 + 50,000 = 450,000 go to F_BOHUM, while the
            // disability line's 200,000 goes to J_BOHUM; numbers after an amount on its line, as
            // in "100,000 1 2 3 4", are not added. Rows follow the order in which names first
            // appear.
            pdfPaser pp = Parse(
                "[보장성 보험, 장애인전용보장성보험]\n" + 이름표 + "김민준 150620-3******\n보장성\n삼성생명보험 종신\n300,000\n보장성\n교보생명보험 실손\n100,000 1 2 3 4",
                "[보장성 보험, 장애인전용보장성보험]\n" + 이름표 + "김민준 150620-3******\n장애인보장성\n-\n-\n200,000 1\n보장성\n-\n50,000",
                "[보장성 보험, 장애인전용보장성보험]\n" + 이름표 + "박순자 550101-2******\n보장성\n-\n70,000");

            Assert.Equal(2, pp.dt1.Rows.Count);
            Assert.Equal("김민준", pp.dt1.Rows[0]["f_name"]);
            Assert.Equal(450000m, pp.dt1.Rows[0]["F_BOHUM"]);
            Assert.Equal(200000m, pp.dt1.Rows[0]["J_BOHUM"]);
            Assert.Equal(70000m, pp.dt1.Rows[1]["F_BOHUM"]);
        }

        [Fact]
        public void Education_class_comes_from_the_school_and_uniforms_count_up_to_500000()
        {
            // The child's school gives class "1" and adds the 600,000 uniform line capped at
            // 500,000, so 1,000,000 + 500,000 = 1,500,000. The university gives "2", and the
            // lifelong education line gives "0".
            pdfPaser pp = Parse(
                "[교육비]\n" + 이름표 + "김민준 150620-3******\n교육비종류\n초등학교 수업료\n인별합계금액 1,000,000",
                "[교육비]\n" + 이름표 + "김철수 850315-1******\n교육비종류\n한국대학교 등록금\n인별합계금액 3,000,000",
                "[교육비]\n" + 이름표 + "박순자 550101-2******\n교육비종류\n평생교육원\n인별합계금액 200,000",
                "[교복구입비]\n" + 이름표 + "김민준 150620-3******\n인별합계금액 600,000");

            Assert.Equal(new object[] { "김민준", "1", 1500000m }, pp.dt3.Rows[0].ItemArray);
            Assert.Equal(new object[] { "김철수", "2", 3000000m }, pp.dt3.Rows[1].ItemArray);
            Assert.Equal(new object[] { "박순자", "0", 200000m }, pp.dt3.Rows[2].ItemArray);
        }
    }

    public class CompanyCodeTests
    {
        [Fact]
        public void GetCompanyCode_finds_listed_alias_and_full_width_names()
        {
            CompanyCode cc = new CompanyCode();
            // Names with outer spaces, full-width letters, ideographic spaces and legal suffixes,
            // with their expected codes in the same order.
            string[] names = { " 삼성생명보험 ", "새마을금고중앙회", "하나금융투자(주)", "ＤＢ생명보험", "NH　농협생명보험", "농협생명보험　주식회사", "농협은행", "하나은행" };
            string[] codes = null;

            // Dialogs.Run collects any message box, so an empty list means every name was found
            // without a warning.
            var messages = Dialogs.Run(() => codes = names.Select(cc.GetCompanyCode).ToArray());

            Assert.Empty(messages);
            Assert.Equal(new[] { "405", "110", "512", "412", "431", "431", "190", "305" }, codes);
        }

        [Fact]
        public void GetCompanyCode_gives_empty_and_says_so_for_an_unknown_name()
        {
            string code = null;

            // An unknown name gives an empty string and exactly one warning that quotes the name.
            var messages = Dialogs.Run(() => code = new CompanyCode().GetCompanyCode("없는보험"));

            Assert.Equal("", code);
            Assert.Contains("없는보험는 등록되지 않은 상호", Assert.Single(messages));
        }
    }
}
