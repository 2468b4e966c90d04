/*
 * Reads an XML export of year-end tax deduction data into public DataTables, one per deduction
 * kind, plus detail tables for insurance, education and card spending. The constructor stores the
 * XML text, the employee name and a copy of a dependants list. startXmlParser then creates fixed
 * columns, loads the XML and passes each yesone/form element to a handler chosen by the first four
 * characters of its form_cd. Each handler walks the form's man elements and their data or sum_data
 * children. F103 and E103 forms are processed after the loop, retirement pension first, because
 * both share running pension totals.
 */
using System.Xml;
using System.Data;
using System.Windows.Forms;

namespace PDF_Txt
{
    /// <summary>
    /// Callers read the public tables after startXmlParser returns true. One instance serves one
    /// parse: a second call adds the same columns again, throws inside the try block and returns
    /// false.
    /// </summary>
    public class XmlPaser
    {
        //생성자 리턴값 xmlStr.
        private string xmlTxt = "";

        /// <summary>
        /// A102X replaces this with a fresh table, so only the rows of the last A102 form survive.
        /// If no A102 form appears, it stays a table with no columns.
        /// </summary>
        public DataTable 보험료 = new DataTable();
        /// <summary>
        /// B101X rebuilds this table. B201Y only updates or extends it, and does nothing while it
        /// has no rows.
        /// </summary>
        public DataTable 의료비 = new DataTable();
        /// <summary>
        /// C101X, C202X, C301X, C401X and C501X share this table. Whichever runs first adds the
        /// three columns. The later handlers merge into an existing row by name, while C101X always
        /// appends.
        /// </summary>
        public DataTable 교육비 = new DataTable();
        /// <summary>
        /// Holds one summary row per person and payment type (useType). Its columns come from
        /// dataTableInit, so repeated card forms just append. G404X folds prepaid sums into the
        /// 직불카드 row.
        /// </summary>
        public DataTable 신용카드 = new DataTable();
        /// <summary>
        /// D101X fills this with gbn 21 rows and E102X with gbn 22 and 71 rows. Whichever of the
        /// two runs first adds the columns.
        /// </summary>
        public DataTable 연금저축 = new DataTable();
        /// <summary>
        /// 기부금, 장기주택저당차입금, 장기집합투자증권저축, 주택임차차입금, 주택마련저축, 건강보험료, 국민연금, 고용보험 and 월세 get their columns
        /// from their handler every time it runs. A second form with the same prefix repeats
        /// Columns.Add, which throws DuplicateNameException and makes startXmlParser return false.
        /// </summary>
        public DataTable 기부금 = new DataTable();
        public DataTable 장기주택저당차입금 = new DataTable();
        /// <summary>
        /// Only F102X fills this table, with gbn 11 and gbn 72 rows.
        /// </summary>
        public DataTable 퇴직연금 = new DataTable();
        public DataTable 장기집합투자증권저축 = new DataTable();
        public DataTable 주택임차차입금 = new DataTable();
        public DataTable 주택마련저축 = new DataTable();
        public DataTable 건강보험료 = new DataTable();
        public DataTable 국민연금 = new DataTable();
        public DataTable 고용보험 = new DataTable();
        public DataTable 월세 = new DataTable();
        /// <summary>
        /// Its columns come from dataTableInit, so QX01Y can append to it once for each Q101, Q201
        /// or Q301 form.
        /// </summary>
        public DataTable 벤처기업투자 = new DataTable();        

        /// <summary>
        /// T101M and R101M fill these two tables with name, code and resident-number rows. Their
        /// columns come from dataTableInit.
        /// </summary>
        public DataTable 소득기준초과부양가족 = new DataTable(); 
        public DataTable 장애인대상가족 = new DataTable();

        /// <summary>
        /// The detail tables keep one row per source item or per positive amount, while the summary
        /// tables keep totals. They are never cleared, so rows from repeated forms accumulate.
        /// </summary>
        public DataTable 신용카드_상세 = new DataTable();
        public DataTable 보험료_상세 = new DataTable();
        public DataTable 교육비_상세 = new DataTable();

        /// <summary>
        /// A102X matches insured names against this table's f_name column, and C101X reads
        /// F_FAMILYCD from it. Both columns must therefore exist in the table passed to the
        /// constructor.
        /// </summary>
        public DataTable 기본공제리스트 = new DataTable();

        /// <summary>
        /// The saved pension nodes belong to this document and are read after the form loop ends.
        /// </summary>
        private XmlDocument doc = new System.Xml.XmlDocument();
        /// <summary>
        /// C101X compares this exactly, case and spaces included, with each man's name to put the
        /// employee's own education items into category 1.
        /// </summary>
        private string empnm = "";

        /// <summary>
        /// Shared pension limit. E102X sets it to 6,000,000 only while it is still 0. F102X sets it
        /// to 9,000,000, and because F102X runs first, pension savings then share the 9,000,000
        /// limit; E102X lowers it so that pension savings alone stay within 6,000,000.
        /// </summary>
        private double 연금한도 = 0;
        /// <summary>
        /// Running amount counted against 연금한도. F102X overwrites it with its retirement total after
        /// each item, and E102X adds pension savings on top. It is shared by both forms and by
        /// every person in them.
        /// </summary>
        private double 연금합계 = 0;
        /// <summary>
        /// Running total of ISA transfer amounts. F102X hands its own ISA total over through this
        /// field, and E102X keeps adding to it until ISA연금추가한도 is reached.
        /// </summary>
        private double ISA연금추가합계 = 0;
        /// <summary>
        /// F102X applies this cap to its own ISA total and E102X to the combined total it inherits.
        /// </summary>
        private double ISA연금추가한도 = 30000000;

        /// <summary>
        /// The save methods keep these nodes during the form loop. When several such forms occur,
        /// only the last of each kind is processed.
        /// </summary>
        private XmlNode 연금저축Node = null;
        private XmlNode 퇴직연금저축Node = null;

        /// <summary>
        /// Only stores its inputs; nothing is parsed until startXmlParser. A null dt throws here,
        /// outside the parser's catch block.
        /// </summary>
        public XmlPaser(string xmlStr, string Empnm, DataTable dt)
        {
            xmlTxt = xmlStr;
            empnm = Empnm;
            // Copy takes both schema and rows, so later edits to the caller's table do not change
            // name matching or family codes.
            기본공제리스트 = dt.Copy();
        }

        /// <summary>
        /// Normalizes a name for comparison. If the first character is a letter, it uppercases the
        /// name and strips every space, so "Ab cd" becomes "ABCD". char.IsLetter also accepts
        /// Hangul syllables, so Korean names take the same branch and lose their spaces. An empty
        /// string throws ArgumentOutOfRangeException and null throws ArgumentNullException.
        /// </summary>
        public string foreignerCheck(string name)
        {
            string ret = "";

            if (char.IsLetter(name, 0))
            {
                ret = name.ToUpper().Replace(" ","");
            }
            else
            {
                // A name that starts with a digit, space or symbol is compared as given, inner
                // spaces included.
                ret = name;
            }

            return ret;
        }

        /// <summary>
        /// Adds columns only to the tables whose handlers never add their own: the card, detail,
        /// venture and family tables. A second call on the same instance throws because the column
        /// names already exist.
        /// </summary>
        private void dataTableInit()
        {
            신용카드.Columns.Add("f_name", typeof(string));
            신용카드.Columns.Add("useType", typeof(string)); //신용카드, 현금영수증, 직불카드
            신용카드.Columns.Add("amt1", typeof(decimal)); //일반사용액
            신용카드.Columns.Add("amt2", typeof(decimal)); //전통시장사용
            신용카드.Columns.Add("amt3", typeof(decimal)); //대중교통사용
            신용카드.Columns.Add("amt4", typeof(decimal)); //도서공연비사용
            // None of the card handlers writes amt5, so it stays DBNull in every summary row.
            신용카드.Columns.Add("amt5", typeof(decimal));

            신용카드_상세.Columns.Add("name", typeof(string));
            신용카드_상세.Columns.Add("gbn", typeof(string));
            신용카드_상세.Columns.Add("pname", typeof(string));
            // The card handlers write name, gbn, amount and subtype only, so pname and amount1
            // stay DBNull in card detail rows.
            신용카드_상세.Columns.Add("amount", typeof(double));
            신용카드_상세.Columns.Add("amount1", typeof(double));
            신용카드_상세.Columns.Add("subtype", typeof(string));

            보험료_상세.Columns.Add("name", typeof(string));
            보험료_상세.Columns.Add("gbn", typeof(string));
            보험료_상세.Columns.Add("pname", typeof(string));
            보험료_상세.Columns.Add("amount", typeof(double));

            교육비_상세.Columns.Add("name", typeof(string));
            교육비_상세.Columns.Add("gbn", typeof(string));
            교육비_상세.Columns.Add("amount", typeof(double));
            교육비_상세.Columns.Add("subtype", typeof(string));

            벤처기업투자.Columns.Add("f_name", typeof(string));
            벤처기업투자.Columns.Add("gbn", typeof(string));
            벤처기업투자.Columns.Add("gbnname", typeof(string));
            벤처기업투자.Columns.Add("company", typeof(string));
            벤처기업투자.Columns.Add("companycode", typeof(string));
            벤처기업투자.Columns.Add("account", typeof(string));
            벤처기업투자.Columns.Add("investyear", typeof(string));
            벤처기업투자.Columns.Add("investgbn", typeof(string));
            벤처기업투자.Columns.Add("YgjAmt", typeof(decimal));
            벤처기업투자.Columns.Add("fundnm", typeof(string));

            소득기준초과부양가족.Columns.Add("f_name", typeof(string));
            소득기준초과부양가족.Columns.Add("gbn", typeof(string));
            소득기준초과부양가족.Columns.Add("jumin", typeof(string));

            장애인대상가족.Columns.Add("f_name", typeof(string));
            장애인대상가족.Columns.Add("gbn", typeof(string));
            장애인대상가족.Columns.Add("jumin", typeof(string));
        }

        /// <summary>
        /// Runs the whole parse: columns, XML load, dispatch loop, then the two deferred pension
        /// forms. Any exception on the way leaves the tables partly filled and returns false.
        /// </summary>
        public bool startXmlParser()
        {
            try
            {
                dataTableInit();

                // With no resolver, LoadXml does not fetch external resources such as a DTD or
                // entities named in the input.
                doc.XmlResolver = null;
                doc.LoadXml(xmlTxt);
                

                // Visits only form elements directly under a yesone root. Any other document shape
                // produces no rows but still returns true.
                foreach (XmlNode node in doc.SelectNodes("yesone/form"))
                {
                    // A form without a form_cd attribute throws NullReferenceException here, which
                    // aborts the whole parse, not just that form.
                    string form_cd = node.Attributes["form_cd"].Value;

                    if (string.IsNullOrEmpty(form_cd)) continue;
                    // Codes of four characters or fewer are skipped. The switch uses only the
                    // first four characters, so "A102Y" reaches A102X.
                    if (form_cd.Length <= 4) continue;

                    // Several prefixes go to handlers with other names: C102 to C101X, N102 to
                    // N101X, G113 to G104X, and Q101, Q201 and Q301 all to QX01Y. Unknown prefixes
                    // are ignored.
                    switch (form_cd.Substring(0, 4))
                    {
                        case "A102":
                            A102X(node, form_cd);
                            break;
                        case "B101":
                            B101X(node, form_cd);
                            break;
                        case "C102":
                            C101X(node, form_cd);
                            break;
                        case "C202":
                            C202X(node, form_cd);
                            break;
                        case "C301":
                            C301X(node, form_cd);
                            break;
                        case "C401":
                            C401X(node, form_cd);
                            break;
                        case "C501":
                            C501X(node, form_cd);
                            break;
                        case "D101":
                            D101X(node, form_cd);
                            break;
                        // F103 and E103 are only remembered here, so their processing order does
                        // not depend on where they appear in the XML.
                        case "F103":
                            F102X_Save(node);
                            break;
                        case "E103":
                            E102X_Save(node);
                            break;
                        case "G113":
                            G104X(node, form_cd);
                            break;
                        case "G213":
                            G205X(node, form_cd);
                            break;
                        case "G313":
                            G304X(node, form_cd);
                            break;
                        case "G413":
                            G404X(node, form_cd);
                            break;
                        case "J101":
                            J101X(node, form_cd);
                            break;
                        case "J203":
                            J203X(node, form_cd);
                            break;
                        case "J301":
                            J301X(node, form_cd);
                            break;
                        case "L102":
                            L102X(node, form_cd);
                            break;
                        case "N102":
                            N101X(node, form_cd);
                            break;
                        case "O101":
                            O101M(node, form_cd);
                            break;
                        case "P102":
                            P101M(node, form_cd);
                            break;
                        case "J501":
                            J501Y(node, form_cd);
                            break;
                        case "B201":
                            B201Y(node, form_cd);
                            break;
                        case "Q101":
                            QX01Y(node, form_cd);
                            break;
                        case "Q201":
                            QX01Y(node, form_cd);
                            break;
                        case "Q301":
                            QX01Y(node, form_cd);
                            break;
                        case "S101":
                            S101M(node, form_cd);
                            break;
                        case "T101":
                            T101M(node, form_cd);
                            break;
                        case "R101":
                            R101M(node, form_cd);
                            break;
                        default:
                            break;
                    }

                }

                // Retirement pension must run before pension savings. F102X sets the 9,000,000
                // limit and copies its totals into 연금합계 and ISA연금추가합계, and E102X continues from
                // those values. Swapping the two calls would let pension savings use up the limit
                // first.
                if (퇴직연금저축Node != null)
                {
                    F102X(퇴직연금저축Node);
                }

                if (연금저축Node != null)
                {
                    E102X(연금저축Node);
                }
              
                return true;
            }
            catch(System.Exception e)
            {
                // This message is shown for any exception, including missing elements or
                // unparsable amounts in well-formed XML; e.Message tells the causes apart.
                MessageBox.Show("XML 형식이 아닙니다."+e.Message);
                return false;
            }
        }

        //보험료(A102)
        private void A102X(XmlNode node, string form_cd)
        {
            // Builds 보험료 with one row per man. F_BOHUM sums G0001 items and J_BOHUM sums every
            // other code. An item counts only when its insured name (insu1_nm) matches a dependant
            // after foreignerCheck, and each counted item also gets a 보험료_상세 row.
            DataRow dr;
            string name = "";
            double F_BOHUM = 0;
            double J_BOHUM = 0;

            // Assigning a new table instead of clearing the old one means an earlier A102 form's
            // rows are dropped.
            보험료 = new DataTable();
            보험료.Columns.Add("f_name", typeof(string));
            보험료.Columns.Add("F_BOHUM", typeof(decimal));
            보험료.Columns.Add("J_BOHUM", typeof(decimal));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                F_BOHUM = 0;
                J_BOHUM = 0;
                name = "";
                name = manNode.Attributes["name"].Value;

                // Amounts are summed per man. For example, an item of 100,000 with G0001 and one
                // of 50,000 with any other code give F_BOHUM 100,000 and J_BOHUM 50,000.
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string dat_cd = n.Attributes["dat_cd"].Value;
                    string IName = n.SelectSingleNode("insu1_nm").InnerText.Trim();
                    string Amt = n.SelectSingleNode("sum").InnerText;

                    // Linear scan of the dependants. The break after the first match makes each
                    // item count once, even if two dependants normalize to the same name. An
                    // insured person not in the list adds nothing to the totals or the detail
                    // table.
                    for (int i = 0; i < 기본공제리스트.Rows.Count; i++)
                    {
                        if (foreignerCheck(IName).Equals(foreignerCheck(기본공제리스트.Rows[i]["f_name"].ToString())))
                        {
                            // Any dat_cd other than G0001 goes into the second total and is
                            // recorded with gbn G0002.
                            if ("G0001".Equals(dat_cd))
                            {
                                F_BOHUM = F_BOHUM + double.Parse(Amt);

                                dr = 보험료_상세.NewRow();
                                dr["name"] = name;
                                dr["gbn"] = "G0001";
                                dr["amount"] = double.Parse(Amt);
                                dr["pname"] = IName;
                                보험료_상세.Rows.Add(dr);
                            }
                            else
                            {
                                J_BOHUM = J_BOHUM + double.Parse(Amt);

                                dr = 보험료_상세.NewRow();
                                dr["name"] = name;
                                dr["gbn"] = "G0002";
                                dr["amount"] = double.Parse(Amt);
                                dr["pname"] = IName;
                                보험료_상세.Rows.Add(dr);
                            }
                            break;
                        }
                    }
                }

                // A row is written for every named man even when none of his items matched, giving
                // zeros in both columns.
                if (!string.IsNullOrEmpty(name))
                {
                    dr = 보험료.NewRow();
                    dr["f_name"] = name;
                    dr["F_BOHUM"] = F_BOHUM;
                    dr["J_BOHUM"] = J_BOHUM;

                    보험료.Rows.Add(dr);
                }



            }
        }


        //의료비(B101)
        private void B101X(XmlNode node, string form_cd)
        {
            // Builds 의료비 with one row per man, keyed by name and the first seven characters of
            // resid. Items are sorted into amounts by dat_cd, with a per-item cap on one kind and
            // a per-person cap on another. F_HOSPITAL5 is written as 0 here and set later by
            // B201Y.
            DataRow dr;
            string name = "";
            string jumin = "";
            double G0023 = 0; //의료비
            double G0049 = 0; //안경구입비
            double G0034 = 0; //난임시술비
            double G0026 = 0; //치료장애인보장구
            double G0040 = 0; //미숙아 및 선천성이상
            

            의료비 = new DataTable();
            의료비.Columns.Add("f_name", typeof(string));
            의료비.Columns.Add("f_jumin", typeof(string));
            의료비.Columns.Add("F_HOSPITAL", typeof(decimal));
            의료비.Columns.Add("F_HOSPITAL2", typeof(decimal));
            의료비.Columns.Add("F_HOSPITAL3", typeof(decimal));
            의료비.Columns.Add("F_HOSPITAL4", typeof(decimal));
            의료비.Columns.Add("F_HOSPITAL5", typeof(decimal));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                G0023 = 0;
                G0049 = 0;
                G0034 = 0;
                G0026 = 0;
                G0040 = 0;
                name = "";
                jumin = "";

                name = manNode.Attributes["name"].Value;
                jumin = manNode.Attributes["resid"].Value;
                // Substring throws ArgumentOutOfRangeException if resid has fewer than seven
                // characters, which ends the parse.
                jumin = jumin.Substring(0,7);

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string dat_cd = n.Attributes["dat_cd"].Value;
                    string Amt = n.SelectSingleNode("sum").InnerText;

                    // G0027 and G0049 both go into F_HOSPITAL2. Any code the branches below do not
                    // name falls into F_HOSPITAL, including G0040.
                    if ("G0027".Equals(dat_cd) || "G0049".Equals(dat_cd) )
                    {
                        G0049 += double.Parse(Amt);
                    }
                    else if ("G0034".Equals(dat_cd))
                    {
                        //난임
                        if (double.Parse(Amt) > 2000000)
                        {
                            // The 2,000,000 cap applies to each item separately, not to the sum.
                            // Items of 2,500,000 and 1,000,000 therefore give 3,000,000.
                            G0034 += 2000000;
                        }
                        else
                        {
                            G0034 += double.Parse(Amt);
                        }
                    }
                    else if ("G0026".Equals(dat_cd))
                    {
                        // G0026 is summed without a cap here and limited to 500,000 only when the
                        // row is written. For example, 300,000 + 400,000 stores 500,000.
                        G0026 += double.Parse(Amt);
                    }
                    else
                    {
                        G0023 += double.Parse(Amt);
                    }
                }

                if (!string.IsNullOrEmpty(name))
                {
                    dr = 의료비.NewRow();
                    dr["f_name"] = name;
                    dr["f_jumin"] = jumin;
                    dr["F_HOSPITAL"] = G0023;
                    dr["F_HOSPITAL2"] = G0049; //안경구입비
                    dr["F_HOSPITAL3"] = G0034; //난임
                    if (G0026 > 500000)
                    {
                        dr["F_HOSPITAL4"] = 500000;
                    }
                    else
                    {
                        dr["F_HOSPITAL4"] = G0026; //치료비
                    }
                    dr["F_HOSPITAL5"] = G0040; //미숙아
                    의료비.Rows.Add(dr);
                }

                
            }
        }
        //신체장애자 보장구구입비(B201)
        private void B201Y(XmlNode node, string form_cd)
        {
           
            // Adds G0040 amounts to the table built by B101X and ignores every other code. It
            // returns at once while 의료비 has no rows, so B201 data that arrives before any B101
            // rows is dropped.
            DataRow dr;
            string name = "";
            string jumin = "";            
            double G0040 = 0; //미숙아 및 선천성이장애인특수교육비 
            DataRow[] rows;

            if(의료비.Rows.Count == 0)
            {
                return;
            }

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                G0040 = 0;
                name = "";
                jumin = "";

                name = manNode.Attributes["name"].Value;
                jumin = manNode.Attributes["resid"].Value;
                // The same seven-character rule as in B101X applies, and a shorter resid throws.
                jumin = jumin.Substring(0, 7);

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string dat_cd = n.Attributes["dat_cd"].Value;//소득공제 유형 코드
                    string Amt = n.SelectSingleNode("sum").InnerText; //사용금액
                   
                    if ("G0040".Equals(dat_cd))
                    {
                        G0040 +=   double.Parse(Amt);
                    }
                }

                if (!string.IsNullOrEmpty(name))
                {
                    // Single quotes are doubled so names containing an apostrophe still form a
                    // valid Select filter. The first matching row has F_HOSPITAL5 replaced, not
                    // increased, so a second B201 form for the same person overwrites the value.
                    rows = 의료비.Select("f_name='"+ name.Replace("'", "''") +"'");
                    if (rows.Length > 0)
                    {
                        rows[0]["F_HOSPITAL5"] = G0040;
                    }
                    else
                    {
                        // A person without B101 data gets a new row with zeros in the other four
                        // amount columns.
                        dr = 의료비.NewRow();
                        dr["f_name"] = name;
                        dr["f_jumin"] = jumin;
                        dr["F_HOSPITAL"] = 0; //의료비
                        dr["F_HOSPITAL2"] = 0; //안경구입비
                        dr["F_HOSPITAL3"] = 0; //난임
                        dr["F_HOSPITAL4"] = 0; //치료비
                        dr["F_HOSPITAL5"] = G0040; //미숙아
                        의료비.Rows.Add(dr);
                    }
                   
                }
            }
        }

        //본인 교육비(C101)
        private void C101X(XmlNode node, string form_cd)
        {
            // Handles education items for the employee and dependants. For each item it derives a
            // category in 교육비gbn and a possibly capped amount, and writes one 교육비_상세 row. It then
            // appends one 교육비 row per man that carries the last item's category; unlike the other
            // education handlers it never merges by name.
            DataRow dr;
            string name = "";
            double Amt = 0.0;
            // 교육비gbn is not reset per man or per item. An item whose codes match none of the rules
            // keeps the category of the previous item, even one belonging to the previous person.
            string 교육비gbn = "";

            // Shares its column set with the other education handlers; whichever runs first
            // creates it.
            if (교육비.Columns == null || 교육비.Columns.Count == 0)
            {
                교육비.Columns.Add("f_name", typeof(string));
                교육비.Columns.Add("gbn", typeof(string));
                교육비.Columns.Add("F_EDU", typeof(decimal));
            }

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    // The checks run in order and later ones override earlier ones. dat_cd sets 4,
                    // 3 or 2; edu_tp H, J or K then forces 5; edu_tp 1, 8, F or G forces 2; and a
                    // name equal to empnm forces 1. For example, G0004 with edu_tp J for a
                    // dependant ends as 5.
                    if ("G0006".Equals(n.Attributes["dat_cd"].Value))
                        교육비gbn = "4"; //대학원
                    else if ("G0004".Equals(n.Attributes["dat_cd"].Value) || "G0008".Equals(n.Attributes["dat_cd"].Value))
                        교육비gbn = "3"; //대학교
                    else if ("G0007".Equals(n.Attributes["dat_cd"].Value))
                        교육비gbn = "2";

                    // edu_tp and edu_cl are read for every item, so a data element without them
                    // throws and ends the parse.
                    if ("H".Equals(n.Attributes["edu_tp"].Value) || "J".Equals(n.Attributes["edu_tp"].Value) || "K".Equals(n.Attributes["edu_tp"].Value))
                        교육비gbn = "5";

                    if ("1".Equals(n.Attributes["edu_tp"].Value) || "8".Equals(n.Attributes["edu_tp"].Value) || "F".Equals(n.Attributes["edu_tp"].Value) || "G".Equals(n.Attributes["edu_tp"].Value))
                        교육비gbn = "2";

                    if (empnm.Equals(name))
                        교육비gbn = "1";

                    string tmpAmt = "0";
                    // Items with edu_cl A count in full. Any other class is capped at 300,000 per
                    // item, so 500,000 adds 300,000 to the total while the detail row still
                    // records 500,000.
                    if ("A".Equals(n.Attributes["edu_cl"].Value))
                    {
                        tmpAmt = n.SelectSingleNode("sum").InnerText;
                        Amt += double.Parse(tmpAmt);
                    }
                    else
                    {
                        tmpAmt = n.SelectSingleNode("sum").InnerText;
                        if (double.Parse(tmpAmt) > 300000)
                            Amt += 300000;
                        else
                            Amt += double.Parse(tmpAmt);
                    }

                    dr = 교육비_상세.NewRow();
                    dr["name"] = name;
                    dr["amount"] = double.Parse(tmpAmt);
                    // The detail gbn renumbers the category: 2 becomes 1, 3 becomes 2, 4 becomes
                    // 3, and 1, 5 or 6 become 4. An empty category leaves gbn DBNull.
                    if (교육비gbn.Equals("2"))
                    {
                        dr["gbn"] = "1";
                    }
                    else if (교육비gbn.Equals("3"))
                    {
                        dr["gbn"] = "2";
                    }
                    else if (교육비gbn.Equals("4"))
                    {
                        dr["gbn"] = "3";
                    }
                    else if (교육비gbn.Equals("1") || 교육비gbn.Equals("5") || 교육비gbn.Equals("6"))
                    {
                        dr["gbn"] = "4";
                    }
                    // Category 5 gives subtype 2 and takes precedence over edu_cl B, which gives
                    // 4; everything else gets 1.
                    if (교육비gbn.Equals("5"))
                        dr["subtype"] = "2";
                    else if("B".Equals(n.Attributes["edu_cl"].Value))
                        dr["subtype"] = "4";
                    else
                        dr["subtype"] = "1";
                    교육비_상세.Rows.Add(dr);
                }
                if (!string.IsNullOrEmpty(name))
                {
                    // Looks up the dependant by exact name in the copied list. A person whose
                    // F_FAMILYCD is "2" gets a 교육비 row only in category 5. Everyone else gets a
                    // row, including names not in the list.
                    DataRow[] rows = 기본공제리스트.Select("f_name='" + name.Replace("'", "''") + "'");
                    if (rows.Length > 0)
                    {
                        if ("2".Equals(rows[0]["F_FAMILYCD"].ToString()))
                        {
                            if ("5".Equals(교육비gbn))
                            {
                                dr = 교육비.NewRow();
                                dr["f_name"] = name;
                                dr["gbn"] = 교육비gbn;
                                dr["F_EDU"] = Amt;
                                교육비.Rows.Add(dr);
                            }
                        }
                        else
                        {
                            dr = 교육비.NewRow();
                            dr["f_name"] = name;
                            dr["gbn"] = 교육비gbn;
                            dr["F_EDU"] = Amt;
                            교육비.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        dr = 교육비.NewRow();
                        dr["f_name"] = name;
                        dr["gbn"] = 교육비gbn;
                        dr["F_EDU"] = Amt;
                        교육비.Rows.Add(dr);
                    }
                }
            }
        }


        //국세청 C202
        private void C202X(XmlNode node, string form_cd)
        {
            // For each man, every item gets a detail row with gbn 4 and subtype 1. The man's total
            // is then added to the first 교육비 row with the same name, or starts a new row in
            // category 1.
            DataRow dr;
            string name = "";
            double Amt = 0.0;

            if (교육비.Columns == null || 교육비.Columns.Count == 0)
            {
                교육비.Columns.Add("f_name", typeof(string));
                교육비.Columns.Add("gbn", typeof(string));
                교육비.Columns.Add("F_EDU", typeof(decimal));
            }

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0.0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string dat_cd = n.Attributes["dat_cd"].Value;
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt += double.Parse(Amt1);

                    dr = 교육비_상세.NewRow();
                    dr["name"] = name;
                    dr["gbn"] = "4";
                    dr["amount"] = double.Parse(Amt1);
                    dr["subtype"] = "1";
                    교육비_상세.Rows.Add(dr);
                }
                // A man without data still reaches this point with a total of 0. This creates a
                // zero row or leaves an existing row unchanged.
                if (!string.IsNullOrEmpty(name))
                {
                    // Merging keeps the category of the earlier row. For example, an existing
                    // 200,000 row plus items of 100,000 and 50,000 becomes 350,000.
                    DataRow[] rows = 교육비.Select("f_name = '" + name.Replace("'", "''") + "'");
                    if (rows.Length > 0)
                    {
                        rows[0]["F_EDU"] = double.Parse(rows[0]["F_EDU"].ToString()) + Amt;
                    }
                    else
                    {
                        dr = 교육비.NewRow();
                        dr["f_name"] = name;
                        dr["gbn"] = "1";
                        dr["F_EDU"] = Amt;
                        교육비.Rows.Add(dr);
                    }
                }
            }
        }


        //국세청 C301
        private void C301X(XmlNode node, string form_cd)
        {
            // Same flow as C202X, but detail rows get gbn 2 and subtype 3, and a new summary row
            // gets category 3.
            DataRow dr;
            string name = "";
            double Amt = 0.0;

            if (교육비.Columns == null || 교육비.Columns.Count == 0)
            {
                교육비.Columns.Add("f_name", typeof(string));
                교육비.Columns.Add("gbn", typeof(string));
                교육비.Columns.Add("F_EDU", typeof(decimal));
            }

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string dat_cd = n.Attributes["dat_cd"].Value;
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt += double.Parse(Amt1);

                    dr = 교육비_상세.NewRow();
                    dr["name"] = name;
                    dr["gbn"] = "2";
                    dr["amount"] = double.Parse(Amt1);
                    dr["subtype"] = "3";
                    교육비_상세.Rows.Add(dr);
                }
                if (!string.IsNullOrEmpty(name))
                {
                    // A person who already has a row from an earlier education form keeps that
                    // row's category; only F_EDU grows.
                    DataRow[] rows = 교육비.Select("f_name = '" + name.Replace("'", "''") + "'");
                    if (rows.Length > 0)
                    {
                        rows[0]["F_EDU"] = double.Parse(rows[0]["F_EDU"].ToString()) + Amt;
                    }
                    else
                    {
                        dr = 교육비.NewRow();
                        dr["f_name"] = name;
                        dr["gbn"] = "3";
                        dr["F_EDU"] = Amt;
                        교육비.Rows.Add(dr);
                    }
                }
            }

        }

        //국세청 C401
        private void C401X(XmlNode node, string form_cd)
        {
            // Same flow and codes as C202X: detail gbn 4 with subtype 1, and new summary rows in
            // category 1.
            DataRow dr;
            string name = "";
            double Amt = 0.0;

            if (교육비.Columns == null || 교육비.Columns.Count == 0)
            {
                교육비.Columns.Add("f_name", typeof(string));
                교육비.Columns.Add("gbn", typeof(string));
                교육비.Columns.Add("F_EDU", typeof(decimal));
            }

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string dat_cd = n.Attributes["dat_cd"].Value;
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt += double.Parse(Amt1);
                    dr = 교육비_상세.NewRow();
                    dr["name"] = name;
                    dr["gbn"] = "4";
                    dr["amount"] = double.Parse(Amt1);
                    dr["subtype"] = "1";
                    교육비_상세.Rows.Add(dr);
                }
                if (!string.IsNullOrEmpty(name))
                {
                    DataRow[] rows = 교육비.Select("f_name = '" + name.Replace("'", "''") + "'");
                    if (rows.Length > 0)
                    {
                        rows[0]["F_EDU"] = double.Parse(rows[0]["F_EDU"].ToString()) + Amt;
                    }
                    else
                    {
                        dr = 교육비.NewRow();
                        dr["f_name"] = name;
                        dr["gbn"] = "1";
                        dr["F_EDU"] = Amt;
                        교육비.Rows.Add(dr);
                    }
                }
            }
        }

        //국세청 C501 대학교부속 , 어린이집, 학원
        private void C501X(XmlNode node, string form_cd)
        {
            // Handles C501 items per man. edu_tp M gives subtype 5 and anything else 6; edu_end 1
            // or 4 gives gbn 2 and anything else 3. Detail rows keep each item's codes, and the
            // man's total merges into an existing 교육비 row or starts one with the gbn of his last
            // item.
            DataRow dr;
            string name = "";
            double Amt = 0.0;
            string gbn = "";
            string subtype = "";

            if (교육비.Columns == null || 교육비.Columns.Count == 0)
            {
                교육비.Columns.Add("f_name", typeof(string));
                교육비.Columns.Add("gbn", typeof(string));
                교육비.Columns.Add("F_EDU", typeof(decimal));
            }

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                // gbn and subtype are reset per man. A man without data therefore gets a new row
                // with an empty gbn and F_EDU 0.
                gbn = "";
                subtype = "";
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    // Every item must carry edu_end and edu_tp; a missing attribute throws and
                    // ends the parse.
                    string child_cate = n.Attributes["edu_end"].Value;
                    if (n.Attributes["edu_tp"].Value == "M")
                    {
                        subtype = "5";
                    }
                    else
                    {
                        subtype = "6";
                    }
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt += double.Parse(Amt1);
                    dr = 교육비_상세.NewRow();
                    dr["name"] = name;
                    
                    if (child_cate.Equals("1") || child_cate.Equals("4"))
                        gbn = "2";
                    else
                        gbn = "3";

                    dr["gbn"] = gbn;
                    dr["amount"] = double.Parse(Amt1);
                    dr["subtype"] = subtype;
                    교육비_상세.Rows.Add(dr);
                }
                if (!string.IsNullOrEmpty(name))
                {
                    DataRow[] rows = 교육비.Select("f_name = '" + name.Replace("'", "''") + "'");
                    if (rows.Length > 0)
                    {
                        rows[0]["F_EDU"] = double.Parse(rows[0]["F_EDU"].ToString()) + Amt;
                    }
                    else
                    {
                        dr = 교육비.NewRow();
                        dr["f_name"] = name;
                        dr["gbn"] = gbn;
                        dr["F_EDU"] = Amt;
                        교육비.Rows.Add(dr);
                    }
                }
            }

        }

        //개인연금저축(D101) 
        private void D101X(XmlNode node, string form_cd)
        {
            // Appends one 연금저축 row per item with gbn 21 and the sum as amount. No limit is applied
            // here, and these amounts are not counted in 연금합계, so they do not reduce the room
            // E102X sees.
            DataRow dr;
            string name = "";
            double Amt = 0;

            // E102X creates the same columns. The check lets either handler run first.
            if (연금저축.Columns == null || 연금저축.Columns.Count == 0)
            {
                연금저축.Columns.Add("f_name", typeof(string));
                연금저축.Columns.Add("gbn", typeof(string));
                연금저축.Columns.Add("gbnname", typeof(string));
                연금저축.Columns.Add("company", typeof(string));
                연금저축.Columns.Add("companycode", typeof(string));
                연금저축.Columns.Add("account", typeof(string));
                연금저축.Columns.Add("YgjAmt", typeof(decimal));
            }

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn = n.Attributes["dat_cd"].Value;
                    string company = n.Attributes["trade_nm"].Value;
                    string acc_no = n.Attributes["acc_no"].Value;
                    string company_cd = n.SelectSingleNode("com_cd").InnerText;
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    // Amt holds each item's own sum; nothing is totalled per man.
                    Amt = double.Parse(Amt1);

                    dr = 연금저축.NewRow();
                    dr["f_name"] = name;
                    dr["gbn"] = "21";
                    dr["gbnname"] = "개인연금저축";
                    dr["company"] = company;
                    dr["companycode"] = company_cd;
                    dr["account"] = acc_no;
                    dr["YgjAmt"] = Amt;

                    연금저축.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Keeps the node for E102X after the loop. A later E103 form replaces an earlier one.
        /// </summary>
        private void E102X_Save(XmlNode node)
        {
            연금저축Node = node;
        }

        /// <summary>
        /// Keeps the node for F102X after the loop. A later F103 form replaces an earlier one.
        /// </summary>
        private void F102X_Save(XmlNode node)
        {
            퇴직연금저축Node = node;

        }

        //연금저축(E102)
        private void E102X(XmlNode node)
        {
            // Splits each pension savings item into regular pension rows (gbn 22) and ISA transfer
            // rows (gbn 71), using the shared totals left by F102X. If the full amount fits under
            // 연금한도, the item becomes one gbn 22 row; otherwise the part up to the limit goes to
            // gbn 22 and an ISA amount to gbn 71. Once no room is left, only ISA rows are added,
            // up to 30,000,000 in total.
            DataRow dr;
            string name = "";
            double pay = 0;
            double isa = 0;
           


            // Same column set as D101X; whichever runs first creates it.
            if (연금저축.Columns == null || 연금저축.Columns.Count == 0)
            {
                연금저축.Columns.Add("f_name", typeof(string));
                연금저축.Columns.Add("gbn", typeof(string));
                연금저축.Columns.Add("gbnname", typeof(string));
                연금저축.Columns.Add("company", typeof(string));
                연금저축.Columns.Add("companycode", typeof(string));
                연금저축.Columns.Add("account", typeof(string));
                연금저축.Columns.Add("YgjAmt", typeof(decimal));
            }
            if (node == null) return;

            
            // If F102X left 연금합계 at 2,000,000, the limit becomes min(9,000,000, 8,000,000) =
            // 8,000,000. At 5,000,000 it stays 9,000,000, leaving 4,000,000 of room. Without F102X
            // it is 6,000,000. The total carries over from person to person, so everyone shares
            // the same room.
            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                pay = 0;
                isa = 0;
                name = "";
                // 0 means F102X has not run. Otherwise the 9,000,000 limit F102X set stays in
                // force, and pension savings alone still take no more than 6,000,000 of it.
                연금한도 = System.Math.Min(연금한도 == 0 ? 6000000 : 연금한도, 연금합계 + 6000000);
                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn1 = n.Attributes["dat_cd"].Value;
                    string company = n.Attributes["trade_nm"].Value;
                    string acc_no = n.Attributes["acc_no"].Value;
                    string company_cd = n.SelectSingleNode("com_cd").InnerText;
                    string ddct_bs_ass_amt = n.SelectSingleNode("ddct_bs_ass_amt").InnerText;
                    string isa_ddct_bs_ass_amt = n.SelectSingleNode("isa_ddct_bs_ass_amt").InnerText;
                    pay = double.Parse(ddct_bs_ass_amt);
                    isa = double.Parse(isa_ddct_bs_ass_amt);

                    // First case: the whole amount fits. For example, a total of 2,000,000 plus
                    // 3,000,000 under a 6,000,000 limit gives one gbn 22 row of 3,000,000.
                    if (연금합계 + pay <= 연금한도)
                    {

                        dr = 연금저축.NewRow();
                        dr["f_name"] = name;
                        dr["gbn"] = "22";
                        dr["gbnname"] = "연금저축";
                        dr["company"] = company;
                        dr["companycode"] = company_cd;
                        dr["account"] = acc_no;
                        dr["YgjAmt"] = pay;

                        연금저축.Rows.Add(dr);
                        연금합계 += pay;
                    }
                    else //연금한도 초과
                    {
                        // Second case: the non-ISA part fits. The excess over the limit becomes
                        // the ISA row and the rest fills the limit exactly. With limit 6,000,000,
                        // total 5,000,000, pay 3,000,000 and isa 2,500,000, gbn 71 gets 2,000,000,
                        // gbn 22 gets 1,000,000, and the total ends at 6,000,000. The ISA cap is
                        // not checked in this branch.
                        if(연금합계 + (pay - isa) <= 연금한도)
                        {
                            
                            double isa1 = (연금합계 + pay) - 연금한도;

                            dr = 연금저축.NewRow();
                            dr["f_name"] = name;
                            dr["gbn"] = "22";
                            dr["gbnname"] = "연금저축";
                            dr["company"] = company;
                            dr["companycode"] = company_cd;
                            dr["account"] = acc_no;
                            dr["YgjAmt"] = (pay - isa1);

                            연금저축.Rows.Add(dr);
                            연금합계 += (pay - isa1);

                            dr = 연금저축.NewRow();
                            dr["f_name"] = name;
                            dr["gbn"] = "71";
                            dr["gbnname"] = "ISA연금저축";
                            dr["company"] = company;
                            dr["companycode"] = company_cd;
                            dr["account"] = acc_no;
                            dr["YgjAmt"] = isa1;
                            연금저축.Rows.Add(dr);
                            ISA연금추가합계 += isa1;
                        }
                        else if(연금합계 < 연금한도 && pay > 0)
                        {
                            // Third case: room remains, but even pay minus isa overshoots. The
                            // remaining room goes to gbn 22 and the full isa to gbn 71. With limit
                            // 6,000,000, total 5,000,000, pay 3,000,000 and isa 1,000,000, each
                            // row gets 1,000,000, and the other 1,000,000 of pay gets no row.
                            double isa1 = 연금한도 - 연금합계;

                            dr = 연금저축.NewRow();
                            dr["f_name"] = name;
                            dr["gbn"] = "22";
                            dr["gbnname"] = "연금저축";
                            dr["company"] = company;
                            dr["companycode"] = company_cd;
                            dr["account"] = acc_no;
                            dr["YgjAmt"] = isa1;

                            연금저축.Rows.Add(dr);

                            연금합계 += isa1;

                            dr = 연금저축.NewRow();
                            dr["f_name"] = name;
                            dr["gbn"] = "71";
                            dr["gbnname"] = "ISA연금저축";
                            dr["company"] = company;
                            dr["companycode"] = company_cd;
                            dr["account"] = acc_no;
                            dr["YgjAmt"] = isa;
                            연금저축.Rows.Add(dr);
                            ISA연금추가합계 += isa;
                        }
                        else
                        {
                            // Reached only when the total already equals the limit, because the
                            // first case catches any item that still has room and pay of zero or
                            // less. Only the ISA amount then counts, capped at 30,000,000 overall.
                            // With 29,000,000 used and isa 2,000,000, a 1,000,000 row is added;
                            // once the cap is full, the item adds nothing.
                            if(ISA연금추가합계 + isa<= ISA연금추가한도)
                            {
                                dr = 연금저축.NewRow();
                                dr["f_name"] = name;
                                dr["gbn"] = "71";
                                dr["gbnname"] = "ISA연금저축";
                                dr["company"] = company;
                                dr["companycode"] = company_cd;
                                dr["account"] = acc_no;
                                dr["YgjAmt"] = isa;
                                연금저축.Rows.Add(dr);

                                ISA연금추가합계 += isa;
                            }
                            else 
                            {
                                if(ISA연금추가합계 < ISA연금추가한도)
                                {
                                    double dbisa = ISA연금추가한도 - ISA연금추가합계;

                                    dr = 연금저축.NewRow();
                                    dr["f_name"] = name;
                                    dr["gbn"] = "71";
                                    dr["gbnname"] = "ISA연금저축";
                                    dr["company"] = company;
                                    dr["companycode"] = company_cd;
                                    dr["account"] = acc_no;
                                    dr["YgjAmt"] = dbisa;
                                    연금저축.Rows.Add(dr);

                                    ISA연금추가합계 += dbisa;
                                }
                            }
                        }
                    }
                }
            }
        }

        //퇴직연금저축(F102)
        private void F102X(XmlNode node)
        {
            // Applies the same split as E102X to retirement pension items with a fixed 9,000,000
            // limit, writing gbn 11 and gbn 72 rows to 퇴직연금. Its totals start at 0 on each call
            // and accumulate across all persons and items. After every item it copies them into
            // 연금합계 and ISA연금추가합계, which is how E102X learns how much room is left.
            DataRow dr;
            string name = "";
            double pay = 0;
            double isa = 0;
            // Because this sets a nonzero limit, E102X keeps 9,000,000 as its upper bound instead
            // of starting from 6,000,000.
            연금한도 = 9000000;
            double 퇴직연금합계 = 0;
            double ISA퇴직연금합계 = 0;


            // The columns are added without a check; startXmlParser calls F102X at most once per
            // parse.
            퇴직연금.Columns.Add("f_name", typeof(string));
            퇴직연금.Columns.Add("gbn", typeof(string));
            퇴직연금.Columns.Add("gbnname", typeof(string));
            퇴직연금.Columns.Add("company", typeof(string));
            퇴직연금.Columns.Add("companycode", typeof(string));
            퇴직연금.Columns.Add("account", typeof(string));
            퇴직연금.Columns.Add("YgjAmt", typeof(decimal));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                pay = 0;
                isa = 0;

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn1 = n.Attributes["dat_cd"].Value;
                    string company = n.Attributes["trade_nm"].Value;
                    string acc_no = n.Attributes["acc_no"].Value;
                    string company_cd = n.SelectSingleNode("com_cd").InnerText;
                    string ddct_bs_ass_amt = n.SelectSingleNode("ddct_bs_ass_amt").InnerText;
                    string isa_ddct_bs_ass_amt = n.SelectSingleNode("isa_ddct_bs_ass_amt").InnerText;
                    pay = double.Parse(ddct_bs_ass_amt);
                    isa = double.Parse(isa_ddct_bs_ass_amt);

                    // First case: the whole amount fits under 9,000,000 and becomes one gbn 11
                    // row.
                    if (퇴직연금합계 + pay <= 연금한도) // 900만원 이하
                    {
                        dr = 퇴직연금.NewRow();
                        dr["f_name"] = name;
                        dr["gbn"] = "11";
                        dr["gbnname"] = "퇴직연금";
                        dr["company"] = company;
                        dr["companycode"] = company_cd;
                        dr["account"] = acc_no;
                        dr["YgjAmt"] = pay;

                        퇴직연금.Rows.Add(dr);
                        퇴직연금합계 += pay;
                    }
                    else //900만원 이상일 경우
                    {
                        // Same excess split as in E102X. For example, total 7,000,000, pay
                        // 4,000,000 and isa 2,500,000 give 2,000,000 as gbn 11 and 2,000,000 as
                        // gbn 72.
                        if (퇴직연금합계 + (pay - isa) <= 연금한도)
                        {

                            double isa1 = (퇴직연금합계 + pay) - 연금한도;

                            dr = 퇴직연금.NewRow();
                            dr["f_name"] = name;
                            dr["gbn"] = "11";
                            dr["gbnname"] = "퇴직연금";
                            dr["company"] = company;
                            dr["companycode"] = company_cd;
                            dr["account"] = acc_no;
                            dr["YgjAmt"] = (pay - isa1);

                            퇴직연금.Rows.Add(dr);
                            퇴직연금합계 += (pay - isa1);

                            dr = 퇴직연금.NewRow();
                            dr["f_name"] = name;
                            dr["gbn"] = "72";
                            dr["gbnname"] = "ISA퇴직연금";
                            dr["company"] = company;
                            dr["companycode"] = company_cd;
                            dr["account"] = acc_no;
                            dr["YgjAmt"] = isa1;
                            퇴직연금.Rows.Add(dr);
                            ISA퇴직연금합계 += isa1;
                        }
                        else if (퇴직연금합계 < 연금한도 && pay > 0)
                        {
                            // This branch writes only the gbn 11 row for the remaining room and
                            // records no ISA row. With total 8,000,000, pay 2,000,000 and isa
                            // 500,000, the result is one 1,000,000 gbn 11 row.
                            double isa1 = 연금한도 - 퇴직연금합계;

                            dr = 퇴직연금.NewRow();
                            dr["f_name"] = name;
                            dr["gbn"] = "11";
                            dr["gbnname"] = "퇴직연금";
                            dr["company"] = company;
                            dr["companycode"] = company_cd;
                            dr["account"] = acc_no;
                            dr["YgjAmt"] = isa1;

                            퇴직연금.Rows.Add(dr);

                            퇴직연금합계 += isa1;
                        }
                        else
                        {
                            // Once the retirement total reaches 9,000,000, only ISA amounts are
                            // recorded, up to 30,000,000 for this method's own ISA total.
                            if (ISA퇴직연금합계 + isa <= ISA연금추가한도)
                            {
                                dr = 퇴직연금.NewRow();
                                dr["f_name"] = name;
                                dr["gbn"] = "72";
                                dr["gbnname"] = "ISA퇴직연금";
                                dr["company"] = company;
                                dr["companycode"] = company_cd;
                                dr["account"] = acc_no;
                                dr["YgjAmt"] = isa;
                                퇴직연금.Rows.Add(dr);

                                ISA퇴직연금합계 += isa;
                            }
                            else
                            {
                                if (ISA퇴직연금합계 < ISA연금추가한도)
                                {
                                    var dbisa = ISA연금추가한도 - ISA퇴직연금합계;

                                    dr = 퇴직연금.NewRow();
                                    dr["f_name"] = name;
                                    dr["gbn"] = "72";
                                    dr["gbnname"] = "ISA퇴직연금";
                                    dr["company"] = company;
                                    dr["companycode"] = company_cd;
                                    dr["account"] = acc_no;
                                    dr["YgjAmt"] = dbisa;
                                    퇴직연금.Rows.Add(dr);

                                    ISA퇴직연금합계 += dbisa;
                                }
                            }
                        }
                    }
                    // These copies run inside the item loop, so they happen only when at least one
                    // item exists. With no items, 연금합계 stays 0 and E102X's limit becomes
                    // min(9,000,000, 6,000,000).
                    ISA연금추가합계 = ISA퇴직연금합계;
                    연금합계 = 퇴직연금합계;
                }
            }

        }
        //신용카드 소득공제 (G104X)
        private void G104X(XmlNode node, string form_cd)
        {
            // Reads credit card totals per man from sum_data. Each sum_data overwrites the four
            // sums instead of adding to them, so the summary row holds the last element's values.
            // Every positive value gets a 신용카드_상세 row with gbn G0012 and subtype 1 to 4, in the
            // order gnrl, tdmr, trp, isld.
            DataRow dr;
            string name = "";
            double gnrl_sum = 0;
            double tdmr_sum = 0;
            double trp_sum = 0;
            double isld_sum = 0;

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                gnrl_sum = 0;
                tdmr_sum = 0;
                trp_sum = 0;
                isld_sum = 0;
                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("sum_data"))
                {
                    // Each value must be present and numeric; a missing element throws
                    // NullReferenceException and a bad number throws FormatException, ending the
                    // parse.
                    gnrl_sum = double.Parse(n.SelectSingleNode("gnrl_sum").InnerText);
                    tdmr_sum = double.Parse(n.SelectSingleNode("tdmr_sum").InnerText);
                    trp_sum = double.Parse(n.SelectSingleNode("trp_sum").InnerText);
                    isld_sum = double.Parse(n.SelectSingleNode("isld_sum").InnerText);

                    if (gnrl_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0012";
                        dr["amount"] = gnrl_sum;
                        dr["subtype"] = "1";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (tdmr_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0012";
                        dr["amount"] = tdmr_sum;
                        dr["subtype"] = "2";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (trp_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0012";
                        dr["amount"] = trp_sum;
                        dr["subtype"] = "3";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (isld_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0012";
                        dr["amount"] = isld_sum;
                        dr["subtype"] = "4";
                        신용카드_상세.Rows.Add(dr);
                    }
                }

                // A summary row is appended for every named man, even when all sums are zero.
                // Repeated forms append further rows for the same person.
                if (!string.IsNullOrEmpty(name))
                {
                    dr = 신용카드.NewRow();
                    dr["f_name"] = name;
                    dr["useType"] = "신용카드";
                    dr["amt1"] = gnrl_sum;
                    dr["amt2"] = tdmr_sum;
                    dr["amt3"] = trp_sum;
                    dr["amt4"] = isld_sum;

                    신용카드.Rows.Add(dr);
                }
            }
        }

        //현금영수증(G205)
        private void G205X(XmlNode node, string form_cd)
        {
            // Same as G104X for cash receipts, except that hlet_sum is added into the general
            // amount and the detail gbn is G0013. For example, gnrl_sum 100,000 and hlet_sum
            // 20,000 give amt1 120,000.
            DataRow dr;
            string name = "";
            double gnrl_sum = 0;
            double tdmr_sum = 0;
            double trp_sum = 0;
            double isld_sum = 0;

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                gnrl_sum = 0;
                tdmr_sum = 0;
                trp_sum = 0;
                isld_sum = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("sum_data"))
                {
                    gnrl_sum = double.Parse(n.SelectSingleNode("gnrl_sum").InnerText) + double.Parse(n.SelectSingleNode("hlet_sum").InnerText);
                    tdmr_sum = double.Parse(n.SelectSingleNode("tdmr_sum").InnerText);
                    trp_sum = double.Parse(n.SelectSingleNode("trp_sum").InnerText);
                    isld_sum = double.Parse(n.SelectSingleNode("isld_sum").InnerText);

                    if (gnrl_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0013";
                        dr["amount"] = gnrl_sum;
                        dr["subtype"] = "1";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (tdmr_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0013";
                        dr["amount"] = tdmr_sum;
                        dr["subtype"] = "2";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (trp_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0013";
                        dr["amount"] = trp_sum;
                        dr["subtype"] = "3";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (isld_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0013";
                        dr["amount"] = isld_sum;
                        dr["subtype"] = "4";
                        신용카드_상세.Rows.Add(dr);
                    }
                }

                if (!string.IsNullOrEmpty(name))
                {
                    dr = 신용카드.NewRow();
                    dr["f_name"] = name;
                    dr["useType"] = "현금영수증";
                    dr["amt1"] = gnrl_sum;
                    dr["amt2"] = tdmr_sum;
                    dr["amt3"] = trp_sum;
                    dr["amt4"] = isld_sum;

                    신용카드.Rows.Add(dr);
                }
            }
        }

        //직불카드(G304)
        private void G304X(XmlNode node, string form_cd)
        {
            // Same as G104X, with detail gbn G0014 and useType 직불카드. G404X later adds to the row
            // this creates.
            DataRow dr;
            string name = "";
            double gnrl_sum = 0;
            double tdmr_sum = 0;
            double trp_sum = 0;
            double isld_sum = 0;

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                gnrl_sum = 0;
                tdmr_sum = 0;
                trp_sum = 0;
                isld_sum = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("sum_data"))
                {
                    gnrl_sum = double.Parse(n.SelectSingleNode("gnrl_sum").InnerText);
                    tdmr_sum = double.Parse(n.SelectSingleNode("tdmr_sum").InnerText);
                    trp_sum = double.Parse(n.SelectSingleNode("trp_sum").InnerText);
                    isld_sum = double.Parse(n.SelectSingleNode("isld_sum").InnerText);

                    if (gnrl_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0014";
                        dr["amount"] = gnrl_sum;
                        dr["subtype"] = "1";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (tdmr_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0014";
                        dr["amount"] = tdmr_sum;
                        dr["subtype"] = "2";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (trp_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0014";
                        dr["amount"] = trp_sum;
                        dr["subtype"] = "3";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (isld_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0014";
                        dr["amount"] = isld_sum;
                        dr["subtype"] = "4";
                        신용카드_상세.Rows.Add(dr);
                    }
                }

                if (!string.IsNullOrEmpty(name))
                {
                    dr = 신용카드.NewRow();
                    dr["f_name"] = name;
                    dr["useType"] = "직불카드";
                    dr["amt1"] = gnrl_sum;
                    dr["amt2"] = tdmr_sum;
                    dr["amt3"] = trp_sum;
                    dr["amt4"] = isld_sum;

                    신용카드.Rows.Add(dr);
                }
            }

        }

        //선불카드(국세청)
        private void G404X(XmlNode node, string form_cd)
        {
            // Reads sum_data like G304X and writes detail rows with the same gbn G0014, so they
            // cannot be told apart from G304 details. It adds the sums to the first existing 직불카드
            // row with the same name and creates a row only when none exists. A G404 form that
            // comes before the G304 form therefore yields two rows for one person.
            DataRow dr;
            string name = "";
            bool flag = false;
            double gnrl_sum = 0;
            double tdmr_sum = 0;
            double trp_sum = 0;
            double isld_sum = 0;

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                gnrl_sum = 0;
                tdmr_sum = 0;
                trp_sum = 0;
                isld_sum = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("sum_data"))
                {
                    gnrl_sum = double.Parse(n.SelectSingleNode("gnrl_sum").InnerText);
                    tdmr_sum = double.Parse(n.SelectSingleNode("tdmr_sum").InnerText);
                    trp_sum = double.Parse(n.SelectSingleNode("trp_sum").InnerText);
                    isld_sum = double.Parse(n.SelectSingleNode("isld_sum").InnerText);

                    if (gnrl_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0014";
                        dr["amount"] = gnrl_sum;
                        dr["subtype"] = "1";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (tdmr_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0014";
                        dr["amount"] = tdmr_sum;
                        dr["subtype"] = "2";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (trp_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0014";
                        dr["amount"] = trp_sum;
                        dr["subtype"] = "3";
                        신용카드_상세.Rows.Add(dr);
                    }
                    if (isld_sum > 0)
                    {
                        dr = 신용카드_상세.NewRow();
                        dr["name"] = name;
                        dr["gbn"] = "G0014";
                        dr["amount"] = isld_sum;
                        dr["subtype"] = "4";
                        신용카드_상세.Rows.Add(dr);
                    }
                }

                if (!string.IsNullOrEmpty(name))
                {

                    // flag is reset at the start of each pass and set only on a match, so after
                    // the loop it shows whether a row was updated. Names are compared exactly,
                    // without foreignerCheck.
                    for (int i = 0; i < 신용카드.Rows.Count; i++)
                    {
                        flag = false;
                        if (신용카드.Rows[i]["f_name"].ToString().Equals(name) && 신용카드.Rows[i]["useType"].ToString().Equals("직불카드"))
                        {
                            // Stored decimals are read back through ToString and double.Parse
                            // before adding. For example, 300,000 plus gnrl_sum 50,000 becomes
                            // 350,000.
                            신용카드.Rows[i]["amt1"] = double.Parse(신용카드.Rows[i]["amt1"].ToString()) + gnrl_sum;
                            신용카드.Rows[i]["amt2"] = double.Parse(신용카드.Rows[i]["amt2"].ToString()) + tdmr_sum;
                            신용카드.Rows[i]["amt3"] = double.Parse(신용카드.Rows[i]["amt3"].ToString()) + trp_sum;
                            신용카드.Rows[i]["amt4"] = double.Parse(신용카드.Rows[i]["amt4"].ToString()) + isld_sum;

                            flag = true;
                            break;
                        }
                    }

                    if (!flag)
                    {
                        dr = 신용카드.NewRow();
                        dr["f_name"] = name;
                        dr["useType"] = "직불카드";
                        dr["amt1"] = gnrl_sum;
                        dr["amt2"] = tdmr_sum;
                        dr["amt3"] = trp_sum;
                        dr["amt4"] = isld_sum;

                        신용카드.Rows.Add(dr);
                    }
                }
            }
        }


        //주택임차차입금(J101X)
        private void J101X(XmlNode node, string form_cd)
        {
            // Appends one 주택임차차입금 row per item with trade_nm, acc_no and sum. companycode is
            // always an empty string because com_cd is not read for this form.
            DataRow dr;
            string name = "";
            double Amt = 0;

            주택임차차입금.Columns.Add("f_name", typeof(string));
            주택임차차입금.Columns.Add("company", typeof(string));
            주택임차차입금.Columns.Add("companycode", typeof(string));
            주택임차차입금.Columns.Add("account", typeof(string));
            주택임차차입금.Columns.Add("YgjAmt", typeof(decimal));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn = n.Attributes["dat_cd"].Value;
                    string company = n.Attributes["trade_nm"].Value;
                    string acc_no = n.Attributes["acc_no"].Value;
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt = double.Parse(Amt1);

                    dr = 주택임차차입금.NewRow();
                    dr["f_name"] = name;
                    dr["company"] = company;
                    dr["companycode"] = "";
                    dr["account"] = acc_no;
                    dr["YgjAmt"] = Amt;

                    주택임차차입금.Rows.Add(dr);
                }
            }
        }


        //장기주택저당차입금(J203X)
        private void J203X(XmlNode node, string form_cd)
        {
            // Writes one row per loan item. amt takes the ddct attribute of the sum element, and
            // amt1 to amt4 take debt, fixed_rate_debt, not_defer_debt and this_year_rede_amt.
            // start_dt and repay_years are kept as text. All five amounts must parse as numbers or
            // the whole parse fails.
            DataRow dr;
            string name = "";
            double ddct = 0;
            double debt = 0;
            double fixed_rate_debt = 0;
            double not_defer_debt = 0;
            double this_year_rede_amt = 0;

            장기주택저당차입금.Columns.Add("f_name", typeof(string));
            장기주택저당차입금.Columns.Add("startdate", typeof(string));
            장기주택저당차입금.Columns.Add("between", typeof(string));
            장기주택저당차입금.Columns.Add("amt1", typeof(decimal));
            장기주택저당차입금.Columns.Add("amt2", typeof(decimal));
            장기주택저당차입금.Columns.Add("amt3", typeof(decimal));
            장기주택저당차입금.Columns.Add("amt4", typeof(decimal));
            장기주택저당차입금.Columns.Add("amt", typeof(decimal));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                ddct = 0;
                debt = 0;
                fixed_rate_debt = 0;
                not_defer_debt = 0;
                this_year_rede_amt = 0;

                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn = n.Attributes["dat_cd"].Value;
                    string company = n.Attributes["trade_nm"].Value;
                    string number = n.Attributes["acc_no"].Value;
                    string start_dt = n.SelectSingleNode("start_dt").InnerText;
                    string repay_years = n.SelectSingleNode("repay_years").InnerText;
                    XmlNode sumNode = n.SelectSingleNode("sum");

                    ddct = double.Parse(sumNode.Attributes["ddct"].Value);

                    debt = double.Parse(n.SelectSingleNode("debt").InnerText);
                    fixed_rate_debt = double.Parse(n.SelectSingleNode("fixed_rate_debt").InnerText);
                    not_defer_debt = double.Parse(n.SelectSingleNode("not_defer_debt").InnerText);
                    this_year_rede_amt = double.Parse(n.SelectSingleNode("this_year_rede_amt").InnerText);

                    dr = 장기주택저당차입금.NewRow();
                    dr["f_name"] = name;
                    dr["startdate"] = start_dt;
                    dr["between"] = repay_years;
                    dr["amt"] = ddct;
                    dr["amt1"] = debt;
                    dr["amt2"] = fixed_rate_debt;
                    dr["amt3"] = not_defer_debt;
                    dr["amt4"] = this_year_rede_amt;

                    장기주택저당차입금.Rows.Add(dr);
                }
            }
        }

        //주택마련저축(J301X)
        private void J301X(XmlNode node, string form_cd)
        {
            // Writes one row per savings item. saving_gubn 1, 2 and 4 map to gbn 31, 32 and 34
            // with their names; any other value leaves gbn and gbnname DBNull. reg_dt becomes
            // startdate.
            DataRow dr;
            string name = "";
            double Amt = 0;

            주택마련저축.Columns.Add("f_name", typeof(string));
            주택마련저축.Columns.Add("gbn", typeof(string));
            주택마련저축.Columns.Add("gbnname", typeof(string));
            주택마련저축.Columns.Add("startdate", typeof(string));
            주택마련저축.Columns.Add("company", typeof(string));
            주택마련저축.Columns.Add("companycode", typeof(string));
            주택마련저축.Columns.Add("account", typeof(string));
            주택마련저축.Columns.Add("YgjAmt", typeof(decimal));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn = n.SelectSingleNode("saving_gubn").InnerText;
                    string company = n.Attributes["trade_nm"].Value;
                    string number = n.Attributes["acc_no"].Value;
                    string company_cd = n.SelectSingleNode("com_cd").InnerText;
                    string startdate = n.SelectSingleNode("reg_dt").InnerText;
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt = double.Parse(Amt1);

                    dr = 주택마련저축.NewRow();
                    dr["f_name"] = name;
                    dr["startdate"] = startdate;

                    if("1".Equals(gbn))
                    {
                        dr["gbn"] = "31";
                        dr["gbnname"] = "청약저축";
                    }
                    else if("2".Equals(gbn))
                    {
                        dr["gbn"] = "32";
                        dr["gbnname"] = "주택청약종합저축";
                    }
                    else if("4".Equals(gbn))
                    {
                        dr["gbn"] = "34";
                        dr["gbnname"] = "근로자주택마련저축";
                    }
                    dr["company"] = company;
                    dr["companycode"] = company_cd;
                    dr["account"] = number;
                    dr["YgjAmt"] = Amt;

                    주택마련저축.Rows.Add(dr);
                }
            }
        }

        //기부금(L102X)
        private void L102X(XmlNode node, string form_cd)
        {
            // Writes one 기부금 row per donation item. donation_cd is stored as gbn and mapped to a
            // name, with unlisted codes named 기타기부금. amount, amt1 and amt2 come from sum,
            // sbdy_apln_sum and conb_sum.
            DataRow dr;
            string name = "";
            double Amt = 0;
            double subAmt = 0;
            double labAmt = 0;

            기부금.Columns.Add("f_name", typeof(string));
            기부금.Columns.Add("gbn", typeof(string));
            기부금.Columns.Add("gbnname", typeof(string));
            기부금.Columns.Add("company", typeof(string));
            기부금.Columns.Add("number", typeof(string));
            기부금.Columns.Add("amount", typeof(decimal));
            기부금.Columns.Add("amt1", typeof(decimal));
            기부금.Columns.Add("amt2", typeof(decimal));


            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                subAmt = 0;
                labAmt = 0;
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;
                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn = n.Attributes["donation_cd"].Value;
                    string company = n.Attributes["trade_nm"].Value;
                    string number = n.Attributes["busnid"].Value;
                    string Amt1 = n.SelectSingleNode("sum").InnerText;

                    Amt = double.Parse(Amt1);
                    Amt1 = n.SelectSingleNode("sbdy_apln_sum").InnerText;//해당년도 신청된 금액 합계
                    subAmt = double.Parse(Amt1);
                    Amt1 = n.SelectSingleNode("conb_sum").InnerText;//해당년도 이월금액
                    labAmt = double.Parse(Amt1);
                    
                    dr = 기부금.NewRow();
                    dr["f_name"] = name;
                    dr["gbn"] = gbn;

                    if ("10".Equals(gbn))
                        dr["gbnname"] = "법정기부금";
                    else if ("20".Equals(gbn))
                        dr["gbnname"] = "정치자금기부금";
                    else if ("21".Equals(gbn))
                        dr["gbnname"] = "진흥기금출연";
                    else if ("40".Equals(gbn))
                        dr["gbnname"] = "종교단체외지정기부금";
                    else if ("41".Equals(gbn))
                        dr["gbnname"] = "종교단체지정기부금";
                    else if ("42".Equals(gbn))
                        dr["gbnname"] = "우리사주조합기부금";
                     else if ("43".Equals(gbn))
                        dr["gbnname"] = "고향사랑기부금(일반)";
                    else if ("44".Equals(gbn))
                        dr["gbnname"] = "고향사랑기부금(특별재난지역)";
                    else
                        dr["gbnname"] = "기타기부금";

                    dr["company"] = company;
                    dr["number"] = number;
                    dr["amount"] = Amt;
                    dr["amt1"] = subAmt; //해당년도 신청금액
                    dr["amt2"] = labAmt; //이월금액
                    기부금.Rows.Add(dr);
                }
            }
        }
        

        //장기집합투자증권저축(N102X)
        private void N101X(XmlNode node, string form_cd)
        {
            // Writes one row per N102 item. dat_cd G0043 gets gbn 81 and keeps ctr_term_mm_cnt as
            // month; every other code gets gbn 51 with an empty month. The account comes from
            // secu_no, and ctr_term_mm_cnt is read for every item, so it must exist even where it
            // is not stored.
            DataRow dr;
            string name = "";
            double Amt = 0;

            장기집합투자증권저축.Columns.Add("f_name", typeof(string));
            장기집합투자증권저축.Columns.Add("gbn", typeof(string));
            장기집합투자증권저축.Columns.Add("gbnname", typeof(string));
            장기집합투자증권저축.Columns.Add("company", typeof(string));
            장기집합투자증권저축.Columns.Add("companycode", typeof(string));
            장기집합투자증권저축.Columns.Add("account", typeof(string));
            장기집합투자증권저축.Columns.Add("YgjAmt", typeof(decimal));
            장기집합투자증권저축.Columns.Add("startdate", typeof(string));
            장기집합투자증권저축.Columns.Add("month", typeof(string));
            
            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn = n.Attributes["dat_cd"].Value;
                    string company = n.Attributes["trade_nm"].Value;
                    string acc_no = n.Attributes["secu_no"].Value;
                    string startdate = n.SelectSingleNode("reg_dt").InnerText;
                    string Month = n.SelectSingleNode("ctr_term_mm_cnt").InnerText;
                    string company_cd = n.SelectSingleNode("com_cd").InnerText;

                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt = double.Parse(Amt1);

                    dr = 장기집합투자증권저축.NewRow();
                    dr["f_name"] = name;

                    if (gbn == "G0043")
                    {
                        dr["gbn"] = "81";
                        dr["gbnname"] = "청년형 장기집합투자증권저축";
                        dr["startdate"] = startdate;
                        dr["month"] = Month;
                    }
                    else
                    {
                        dr["gbn"] = "51";
                        dr["gbnname"] = "장기집합투자증권저축";
                        dr["startdate"] = startdate;
                        dr["month"] = "";
                    }
                    dr["company"] = company;
                    dr["companycode"] = company_cd;
                    dr["account"] = acc_no;
                    dr["YgjAmt"] = Amt;

                    장기집합투자증권저축.Rows.Add(dr);
                }
            }
        }

        private void O101M(XmlNode node, string form_cd)
        {
            // Appends one 건강보험료 row per item with its sum. A person with several items gets
            // several rows, since nothing is totalled here.
            DataRow dr;
            string name = "";
            double Amt = 0;
            건강보험료.Columns.Add("f_name", typeof(string));
            건강보험료.Columns.Add("amount", typeof(decimal));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt = double.Parse(Amt1);

                    dr = 건강보험료.NewRow();
                    dr["f_name"] = name;
                    dr["amount"] = Amt;

                    건강보험료.Rows.Add(dr);
                }
            }
        }

        private void P101M(XmlNode node, string form_cd)
        {
            // Appends one 국민연금 row per item with its sum, without totalling per person.
            DataRow dr;
            string name = "";
            double Amt = 0;

            국민연금.Columns.Add("f_name", typeof(string));
            국민연금.Columns.Add("amount", typeof(decimal));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt = double.Parse(Amt1);

                    dr = 국민연금.NewRow();
                    dr["f_name"] = name;
                    dr["amount"] = Amt;

                    국민연금.Rows.Add(dr);
                }
            }
        }

        private void S101M(XmlNode node, string form_cd)
        {
            // Appends one 고용보험 row per item with its sum, without totalling per person.
            DataRow dr;
            string name = "";
            double Amt = 0;
            고용보험.Columns.Add("f_name", typeof(string));
            고용보험.Columns.Add("amount", typeof(decimal));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt = double.Parse(Amt1);

                    dr = 고용보험.NewRow();
                    dr["f_name"] = name;
                    dr["amount"] = Amt;

                    고용보험.Rows.Add(dr);
                }
            }
        }
        private void J501Y(XmlNode node, string form_cd)
        {
            // Writes one 월세 row per rent item with lessor number and name, period, address and
            // area. The dates pass through ConvertdateFormat, gbn is the second character of
            // typeCd (a shorter value throws), and cardYn is Y only for dat_cd G0042.
            DataRow dr;
            string name = "";
            double Amt = 0;
            월세.Columns.Add("f_name", typeof(string));
            월세.Columns.Add("lsorno", typeof(string));
            월세.Columns.Add("lsornm", typeof(string));
            월세.Columns.Add("startdt", typeof(string));
            월세.Columns.Add("enddt", typeof(string));
            월세.Columns.Add("adr", typeof(string));
            월세.Columns.Add("arear", typeof(string));
            월세.Columns.Add("gbn", typeof(string));
            월세.Columns.Add("cardYn", typeof(string));
            월세.Columns.Add("amount", typeof(double));

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    string gbn = n.Attributes["dat_cd"].Value;
                    Amt = double.Parse(Amt1);

                    dr = 월세.NewRow();
                    dr["f_name"] = name;
                    dr["lsorno"] = n.Attributes["lsor_no"].Value;
                    dr["lsornm"] = n.Attributes["lsor_nm"].Value;
                    dr["startdt"] = ConvertdateFormat(n.SelectSingleNode("start_dt").InnerText);
                    dr["enddt"] = ConvertdateFormat(n.SelectSingleNode("end_dt").InnerText);
                    dr["adr"] = n.SelectSingleNode("adr").InnerText;
                    dr["arear"] = n.SelectSingleNode("area").InnerText;
                    dr["gbn"] = n.SelectSingleNode("typeCd").InnerText.Substring(1,1);
                    dr["amount"] = Amt;

                    if(gbn == "G0042")
                    {
                        dr["cardYn"] = "Y";
                    }
                    else
                    {
                        dr["cardYn"] = "N";
                    }

                    월세.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Q101, Q201 and Q301 forms all come here. Every item becomes a 벤처기업투자 row with gbn 61,
        /// reg_dt as investyear, vnt_asct_cl_cd as investgbn and fund_nm as fundnm.
        /// </summary>
        private void QX01Y(XmlNode node, string form_cd)
        {
            DataRow dr;
            string name = "";
            double Amt = 0;

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                Amt = 0;
                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn = n.Attributes["dat_cd"].Value;
                    string company = n.Attributes["trade_nm"].Value;
                    string number = n.Attributes["secu_no"].Value;
                    string company_cd = n.SelectSingleNode("com_cd").InnerText;
                    string startdate = n.SelectSingleNode("reg_dt").InnerText;
                    string gbn1 = n.SelectSingleNode("vnt_asct_cl_cd").InnerText;
                    string fundnm = n.SelectSingleNode("fund_nm").InnerText;
                    string Amt1 = n.SelectSingleNode("sum").InnerText;
                    Amt = double.Parse(Amt1);

                    dr = 벤처기업투자.NewRow();
                    dr["f_name"] = name;
                    dr["gbn"] = "61";
                    dr["gbnname"] = "벤처기업투자";
                    dr["company"] = company;
                    dr["companycode"] = company_cd;
                    dr["account"] = number;
                    dr["investyear"] = startdate;
                    dr["investgbn"] = gbn1;
                    dr["YgjAmt"] = Amt;
                    dr["fundnm"] = fundnm;

                    벤처기업투자.Rows.Add(dr);
                }
            }
        }


        //소득기준초과부양가족(T101M) 20210301
        private void T101M(XmlNode node, string form_cd)
        {
            // Records the dependants listed under each man. Each row takes sup_name and sup_resid
            // from the data element and rlt_cd as gbn, so the enclosing man's name is not stored.
            DataRow dr;
            string name = "";

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                name = "";

                name = manNode.Attributes["name"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn = n.Attributes["rlt_cd"].Value;
                    string supname = n.Attributes["sup_name"].Value;
                    string supresid = n.Attributes["sup_resid"].Value;

                    dr = 소득기준초과부양가족.NewRow();
                    dr["f_name"] = supname;
                    dr["gbn"] = gbn;
                    dr["jumin"] = supresid;

                    소득기준초과부양가족.Rows.Add(dr);
                }
            }
        }

        //장애인대상가족(R101M) 20210302
        private void R101M(XmlNode node, string form_cd)
        {
            // Writes one row per data item, each carrying the man's name and his full resid with
            // pwd_cd as gbn. Unlike B101X, resid is not cut to seven characters.
            DataRow dr;
            string name = "";
            string resid = "";

            foreach (XmlNode manNode in node.SelectNodes("man"))
            {
                name = "";
                resid = "";


                name = manNode.Attributes["name"].Value;
                resid = manNode.Attributes["resid"].Value;

                foreach (XmlNode n in manNode.SelectNodes("data"))
                {
                    string gbn = n.Attributes["pwd_cd"].Value;

                    dr = 장애인대상가족.NewRow();
                    dr["f_name"] = name;
                    dr["gbn"] = gbn;
                    dr["jumin"] = resid;

                    장애인대상가족.Rows.Add(dr);
                }
            }
        }

        //날짜형식 2021-03-01 로 변경 하기 ..
        private string ConvertdateFormat(string dt)
        {
            // Inserts hyphens only into 8-character strings, so "12345678" becomes "1234-56-78".
            // Null, empty and other lengths are returned unchanged, and the characters are not
            // checked for digits.
            string ret = dt;

            if (dt != null && dt.Length == 8)
            {
                ret = dt.Substring(0,4) + "-" + dt.Substring(4, 2) + "-" + dt.Substring(6, 2);
            }

            return ret;
        }
    }
}
