/*
 * Sorts an array of extracted statement text into sections by bracketed Korean headings, then
 * parses each section by fixed line positions into the public DataTables dt1 to dt11. The
 * constructor only stores the text and the employee name. Execution runs GroupIndexing, which
 * joins each element carrying a heading into one ♧-separated string per section and passes each
 * non-empty string to its parser. Each parser splits its string back into blocks and
 * newline-separated lines, takes a name from the line after a name header, and reads amounts at
 * offsets below anchor lines. dt3, dt4 and dt5 are shared by several parsers, so GroupIndexing's
 * call order decides which parser creates their columns.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;
using System.Windows.Forms;

namespace PDF_Txt
{
    /// <summary>
    /// pdf 파싱, 데이터 분류
    /// </summary>
    public class pdfPaser
    {
        /// <summary>
        /// Input text, one string per element. GroupIndexing checks each element on its own for a
        /// section heading, so a heading and the lines it introduces must sit in the same element.
        /// A null array or a null element throws inside GroupIndexing's try block.
        /// </summary>
        private string[] pdfTxt = null;
        private string Empno = "";
        /// <summary>
        /// Compared by exact string equality with the name parsed from each card, debit-card and
        /// cash-receipt block. Only a block whose name equals this value, and whose line three
        /// below the header starts with 일반, fills amt1, amt2, amt11, amt12, amt21 and amt22 from
        /// the text; every other row gets zero in those columns.
        /// </summary>
        private string Empnm = "";
        private string Fdate = "";
        private DBquery db = new DBquery();
        /// <summary>
        /// Matches a single ASCII digit. The parsers apply it to one-character substrings, so
        /// IsMatch on Substring(0, 1) means "the line starts with a digit". Substring throws on an
        /// empty line, so every line tested this way must be non-empty.
        /// </summary>
        private Regex reg1 = new Regex("[0-9]");

        /// <summary>
        /// Insurance totals, one row per name: F_BOHUM is summed from 보장성 lines and J_BOHUM from
        /// 장애인보장 lines. Like every table here, it has no columns until its parser runs, so a caller
        /// reading it after text with no insurance heading sees an empty, column-less table.
        /// </summary>
        public DataTable dt1 = new DataTable();
        /// <summary>
        /// Medical totals: one row per 인별합계금액 line, holding the name, the resident number without
        /// dashes and F_HOSPITAL. F_HOSPITAL2 to F_HOSPITAL5 only receive their default of zero
        /// here.
        /// </summary>
        public DataTable dt2 = new DataTable();
        /// <summary>
        /// Education rows with name, gbn class and F_EDU. The education parser adds one row per
        /// total line. The uniform parser adds to the first existing row for the same name, or
        /// appends a row with gbn "1".
        /// </summary>
        public DataTable dt3 = new DataTable();
        /// <summary>
        /// Card usage rows from three parsers, told apart by useType (신용카드, 직불카드, 현금영수증). There is
        /// one row per name header, never merged, and each row has twelve amount columns.
        /// </summary>
        public DataTable dt4 = new DataTable();
        /// <summary>
        /// Pension savings rows from two parsers, told apart by gbn "22" with gbnname 연금저축, or gbn
        /// "21" with 개인연금저축. There is one row per account entry.
        /// </summary>
        public DataTable dt5 = new DataTable();
        /// <summary>
        /// Donation rows: business number without dashes, company, kind and amount. gbn is set only
        /// for five known kinds.
        /// </summary>
        public DataTable dt6 = new DataTable();
        /// <summary>
        /// Long-term housing loan rows: name, a four-digit startdate, between, the total in amt,
        /// and the four values amt1 to amt4.
        /// </summary>
        public DataTable dt7 = new DataTable();
        /// <summary>
        /// Retirement pension rows with gbn "11", company, companycode, account and YgjAmt, one per
        /// entry between 계좌번호 and 순납입금액 합계.
        /// </summary>
        public DataTable dt8 = new DataTable();
        /// <summary>
        /// Long-term fund savings rows with gbn "51", company, companycode, account and YgjAmt, one
        /// per entry.
        /// </summary>
        public DataTable dt9 = new DataTable();
        /// <summary>
        /// Housing rent loan rows: company, companycode, account and YgjAmt, one per lender line.
        /// </summary>
        public DataTable dt10 = new DataTable();
        /// <summary>
        /// Housing savings rows. gbn comes from the account type ("31", "32" or "34"), and
        /// startdate is the first four characters of the fourth token.
        /// </summary>
        public DataTable dt11 = new DataTable();
        public DataTable dt12 = new DataTable();
        public DataTable dt13 = new DataTable();

        /// <summary>
        /// Used by the pension, fund, rent-loan and housing-savings parsers. Each passes it the
        /// company text it read and stores the returned value in companycode.
        /// </summary>
        CompanyCode cCode = new CompanyCode();

        /// <summary>
        /// Only stores the inputs; nothing is parsed and no table gets columns until Execution is
        /// called. empnm must match names exactly as they appear in the card blocks for the self
        /// branch to be taken.
        /// </summary>
        public pdfPaser(string[] pdf, string empno, string empnm, string fdate)
        {
            this.pdfTxt = pdf;
            this.Empno = empno;
            this.Empnm = empnm;
            this.Fdate = fdate;
        }


        /// <summary>
        /// 실행
        /// </summary>
        public void Execution()
        {
            // Call once per instance. Most parsers add their columns without checking, so a second
            // call throws DuplicateNameException when the text has such a section. When only the
            // checking parsers' sections are present, a second call instead appends the same rows
            // again.
            GroupIndexing();
        }

        /// <summary>
        /// 데이터 분류
        /// </summary>
        private void GroupIndexing()
        {
            //임시 저장
            string 보험표 = "";
            // One accumulator per section. GroupIndexing appends each matching element plus a ♧
            // separator, so an empty string here means that section's parser is never called.
            string 의료비표 = "";
            string 교육비표 = "";
            string 신용카드표 = "";
            string 직불카드표 = "";
            string 현금영수증표 = "";
            string 연금저축표 = "";
            string 퇴직연금표 = "";
            string 기부금표 = "";
            string 장기주택차입금표 = "";
            string 저축표 = "";
            string 개인연금저축표 = "";
            string 주택차입금표 = "";
            string 교복표 = "";
            string 주택마련표 = "";

            // The headings are tested in a fixed else-if order and the first one found wins. An
            // element containing two headings is filed only under the earlier one, and elements
            // with no heading are dropped.
            try
            {
                //인덱싱작업.
                for (int i = 0; i < pdfTxt.Length; i++)
                {
                    //보험
                    if (pdfTxt[i].Contains("[보장성 보험, 장애인전용보장성보험]"))
                    {
                        // With two insurance elements A and B, this string becomes "A♧B♧". The
                        // trailing separator yields an empty last block when a parser splits it,
                        // and that block adds nothing because it holds no name header or anchor
                        // line.
                        보험표 = 보험표 + pdfTxt[i] + "♧";
                    }
                    //의료비
                    else if (pdfTxt[i].Contains("[의료비]"))
                    {
                        의료비표 = 의료비표 + pdfTxt[i] + "♧";
                    }
                    //교육비
                    else if (pdfTxt[i].Contains("[교육비]"))
                    {
                        교육비표 = 교육비표 + pdfTxt[i] + "♧";
                    }
                    // 신용카드등
                    else if (pdfTxt[i].Contains("[신용카드]"))
                    {
                        신용카드표 = 신용카드표 + pdfTxt[i] + "♧";
                    }
                    // 직불카드등
                    else if (pdfTxt[i].Contains("[직불카드등]"))
                    {
                        직불카드표 = 직불카드표 + pdfTxt[i] + "♧";
                    }
                    // 현금영수증
                    else if (pdfTxt[i].Contains("[현금영수증]"))
                    {
                        현금영수증표 = 현금영수증표 + pdfTxt[i] + "♧";
                    }
                    // 연금저축
                    else if (pdfTxt[i].Contains("[연금저축]"))
                    {
                        연금저축표 = 연금저축표 + pdfTxt[i] + "♧";
                    }
                    // 퇴직연금저축
                    else if (pdfTxt[i].Contains("[퇴직연금]"))
                    {
                        퇴직연금표 = 퇴직연금표 + pdfTxt[i] + "♧";
                    }
                    // 기부금
                    else if (pdfTxt[i].Contains("[기부금]"))
                    {
                        기부금표 = 기부금표 + pdfTxt[i] + "♧";
                    }
                    // 장기주택
                    else if (pdfTxt[i].Contains("[장기주택저당차입금 이자상환액]"))
                    {
                        장기주택차입금표 = 장기주택차입금표 + pdfTxt[i] + "♧";
                    }
                    // 장기집합투자증권 저축
                    else if (pdfTxt[i].Contains("[장기집합투자증권저축]"))
                    {
                        저축표 = 저축표 + pdfTxt[i] + "♧";
                    }
                    // 개인연금저축
                    else if (pdfTxt[i].Contains("[개인연금저축]"))
                    {
                        개인연금저축표 = 개인연금저축표 + pdfTxt[i] + "♧";
                    }
                    // 주택차입금
                    else if (pdfTxt[i].Contains("[주택임차차입금 원리금상환액]"))
                    {
                        주택차입금표 = 주택차입금표 + pdfTxt[i] + "♧";
                    }
                    // 교복
                    else if (pdfTxt[i].Contains("[교복구입비]"))
                    {
                        교복표 = 교복표 + pdfTxt[i] + "♧";
                    }
                    // 주택마련저축
                    else if (pdfTxt[i].Contains("[주택마련저축]"))
                    {
                        주택마련표 = 주택마련표 + pdfTxt[i] + "♧";
                    }
                }

                //자료를 각자의 테이블로 분류한다
                //보험
                if (보험표.Length > 0)
                {
                    // The parsers run in this order, which matters for shared tables. The
                    // education, credit-card and pension parsers add columns to dt3, dt4 and dt5
                    // unconditionally, so they must run before the uniform, debit, cash-receipt
                    // and personal-pension parsers, which check first.
                    보험료분류(보험표);
                }
                //의료비
                if (의료비표.Length > 0)
                {
                    의료비분류(의료비표);
                }
                //교육비
                if (교육비표.Length > 0)
                {
                    교육비분류(교육비표);
                }
                //신용
                if (신용카드표.Length > 0)
                {
                    신용카드분류(신용카드표);
                }
                //직불
                if (직불카드표.Length > 0)
                {
                    // Adds to dt4 after the credit-card rows. It creates dt4's columns itself only
                    // when no credit-card section was found.
                    직불카드분류(직불카드표);
                }
                //현금
                if (현금영수증표.Length > 0)
                {
                    현금영수증분류(현금영수증표);
                }
                //연금저축
                if (연금저축표.Length > 0)
                {
                    연금저축분류(연금저축표);
                }
                //개인연금저축
                if (개인연금저축표.Length > 0)
                {
                    // Must follow 연금저축분류. That parser adds dt5's columns without checking, so
                    // running it second would throw DuplicateNameException.
                    개인연금저축분류(개인연금저축표);
                }
                //기부금
                if (기부금표.Length > 0)
                {
                    기부금분류(기부금표);
                }
                //장기 주택
                if (장기주택차입금표.Length > 0)
                {
                    장기주택저당차입금분류(장기주택차입금표);
                }
                //퇴직연금저축
                if (퇴직연금표.Length > 0)
                {
                    퇴직연금저축분류(퇴직연금표);
                }
                //장기집합투자증권
                if (저축표.Length > 0)
                {
                    장기집합투자증권저축분류(저축표);
                }
                // 주택차입금
                if (주택차입금표.Length > 0)
                {
                    주택임차차입금분류(주택차입금표);
                }
                // 교복
                if (교복표.Length > 0)
                {
                    // Runs after 교육비분류, so uniform costs can be added to education rows already in
                    // dt3 for the same name.
                    교복구입비분류(교복표);
                }
                // 주택마련저축
                if (주택마련표.Length > 0)
                {
                    주택마련저축분류(주택마련표);
                }
            }
            catch (Exception err)
            {
                // The error text is shown to the user, then rethrown with a bare throw, which
                // keeps the original stack trace. The tables keep whatever rows were added before
                // the failure.
                MessageBox.Show(err.Message);
                throw;
            }
        }

        /// <summary>
        /// 보험료 분류
        /// </summary>
        private void 보험료분류(string txt)
        {
            // name, bamt and jamt are reset for each ♧ block. Each block contributes its own sums,
            // which are then merged into dt1 by name.
            string name = "";
            double bamt = 0;
            double jamt = 0;

            // Columns are added without a check. The decimal columns later receive double values,
            // which the DataRow converts on assignment.
            dt1.Columns.Add("f_name", typeof(string));
            dt1.Columns.Add("F_BOHUM", typeof(decimal));
            dt1.Columns.Add("J_BOHUM", typeof(decimal));
            
            // 보장성보험, 장애인보장성보험 등 넣기로 함.
            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '보장성보험', '장애인보장성보험'
                    name = "";
                    bamt = 0;
                    jamt = 0;

                    // The header and amount lines are found by their text, and values are read at
                    // fixed offsets below them. An anchor too close to the block's end makes those
                    // reads throw IndexOutOfRangeException.
                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        //이름, 주민등록번호
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            // The name is the first space-separated token on the line right after
                            // the header. A later header in the same block overwrites it, so all
                            // amounts in a block are credited to the last name seen.
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        //보장성보험
                        if (arrRow[j].StartsWith("보장성"))
                        {
                            // The 보장성 amount is expected two lines below the label. Which token or
                            // line actually holds it depends on how the text wrapped, and the
                            // cases below test for that.
                            string[] bam = arrRow[j + 2].Split(' ');

                            // Five tokens, or four tokens starting with a digit, means the amount
                            // is the first token. For "1,200,000 0 0 0 0" that gives 1200000,
                            // which is added to bamt.
                            if (bam.Length == 5 || (bam.Length == 4 && reg1.IsMatch(bam[0].Substring(0, 1))))
                            {
                                bam[0] = bam[0].Trim().Replace(",", "");
                                bamt = bamt + double.Parse(bam[0]);
                            }
                            else if (bam.Length == 1 && reg1.IsMatch(bam[0].Substring(0, 1)) && !bam[0].Contains("("))
                            {
                                // A lone token that starts with a digit and has no parenthesis is
                                // taken as the amount by itself.
                                bam[0] = bam[0].Trim().Replace(",", "");
                                bamt = bamt + double.Parse(bam[0]);
                            }
                            else
                            {
                                string[] bam1;
                                // Otherwise the amount has moved further down. The line four below
                                // is used when it starts with a digit, has no '(' and its second
                                // character after comma removal is also a digit, as in "35,000"
                                // becoming "35000". Any other line uses the line five below. A
                                // digit-led line here must be at least two characters long.
                                if (reg1.IsMatch(arrRow[j + 4].Substring(0, 1)) && !arrRow[j + 4].Contains("(")
                                    && reg1.IsMatch(arrRow[j + 4].Replace(",", "").Substring(1, 1)))
                                {
                                    bam1 = arrRow[j + 4].Split(' ');
                                }
                                else
                                {
                                    bam1 = arrRow[j + 5].Split(' ');
                                }
                                // Commas are removed before double.Parse because amounts are
                                // printed with thousands separators. A token that is still not a
                                // number throws FormatException.
                                bam1[0] = bam1[0].Trim().Replace(",", "");
                                bamt = bamt + double.Parse(bam1[0]);
                            }
                        }
                        //장애인보장성보험일 경우.
                        else if (arrRow[j].StartsWith("장애인보장"))
                        {
                            // 장애인보장 amounts sit three lines below the label, taken as the first
                            // token when that line has several. When that line has a single token,
                            // the amount is taken from the line four below instead.
                            string[] jam = arrRow[j + 3].Split(' ');
                            if (jam.Length > 1)
                            {
                                jam[0] = jam[0].Trim().Replace(",", "");
                                jamt = jamt + double.Parse(jam[0]);
                            }
                            else
                            {
                                string[] jam2 = arrRow[j + 4].Split(' ');
                                jam2[0] = jam2[0].Trim().Replace(",", "");
                                jamt = jamt + double.Parse(jam2[0]);
                            }

                        }
                    }

                    // 이름이 있을 경우만 추가한다.
                    if (!string.IsNullOrEmpty(name))
                    {
                        // Merges with any existing row of the same name, so several blocks for one
                        // person yield one row. A block without a name header adds nothing, even
                        // if amounts were found.
                        bool rowNoHave = true;

                        //금액추가
                        for (int j = 0; j < dt1.Rows.Count; j++)
                        {
                            if (dt1.Rows[j]["f_name"].ToString().Equals(name))
                            {
                                // The stored decimal is read back through ToString and
                                // double.Parse before this block's sums are added.
                                dt1.Rows[j]["F_BOHUM"] = double.Parse(dt1.Rows[j]["F_BOHUM"].ToString()) + bamt;
                                dt1.Rows[j]["J_BOHUM"] = double.Parse(dt1.Rows[j]["J_BOHUM"].ToString()) + jamt;

                                rowNoHave = false;
                            }
                        }
                        if (rowNoHave)
                        {
                            //이전 이름이랑 다를 경우 하나 추가한다.
                            DataRow dr1 = dt1.NewRow();
                            dr1["f_name"] = name;
                            dr1["F_BOHUM"] = bamt;
                            dr1["J_BOHUM"] = jamt;
                            dt1.Rows.Add(dr1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 의료비 분류
        /// </summary>
        private void 의료비분류(string txt)
        {
            // jumin is not reset between blocks. A total line that comes before any name header in
            // a later block reuses the previous block's resident number, while name is empty.
            string name = "";
            string jumin = "";
            double amt = 0;

            dt2.Columns.Add("f_name", typeof(string));
            dt2.Columns.Add("f_jumin", typeof(string));
            dt2.Columns.Add("F_HOSPITAL", typeof(decimal));
            // DefaultValue makes each new row start with 0 in F_HOSPITAL2 to F_HOSPITAL5, which
            // this parser never sets.
            dt2.Columns.Add("F_HOSPITAL2", typeof(decimal)).DefaultValue = 0m;
            dt2.Columns.Add("F_HOSPITAL3", typeof(decimal)).DefaultValue = 0m;
            dt2.Columns.Add("F_HOSPITAL4", typeof(decimal)).DefaultValue = 0m;
            dt2.Columns.Add("F_HOSPITAL5", typeof(decimal)).DefaultValue = 0m;


            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '의료비'
                    name = "";
                    amt = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        //이름, 주민등록번호
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                            // The resident number is the second token with dashes removed. A name
                            // line with a single token throws IndexOutOfRangeException.
                            jumin = name1[1].Replace("-", "");
                        }
                        //총금액
                        if (arrRow[j].StartsWith("인별합계금액"))
                        {
                            // The total sits on the label line itself: "인별합계금액 1,234,560" becomes
                            // "1,234,560", then "1234560", then 1234560.
                            string amt1 = arrRow[j].Replace("인별합계금액", "");
                            amt1 = amt1.Trim().Replace(",", "");
                            amt = double.Parse(amt1);

                            //이름이 변경될때마다 하나 추가.
                            DataRow dr = dt2.NewRow();
                            dr["f_name"] = name;
                            dr["f_jumin"] = jumin;
                            dr["F_HOSPITAL"] = amt;
                            dt2.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 교육비 분류
        /// </summary>
        private void 교육비분류(string txt)
        {
            string name = "";
            // gbn is not reset per block. A total line in a block without a 교육비종류 line reuses the
            // class from the previous block, or "" if no class has been read yet.
            string gbn = "";
            double amt = 0;


            dt3.Columns.Add("f_name", typeof(string));
            dt3.Columns.Add("gbn", typeof(string));
            dt3.Columns.Add("F_EDU", typeof(decimal));


            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '교육구분', '교육비'
                    name = "";
                    amt = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        //이름, 주민등록번호
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        // 교육구분 (대학, 그외 등등)
                        if (arrRow[j].StartsWith("교육비종류"))
                        {
                            // The class comes from the first token of the next line. A token
                            // containing 초등학교, 중학교 or 고등학교 gives "1", one containing 대학 gives "2",
                            // and any other gives "0".
                            string[] gbnxx = arrRow[j + 1].Split(' ');
                            if (gbnxx[0].Contains("초등학교") || gbnxx[0].Contains("고등학교") || gbnxx[0].Contains("중학교")) gbn = "1";
                            else if (gbnxx[0].Contains("대학")) gbn = "2";
                            else gbn = "0";
                        }
                        //총금액
                        if (arrRow[j].StartsWith("인별합계금액"))
                        {
                            // Same total format as the medical section: the label is removed, then
                            // surrounding spaces and commas, before parsing.
                            string amtxx = arrRow[j].Replace("인별합계금액", "");
                            amtxx= amtxx.Trim().Replace(",", "");
                            amt = double.Parse(amtxx);

                            //이름이 변경될때마다 하나 추가.
                            DataRow dr = dt3.NewRow();
                            dr["f_name"] = name;
                            dr["gbn"] = gbn;
                            dr["F_EDU"] = amt;
                            dt3.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 교복 분류
        /// </summary>
        private void 교복구입비분류(string txt)
        {
            string name = "";
            double amt = 0;

            // dt3
            if (dt3.Columns == null || dt3.Columns.Count == 0)
            {
                dt3.Columns.Add("f_name", typeof(string));
                dt3.Columns.Add("gbn", typeof(string));
                dt3.Columns.Add("F_EDU", typeof(decimal));
            }

            //알아본 사항 500,000원까지 인정해 줌.
            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '금액'
                    name = "";
                    amt = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        //이름, 주민등록번호
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        //총금액
                        if (arrRow[j].StartsWith("인별합계금액"))
                        {
                            string amt1 = arrRow[j].Replace("인별합계금액", "");
                            amt1 = amt1.Trim().Replace(",", "");
                            // For a total of 620,000, the next statement caps amt at 500,000.
                            // Totals at or below the cap pass through unchanged.
                            amt = double.Parse(amt1);

                            //50만원 이상 넘어가면 50만원으로 저장
                            if (amt > 500000) amt = 500000;

                            // 처음 추가이면 추가
                            DataRow[] dr = dt3.Select("f_name = '" + name + "'");
                            if (dr.Length > 0)
                            {
                                // The stored decimal is read back with int.Parse and the capped
                                // amount is added. Two uniform blocks of 300,000 each for one name
                                // end at 600,000 in one row, because the cap applies per total
                                // line.
                                dr[0]["F_EDU"] = int.Parse(dr[0]["F_EDU"].ToString()) + amt;
                            }
                            else
                            {
                                //이름이 변경될때마다 하나 추가.
                                DataRow dr1 = dt3.NewRow();
                                // A name with no existing row gets a new row with class "1".
                                dr1["f_name"] = name;
                                dr1["gbn"] = "1"; // 초중학생 코드
                                dr1["F_EDU"] = amt;
                                dt3.Rows.Add(dr1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 신용카드 분류
        /// </summary>
        /// <param name="txt"></param>
        private void 신용카드분류(string txt)
        {
            string name = "";
            double amt = 0;
            double amt2 = 0;
            double amt3 = 0;
            int num = 0;

            // The debit-card and cash-receipt parsers create these same twelve columns when this
            // parser has not run, so the column list must stay identical in all three.
            dt4.Columns.Add("f_name", typeof(string));
            dt4.Columns.Add("useType", typeof(string)); // 사용구분
            dt4.Columns.Add("amt1", typeof(decimal)); // 본인 일반
            dt4.Columns.Add("amt2", typeof(decimal)); // 본인 소인
            dt4.Columns.Add("amt3", typeof(decimal)); // 그외 일반
            dt4.Columns.Add("amt4", typeof(decimal)); // 그외 소인
                                                      // 본인
            dt4.Columns.Add("amt11", typeof(decimal)); // 전통시장
            dt4.Columns.Add("amt12", typeof(decimal)); // 전통시장 소인
            dt4.Columns.Add("amt13", typeof(decimal)); // 그외 전통시장
            dt4.Columns.Add("amt14", typeof(decimal)); //  그외 전통시장 소인
                                                       // 그외
            dt4.Columns.Add("amt21", typeof(decimal)); // 대중교통
            dt4.Columns.Add("amt22", typeof(decimal)); // 대중교통 소인
            dt4.Columns.Add("amt23", typeof(decimal)); // 그외 대중교통
            dt4.Columns.Add("amt24", typeof(decimal)); // 그외 대중교통 소인

            // Any exception in this section, such as a bad number or a short block, goes on to
            // GroupIndexing, which shows it and ends the parse.
            try
            {
                //'이름', '주민등록번호', '일반', '소인'
                if (txt.Length > 0)
                {
                    string[] arrCell = txt.Split('♧');
                    for (int i = 0; i < arrCell.Length; i++)
                    {
                        name = "";

                        string[] arrRow = arrCell[i].Split('\n');

                        for (int j = 0; j < arrRow.Length; j++)
                        {
                            if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                            {
                                // num is the header index and equals j; the skip check below reads
                                // through it.
                                num = j;
                                // A block is skipped when its line three below the header,
                                // trimmed, is exactly this column-title text. Every other header
                                // produces one row.
                                if (arrRow[num + 3].Trim() != "사 업 자 번 호 상 호 종 류 공제대상금액")
                                {

                                    // The row is filled in one of three branches and added only at
                                    // the end, so an exception in any read leaves this row out of
                                    // dt4.
                                    DataRow dr = dt4.NewRow(); // 행추가

                                    string[] name1 = arrRow[j + 1].Split(' ');
                                    string sbun = "";
                                    name = name1[0];
                                    dr["f_name"] = name;
                                    dr["useType"] = "신용카드"; // 사용구분

                                    // 본인일 경우
                                    if (name.Equals(Empnm) && arrRow[j + 3].StartsWith("일반"))
                                    {
                                        // Self layout: the 일반, 전통시장 and 대중교통 lines are three, four
                                        // and five lines below the header, and their 소인
                                        // counterparts are four lines lower, at seven to nine. The
                                        // 그외 figures are at fourteen to sixteen and nineteen to
                                        // twenty-one. For example, "일반 1,500,000" becomes
                                        // "1500000", then 1500000.
                                        sbun = arrRow[j + 3].Replace("일반", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt1"] = amt;
                                        //small
                                        sbun = arrRow[j + 7].Replace("일반", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt2"] = amt;
                                        // 본인 그외 항목
                                        sbun = arrRow[j + 14].Replace("일반", "").Trim();
                                        string[] son1 = sbun.Split(' ');
                                        sbun = son1[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt3"] = amt;
                                        sbun = arrRow[j + 14 + 5].Replace("일반", "").Trim();
                                        string[] son2 = sbun.Split(' ');
                                        sbun = son2[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt4"] = amt;


                                        // 본인일 경우 전통시장
                                        string[] son3 = arrRow[j + 4].Split('장');
                                        sbun = son3[1].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt11"] = amt2;
                                        //small
                                        string[] son4 = arrRow[j + 8].Split('장');
                                        sbun = son4[1].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt12"] = amt2;
                                        // 본인 그외 전통시장
                                        sbun = arrRow[j + 15].Replace("전통시장", "").Trim();
                                        string[] son5 = sbun.Split(' ');
                                        sbun = son5[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt13"] = amt2;
                                        sbun = arrRow[j + 20].Replace("전통시장", "").Trim();
                                        string[] son6 = sbun.Split(' ');
                                        sbun = son6[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt14"] = amt2;

                                        // 대중교통 본인일경우
                                        sbun = arrRow[j + 5].Replace("대중교통", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt21"] = amt3;
                                        //small
                                        sbun = arrRow[j + 9].Replace("대중교통", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt22"] = amt3;
                                        // 본인 대중교통 항목
                                        sbun = arrRow[j + 16].Replace("대중교통", "").Trim();
                                        string[] son7 = sbun.Split(' ');
                                        sbun = son7[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt23"] = amt3;
                                        sbun = arrRow[j + 21].Replace("대중교통", "").Trim();
                                        string[] son8 = sbun.Split(' ');
                                        sbun = son8[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt24"] = amt3;
                                    }
                                    // 타인일 경우
                                    else if (name != Empnm && arrRow[j + 3].StartsWith("일반"))
                                    {
                                        //본인 일반 amt1
                                        dr["amt1"] = 0;
                                        // 본인 소인 amt2
                                        dr["amt2"] = 0;
                                        // 그외 일반 amt3
                                        sbun = arrRow[j + 14].Replace("일반", "").Trim();
                                        string[] son1 = sbun.Split(' ');
                                        sbun = son1[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt3"] = amt;
                                        //그외 소인 amt4
                                        sbun = arrRow[j + 19].Replace("일반", "").Trim();
                                        string[] son2 = sbun.Split(' ');
                                        sbun = son2[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt4"] = amt;


                                        // 본인 전통시장 amt11
                                        dr["amt11"] = 0;
                                        // 본인 전통시장 소인 amt12
                                        dr["amt12"] = 0;
                                        // 그외 전통시장 amt13
                                        sbun = arrRow[j + 15].Replace("전통시장", "").Trim();
                                        string[] son5 = sbun.Split(' ');
                                        sbun = son5[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt13"] = amt2;
                                        // 그외 전통시장 소인 amt14
                                        sbun = arrRow[j + 20].Replace("전통시장", "").Trim();
                                        string[] son6 = sbun.Split(' ');
                                        sbun = son6[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt14"] = amt2;

                                        //본인 대중교통
                                        dr["amt21"] = 0;
                                        // 본인 대중교통 소인 amt22
                                        dr["amt22"] = 0;
                                        // 그외 대중교통 amt23
                                        sbun = arrRow[j + 16].Replace("대중교통", "").Trim();
                                        string[] son7 = sbun.Split(' ');
                                        sbun = son7[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt23"] = amt3;
                                        // 그외 대중교통 소인 amt24
                                        sbun = arrRow[j + 21].Replace("대중교통", "").Trim();
                                        string[] son8 = sbun.Split(' ');
                                        sbun = son8[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt24"] = amt3;
                                    }
                                    else
                                    {
                                        //본인 일반 amt1
                                        dr["amt1"] = 0;
                                        // 본인 소인 amt2
                                        dr["amt2"] = 0;
                                        // 그외 일반 amt3
                                        sbun = arrRow[j + 6].Replace("일반", "").Trim();
                                        // Any other block, including one for the employee, uses a
                                        // shorter layout. 일반, 전통시장 and 대중교통 are six, seven and
                                        // eight lines below the header, and their 소인 values five
                                        // lines lower. All are stored as 그외, with the 본인 columns
                                        // zero.
                                        string[] son1 = sbun.Split(' ');
                                        sbun = son1[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt3"] = amt;
                                        //그외 소인 amt4
                                        sbun = arrRow[j + 6 + 5].Replace("일반", "").Trim();
                                        string[] son2 = sbun.Split(' ');
                                        sbun = son2[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt4"] = amt;


                                        // 본인 전통시장 amt11
                                        dr["amt11"] = 0;
                                        // 본인 전통시장 소인 amt12
                                        dr["amt12"] = 0;
                                        // 그외 전통시장 amt13
                                        sbun = arrRow[j + 7].Replace("전통시장", "").Trim();
                                        string[] son5 = sbun.Split(' ');
                                        sbun = son5[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt13"] = amt2;
                                        // 그외 전통시장 소인 amt14
                                        sbun = arrRow[j + 7 + 5].Replace("전통시장", "").Trim();
                                        string[] son6 = sbun.Split(' ');
                                        sbun = son6[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt14"] = amt2;

                                        //본인 대중교통
                                        dr["amt21"] = 0;
                                        // 본인 대중교통 소인 amt22
                                        dr["amt22"] = 0;
                                        // 그외 대중교통 amt23
                                        sbun = arrRow[j + 8].Replace("대중교통", "").Trim();
                                        string[] son7 = sbun.Split(' ');
                                        sbun = son7[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt23"] = amt3;
                                        // 그외 대중교통 소인 amt24
                                        sbun = arrRow[j + 8 + 5].Replace("대중교통", "").Trim();
                                        string[] son8 = sbun.Split(' ');
                                        sbun = son8[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt24"] = amt3;
                                    }
                                    // Rows are appended per block and never merged, so the same
                                    // name can appear several times in dt4.
                                    dt4.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// 직불카드 분류  신용카드에 추가
        /// </summary>
        /// <param name="txt"></param>
        private void 직불카드분류(string txt)
        {
            string name = "";
            // Same parsing as the credit-card section, with useType 직불카드 on every row.
            string useType = "직불카드";
            double amt = 0;
            double amt2 = 0;
            double amt3 = 0;

            int num = 0;

            // 신용카드 행이 있으면 넘어가고 없으면 만들어줌.
            if (dt4.Columns.Count == 0)
            {
                // Adds dt4's columns only if the credit-card parser has not. The list matches that
                // parser's, so rows from both fit one table.
                dt4.Columns.Add("f_name", typeof(string));
                dt4.Columns.Add("useType", typeof(string)); // 사용구분
                dt4.Columns.Add("amt1", typeof(decimal)); // 본인 일반
                dt4.Columns.Add("amt2", typeof(decimal)); // 본인 소인
                dt4.Columns.Add("amt3", typeof(decimal)); // 그외 일반
                dt4.Columns.Add("amt4", typeof(decimal)); // 그외 소인
                                                          // 본인
                dt4.Columns.Add("amt11", typeof(decimal)); // 전통시장
                dt4.Columns.Add("amt12", typeof(decimal)); // 전통시장 소인
                dt4.Columns.Add("amt13", typeof(decimal)); // 그외 전통시장
                dt4.Columns.Add("amt14", typeof(decimal)); //  그외 전통시장 소인
                                                           // 그외
                dt4.Columns.Add("amt21", typeof(decimal)); // 대중교통
                dt4.Columns.Add("amt22", typeof(decimal)); // 대중교통 소인
                dt4.Columns.Add("amt23", typeof(decimal)); // 그외 대중교통
                dt4.Columns.Add("amt24", typeof(decimal)); // 그외 대중교통 소인
            }

            try
            {
                //'이름', '주민등록번호', '일반', '소인'
                if (txt.Length > 0)
                {
                    string[] arrCell = txt.Split('♧');
                    for (int i = 0; i < arrCell.Length; i++)
                    {
                        name = "";

                        string[] arrRow = arrCell[i].Split('\n');

                        for (int j = 0; j < arrRow.Length; j++)
                        {
                            if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                            {
                                num = j;
                                // Blocks whose line three below the header is the business-number
                                // column title are skipped, as for credit cards.
                                if (arrRow[num + 3].Trim() != "사 업 자 번 호 상 호 종 류 공제대상금액")
                                {

                                    DataRow dr = dt4.NewRow(); // 행추가

                                    string[] name1 = arrRow[j + 1].Split(' ');
                                    string sbun = "";
                                    name = name1[0];
                                    dr["f_name"] = name;
                                    dr["useType"] = useType; // 사용구분

                                    // 본인일 경우
                                    if (name.Equals(Empnm) && arrRow[j + 3].StartsWith("일반"))
                                    {
                                        // Offsets and token rules match the credit-card self
                                        // branch: three to five, seven to nine, fourteen to
                                        // sixteen, and nineteen to twenty-one lines below the
                                        // header.
                                        sbun = arrRow[j + 3].Replace("일반", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt1"] = amt;
                                        //small
                                        sbun = arrRow[j + 7].Replace("일반", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt2"] = amt;
                                        // 본인 그외 항목
                                        sbun = arrRow[j + 14].Replace("일반", "").Trim();
                                        string[] son1 = sbun.Split(' ');
                                        sbun = son1[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt3"] = amt;
                                        sbun = arrRow[j + 14 + 5].Replace("일반", "").Trim();
                                        string[] son2 = sbun.Split(' ');
                                        sbun = son2[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt4"] = amt;


                                        // 본인일 경우 전통시장
                                        string[] son3 = arrRow[j + 4].Split('장');
                                        sbun = son3[1].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt11"] = amt2;
                                        //small
                                        string[] son4 = arrRow[j + 8].Split('장');
                                        sbun = son4[1].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt12"] = amt2;
                                        // 본인 그외 전통시장
                                        sbun = arrRow[j + 15].Replace("전통시장", "").Trim();
                                        string[] son5 = sbun.Split(' ');
                                        sbun = son5[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt13"] = amt2;
                                        sbun = arrRow[j + 20].Replace("전통시장", "").Trim();
                                        string[] son6 = sbun.Split(' ');
                                        sbun = son6[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt14"] = amt2;

                                        // 대중교통 본인일경우
                                        sbun = arrRow[j + 5].Replace("대중교통", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt21"] = amt3;
                                        //small
                                        sbun = arrRow[j + 9].Replace("대중교통", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt22"] = amt3;
                                        // 본인 대중교통 항목
                                        sbun = arrRow[j + 16].Replace("대중교통", "").Trim();
                                        string[] son7 = sbun.Split(' ');
                                        sbun = son7[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt23"] = amt3;
                                        sbun = arrRow[j + 21].Replace("대중교통", "").Trim();
                                        string[] son8 = sbun.Split(' ');
                                        sbun = son8[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt24"] = amt3;
                                    }
                                    // 타인일 경우
                                    else if (name != Empnm && arrRow[j + 3].StartsWith("일반"))
                                    {
                                        //본인 일반 amt1
                                        dr["amt1"] = 0;
                                        // 본인 소인 amt2
                                        dr["amt2"] = 0;
                                        // 그외 일반 amt3
                                        sbun = arrRow[j + 14].Replace("일반", "").Trim();
                                        // The other-person branch reads the 그외 values at fourteen
                                        // to sixteen and nineteen to twenty-one lines below the
                                        // header, with the 본인 columns zero.
                                        string[] son1 = sbun.Split(' ');
                                        sbun = son1[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt3"] = amt;
                                        //그외 소인 amt4
                                        sbun = arrRow[j + 19].Replace("일반", "").Trim();
                                        string[] son2 = sbun.Split(' ');
                                        sbun = son2[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt4"] = amt;


                                        // 본인 전통시장 amt11
                                        dr["amt11"] = 0;
                                        // 본인 전통시장 소인 amt12
                                        dr["amt12"] = 0;
                                        // 그외 전통시장 amt13
                                        sbun = arrRow[j + 15].Replace("전통시장", "").Trim();
                                        string[] son5 = sbun.Split(' ');
                                        sbun = son5[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt13"] = amt2;
                                        // 그외 전통시장 소인 amt14
                                        sbun = arrRow[j + 20].Replace("전통시장", "").Trim();
                                        string[] son6 = sbun.Split(' ');
                                        sbun = son6[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt14"] = amt2;

                                        //본인 대중교통
                                        dr["amt21"] = 0;
                                        // 본인 대중교통 소인 amt22
                                        dr["amt22"] = 0;
                                        // 그외 대중교통 amt23
                                        sbun = arrRow[j + 16].Replace("대중교통", "").Trim();
                                        string[] son7 = sbun.Split(' ');
                                        sbun = son7[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt23"] = amt3;
                                        // 그외 대중교통 소인 amt24
                                        sbun = arrRow[j + 21].Replace("대중교통", "").Trim();
                                        string[] son8 = sbun.Split(' ');
                                        sbun = son8[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt24"] = amt3;
                                    }
                                    else
                                    {
                                        //본인 일반 amt1
                                        dr["amt1"] = 0;
                                        // 본인 소인 amt2
                                        dr["amt2"] = 0;
                                        // 그외 일반 amt3
                                        sbun = arrRow[j + 6].Replace("일반", "").Trim();
                                        // Short layout at six to eight and eleven to thirteen
                                        // lines below the header, as for credit cards.
                                        string[] son1 = sbun.Split(' ');
                                        sbun = son1[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt3"] = amt;
                                        //그외 소인 amt4
                                        sbun = arrRow[j + 6 + 5].Replace("일반", "").Trim();
                                        string[] son2 = sbun.Split(' ');
                                        sbun = son2[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt4"] = amt;


                                        // 본인 전통시장 amt11
                                        dr["amt11"] = 0;
                                        // 본인 전통시장 소인 amt12
                                        dr["amt12"] = 0;
                                        // 그외 전통시장 amt13
                                        sbun = arrRow[j + 7].Replace("전통시장", "").Trim();
                                        string[] son5 = sbun.Split(' ');
                                        sbun = son5[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt13"] = amt2;
                                        // 그외 전통시장 소인 amt14
                                        sbun = arrRow[j + 7 + 5].Replace("전통시장", "").Trim();
                                        string[] son6 = sbun.Split(' ');
                                        sbun = son6[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt14"] = amt2;

                                        //본인 대중교통
                                        dr["amt21"] = 0;
                                        // 본인 대중교통 소인 amt22
                                        dr["amt22"] = 0;
                                        // 그외 대중교통 amt23
                                        sbun = arrRow[j + 8].Replace("대중교통", "").Trim();
                                        string[] son7 = sbun.Split(' ');
                                        sbun = son7[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt23"] = amt3;
                                        // 그외 대중교통 소인 amt24
                                        sbun = arrRow[j + 8 + 5].Replace("대중교통", "").Trim();
                                        string[] son8 = sbun.Split(' ');
                                        sbun = son8[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt24"] = amt3;
                                    }
                                    // Debit rows follow the credit rows in dt4 because
                                    // GroupIndexing calls this parser second.
                                    dt4.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // The exception reaches GroupIndexing unchanged.
                throw;
            }
        }

        /// <summary>
        /// 현금영수증 - 신용카드에 추가
        /// </summary>
        /// <param name="txt"></param>
        private void 현금영수증분류(string txt)
        {
            string name = "";
            // Cash receipts are parsed like cards and stored in dt4 with useType 현금영수증.
            string useType = "현금영수증";
            double amt = 0;
            double amt2 = 0;
            double amt3 = 0;

            int num = 0;

            // 신용카드 행이 있으면 넘어가고 없으면 만들어줌.
            if (dt4.Columns.Count == 0)
            {
                // Created here only when neither card parser has added dt4's columns.
                dt4.Columns.Add("f_name", typeof(string));
                dt4.Columns.Add("useType", typeof(string)); // 사용구분
                dt4.Columns.Add("amt1", typeof(decimal)); // 본인 일반
                dt4.Columns.Add("amt2", typeof(decimal)); // 본인 소인
                dt4.Columns.Add("amt3", typeof(decimal)); // 그외 일반
                dt4.Columns.Add("amt4", typeof(decimal)); // 그외 소인
                                                          // 본인
                dt4.Columns.Add("amt11", typeof(decimal)); // 전통시장
                dt4.Columns.Add("amt12", typeof(decimal)); // 전통시장 소인
                dt4.Columns.Add("amt13", typeof(decimal)); // 그외 전통시장
                dt4.Columns.Add("amt14", typeof(decimal)); //  그외 전통시장 소인
                                                           // 그외
                dt4.Columns.Add("amt21", typeof(decimal)); // 대중교통
                dt4.Columns.Add("amt22", typeof(decimal)); // 대중교통 소인
                dt4.Columns.Add("amt23", typeof(decimal)); // 그외 대중교통
                dt4.Columns.Add("amt24", typeof(decimal)); // 그외 대중교통 소인
            }


            try
            {
                //'이름', '주민등록번호', '일반', '소인'
                if (txt.Length > 0)
                {
                    string[] arrCell = txt.Split('♧');
                    for (int i = 0; i < arrCell.Length; i++)
                    {
                        name = "";

                        string[] arrRow = arrCell[i].Split('\n');

                        for (int j = 0; j < arrRow.Length; j++)
                        {
                            if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                            {
                                num = j;
                                // The skip test differs from the card parsers: a block is ignored
                                // when the line three below its header, trimmed, reads 현금영수증 종류.
                                if (arrRow[num + 3].Trim() != "현금영수증 종류")
                                {

                                    DataRow dr = dt4.NewRow(); // 행추가

                                    string[] name1 = arrRow[j + 1].Split(' ');
                                    string sbun = "";
                                    name = name1[0];
                                    dr["f_name"] = name;
                                    dr["useType"] = useType; // 사용구분

                                    // 본인일 경우
                                    if (name.Equals(Empnm) && arrRow[j + 3].StartsWith("일반"))
                                    {
                                        // Self-branch offsets and token rules match the two card
                                        // parsers.
                                        sbun = arrRow[j + 3].Replace("일반", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt1"] = amt;
                                        //small
                                        sbun = arrRow[j + 7].Replace("일반", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt2"] = amt;
                                        // 본인 그외 항목
                                        sbun = arrRow[j + 14].Replace("일반", "").Trim();
                                        string[] son1 = sbun.Split(' ');
                                        sbun = son1[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt3"] = amt;
                                        sbun = arrRow[j + 14 + 5].Replace("일반", "").Trim();
                                        string[] son2 = sbun.Split(' ');
                                        sbun = son2[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt4"] = amt;


                                        // 본인일 경우 전통시장
                                        string[] son3 = arrRow[j + 4].Split('장');
                                        sbun = son3[1].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt11"] = amt2;
                                        //small
                                        string[] son4 = arrRow[j + 8].Split('장');
                                        sbun = son4[1].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt12"] = amt2;
                                        // 본인 그외 전통시장
                                        sbun = arrRow[j + 15].Replace("전통시장", "").Trim();
                                        string[] son5 = sbun.Split(' ');
                                        sbun = son5[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt13"] = amt2;
                                        sbun = arrRow[j + 20].Replace("전통시장", "").Trim();
                                        string[] son6 = sbun.Split(' ');
                                        sbun = son6[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt14"] = amt2;

                                        // 대중교통 본인일경우
                                        sbun = arrRow[j + 5].Replace("대중교통", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt21"] = amt3;
                                        //small
                                        sbun = arrRow[j + 9].Replace("대중교통", "").Trim();
                                        sbun = sbun.Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt22"] = amt3;
                                        // 본인 대중교통 항목
                                        sbun = arrRow[j + 16].Replace("대중교통", "").Trim();
                                        string[] son7 = sbun.Split(' ');
                                        sbun = son7[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt23"] = amt3;
                                        sbun = arrRow[j + 21].Replace("대중교통", "").Trim();
                                        string[] son8 = sbun.Split(' ');
                                        sbun = son8[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt24"] = amt3;
                                    }
                                    // 타인일 경우
                                    else if (name != Empnm && arrRow[j + 3].StartsWith("일반"))
                                    {
                                        //본인 일반 amt1
                                        dr["amt1"] = 0;
                                        // 본인 소인 amt2
                                        dr["amt2"] = 0;
                                        // 그외 일반 amt3
                                        sbun = arrRow[j + 14].Replace("일반", "").Trim();
                                        // The other-person offsets are also those of the card
                                        // parsers, with the 본인 columns zero.
                                        string[] son1 = sbun.Split(' ');
                                        sbun = son1[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt3"] = amt;
                                        //그외 소인 amt4
                                        sbun = arrRow[j + 19].Replace("일반", "").Trim();
                                        string[] son2 = sbun.Split(' ');
                                        sbun = son2[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt4"] = amt;


                                        // 본인 전통시장 amt11
                                        dr["amt11"] = 0;
                                        // 본인 전통시장 소인 amt12
                                        dr["amt12"] = 0;
                                        // 그외 전통시장 amt13
                                        sbun = arrRow[j + 15].Replace("전통시장", "").Trim();
                                        string[] son5 = sbun.Split(' ');
                                        sbun = son5[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt13"] = amt2;
                                        // 그외 전통시장 소인 amt14
                                        sbun = arrRow[j + 20].Replace("전통시장", "").Trim();
                                        string[] son6 = sbun.Split(' ');
                                        sbun = son6[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt14"] = amt2;

                                        //본인 대중교통
                                        dr["amt21"] = 0;
                                        // 본인 대중교통 소인 amt22
                                        dr["amt22"] = 0;
                                        // 그외 대중교통 amt23
                                        sbun = arrRow[j + 16].Replace("대중교통", "").Trim();
                                        string[] son7 = sbun.Split(' ');
                                        sbun = son7[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt23"] = amt3;
                                        // 그외 대중교통 소인 amt24
                                        sbun = arrRow[j + 21].Replace("대중교통", "").Trim();
                                        string[] son8 = sbun.Split(' ');
                                        sbun = son8[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt24"] = amt3;
                                    }
                                    else
                                    {
                                        //본인 일반 amt1
                                        dr["amt1"] = 0;
                                        // 본인 소인 amt2
                                        dr["amt2"] = 0;
                                        // 그외 일반 amt3
                                        sbun = arrRow[j + 6].Replace("일반", "").Trim();
                                        // Short layout at six to eight and eleven to thirteen
                                        // lines below the header.
                                        string[] son1 = sbun.Split(' ');
                                        sbun = son1[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt3"] = amt;
                                        //그외 소인 amt4
                                        sbun = arrRow[j + 6 + 5].Replace("일반", "").Trim();
                                        string[] son2 = sbun.Split(' ');
                                        sbun = son2[0].Trim().Replace(",", "");
                                        amt = double.Parse(sbun);
                                        dr["amt4"] = amt;


                                        // 본인 전통시장 amt11
                                        dr["amt11"] = 0;
                                        // 본인 전통시장 소인 amt12
                                        dr["amt12"] = 0;
                                        // 그외 전통시장 amt13
                                        sbun = arrRow[j + 7].Replace("전통시장", "").Trim();
                                        string[] son5 = sbun.Split(' ');
                                        sbun = son5[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt13"] = amt2;
                                        // 그외 전통시장 소인 amt14
                                        sbun = arrRow[j + 7 + 5].Replace("전통시장", "").Trim();
                                        string[] son6 = sbun.Split(' ');
                                        sbun = son6[0].Trim().Replace(",", "");
                                        amt2 = double.Parse(sbun);
                                        dr["amt14"] = amt2;

                                        //본인 대중교통
                                        dr["amt21"] = 0;
                                        // 본인 대중교통 소인 amt22
                                        dr["amt22"] = 0;
                                        // 그외 대중교통 amt23
                                        sbun = arrRow[j + 8].Replace("대중교통", "").Trim();
                                        string[] son7 = sbun.Split(' ');
                                        sbun = son7[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt23"] = amt3;
                                        // 그외 대중교통 소인 amt24
                                        sbun = arrRow[j + 8 + 5].Replace("대중교통", "").Trim();
                                        string[] son8 = sbun.Split(' ');
                                        sbun = son8[0].Trim().Replace(",", "");
                                        amt3 = double.Parse(sbun);
                                        dr["amt24"] = amt3;
                                    }
                                    // Rows are appended after any card rows, one per name header.
                                    dt4.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// 연금저축(연금보험)
        /// </summary>
        /// <param name="txt"></param>
        private void 연금저축분류(string txt)
        {
            // name is reset per block; amt is reassigned for each account entry.
            string name = "";
            double amt = 0;

            // Added unconditionally, which is why this parser must run before 개인연금저축분류, the other
            // writer of dt5.
            dt5.Columns.Add("f_name", typeof(string));
            dt5.Columns.Add("gbn", typeof(string));
            dt5.Columns.Add("gbnname", typeof(string));
            dt5.Columns.Add("company", typeof(string));
            dt5.Columns.Add("companycode", typeof(string));
            dt5.Columns.Add("account", typeof(string));
            dt5.Columns.Add("YgjAmt", typeof(decimal));


            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '연금저축', '금액'
                    name = "";
                    amt = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        // Entries start on the line after 계좌번호 and run until a line beginning with
                        // 순납입금액 합계. That line must exist in the block, or the index runs past the
                        // end and throws IndexOutOfRangeException.
                        if (arrRow[j].StartsWith("계좌번호"))
                        {
                            int x = j + 1;

                            while (!arrRow[x].StartsWith("순납입금액 합계"))
                            {
                                DataRow dr = dt5.NewRow();
                                dr["f_name"] = name;
                                // gbn and gbnname are fixed for this section and separate these
                                // rows from the personal-pension rows in dt5.
                                dr["gbn"] = "22";
                                dr["gbnname"] = "연금저축";
                                string[] nm1 = arrRow[x].Split(' ');
                                dr["company"] = nm1[0];
                                // The lookup receives only the first token of the company line.
                                dr["companycode"] = cCode.GetCompanyCode(nm1[0]); // 코드 넣기
                                x++;

                                // 보험사가 이름이 길어서 밀림.
                                if (nm1.Length == 1)
                                {
                                    // A one-token company line means the name wrapped. Up to five
                                    // lines are scanned for one starting with a digit, and x ends
                                    // on the line after it, or five lines on when none is found.
                                    // The amounts are then read from that line.
                                    int y = x;
                                    for (int z = 0; z < 5; z++)
                                    {
                                        if (reg1.IsMatch(arrRow[y + z].Substring(0, 1)))
                                        {
                                            x++;
                                            break;
                                        }
                                        x++;
                                    }
                                }

                                // The amount is the third token of the amounts line, parsed with
                                // int.Parse, so a value above 2,147,483,647 throws
                                // OverflowException.
                                string[] dam = arrRow[x].Split(' ');
                                amt = int.Parse(dam[2].Replace(",", ""));
                                dr["YgjAmt"] = amt;
                                x++;
                                // The account is the whole next line with commas removed. After
                                // it, x moves to the next entry, three lines after the company
                                // line when nothing wrapped.
                                dr["account"] = arrRow[x].Replace(",", "");
                                dt5.Rows.Add(dr);
                                x++;
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// 기부금 분류
        /// </summary>
        /// <param name="txt"></param>
        private void 기부금분류(string txt)
        {
            string name = "";
            // com builds a company name that wraps over two lines.
            string com = "";
            double amt = 0;

            dt6.Columns.Add("f_name", typeof(string));
            dt6.Columns.Add("gbn", typeof(string));
            dt6.Columns.Add("gbnname", typeof(string));
            dt6.Columns.Add("company", typeof(string));
            dt6.Columns.Add("number", typeof(string));
            // amount is decimal but receives a string below. The column converts it on assignment,
            // and text that is not a number throws ArgumentException.
            dt6.Columns.Add("amount", typeof(decimal));
            dt6.Columns.Add("amt1", typeof(decimal));

            try
            {
                if (txt.Length > 0)
                {
                    string[] arrCell = txt.Split('♧');
                    for (int i = 0; i < arrCell.Length; i++)
                    {//'이름', '주민등록번호', '기부금', '금액'
                        name = "";
                        amt = 0;

                        string[] arrRow = arrCell[i].Split('\n');

                        for (int j = 0; j < arrRow.Length; j++)
                        {
                            if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                            {
                                string[] name1 = arrRow[j + 1].Split(' ');
                                name = name1[0];
                            }
                            if (arrRow[j].StartsWith("사업자번호"))
                            {
                                int x = j + 1;

                                // The list after each 사업자번호 header ends at a line beginning with
                                // 인별합계금액 or containing the deduction-limit note, whichever comes
                                // first. One of them must appear, or the index runs past the
                                // block.
                                while (!arrRow[x].StartsWith("인별합계금액") && !arrRow[x].Contains("기부금 종류별 세액공제대상금액 공제한도는"))
                                {
                                    DataRow dr = dt6.NewRow();
                                    dr["f_name"] = name;

                                    // The first line's token count selects the layout. One token
                                    // is a wrapped entry spread over four lines, and four tokens
                                    // is a single-line entry. Any other count still adds a row
                                    // holding only the name.
                                    string[] nm1 = arrRow[x].Split(' ');

                                    // text가 두줄일 경우
                                    if (nm1.Length == 1)
                                    {
                                        com = "";
                                        // Wrapped layout: the business number, two lines whose
                                        // first tokens join into the company name, then a line
                                        // holding kind and amount. Lines "123-45-67890", "가나",
                                        // "다라" and "법정기부금 100,000" give number "1234567890",
                                        // company "가나다라", kind 법정기부금, amount 100000 and gbn "10".
                                        dr["number"] = nm1[0].Replace("-","");
                                        x++;

                                        string[] nm2 = arrRow[x].Split(' ');
                                        com = nm2[0];
                                        x++;

                                        string[] nm3 = arrRow[x].Split(' ');
                                        com += nm3[0];
                                        x++;

                                        dr["company"] = com;

                                        string[] nm4 = arrRow[x].Split(' ');
                                        dr["gbnname"] = nm4[0];

                                        dr["amount"] = nm4[1].Replace(",", "");

                                        // Only these five kinds get a gbn. Any other kind leaves
                                        // gbn as DBNull, while gbnname still holds the text.
                                        if (nm4[0].Equals("종교단체외지정기부금")) dr["gbn"] = "40";
                                        else if (nm4[0].Equals("종교단체지정기부금")) dr["gbn"] = "41";
                                        else if (nm4[0].Equals("법정기부금")) dr["gbn"] = "10";
                                        else if (nm4[0].Equals("정치자금기부금")) dr["gbn"] = "20";
                                        else if (nm4[0].Equals("우리사주조합기부금")) dr["gbn"] = "42";
                                    }
                                    else if (nm1.Length == 4)
                                    {
                                        // Single-line layout: number, company, kind and amount as
                                        // four space-separated tokens. A company name containing a
                                        // space makes five tokens, and such a line falls through
                                        // to the name-only row.
                                        dr["number"] = nm1[0].Replace("-","");

                                        //상호
                                        dr["company"] = nm1[1];

                                        dr["gbnname"] = nm1[2];

                                        dr["amount"] = nm1[3].Replace(",", "");

                                        if (nm1[2].Equals("종교단체외지정기부금")) dr["gbn"] = "40";
                                        else if (nm1[2].Equals("종교단체지정기부금")) dr["gbn"] = "41";
                                        else if (nm1[2].Equals("법정기부금")) dr["gbn"] = "10";
                                        else if (nm1[2].Equals("정치자금기부금")) dr["gbn"] = "20";
                                        else if (nm1[2].Equals("우리사주조합기부금")) dr["gbn"] = "42";
                                    }
                                    
                                    // x advances one line after each entry. In the wrapped layout
                                    // it has already moved three lines, so that entry consumes
                                    // four lines in all.
                                    dt6.Rows.Add(dr);
                                    x++;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {

                throw;
            }
        }

        /// <summary>
        /// 장기주택저당 이자상환  dt7
        /// </summary>
        /// <param name="txt"></param>
        private void 장기주택저당차입금분류(string txt)
        {
            string name = "";
            double origin = 0;

            // amt holds the total from the line after the repayment period; amt1 to amt4 come from
            // the line or lines after that.
            dt7.Columns.Add("f_name", typeof(string));
            dt7.Columns.Add("startdate", typeof(string));
            dt7.Columns.Add("between", typeof(string));
            dt7.Columns.Add("amt1", typeof(decimal));
            dt7.Columns.Add("amt2", typeof(decimal));
            dt7.Columns.Add("amt3", typeof(decimal));
            dt7.Columns.Add("amt4", typeof(decimal));
            dt7.Columns.Add("amt", typeof(decimal)); // 합계


            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '장기주택차입금', '금액'
                    name = "";
                    origin = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        //이름, 주민등록번호 찾기
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        // 원금상환액 행 찾기
                        if(arrRow[j].StartsWith("원금상환액"))
                        {
                            // 상환을통한 목록찾기
                            int x = j + 1;

                            // Entries follow the 원금상환액 header until a line containing the limit
                            // note. That note must be in the block, or the scan runs off the end.
                            while (!arrRow[x].Contains("연 300만원, 500만원, 600만원, 1000만원, 1500만원, 1800만원 한도"))
                            {
                                DataRow dr = dt7.NewRow();
                                dr["f_name"] = name;
                              

                                //시작일 찾기
                                x += 4;

                                // Four lines into an entry, up to five lines are scanned for one
                                // whose first four characters are digits. x stops on that line, or
                                // five lines further when none matches. Scanned lines must be
                                // non-empty, and one led by digits must be long enough for the
                                // four-character test.
                                int p = x;
                                for (int y = 0; y < 5; y++)
                                {
                                    if (reg1.IsMatch(arrRow[p + y].Substring(0, 1)) 
                                        && reg1.IsMatch(arrRow[p + y].Substring(1, 1)) 
                                        && reg1.IsMatch(arrRow[p + y].Substring(2, 1))
                                        && reg1.IsMatch(arrRow[p + y].Substring(3, 1)))
                                    {
                                        break;
                                    }
                                    x++;
                                }

                                // startdate keeps only those first four digits.
                                string startdate = arrRow[x].Substring(0, 4);
                                dr["startdate"] = startdate;

                                // 두칸 내려간다.

                                x += 2;

                                // Two lines further, the first token is the period with 년 removed,
                                // so "15년" is stored as "15".
                                string[] pay1 = arrRow[x].Split(' ');
                                dr["between"] = pay1[0].Replace("년", "");


                                // amt 받아오기
                                x++;
                                // The next line's second token is the total, stored in amt.
                                string[] amtxx = arrRow[x].Split(' ');
                                dr["amt"] = int.Parse(amtxx[1].Trim().Replace(",", ""));


                                // 이자상환 찾기
                                x++;
                                string[] pay2 = arrRow[x].Split(' ');

                                // Four tokens on the following line give amt1 to amt4 directly.
                                // One token means the values continue one per line. Any other
                                // count leaves amt1 to amt4 as DBNull.
                                if (pay2.Length == 4)
                                {
                                    dr["amt1"] = int.Parse(pay2[0].Trim().Replace(",", ""));
                                    dr["amt2"] = int.Parse(pay2[1].Trim().Replace(",", ""));
                                    dr["amt3"] = int.Parse(pay2[2].Trim().Replace(",", ""));
                                    dr["amt4"] = int.Parse(pay2[3].Trim().Replace(",", ""));
                                }
                                else if(pay2.Length == 1)
                                {
                                    dr["amt1"] = int.Parse(pay2[0].Trim().Replace(",", ""));

                                    x++;
                                    string[] pay22 = arrRow[x].Split(' ');
                                    dr["amt2"] = int.Parse(pay22[0].Trim().Replace(",", ""));

                                    x++;
                                    string[] pay32 = arrRow[x].Split(' ');
                                    dr["amt3"] = int.Parse(pay32[0].Trim().Replace(",", ""));

                                    x++;
                                    // The fourth line's token count decides the last values: one
                                    // token is amt4, while two tokens supply amt3 and amt4 and
                                    // replace the amt3 read above.
                                    string[] pay42 = arrRow[x].Split(' ');

                                    if (pay42.Length == 2)
                                    {
                                        dr["amt2"] = int.Parse(dr["amt2"].ToString()) * 10;
                                        dr["amt3"] = int.Parse(pay42[0].Trim().Replace(",", ""));
                                        dr["amt4"] = int.Parse(pay42[1].Trim().Replace(",", ""));
                                    }
                                    else
                                        dr["amt4"] = int.Parse(pay42[0].Trim().Replace(",", ""));
                                }
                                
                                dt7.Rows.Add(dr);
                                // x steps past the entry's last value line to the first line of
                                // the next entry.
                                x++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 퇴직연금저축 분류
        /// </summary>
        /// <param name="txt"></param>
        private void 퇴직연금저축분류(string txt)
        {
            string name = "";
            double amt = 0;

            // Same columns as dt5, but kept in a separate table.
            dt8.Columns.Add("f_name", typeof(string));
            dt8.Columns.Add("gbn", typeof(string));
            dt8.Columns.Add("gbnname", typeof(string));
            dt8.Columns.Add("company", typeof(string));
            dt8.Columns.Add("companycode", typeof(string));
            dt8.Columns.Add("account", typeof(string));
            dt8.Columns.Add("YgjAmt", typeof(decimal));


            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '퇴직연금', '금액'
                    name = "";
                    amt = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        if (arrRow[j].StartsWith("계좌번호"))
                        {
                            int x = j + 1;

                            // Entries run from the line after 계좌번호 to a line beginning with 순납입금액
                            // 합계. Each entry takes three lines: company, amounts and account. A
                            // wrapped company name is not handled here.
                            while (!arrRow[x].StartsWith("순납입금액 합계"))
                            {
                                DataRow dr = dt8.NewRow();
                                dr["f_name"] = name;
                                // Every row of this section gets the same fixed gbn.
                                dr["gbn"] = "11";
                                dr["gbnname"] = "퇴직연금";
                                string[] nm1 = arrRow[x].Split(' ');
                                dr["company"] = nm1[0];
                                dr["companycode"] = cCode.GetCompanyCode(nm1[0]); // 코드 넣기
                                x++;
                                // The third token of the amounts line is the YgjAmt value, parsed
                                // with int.Parse after comma removal.
                                string[] dam = arrRow[x].Split(' ');
                                amt = int.Parse(dam[2].Replace(",", ""));
                                dr["YgjAmt"] = amt;
                                x++;
                                // Unlike the pension parser, the account is only the line's first
                                // token, and commas are not removed.
                                string[] bun = arrRow[x].Split(' ');
                                dr["account"] = bun[0];
                                dt8.Rows.Add(dr);
                                x++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 장기집합투자증권저축 분류
        /// </summary>
        /// <param name="txt"></param>
        private void 장기집합투자증권저축분류(string txt)
        {
            string name = "";
            double amt = 0;

            dt9.Columns.Add("f_name", typeof(string));
            dt9.Columns.Add("gbn", typeof(string));
            dt9.Columns.Add("gbnname", typeof(string));
            dt9.Columns.Add("company", typeof(string));
            dt9.Columns.Add("companycode", typeof(string));
            dt9.Columns.Add("account", typeof(string));
            dt9.Columns.Add("YgjAmt", typeof(decimal));
            dt9.Columns.Add("startdate", typeof(string));
            dt9.Columns.Add("month", typeof(string));


            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '장기집합투자증권저축', '금액'
                    name = "";
                    amt = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        if (arrRow[j].StartsWith("대상금액"))
                        {
                            int x = j + 1; // 금융사

                            // Entries follow the 대상금액 header until a line containing the
                            // withdrawal note. The note must be in the block, or the scan runs
                            // past the end.
                            while (!arrRow[x].Contains("일부를 인출하거나 해당 계약을 해지 또는 제3자에게 양도한 경우"))
                            {
                                DataRow dr = dt9.NewRow();
                                dr["f_name"] = name;
                                dr["gbn"] = "51";
                                dr["gbnname"] = "장기집합투자증권저축";
                                // The whole trimmed line is the company, and it is also the lookup
                                // key.
                                string com = arrRow[x].Trim();
                                dr["company"] = com;
                                dr["companycode"] = cCode.GetCompanyCode(com); // 코드 넣기
                                // The line after the company is skipped; the account line is two
                                // below it.
                                x += 2;
                                //계좌번호나 다음에 있는 금액여부 찾기
                                string[] nm1 = arrRow[x].Split(' ');

                                int z;
                                // 계좌만 있을 경우.
                                if (nm1.Length == 1) // 다음줄로 한번에
                                {
                                    // A lone account token means the amount is further down. x
                                    // skips two more lines, scans up to five lines for one
                                    // starting with a digit and stops there, then reads the amount
                                    // from its second token.
                                    dr["account"] = nm1[0];
                                    x = x + 2;
                                    z = x;
                                    for (int y = 0; y < 5; y++)
                                    {
                                        if (reg1.IsMatch(arrRow[z + y].Substring(0, 1)))
                                        {
                                            break;
                                        }
                                        x++;
                                    }
                                    string[] amtxx = arrRow[x].Split(' ');
                                    amt = int.Parse(amtxx[1].Replace(",", ""));
                                    dr["YgjAmt"] = amt;
                                }
                                else
                                {
                                    dr["account"] = nm1[0];

                                    // With four tokens, the account is first and the amount is the
                                    // fourth token.
                                    if (nm1.Length == 4) // 계좌번호, 년, 금액
                                    {
                                        amt = int.Parse(nm1[3].Replace(",", ""));
                                        dr["YgjAmt"] = amt;
                                    }
                                    else // 계좌번호 + ?
                                    {
                                        // For other counts, the first token after the account that
                                        // parses as an integer is the amount. For "A-1 5년
                                        // 1,000,000", the token "5년" fails and 1000000 is stored.
                                        // If no token parses, YgjAmt stays DBNull.
                                        for(z = 1; z < nm1.Length; z++) 
                                        {
                                            try
                                            {
                                                // Parse failures are swallowed so the loop can try
                                                // the next token.
                                                int iamt = int.Parse(nm1[z].Replace(",", ""));
                                                dr["YgjAmt"] = iamt;
                                                break;
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                dt9.Rows.Add(dr);
                                // x moves to the next line, which starts the next entry.
                                x++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 개인연금저축 분류
        /// </summary>
        /// <param name="txt"></param>
        private void 개인연금저축분류(string txt)
        {
            string name = "";
            double amt = 0;

            // dt5
            if (dt5.Columns == null || dt5.Columns.Count == 0)
            {
                // Created only when the pension parser has not run. Otherwise these rows join the
                // existing dt5 with gbn "21".
                dt5.Columns.Add("f_name", typeof(string));
                dt5.Columns.Add("gbn", typeof(string));
                dt5.Columns.Add("gbnname", typeof(string));
                dt5.Columns.Add("company", typeof(string));
                dt5.Columns.Add("companycode", typeof(string));
                dt5.Columns.Add("account", typeof(string));
                dt5.Columns.Add("YgjAmt", typeof(decimal));
            }

            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '개인연금저축', '금액'
                    name = "";
                    amt = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        // Entries run from the line after one starting with 상호 up to a line
                        // beginning with 합 계.
                        if (arrRow[j].StartsWith("상호"))
                        {
                            int x = j + 1;

                            while (!arrRow[x].StartsWith("합 계"))
                            {
                                DataRow dr = dt5.NewRow();
                                dr["f_name"] = name;
                                dr["gbn"] = "21";
                                dr["gbnname"] = "개인연금저축";
                                string[] nm1 = arrRow[x].Split(' ');
                                dr["company"] = nm1[0];
                                dr["companycode"] = cCode.GetCompanyCode(nm1[0]); // 코드 넣기

                                // 보험사가 이름이 길어서 밀림.
                                if (nm1.Length == 1) // 상호=금융사
                                {
                                    // With a one-token company line, the scan starts at that line
                                    // itself and checks up to five lines for a leading digit. On a
                                    // match, the account is its second token and the amount its
                                    // fifth, and x jumps to that line.
                                    for (int z = 0; z < 5; z++)
                                    {
                                        if (reg1.IsMatch(arrRow[x + z].Substring(0, 1)))
                                        {
                                            string[] dam1 = arrRow[x + z].Split(' ');
                                            dr["account"] = dam1[1].Trim();
                                            amt = int.Parse(dam1[4].Replace(",", ""));
                                            dr["YgjAmt"] = amt;
                                            x = x + z;
                                            break;
                                        }
                                    }
                                }
                                else // 금융사, 계좌
                                {
                                    // A multi-token line carries everything: the account in the
                                    // third token and the amount in the sixth. A line with fewer
                                    // than six tokens throws IndexOutOfRangeException.
                                    dr["account"] = nm1[2].Trim();
                                    amt = int.Parse(nm1[5].Replace(",", ""));
                                    dr["YgjAmt"] = amt;
                                }
                                // If the scan found no digit line, the row keeps only its name,
                                // type and company fields, and x is unchanged. The next line is
                                // then read as a new entry.
                                dt5.Rows.Add(dr);
                                x++;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 주택임차차입금 분류
        /// </summary>
        /// <param name="txt"></param>
        private void 주택임차차입금분류(string txt)
        {
            string name = "";
            double amt = 0;

            dt10.Columns.Add("f_name", typeof(string));
            dt10.Columns.Add("company", typeof(string));
            dt10.Columns.Add("companycode", typeof(string));
            dt10.Columns.Add("account", typeof(string));
            dt10.Columns.Add("YgjAmt", typeof(decimal));


            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '주택차입금', '금액'
                    name = "";
                    amt = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        if (arrRow[j].StartsWith("취급기관"))
                        {
                            int x = j + 1;

                            // Entries are the lines after the 취급기관 header up to one beginning with
                            // 합 계, one line per lender.
                            while (!arrRow[x].StartsWith("합 계"))
                            {
                                DataRow dr = dt10.NewRow();
                                dr["f_name"] = name;

                                // 업체명 수정 한건은 예외처리
                                if (arrRow[x].StartsWith("주식회사 "))
                                    arrRow[x] = arrRow[x].Replace("주식회사 ", "주식회사");


                                // The line was edited above so that a '주식회사 ' prefix joins the
                                // next word, keeping the company name in one token. The edit
                                // changes only this local line array.
                                string[] nm1 = arrRow[x].Split(' ');
                                // Five tokens: company first, account third, amount fifth. Any
                                // other count: company first, account second, amount fourth. A
                                // line with fewer than four tokens throws
                                // IndexOutOfRangeException.
                                if (nm1.Length == 5)
                                {
                                    dr["company"] = nm1[0];
                                    dr["companycode"] = cCode.GetCompanyCode(nm1[0]); // 코드 넣기
                                    dr["account"] = nm1[2].Trim();
                                    // int.Parse runs after comma removal, so an amount above
                                    // 2,147,483,647 throws OverflowException.
                                    amt = int.Parse(nm1[4].Replace(",", ""));
                                    dr["YgjAmt"] = amt;
                                }
                                else
                                {
                                    dr["company"] = nm1[0];
                                    dr["companycode"] = cCode.GetCompanyCode(nm1[0]); // 코드 넣기
                                    dr["account"] = nm1[1].Trim();
                                    amt = int.Parse(nm1[3].Replace(",", ""));
                                    dr["YgjAmt"] = amt;
                                }

                                dt10.Rows.Add(dr);
                                x++;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 주택마련저축 
        /// </summary>
        /// <param name="txt"></param>
        private void 주택마련저축분류(string txt)
        {
            string name = "";
            double amt = 0;

            dt11.Columns.Add("f_name", typeof(string));
            dt11.Columns.Add("gbn", typeof(string));
            dt11.Columns.Add("gbnname", typeof(string));
            dt11.Columns.Add("startdate", typeof(string));
            dt11.Columns.Add("company", typeof(string));
            dt11.Columns.Add("companycode", typeof(string));
            dt11.Columns.Add("account", typeof(string));
            dt11.Columns.Add("YgjAmt", typeof(decimal));


            if (txt.Length > 0)
            {
                string[] arrCell = txt.Split('♧');
                for (int i = 0; i < arrCell.Length; i++)
                {//'이름', '주민등록번호', '주택마련저축', '금액'
                    name = "";
                    amt = 0;

                    string[] arrRow = arrCell[i].Split('\n');

                    for (int j = 0; j < arrRow.Length; j++)
                    {
                        if (arrRow[j].Contains("성 명 주 민 등 록 번 호"))
                        {
                            string[] name1 = arrRow[j + 1].Split(' ');
                            name = name1[0];
                        }
                        if (arrRow[j].StartsWith("계좌번호"))
                        {
                            int x = j + 1;

                            // Entries lie between the 계좌번호 header and a line beginning with 합 계.
                            while (!arrRow[x].StartsWith("합 계"))
                            {
                                DataRow dr = dt11.NewRow();
                                dr["f_name"] = name;
                                // The whole untrimmed line is the company name and the lookup key.
                                dr["company"] = arrRow[x];
                                dr["companycode"] = cCode.GetCompanyCode(arrRow[x]); // 코드 넣기
                                x++;

                                // x is on the line after the company. Up to five lines from there
                                // are scanned for a leading digit, and x stops on that line, or
                                // five lines on when none matches.
                                int z = x;
                                // 보험사가 이름이 길어서 밀림.
                                for (int y = 0; y < 5; y++)
                                {
                                    if (reg1.IsMatch(arrRow[z + y].Substring(0, 1)))
                                    {
                                        break;
                                    }
                                    x++;
                                }


                                // The detail line's tokens are the account first, type second,
                                // start text fourth and amount fifth. A line with fewer than five
                                // tokens throws IndexOutOfRangeException.
                                string[] dam = arrRow[x].Split(' ');
                                dr["account"] = dam[0].Trim();
                                // Three types get a gbn. Any other type leaves gbn as DBNull,
                                // though gbnname still stores the type.
                                if (dam[1].Equals("청약저축")) dr["gbn"] = "31";
                                else if (dam[1].Equals("주택청약종합저축")) dr["gbn"] = "32";
                                else if (dam[1].Equals("근로자주택마련저축")) dr["gbn"] = "34";
                                dr["gbnname"] = dam[1].Trim();
                                // startdate is the first four characters of the fourth token;
                                // shorter text throws ArgumentOutOfRangeException.
                                dr["startdate"] = dam[3].Substring(0, 4);
                                amt = int.Parse(dam[4].Replace(",", ""));
                                dr["YgjAmt"] = amt;
                                dt11.Rows.Add(dr);
                                // The next line either begins the next entry or is the 합 계 line
                                // that ends the list.
                                x++;
                            }
                        }
                    }
                }
            }
        }
    }
}
