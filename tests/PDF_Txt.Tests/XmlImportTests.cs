/*
 * Tests for the XML import from start to end. Each test builds a statement from form snippets,
 * embeds it in an encrypted PDF, presses btnXml and reads the stored rows back. Most tests check
 * the deduction limits and classes through the amounts they expect. 본인, 어머니 and 아들 open a person's
 * element, and the caller must close each one with </man>.
 */
using System.IO;
using Xunit;

namespace PDF_Txt.Tests
{
    public class XmlImportTests : ImportTest
    {
        private const string 본인 = "<man name=\"김철수\" resid=\"8503151234567\">";
        private const string 어머니 = "<man name=\"박순자\" resid=\"5501012345678\">";
        private const string 아들 = "<man name=\"김민준\" resid=\"1506203456789\">";

        /// <summary>
        /// Wraps the forms in a single yesone root with a UTF-8 declaration.
        /// </summary>
        private static string Statement(params string[] forms)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><yesone>" + string.Join("", forms) + "</yesone>";
        }

        /// <summary>
        /// A pension form for 본인 with one account; the account number is built from trade_nm, so
        /// two calls with different names give two accounts.
        /// </summary>
        private static string Pension(string form_cd, string trade_nm, string pay, string isa)
        {
            return "<form form_cd=\"" + form_cd + "\">" + 본인 + "<data dat_cd=\"G0001\" trade_nm=\"" + trade_nm + "\" acc_no=\"" + trade_nm + "-1\"><com_cd>405</com_cd>"
                + "<ddct_bs_ass_amt>" + pay + "</ddct_bs_ass_amt><isa_ddct_bs_ass_amt>" + isa + "</isa_ddct_bs_ass_amt></data></man></form>";
        }

        /// <summary>
        /// A savings row whose account number joins the type and the amount, so rows within one
        /// form stay distinct.
        /// </summary>
        private static string Saving(string saving_gubn, string sum)
        {
            return "<data dat_cd=\"G0001\" trade_nm=\"국민은행\" acc_no=\"J-" + saving_gubn + sum + "\"><saving_gubn>" + saving_gubn + "</saving_gubn><com_cd>306</com_cd>"
                + "<reg_dt>20200101</reg_dt><sum>" + sum + "</sum></data>";
        }

        /// <summary>
        /// A fund row whose securities number comes from its amount, so each call gives its own
        /// row.
        /// </summary>
        private static string Fund(string sum)
        {
            return "<data dat_cd=\"G0001\" trade_nm=\"미래에셋증권\" secu_no=\"N-" + sum + "\"><reg_dt>20230101</reg_dt><ctr_term_mm_cnt>60</ctr_term_mm_cnt>"
                + "<com_cd>501</com_cd><sum>" + sum + "</sum></data>";
        }

        /// <summary>
        /// Reads one family column for the sample employee in 2024, and 0 when there is no row.
        /// </summary>
        private static decimal Family(string column, string name)
        {
            return TestDb.Amount("select " + column + " from ENDDETAILFAMILY where empno = '20240001' and f_date = '2024' and f_name = @p0", name);
        }

        /// <summary>
        /// Pension sums AMOUNT1 over all rows of one type, while Credit sums AMOUNT2; both read
        /// rows dated 2024-12-31.
        /// </summary>
        private static decimal Pension(string dt_type)
        {
            return TestDb.Amount("select sum(AMOUNT1) from ENDETC where empno = '20240001' and PROYEAR = '2024-12-31' and DT_TYPE = @p0", dt_type);
        }

        private static decimal Credit(string dt_type)
        {
            return TestDb.Amount("select sum(AMOUNT2) from ENDETC where empno = '20240001' and PROYEAR = '2024-12-31' and DT_TYPE = @p0", dt_type);
        }

        [Fact]
        public void Xml_import_writes_the_statement_into_the_database()
        {
            // One statement touches insurance, medical costs, two pension forms, the O101M rows, a
            // rent contract and a donation.
            string pdf = TestPdf.WithXml(Statement(
                "<form form_cd=\"A102Y\">" + 아들 + "<data dat_cd=\"G0001\"><insu1_nm>김민준</insu1_nm><sum>300000</sum></data></man></form>",
                "<form form_cd=\"B101Y\">" + 아들 + "<data dat_cd=\"G0023\"><sum>800000</sum></data></man></form>",
                "<form form_cd=\"D101Y\">" + 본인 + "<data dat_cd=\"G0001\" trade_nm=\"교보생명보험\" acc_no=\"77-1\"><com_cd>402</com_cd><sum>1000000</sum></data></man></form>",
                Pension("E103Y", "삼성생명보험", "4000000", "0"),
                "<form form_cd=\"O101M\">" + 본인 + "<data dat_cd=\"G0029\"><sum>1000000</sum></data><data dat_cd=\"G0029\"><sum>500000</sum></data></man></form>",
                "<form form_cd=\"J501Y\">" + 본인 + "<data dat_cd=\"G0041\" lsor_no=\"6001011234567\" lsor_nm=\"최집주\"><start_dt>20240101</start_dt><end_dt>20241231</end_dt>"
                    + "<adr>서울시 중구</adr><area>59.9</area><typeCd>11</typeCd><sum>6000000</sum></data></man></form>",
                "<form form_cd=\"L102Y\">" + 본인 + "<data donation_cd=\"10\" trade_nm=\"St. Mary's\" busnid=\"1234567890\"><sum>100000</sum>"
                    + "<sbdy_apln_sum>100000</sbdy_apln_sum><conb_sum>0</conb_sum></data></man></form>"));

            var messages = Import("btnXml", pdf);

            Assert.Equal(new[] { "저장되었습니다." }, messages);
            Assert.Equal(300000m, Family("F_BOHUM", "김민준"));
            Assert.Equal(800000m, Family("F_HOSPITAL", "김민준"));
            // The D101Y payment of 1,000,000 is stored as 400,000 of type 21, and the E103Y
            // payment of 4,000,000 as 600,000 (15%) of type 22.
            Assert.Equal(400000m, Credit("21"));
            Assert.Equal(600000m, Credit("22"));
            // HOSP is the sum of the two O101M rows: 1,000,000 + 500,000 = 1,500,000.
            Assert.Equal(1500000m, TestDb.Amount("select HOSP from ENDMAST where empno = '20240001' and PRODDATE = '2024'"));
            Assert.Equal(6000000m, TestDb.Amount("select AMOUNT1 from ENDETC2 where empno = '20240001' and PROYEAR = '2024' and NAME = '최집주' and FROMDATE = '2024-01-01'"));
            // Passed as a parameter, so the apostrophe in the donee's name is matched as stored.
            Assert.Equal(100000m, TestDb.Amount("select GIBUAMT from ENDGIBU where empno = '20240001' and GIBUNM = @p0", "St. Mary's"));
            Assert.Contains("YEAR=2024", File.ReadAllText(Ini.Path));
        }

        [Fact]
        public void Xml_import_with_a_wrong_password_or_an_empty_field_changes_nothing_and_says_so()
        {
            // A known value set first, so any write by either attempt below would change it.
            TestDb.Execute("update ENDMAST set HOSP = 123 where empno = '20240001'");
            string pdf = TestPdf.WithXml(Statement("<form form_cd=\"O101M\">" + 본인 + "<data dat_cd=\"G0029\"><sum>1000</sum></data></man></form>"));

            var messages = Import("btnXml", pdf, "wrong");
            // The second attempt uses the right password but an empty name, so it stops at the
            // check in 입력확인.
            messages.AddRange(Import("btnXml", pdf, TestPdf.Password, ""));

            Assert.Equal(2, messages.Count);
            Assert.Contains("비밀번호", messages[0]);
            Assert.Contains("성명", messages[1]);
            Assert.Equal(123m, TestDb.Amount("select HOSP from ENDMAST where empno = '20240001'"));
            // Neither attempt succeeded, so no YEAR key was written.
            Assert.DoesNotContain("YEAR", File.ReadAllText(Ini.Path));
        }

        [Fact]
        public void Pension_limits_are_6000000_alone_and_9000000_with_retirement_pensions_beyond_which_isa_takes_the_rest()
        {
            // 7,000,000 alone is capped at 6,000,000, and with an ISA part of 0 no type 71 amount
            // is stored.
            Import("btnXml", TestPdf.WithXml(Statement(Pension("E103Y", "삼성생명보험", "7000000", "0"))));
            Assert.Equal(6000000m, Pension("22"));
            Assert.Equal(0m, Pension("71"));

            // The retirement pension comes later in the document and still counts first.
            Import("btnXml", TestPdf.WithXml(Statement(Pension("E103Y", "삼성생명보험", "5000000", "2000000"), Pension("F103Y", "교보생명보험", "5000000", "0"))));
            // With 5,000,000 in retirement pensions, only 4,000,000 of pension savings fits under
            // the 9,000,000 limit, and type 71 gets 1,000,000. SAVEAMT's 750,000 is 15% of the
            // 5,000,000.
            Assert.Equal(5000000m, Pension("11"));
            Assert.Equal(4000000m, Pension("22"));
            Assert.Equal(1000000m, Pension("71"));
            Assert.Equal(750000m, TestDb.Amount("select SAVEAMT from ENDMAST where empno = '20240001' and PRODDATE = '2024'"));

            // Beside a small retirement pension, pension savings still stop at 6,000,000; the ISA part goes on in its own row.
            Import("btnXml", TestPdf.WithXml(Statement(Pension("E103Y", "삼성생명보험", "8000000", "500000"), Pension("F103Y", "교보생명보험", "1000000", "0"))));
            // The two pensions total 9,000,000 against that limit, yet pension savings still stop
            // at 6,000,000, and the 500,000 ISA part is stored as type 71.
            Assert.Equal(6000000m, Pension("22"));
            Assert.Equal(500000m, Pension("71"));
        }

        [Fact]
        public void Savings_past_their_limits_get_no_deduction_and_the_rows_after_them_still_count()
        {
            // Funds of 5,000,000, 3,000,000 and 1,000,000 in one form, and three savings rows of
            // two saving_gubn types in another.
            Import("btnXml", TestPdf.WithXml(Statement(
                "<form form_cd=\"N102Y\">" + 본인 + Fund("5000000") + Fund("3000000") + Fund("1000000") + "</man></form>",
                "<form form_cd=\"J301Y\">" + 본인 + Saving("1", "1500000") + Saving("1", "500000") + Saving("4", "1000000") + "</man></form>")));

            // These are totals over all rows of each type, so a row that gets nothing still leaves
            // the later rows counted.
            Assert.Equal(2400000m, Credit("51"));
            Assert.Equal(400000m, Credit("34"));
            Assert.Equal(1000000m, TestDb.Amount("select ETC23 from ENDMAST where empno = '20240001' and PRODDATE = '2024'"));

            // Above a salary of 70,000,000 청약저축 gets no deduction.
            TestDb.Execute("insert into salsum (EMPNO, GIGUBYM, GUAAMT) values ('20240001', '202409', 40000000)");
            Import("btnXml", TestPdf.WithXml(Statement("<form form_cd=\"J301Y\">" + 본인 + Saving("4", "1000000") + Saving("1", "500000") + "</man></form>")));
            // The type 31 row is still written, but with a zero amount.
            Assert.Equal(1m, TestDb.Amount("select count(*) from ENDETC where DT_TYPE = '31'"));
            Assert.Equal(0m, Credit("31"));
        }

        [Fact]
        public void Pension_credit_is_15_percent_up_to_a_salary_of_55000000_and_12_percent_above()
        {
            // A salary row in salsum changes the rate used for the pension credit.
            TestDb.Execute("insert into salsum (EMPNO, GIGUBYM, GUAAMT) values ('20240001', '202409', 10000000)");

            Import("btnXml", TestPdf.WithXml(Statement(Pension("E103Y", "삼성생명보험", "4000000", "0"))));

            // 480,000 is 12% of 4,000,000, against 600,000 at 15% when there is no salsum row, as
            // in the first test.
            Assert.Equal(480000m, Credit("22"));
        }

        [Fact]
        public void Education_classes_follow_the_school_the_special_education_and_the_employee()
        {
            // 아들 has two rows of different edu_cl, 어머니 a row with edu_tp H, and 본인 a G0006 row.
            Import("btnXml", TestPdf.WithXml(Statement("<form form_cd=\"C102Y\">"
                + 아들 + "<data dat_cd=\"G0004\" edu_tp=\"2\" edu_cl=\"A\"><sum>5000000</sum></data><data dat_cd=\"G0004\" edu_tp=\"2\" edu_cl=\"B\"><sum>450000</sum></data></man>"
                + 어머니 + "<data dat_cd=\"G0004\" edu_tp=\"H\" edu_cl=\"A\"><sum>700000</sum></data></man>"
                + 본인 + "<data dat_cd=\"G0006\" edu_tp=\"2\" edu_cl=\"A\"><sum>2000000</sum></data></man></form>")));

            // The 아들 rows add up to 5,300,000 and not to their plain sum of 5,450,000. The 어머니
            // amount goes to ETC1803 and not to F_EDU, and 본인 gets class "1".
            Assert.Equal("3", TestDb.Value("select F_EDUGBN from ENDDETAILFAMILY where f_name = '김민준'"));
            Assert.Equal(5300000m, Family("F_EDU", "김민준"));
            Assert.Equal(700000m, Family("ETC1803", "박순자"));
            Assert.Equal(0m, Family("F_EDU", "박순자"));
            Assert.Equal("1", TestDb.Value("select F_EDUGBN from ENDDETAILFAMILY where f_name = '김철수'"));
            Assert.Equal(2000000m, Family("F_EDU", "김철수"));
        }

        [Fact]
        public void Prepaid_card_amounts_merge_into_the_debit_card_row()
        {
            // A sums template with the general amount at {0} and the trp amount at {1}.
            string sums = "<sum_data><gnrl_sum>{0}</gnrl_sum><tdmr_sum>0</tdmr_sum><trp_sum>{1}</trp_sum><isld_sum>0</isld_sum></sum_data>";
            Import("btnXml", TestPdf.WithXml(Statement(
                "<form form_cd=\"G313Y\">" + 본인 + string.Format(sums, 1000000, 100000) + "</man></form>",
                "<form form_cd=\"G413Y\">" + 본인 + string.Format(sums, 200000, 30000) + "</man>" + 아들 + string.Format(sums, 50000, 0) + "</man></form>")));

            // The G313Y and G413Y amounts of 본인 merge into one row: 1,000,000 + 200,000 =
            // 1,200,000 in F_JICCARD, and 100,000 + 30,000 = 130,000 in F_HAK. The 아들 amount stays
            // on its own row.
            Assert.Equal(1200000m, Family("F_JICCARD", "김철수"));
            Assert.Equal(130000m, Family("F_HAK", "김철수"));
            Assert.Equal(50000m, Family("F_JICCARD", "김민준"));
        }

        [Fact]
        public void Medical_costs_are_capped_and_classed_as_the_employee_65_and_over_disabled_or_other()
        {
            // 아들 is marked as disabled before the import, so his costs should be classed "3".
            TestDb.Execute("update ENDDETAILFAMILY set F_JANG = '1' where f_name = '김민준'");
            Import("btnXml", TestPdf.WithXml(Statement("<form form_cd=\"B101Y\">"
                + 본인 + "<data dat_cd=\"G0023\"><sum>100000</sum></data><data dat_cd=\"G0034\"><sum>2500000</sum></data><data dat_cd=\"G0026\"><sum>400000</sum></data><data dat_cd=\"G0026\"><sum>300000</sum></data></man>"
                + 어머니 + "<data dat_cd=\"G0023\"><sum>900000</sum></data></man>"
                + 아들 + "<data dat_cd=\"G0023\"><sum>600000</sum></data><data dat_cd=\"G0049\"><sum>700000</sum></data></man></form>")));

            string hosp = "select sum(HOSPAMT) from ENDHOSP where empno = '20240001' and ETC01 = @p0 and HOSPGBN = @p1";
            // For 본인 the 2,500,000 row is expected at 2,000,000 and the two G0026 rows of 700,000
            // together at 500,000, giving 2,600,000, which also appears in ETC1805.
            Assert.Equal(100000m + 2000000m + 500000m, TestDb.Amount(hosp, "김철수", "1"));
            Assert.Equal(2600000m, Family("ETC1805", "김철수"));
            // 어머니's 900,000 is classed "1".
            Assert.Equal(900000m, TestDb.Amount(hosp, "박순자", "1"));
            // The 아들 rows total 600,000 + 700,000 = 1,300,000 in class "3"; this amount is stored
            // in ETC1805, while F_HOSPITAL stays 0.
            Assert.Equal(1300000m, TestDb.Amount(hosp, "김민준", "3"));
            Assert.Equal(0m, Family("F_HOSPITAL", "김민준"));
            Assert.Equal(1300000m, Family("ETC1805", "김민준"));
        }
    }
}
