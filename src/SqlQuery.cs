/*
 * Writes one employee's year-end deduction data for one year into the ENDDETAILFAMILY, ENDMAST,
 * ENDETC, ENDETC2, ENDHOSP, ENDGIBU, ENDCARD, ENDEDU and ENDSAVING tables through DBquery. Each
 * method turns a caller-supplied DataTable into updates, deletes and inserts. The constructor must
 * run before any save method. It loads the employee's family rows into familyDt, the year's summed
 * GUAAMT into sumAmt and the age into empAge. Later methods use familyDt to accept only registered
 * family names, and sumAmt to pick rates and caps. sqlInit zeroes the totals that the category
 * methods refill, and every category method except 퇴직연금저축 catches its own errors and shows a
 * message box instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Data;
using iTextSharp.text;
using iTextSharp.text.pdf;
using FirebirdSql.Data.FirebirdClient;

namespace PDF_Txt
{
	/// <summary>
	/// Holds one employee-year context. Each public method takes the same empno and year, plus a
	/// DataTable whose column names it reads directly, so callers must supply exactly those
	/// columns.
	/// </summary>
	public class SqlQuery
	{
		/// <summary>
		/// Query helper for every statement. Most methods assign a fresh DBquery before running
		/// statements, so the instance held here is replaced many times over the object's life.
		/// </summary>
		private DBquery db = new DBquery();

		/// <summary>
		/// The family rows of ENDDETAILFAMILY for this employee and year, filled once by the
		/// constructor and never reloaded. Methods look names up here with DataTable.Select. A
		/// person must already be registered as family, or their amounts are skipped or warned
		/// about.
		/// </summary>
		public System.Data.DataTable familyDt = new System.Data.DataTable();
		
		/// <summary>
		/// Sum of GUAAMT from salsum for the year, set by SalSum. 연금저축, 퇴직연금저축 and 주택마련저축 compare
		/// it with fixed thresholds to pick rates or caps. It stays 0 when no salary rows exist,
		/// which always selects their lower-threshold branch.
		/// </summary>
		private double sumAmt = 0;
		private double 연금한도 = 0;
		private double 연금합계 = 0;
		private double ISA한도 = 3000000;
		private double ISA합계 = 0;

		/// <summary>
		/// Set by GetAge as year minus birth year, with no month or day adjustment.
		/// </summary>
		private int empAge = 0;

		/// <summary>
		/// Loads the three pieces of state the save methods read. If loading family rows fails,
		/// ENDDETAILFAMILY shows a message and rethrows, so construction fails and no object is
		/// available to save with.
		/// </summary>
		public SqlQuery(String empno, String year, double amt)
		{
			ENDDETAILFAMILY(empno, year);
			SalSum(empno, year);
			GetAge(empno, year);
		}

		/// <summary>
		/// Takes the first four characters of BIRTHDAY as the birth year and subtracts them from
		/// year. A BIRTHDAY starting with 1980 and year 2023 give 43. With several matching rows
		/// the last one wins; with none, empAge stays 0. A BIRTHDAY shorter than four characters
		/// throws from Substring.
		/// </summary>
		public void GetAge(String empno, String year)
		{
			String sql = "";
			sql = "select BIRTHDAY from mast where empno = ?";
			System.Data.DataTable dt = db.Select(sql, empno);
			foreach(System.Data.DataRow dr in dt.Rows)
			{
				this.empAge = (int.Parse(year) - (int.Parse(dr["BIRTHDAY"].ToString().Substring(0,4))));
			}
		}

		/// <summary>
		/// Clears the employee's deduction totals for the year so that a fresh import starts from
		/// zero. It zeroes the insurance, medical, education, card and donation columns in every
		/// family row and the deduction columns in ENDMAST. It also deletes ENDETC rows with GBN 1
		/// to 4. Statements run one after another, and the catch only rethrows, so a failure
		/// reaches the caller after whatever statements already ran.
		/// </summary>
		public void sqlInit(String empno, String year)
		{
			String sql = "";
			try
			{

				sql = "update ENDDETAILFAMILY set  F_BOHUM = 0 where empno = ? and f_date = ?";
				db.Query(sql, empno, year);

				sql = "update ENDDETAILFAMILY set F_HOSPITAL = 0 where empno = ? and f_date = ?"; ;
				db.Query(sql, empno, year);

				sql = "update ENDDETAILFAMILY set F_EDU = 0 where empno = ? and f_date = ?"; ;
				db.Query(sql, empno, year);

				sql = "update ENDDETAILFAMILY set F_CARDUSE=0, F_JICCARD=0, F_CASH=0, ETC27=0, F_HAK=0 where empno = ? and f_date = ?"; ;
				db.Query(sql, empno, year);

				sql = "update ENDDETAILFAMILY set ETC2201=0, ETC2202=0, ETC2203=0, ETC2204=0, ETC2205=0, ETC2206=0, ETC2207=0, ETC2101=0, ETC2102=0 where empno = ? and f_date = ?"; ;
				db.Query(sql, empno, year);

				sql = "UPDATE ENDMAST SET ";
				sql += "   ETC1422 = 0";
				sql += "   ,ETC1423 = 0";
				sql += "   ,ETC1424 = 0";
				sql += "   ,ETC1429 = 0";
				sql += "   ,ETC1430 = 0";
				sql += "   ,ETC1425 = 0";
				sql += "   ,ETC1426 = 0";
				sql += "   ,ETC1427 = 0";
				sql += "   ,ETC1438 = 0";
				sql += "   ,ETC1439 = 0";

				sql += "   ,ETC1501 = 0";
				sql += "   ,ETC1502 = 0";
				sql += "   ,ETC1503 = 0";
				sql += "   ,ETC1504 = 0";
				sql += "   ,ETC1505 = 0";
				sql += "   ,ETC1506 = 0";
				sql += "   ,ETC1507 = 0";
				sql += "   ,ETC1508 = 0";
				sql += "   ,ETC1511 = 0";
				sql += "   ,ETC1512 = 0";
				sql += "   ,ETC1513 = 0";
				sql += "   ,ETC1514 = 0";
				sql += "   ,ETC1515 = 0";
				sql += "   ,ETC1516 = 0";
				sql += "   ,ETC1517 = 0";
				sql += "   ,ETC1518 = 0";

				sql += "   where empno = ? and PRODDATE = ?";
				db.Query(sql, empno, year);

				//퇴직연금도 초기화
				sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ? AND GBN = '2'";
				// ENDETC uses a full date string as PROYEAR, so 2023 becomes 2023-12-31 here,
				// while ENDMAST and ENDDETAILFAMILY match the bare year string.
				db.Query(sql, empno, year + "-12-31");

				sql = "update ENDMAST set YgjAmt = 0, RetAmt = 0 where empno = ?  and PRODDATE = ?";
				db.Query(sql, empno, year);

				//개인연금저축도 초기화
				sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ? AND GBN = '1'";
				db.Query(sql, empno, year + "-12-31");

				//주택저축도 초기화
				sql = "update ENDMAST set  SAVEAMT = 0 where empno = ?  and PRODDATE = ?";
				db.Query(sql, empno, year);

				//기부금 초기화
				sql = "update ENDDETAILFAMILY set ETC14=0,  ETC16=0,  ETC17=0,  ETC18=0,  ETC19=0  where empno = ? and f_date = ?"; ;
				db.Query(sql, empno, year);
				sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ? AND GBN = '4'";
				db.Query(sql, empno, year + "-12-31");

				//장기집합투자신탁도 초기화
				sql = "update ENDMAST set ETC1417 = 0 where empno = ?  and PRODDATE = ?";
				db.Query(sql, empno, year);

				//주택임차차입금도 초기화
				sql = "update ENDMAST set  SangAmt = 0 where empno = ?  and PRODDATE = ?";
				db.Query(sql, empno, year);

				//장기주택저당차입금도 초기화
				sql = "update ENDMAST set JangGi = 0, HOUSE300 =0,ETC19 =0,ETC50 =0, ETC48 =0 ,ETC1521 =0 ,ETC1522 =0 ,ETC1523 =0 ,ETC1524 =0 where empno = ? and  PRODDATE = ?";
				db.Query(sql, empno, year);

				////주택마련저축도 초기화
				sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ? AND GBN = '3'";
				db.Query(sql, empno, year + "-12-31");
				
				sql = "update ENDMAST set ETC21 =0 ,ETC22 =0 ,ETC1525 =0 ,ETC23 =0 where empno = ?  and PRODDATE = ?";
				db.Query(sql, empno, year);

			}
			catch(System.Exception)
			{
				throw;
			}

		}

		/// <summary>
		/// Adds up GUAAMT for salsum rows whose GIGUBYM starts with the year, using a LIKE prefix
		/// such as 2023%.
		/// </summary>
		private void SalSum(String empno, String year)
		{
			String sql = "SELECT SUM(GUAAMT) GUAAMT from salsum ";
			sql += "where empno = ? and GIGUBYM like ?   ";

			db = new DBquery();
			System.Data.DataTable dt = db.Select(sql, empno, year + "%");

			// SUM over no matching rows returns one row holding NULL, whose ToString() is empty.
			// This test catches that case and leaves sumAmt unchanged.
			if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][0].ToString() != "")
			{
				// sumAmt is still 0 when the constructor calls this, so the stored value equals
				// the summed GUAAMT. A second call would subtract the earlier result instead.
				sumAmt = double.Parse(dt.Rows[0][0].ToString()) - sumAmt;
			}
		}

		/// <summary>
		/// Loads every family row for the employee and year into familyDt, replacing the previous
		/// table. On error the user sees a message and the exception is rethrown.
		/// </summary>
		private void ENDDETAILFAMILY(String empno, String year)
		{
			db = new DBquery();
			try
			{
				String sql = "select * from ENDDETAILFAMILY where empno = ? and f_date = ?";

				familyDt = db.Select(sql, empno, year);
			}
			catch(System.Exception e)
			{
				System.Windows.Forms.MessageBox.Show("가족사항을 가져오는 도중 오류가 발생했습니다.");
				throw;
			}
		}
	
		/// <summary>
		/// For each name in dt that also appears in familyDt, resets that person's deduction flags:
		/// F_KYUNG, ETC01 and F_BU to N, F_FMINOUT to 1, and the others to blank. Unknown names are
		/// skipped silently. Any error is shown and swallowed, so rows processed before the error
		/// stay updated.
		/// </summary>
		public void 인적공제_초기화(String empno, String year, System.Data.DataTable dt)
		{
			try
			{
				//초기화
				for(int i = 0; i < dt.Rows.Count; i++)
				{					
					// The filter is built from the incoming name. Only a match confirms the person
					// is registered, and the matched familyDt name is what the update uses.
					System.Data.DataRow[] drs = familyDt.Select("f_name = '" + dt.Rows[i]["f_name"].ToString() + "'");
					if (drs.Length > 0)
					{
						db = new DBquery();
						String sql = "update ENDDETAILFAMILY set F_KONG = ' ', F_KYUNG = 'N', F_JANG = ' ', ETC1911 = '', ETC01 = 'N', ONEPARENT = '', F_BU = 'N', F_FMINOUT = '1' where empno = ? and f_date = ? and f_name = ?";


						db.Query(sql, empno, year, drs[0]["f_name"].ToString());
					}
				}
			}
			catch(System.Exception e)
			{
				System.Windows.Forms.MessageBox.Show("인적공제 초기화 도중 오류가 발생했습니다.");
			}
		}

		/// <summary>
		/// Sets F_JANG to 1 for every name in dt found in familyDt; other names are ignored.
		/// 인적공제_초기화 blanks F_JANG, so calling it afterwards undoes these marks. 의료비 reads F_JANG
		/// from familyDt as loaded at construction, so marks written here are not visible to it in
		/// the same object.
		/// </summary>
		public void 장애인증명서_장애인반영(String empno, String year, System.Data.DataTable dt)
		{
			try
			{
				//장애인표시하기
				for(int i = 0; i < dt.Rows.Count; i++)
				{					
					System.Data.DataRow[] drs = familyDt.Select("f_name = '" + dt.Rows[i]["f_name"].ToString() + "'");
					if (drs.Length > 0)
					{
						db = new DBquery();
						String sql = "update ENDDETAILFAMILY set F_JANG = '1'where empno = ? and f_date = ? and f_name = ?";

						db.Query(sql, empno, year, drs[0]["f_name"].ToString());
					}
				}
			}
			catch(System.Exception e)
			{
				System.Windows.Forms.MessageBox.Show("장애인증명서_장애인반영도중 오류가 발생했습니다.");
			}
		}
		
		/// <summary>
		/// Overwrites, rather than adds to, F_BOHUM and ETC28 with the row's F_BOHUM and J_BOHUM
		/// values, so when dt holds two rows for one name the later row wins. Names are not checked
		/// against familyDt; an unknown name simply matches no row.
		/// </summary>
		public void 보험료(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				try
				{
					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						db = new DBquery();

						sql = "update ENDDETAILFAMILY set  F_BOHUM = ?, ETC28 = ? where empno = ? and f_name = ? and f_date = ?"; ;
						db.Query(sql, dt.Rows[i]["F_BOHUM"].ToString(), dt.Rows[i]["J_BOHUM"].ToString(), empno, dt.Rows[i]["f_name"].ToString(), year);
					}
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("보험료 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Replaces the year's ENDSAVING detail. It deletes all of it first, then inserts one row
		/// per dt row whose name is registered and whose amount text is not exactly 0. The delete
		/// runs even when every row is later skipped, which leaves the table empty for the year.
		/// </summary>
		public void 보험료_상세(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				
				String sql = "";
				try
				{
					db = new DBquery();
					sql = "DELETE FROM ENDSAVING WHERE EMPNO = ? AND PRODATE = ? ";
					db.Query(sql, empno, year);

					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						System.Data.DataRow[] drs = familyDt.Select("f_name = '" + dt.Rows[i]["name"].ToString() + "'");

						if (drs.Length == 0)
						{
							continue;
						}
						else
						{
							if (dt.Rows[i]["amount"].ToString() != "0")
							{
								db = new DBquery();
								sql = "INSERT INTO ENDSAVING(EMPNO, PRODATE, NAME, GBN, PNAME, AMOUNT, OPT) VALUES(?, ?, ?, ?, ?, ?, '1')";
								db.Query(sql, empno, year, dt.Rows[i]["name"].ToString(), dt.Rows[i]["gbn"].ToString(), dt.Rows[i]["pname"].ToString(),
									dt.Rows[i]["amount"].ToString());
							}
						}
					}
					
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("보험료_상세를 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}
		/// <summary>
		/// Rebuilds medical-expense data. It deletes ENDHOSP rows with etc02 = 1 and zeroes
		/// F_HOSPITAL, ETC1805 and ETC1909 for all family rows. Then, for each registered person,
		/// it writes one ENDHOSP row per positive amount column F_HOSPITAL to F_HOSPITAL5 and adds
		/// that amount into a family total. prtGb sets both the HOSPGBN stored in ENDHOSP and
		/// whether the total goes to F_HOSPITAL (prtGb 2) or ETC1805 (any other value).
		/// </summary>
		public void 의료비(String empno, string empnm, String year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				// Never reassigned in this method; it is bound as HOSPTBLOLD in the inserts for
				// columns 1, 3, 4 and 5.
				string gbn = "";
				string prtGb = "";
				string age = "";

				
				try
				{	
					db = new DBquery();
					sql = "delete from ENDHOSP where empno = ? and PRODATE = ? and etc02 = '1'";
					db.Query(sql, empno, year);

					sql = "update  ENDDETAILFAMILY set F_HOSPITAL = 0, ETC1805 = 0, ETC1909 = 0 where empno = ? and f_date = ?"; ;
					db.Query(sql, empno, year);

					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						// prtGb starts at 2 for each row, and the checks below may change it. The
						// age checks run last, so they can override the disability and F_KYUNG
						// results with 1.
						prtGb = "2";

						System.Data.DataRow[] drs = familyDt.Select("f_name = '" + dt.Rows[i]["f_name"].ToString() + "'");

						if (drs.Length == 0)
						{
							// Unregistered names get one message per row and are skipped, so their
							// amounts are not saved.
							System.Windows.Forms.MessageBox.Show(dt.Rows[i]["f_name"].ToString() + "님이 가족에 등록되어 있지 않거나 다른 이름으로 등록되어 있을 수 있습니다. 확인하시기 바랍니다.");
							continue;
						}
						else
						{
							//내가 지출한 경우
							if (empnm.Equals(dt.Rows[i]["f_name"].ToString()))
							{
								prtGb = "1";
							}
							else
							{//본인지출 아님
								//가족관계가 일반장애인인 경우
								if (drs[0]["F_JANG"].ToString().Trim() == "1")
								{
									// F_JANG comes from familyDt as loaded in the constructor, not
									// from later updates in the same object.
									prtGb = "3";
								}
								//기본공제대상자 배우자 소득금액 100만원 이하자 또는 직계존비속이면서 소득금액 100만원이하자도 기본공제 대상자
								else if (drs[0]["F_KYUNG"].ToString().Trim() == "Y")
								{
									// This branch sets the value prtGb already had, so a dependant
									// without the disability mark ends up with 2 whether or not
									// F_KYUNG is Y.
									prtGb = "2";
								}
								//기본공제대상자 나이체크
								//65세 이상이면 "1" (본인은 예외)
								if (dt.Rows[i]["f_jumin"].ToString().Substring(6, 1) == "1" ||  dt.Rows[i]["f_jumin"].ToString().Substring(6, 1) == "2")
								{	
									// A seventh character of 1 or 2 gives the prefix 19, so a
									// number starting 500101 becomes 19500101. For year 2023 the
									// limit is (2023 - 65) * 10000 + 1231 = 19581231, and any date
									// on or before it gives 1. An f_jumin shorter than seven
									// characters throws and ends the loop through the catch.
									age = "19" + dt.Rows[i]["f_jumin"].ToString().Substring(0, 6);
									if (int.Parse(age) <= (int.Parse(year) - 65) * 10000 + 1231)
									{
										prtGb = "1";
									}
								}

								//20살부터 만7세 이하는 1
								if (dt.Rows[i]["f_jumin"].ToString().Substring(6, 1) == "3" ||  dt.Rows[i]["f_jumin"].ToString().Substring(6, 1) == "4")
								{	
									// A seventh character of 3 or 4 gives the prefix 20, so 180305
									// becomes 20180305. For year 2023 the limit is (2023 - 6) *
									// 10000 + 101 = 20170101, and any date on or after it gives 1.
									age = "20" + dt.Rows[i]["f_jumin"].ToString().Substring(0, 6);
									if (int.Parse(age) >= (int.Parse(year) - 6) * 10000 + 101)
									{
										prtGb = "1";
									}
								}
							}

							//해피콜, 안경구입비에 있는 모든 내용을 담기
							if(int.Parse(dt.Rows[i]["F_HOSPITAL"].ToString()) > 0 )
							{
								// Reached only when F_HOSPITAL parses to a positive int. A blank
								// or non-integer value in any of the five columns throws, the
								// catch shows a message, and the remaining rows are not processed.
								db = new DBquery();
								sql = "INSERT Into ENDHOSP(EMPNO, PRODATE, EMPNM, HOSPCORNO ,HOSPNM ,";
								sql += "HOSPSNO ,HOSPGBN ,HOSPJUMINNO ,HOSPTBLOLD ,ENDDATE ,HOSPAMT, ";
								sql += "HOSPSINNO, HOSPSINAMT, HOSPINOUT, ETC01, ETC02, OPT, ETC03)   ";
								sql += "values(?, ?, ?, '' , '' ,    ";
								sql += "0 ,? ,? ,? ,? ,";
								sql += "?, ";
								sql += "0, 0, 'N', ?, '1', '1', '0')  ";

								// Parameters bind in order to EMPNO, PRODATE, EMPNM, HOSPGBN
								// (prtGb), HOSPJUMINNO (the family row's F_JUMIN), HOSPTBLOLD
								// (gbn), ENDDATE (today), HOSPAMT and ETC01 (the person's name).
								// ETC02 is 1, which is what the opening delete targets. ETC03 is 0
								// for the first two columns and 2, 1 and 3 for columns 3, 4 and 5.
								db.Query(sql, empno, year, empnm, prtGb, drs[0]["F_JUMIN"].ToString(), gbn, System.DateTime.Now.ToString("yyyy-MM-dd"), dt.Rows[i]["F_HOSPITAL"].ToString(), dt.Rows[i]["f_name"].ToString());

								db = new DBquery();
								// Totals use += so that several rows for one person accumulate
								// onto the zeroes written at the start.
								if (prtGb.Equals("2"))
								{
									
									sql = "update ENDDETAILFAMILY set F_HOSPITAL = F_HOSPITAL + ?"
										+ " where empno = ? and f_name = ? and f_date = ?";
								}
								else
								{
									sql = "update ENDDETAILFAMILY set ETC1805 = ETC1805 + ?"
										+ " where empno = ? and f_name = ? and f_date = ?";
								}

								db.Query(sql, dt.Rows[i]["F_HOSPITAL"].ToString(), empno, dt.Rows[i]["f_name"].ToString(), year);

							}
							if(int.Parse(dt.Rows[i]["F_HOSPITAL2"].ToString()) > 0 )
							{
								db = new DBquery();
								sql = "INSERT Into ENDHOSP(EMPNO, PRODATE, EMPNM, HOSPCORNO ,HOSPNM ,";
								sql += "HOSPSNO ,HOSPGBN ,HOSPJUMINNO ,HOSPTBLOLD ,ENDDATE ,HOSPAMT, ";
								sql += "HOSPSINNO, HOSPSINAMT, HOSPINOUT, ETC01, ETC02, OPT, ETC03)   ";
								sql += "values(?, ?, ?, '' , '' ,    ";
								// This insert binds the literal 0 as HOSPTBLOLD and passes no gbn,
								// so its parameter list has one fewer value than the other
								// inserts.
								sql += "0 ,? ,? ,'0' ,? ,";
								sql += "?, ";
								sql += "0, 0, 'N', ?, '1', '1', '0')  ";

								db.Query(sql, empno, year, empnm, prtGb, drs[0]["F_JUMIN"].ToString(), System.DateTime.Now.ToString("yyyy-MM-dd"), dt.Rows[i]["F_HOSPITAL2"].ToString(), dt.Rows[i]["f_name"].ToString());

								db = new DBquery();
								if (prtGb.Equals("2"))
								{
									
									sql = "update ENDDETAILFAMILY set F_HOSPITAL = F_HOSPITAL + ?"
										+ " where empno = ? and f_name = ? and f_date = ?";
								}
								else
								{
									sql = "update ENDDETAILFAMILY set ETC1805 = ETC1805 + ?"
										+ " where empno = ? and f_name = ? and f_date = ?";
								}

								db.Query(sql, dt.Rows[i]["F_HOSPITAL2"].ToString(), empno, dt.Rows[i]["f_name"].ToString(), year);

							}
							if(int.Parse(dt.Rows[i]["F_HOSPITAL3"].ToString()) > 0 )
							{
								db = new DBquery();
								double tempHos = int.Parse(dt.Rows[i]["F_HOSPITAL3"].ToString());
								sql = "INSERT Into ENDHOSP(EMPNO, PRODATE, EMPNM, HOSPCORNO ,HOSPNM ,";
								sql += "HOSPSNO ,HOSPGBN ,HOSPJUMINNO ,HOSPTBLOLD ,ENDDATE ,HOSPAMT, ";
								sql += "HOSPSINNO, HOSPSINAMT, HOSPINOUT, ETC01, ETC02, OPT, ETC03)   ";
								sql += "values(?, ?, ?, '' , '' ,    ";
								sql += "0 ,? ,? ,? ,? ,";
								sql += "?, ";
								sql += "0, 0, 'N', ?, '1', '1', '2')  ";

								// The cap applies per row and only to the family total. An amount
								// of 3,000,000 stores 3,000,000 in ENDHOSP but adds 2,000,000 to
								// F_HOSPITAL or ETC1805.
								if (tempHos > 2000000)
								{
									tempHos = 2000000;
								}

								db.Query(sql, empno, year, empnm, prtGb, drs[0]["F_JUMIN"].ToString(), gbn, System.DateTime.Now.ToString("yyyy-MM-dd"), dt.Rows[i]["F_HOSPITAL3"].ToString(), dt.Rows[i]["f_name"].ToString());

								db = new DBquery();
								if (prtGb.Equals("2"))
								{
									
									sql = "update ENDDETAILFAMILY set F_HOSPITAL = F_HOSPITAL + ?"
										+ " where empno = ? and f_name = ? and f_date = ?";
								}
								else
								{
									sql = "update ENDDETAILFAMILY set ETC1805 = ETC1805 + ?"
										+ " where empno = ? and f_name = ? and f_date = ?";
								}

								db.Query(sql, tempHos, empno, dt.Rows[i]["f_name"].ToString(), year);
							}
							if(int.Parse(dt.Rows[i]["F_HOSPITAL4"].ToString()) > 0 )
							{
								db = new DBquery();
								double tempHos = int.Parse(dt.Rows[i]["F_HOSPITAL4"].ToString());
								sql = "INSERT Into ENDHOSP(EMPNO, PRODATE, EMPNM, HOSPCORNO ,HOSPNM ,";
								sql += "HOSPSNO ,HOSPGBN ,HOSPJUMINNO ,HOSPTBLOLD ,ENDDATE ,HOSPAMT, ";
								sql += "HOSPSINNO, HOSPSINAMT, HOSPINOUT, ETC01, ETC02, OPT, ETC03)   ";
								sql += "values(?, ?, ?, '' , '' ,    ";
								sql += "0 ,? ,? ,? ,? ,";
								sql += "?, ";
								sql += "0, 0, 'N', ?, '1', '1', '1')  ";
								db.Query(sql, empno, year, empnm, prtGb, drs[0]["F_JUMIN"].ToString(), gbn, System.DateTime.Now.ToString("yyyy-MM-dd"), dt.Rows[i]["F_HOSPITAL4"].ToString(), dt.Rows[i]["f_name"].ToString());

								// As with column 3, ENDHOSP keeps the full amount and only the
								// total is capped, here at 500,000 per row: 800,000 stores 800,000
								// and adds 500,000.
								if (tempHos > 500000)
								{
									tempHos = 500000;
								}


								db = new DBquery();
								if (prtGb.Equals("2"))
								{
									
									sql = "update ENDDETAILFAMILY set F_HOSPITAL = F_HOSPITAL + ?"
										+ " where empno = ? and f_name = ? and f_date = ?";
								}
								else
								{
									sql = "update ENDDETAILFAMILY set ETC1805 = ETC1805 + ?"
										+ " where empno = ? and f_name = ? and f_date = ?";
								}

								db.Query(sql, tempHos, empno, dt.Rows[i]["f_name"].ToString(), year);
							}

							if(int.Parse(dt.Rows[i]["F_HOSPITAL5"].ToString()) > 0 )
							{
								db = new DBquery();
								sql = "INSERT Into ENDHOSP(EMPNO, PRODATE, EMPNM, HOSPCORNO ,HOSPNM ,";
								sql += "HOSPSNO ,HOSPGBN ,HOSPJUMINNO ,HOSPTBLOLD ,ENDDATE ,HOSPAMT, ";
								sql += "HOSPSINNO, HOSPSINAMT, HOSPINOUT, ETC01, ETC02, OPT, ETC03)   ";
								sql += "values(?, ?, ?, '' , '' ,    ";								
								sql += "0 ,? ,? ,? ,? ,";
								sql += "?, ";
								sql += "0, 0, 'N', ?, '1', '1', '3')  ";

								db.Query(sql, empno, year, empnm, prtGb, drs[0]["F_JUMIN"].ToString(), gbn, System.DateTime.Now.ToString("yyyy-MM-dd"), dt.Rows[i]["F_HOSPITAL5"].ToString(), dt.Rows[i]["f_name"].ToString());

								db = new DBquery();
								// Column 5 ignores prtGb for the total and always adds to ETC1909.
								sql = "update ENDDETAILFAMILY set ETC1909 = ETC1909 + ?"
									+ " where empno = ? and f_name = ? and f_date = ?";
								
								db.Query(sql, dt.Rows[i]["F_HOSPITAL5"].ToString(), empno, dt.Rows[i]["f_name"].ToString(), year);
							}
						}
					}
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("의료비 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Rows with gbn 5 overwrite ETC1803; all other rows overwrite F_EDUGBN and F_EDU. Values
		/// are set, not added, so with two rows for one person hitting the same columns the later
		/// row wins. Names are not checked against familyDt.
		/// </summary>
		public void 교육비(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				try
				{
					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						db = new DBquery();
						if (dt.Rows[i]["gbn"].ToString().Equals("5"))
						{
							sql = "update ENDDETAILFAMILY set ETC1803 = ?"
								+ " where empno = ? and f_name = ? and f_date = ?";
							db.Query(sql, dt.Rows[i]["F_EDU"].ToString(), empno, dt.Rows[i]["f_name"].ToString(), year);
						}
						else
						{
							sql = "update ENDDETAILFAMILY set F_EDUGBN = ?, F_EDU = ?"
								+ " where empno = ? and f_name = ? and f_date = ?";
							db.Query(sql, dt.Rows[i]["gbn"].ToString(), dt.Rows[i]["F_EDU"].ToString(), empno, dt.Rows[i]["f_name"].ToString(), year);
						}
					}
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("교육비 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Same delete-then-insert pattern as 보험료_상세, writing ENDEDU with the row's subtype and no
		/// PNAME. Registered rows whose amount text is exactly 0 are skipped.
		/// </summary>
		public void 교육비_상세(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				
				String sql = "";
				try
				{
					db = new DBquery();
					sql = "DELETE FROM ENDEDU WHERE EMPNO = ? AND PRODATE = ? ";
					db.Query(sql, empno, year);

					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						System.Data.DataRow[] drs = familyDt.Select("f_name = '" + dt.Rows[i]["name"].ToString() + "'");

						if (drs.Length == 0)
						{
							continue;
						}
						else
						{
							if (dt.Rows[i]["amount"].ToString() != "0")
							{

								db = new DBquery();
								sql = "INSERT INTO ENDEDU(EMPNO, PRODATE, NAME, GBN, AMOUNT, OPT, SUBTYPE) VALUES(?, ?, ?, ?, ?, '1', ?)";
								db.Query(sql, empno, year, dt.Rows[i]["name"].ToString(), dt.Rows[i]["gbn"].ToString(),
									dt.Rows[i]["amount"].ToString(), dt.Rows[i]["subtype"].ToString());
							}
						}
					}
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("교육비_상세를 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Zeroes every card-related column in the family rows and in ENDMAST, then adds each row's
		/// amounts into its person's family row. The updates use +=, so several rows for one person
		/// accumulate; the reset is what keeps a rerun from doubling them.
		/// </summary>
		public void 신용카드(string empno, string empnm, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				try
				{
					db = new DBquery();
					//신용카드 초기화
					sql = "update ENDDETAILFAMILY set F_CARDUSE=0, F_JICCARD=0, F_CASH=0, ETC27=0, F_HAK=0, ETC1801=0, ETC1902=0, ETC1903=0, ETC1904=0 ";
					sql += ", etc2001=0, etc2002=0, etc2003=0, etc2004=0, etc2005=0, etc2006=0, etc2007=0, etc2008=0";
					sql += ", etc2011=0, etc2012=0, etc2013=0, etc2014=0, etc2015=0, etc2016=0, etc2017=0, etc2018=0";
					sql += ", etc2101=0, etc2102=0, etc2103=0, etc2104=0, etc2201=0, etc2202=0, etc2203=0, etc2204=0";
					sql += ", etc2205=0";
					sql += ", etc2301=0, etc2302=0, etc2303=0, etc2304=0, etc2305=0, etc2306=0, etc2307=0, etc2308=0";
					sql += ", etc2309=0, etc2310=0, etc2311=0, etc2312=0, etc2313=0, etc2314=0, etc2315=0, etc2316=0";
					sql += ", etc2402=0";
					sql += " where empno = ? and f_date = ?"; ;
					db.Query(sql, empno, year);

					sql = "UPDATE ENDMAST SET ";
					sql += "   ETC1422 = 0";
					sql += "   ,ETC1423 = 0";
					sql += "   ,ETC1424 = 0";
					sql += "   ,ETC1429 = 0";
					sql += "   ,ETC1430 = 0";
					sql += "   ,ETC1425 = 0";
					sql += "   ,ETC1426 = 0";
					sql += "   ,ETC1427 = 0";
					sql += "   ,ETC1438 = 0";
					sql += "   ,ETC1439 = 0";

					sql += "   ,ETC1501 = 0";
					sql += "   ,ETC1502 = 0";
					sql += "   ,ETC1503 = 0";
					sql += "   ,ETC1504 = 0";
					sql += "   ,ETC1505 = 0";
					sql += "   ,ETC1506 = 0";
					sql += "   ,ETC1507 = 0";
					sql += "   ,ETC1508 = 0";
					sql += "   ,ETC1511 = 0";
					sql += "   ,ETC1512 = 0";
					sql += "   ,ETC1513 = 0";
					sql += "   ,ETC1514 = 0";
					sql += "   ,ETC1515 = 0";
					sql += "   ,ETC1516 = 0";
					sql += "   ,ETC1517 = 0";
					sql += "   ,ETC1518 = 0";

					sql += "   where empno = ? and PRODDATE = ?";
					db.Query(sql, empno, year);

					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						db = new DBquery();
						sql = "update ENDDETAILFAMILY set ";
						// useType picks the column pair for amt1 and amt4. 신용카드 goes to F_CARDUSE
						// and ETC1902, 직불카드 to F_JICCARD and ETC1903, and any other text, a blank
						// included, to F_CASH and ETC1904. amt2 and amt3 always go to ETC27 and
						// F_HAK.
						if (dt.Rows[i]["useType"].ToString().Equals("신용카드"))
						{
							sql += "F_CARDUSE = F_CARDUSE + ?";
							sql += ", ETC1902 = ETC1902 + ?";
						}
						else if (dt.Rows[i]["useType"].ToString().Equals("직불카드"))
						{
							sql += "F_JICCARD = F_JICCARD + ?";
							sql += ", ETC1903 = ETC1903 + ?";
						}
						else
						{
							sql += "F_CASH = F_CASH + ?";
							sql += ", ETC1904 = ETC1904 + ?";
						}
						sql += ", ETC27 = ETC27 + ?";
						sql += ", F_HAK = F_HAK + ?";
						sql += "   where empno = ? and f_name = ? and f_date = ? ";
						// The parameter order follows the placeholders: amt1, amt4, amt2, amt3.
						// int.Parse rejects blanks, decimals and values beyond the int range, and
						// any of these ends the loop through the catch.
						db.Query(sql, int.Parse(dt.Rows[i]["amt1"].ToString()), int.Parse(dt.Rows[i]["amt4"].ToString()), int.Parse(dt.Rows[i]["amt2"].ToString()),
							int.Parse(dt.Rows[i]["amt3"].ToString()), empno, dt.Rows[i]["f_name"].ToString(), year);
					}
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("신용카드 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Replaces ENDCARD for the year. A registered row is kept when either amount or amount1 is
		/// not the text 0. AMOUNT gets amount with negatives raised to 0, and AMOUNT1 is always
		/// stored as 0. So a row with amount 0 and amount1 nonzero is inserted with both amounts 0.
		/// </summary>
		public void 신용카드_상세(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				try
				{
					db = new DBquery();
					sql = "DELETE FROM ENDCARD WHERE EMPNO = ? AND PRODATE = ? ";
					db.Query(sql, empno, year);

					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						System.Data.DataRow[] drs = familyDt.Select("f_name = '" + dt.Rows[i]["name"].ToString() + "'");

						if (drs.Length == 0)
						{
							continue;
						}
						else
						{
							if (dt.Rows[i]["amount"].ToString() != "0" || dt.Rows[i]["amount1"].ToString() != "0")
							{

								db = new DBquery();

								int tempInt = int.Parse(dt.Rows[i]["amount"].ToString());
								if (tempInt < 0) tempInt = 0;

								sql = "INSERT INTO ENDCARD(EMPNO, PRODATE, NAME, GBN, PNAME, AMOUNT, AMOUNT1,  OPT, SUBTYPE) VALUES(?, ?, ?, ?, ?, ?, 0, '1', ?)";
								
								db.Query(sql, empno, year, dt.Rows[i]["name"].ToString(), dt.Rows[i]["gbn"].ToString(), dt.Rows[i]["pname"].ToString(),
									tempInt, dt.Rows[i]["subtype"].ToString());
							}
						}
					}
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("신용카드_상세를 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Handles only rows with gbn 21, replacing earlier DT_TYPE 21 rows. Each row's deduction
		/// is 40 percent of YgjAmt, drawn from a shared 720,000 budget. Two rows of 1,000,000 give
		/// 400,000, then 320,000 (what is left after the first); a third row gives 0 but is still
		/// inserted. RetAmt receives the raw total of the 21 rows, not the deductions.
		/// </summary>
		public void 개인연금저축(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				double tAmt = 0;
				double 남은한도 = 720000;
				int 공제액= 0;
				try
				{
					db = new DBquery();
					sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ? AND DT_TYPE in ('21')";
					db.Query(sql, empno, year + "-12-31");

					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						if ("21".Equals(dt.Rows[i]["gbn"].ToString()))
						{
							공제액 = 0;
							db = new DBquery();
							tAmt += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
							남은한도 -= double.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4;
							
							if (남은한도 > 0)
							{
								공제액 = Convert.ToInt32((double.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4) );	
							}
							else
							{
								// Once the budget is negative, only the part of this row's 40
								// percent that still fits is used. With 320,000 left and 400,000
								// needed, 남은한도 becomes -80,000, so 공제액 = 400,000 - 80,000 =
								// 320,000. This test parses with int.Parse, so a decimal YgjAmt
								// here throws into the catch.
								if( int.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4 + 남은한도 > 0)
								{
									공제액 = Convert.ToInt32(double.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4 + 남은한도);	
								}
							}


							sql = "INSERT INTO ENDETC(EMPNO, PROYEAR, GBN, DT_TYPE, NAME1, NAME2, ACOUNT_NO, AMOUNT1, AMOUNT2, NO_CNT)  ";
							sql += "values(?, ?, '2', ?, ?, ?, ?, ?, ?, ?) ";

							// NO_CNT is the row's position in dt plus one, so rows with other gbn
							// values still use up numbers.
							db.Query(sql, empno, year + "-12-31", dt.Rows[i]["gbn"].ToString(), dt.Rows[i]["company"].ToString(), dt.Rows[i]["companycode"].ToString(),
								dt.Rows[i]["account"].ToString(), dt.Rows[i]["YgjAmt"].ToString(), 공제액, i+1);
						}
					}

					db = new DBquery();
					sql = "update ENDMAST set ";
					sql += "   RetAmt = ? where empno = ?  and PRODDATE = ?";
					db.Query(sql, tAmt, empno, year);
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("개인연금저축 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Replaces DT_TYPE 22 and 71 rows in ENDETC and writes one deduction per row at a rate
		/// chosen by sumAmt: 15 percent when sumAmt is at most 55,000,000, otherwise 12 percent.
		/// Rows whose deduction is 0 are not inserted. Only the 22 rows feed 공제합계, which is stored
		/// in ENDMAST.YgjAmt.
		/// </summary>
		public void 연금저축(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				double tAmt = 0;
				int 공제액= 0;
				int 공제합계 = 0;
				try
				{
					db = new DBquery();
					sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ? AND DT_TYPE in ('22', '71')";
					db.Query(sql, empno, year + "-12-31");
					
					// NO_CNT for these rows counts from 1 within this filtered array, not within
					// dt.
					System.Data.DataRow[] drs = dt.Select("GBN = '22'", "gbn ASC");
					for(int i = 0; i < drs.Length; i++ )
					{
						
						db = new DBquery();
						tAmt = double.Parse(drs[i]["YgjAmt"].ToString());

						if (sumAmt <= 55000000)
						{
							// Convert.ToInt32 rounds to the nearest integer, sending halves to the
							// even neighbour. An amount of 4,000,000 gives 600,000 at 15 percent
							// or 480,000 at 12 percent.
							공제액 = Convert.ToInt32((tAmt * 0.15));
						}
						else
						{
							공제액 = Convert.ToInt32((tAmt * 0.12));
						}

						if (공제액 > 0)
						{
							sql = "INSERT INTO ENDETC(EMPNO, PROYEAR, GBN, DT_TYPE, NAME1, NAME2, ACOUNT_NO, AMOUNT1, AMOUNT2, NO_CNT)  ";
							sql += "values(?, ?, '2', '22', ?, ?, ?, ?, ?, ?) ";

							db.Query(sql, empno, year + "-12-31", drs[i]["company"].ToString(), drs[i]["companycode"].ToString(), drs[i]["account"].ToString(),
								Convert.ToInt32(tAmt), 공제액, i+1);
						}
						공제합계 = 공제합계 + 공제액;
					}

					//퇴직연금
					System.Data.DataRow[] drs2 = dt.Select("GBN = '71'", "gbn ASC");
					for(int i = 0; i < drs2.Length; i++ )
					{
						db = new DBquery();
						tAmt = double.Parse(drs2[i]["YgjAmt"].ToString());
						if (sumAmt <= 55000000)
						{
							// Rows of type 71 count only 10 percent of the amount before the rate:
							// 10,000,000 * 0.10 * 0.15 = 150,000. These deductions are not added
							// to 공제합계.
							공제액 = Convert.ToInt32((tAmt * 0.10 * 0.15));
						}
						else
						{
							공제액 = Convert.ToInt32((tAmt * 0.10 * 0.12));
						}

						if (공제액 > 0)
						{
							sql = "INSERT INTO ENDETC(EMPNO, PROYEAR, GBN, DT_TYPE, NAME1, NAME2, ACOUNT_NO, AMOUNT1, AMOUNT2, NO_CNT)  ";
							sql += "values(?, ?, '2', '71', ?, ?, ?, ?, ?, ?) ";

							db.Query(sql, empno, year + "-12-31", drs2[i]["company"].ToString(), drs2[i]["companycode"].ToString(), drs2[i]["account"].ToString(),
								Convert.ToInt32(tAmt), 공제액, i+1);
						}						
					}

					db = new DBquery();
					sql = "update ENDMAST set ";
					sql += "   YgjAmt = ? where empno = ?  and PRODDATE = ?";
					db.Query(sql, 공제합계, empno, year);
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("연금저축 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}
		/// <summary>
		/// Same structure as 연금저축, for DT_TYPE 11 and 72 under GBN 1. Here, type 11 rows are
		/// inserted even when the deduction is 0, and the 11 deductions are summed into
		/// ENDMAST.SAVEAMT. dt must not be null, since dt.Rows is read directly. There is no catch,
		/// so database and parse errors reach the caller.
		/// </summary>
		public void 퇴직연금저축(string empno, string year, System.Data.DataTable dt)
		{	
			String sql = "";
			if (dt.Rows.Count > 0)
			{
				db = new DBquery();
				//기존 저장된 내역 다 지우기
				sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ?"
					+ " AND DT_TYPE in ('11', '72') ";
				db.Query(sql, empno, year + "-12-31");

				System.Data.DataRow[] drs = dt.Select("gbn = '11'", "gbn ASC");

				double tAmt = 0;
				int 공제액= 0;
				int 공제합계 = 0;

				for(int i = 0; i < drs.Length; i++ )
				{
					db = new DBquery();
					tAmt = double.Parse(drs[i]["YgjAmt"].ToString());
					if (sumAmt <= 55000000)
					{
						공제액 = Convert.ToInt32((tAmt * 0.15));
					}
					else
					{
						공제액 = Convert.ToInt32((tAmt * 0.12));
					}

					db = new DBquery();
					sql = "INSERT INTO ENDETC(EMPNO, PROYEAR, GBN, DT_TYPE, NAME1, NAME2, ACOUNT_NO, AMOUNT1, AMOUNT2, NO_CNT)  ";
					sql += "values(?, ?, '1', '11', ?, ?, ?, ?, ?, ?) ";
					db.Query(sql, empno, year + "-12-31", drs[i]["company"].ToString(), drs[i]["companycode"].ToString(), drs[i]["account"].ToString(),
						Convert.ToInt32(tAmt), 공제액, i+1);
					공제합계 = 공제합계 + 공제액;
				}

				System.Data.DataRow[] drs2 = dt.Select("GBN = '72'", "gbn ASC");

				for(int i = 0; i < drs2.Length; i++ )
				{
					db = new DBquery();
					// As in 연금저축, type 72 rows use 10 percent of the amount times the rate, are
					// inserted only when positive, and do not count toward 공제합계.
					tAmt = double.Parse(drs2[i]["YgjAmt"].ToString());
					if (sumAmt <= 55000000)
					{
						공제액 = Convert.ToInt32((tAmt * 0.10 * 0.15));
					}
					else
					{
						공제액 = Convert.ToInt32((tAmt * 0.10 * 0.12));
					}

					if (공제액 > 0)
					{
						sql = "INSERT INTO ENDETC(EMPNO, PROYEAR, GBN, DT_TYPE, NAME1, NAME2, ACOUNT_NO, AMOUNT1, AMOUNT2, NO_CNT)  ";
						sql += "values(?, ?, '1', '72', ?, ?, ?, ?, ?, ?) ";

						db.Query(sql, empno, year + "-12-31", drs2[i]["company"].ToString(), drs2[i]["companycode"].ToString(), drs2[i]["account"].ToString(),
							Convert.ToInt32(tAmt), 공제액, i+1);
					}
				}
				
				db = new DBquery();
				sql = "update ENDMAST set ";
				sql += "   SAVEAMT = ? where empno = ?  and PRODDATE = ?";
				db.Query(sql, 공제합계, empno, year);
			}
		}

		/// <summary>
		/// Zeroes the donation columns in every family row. Then, for each registered person, it
		/// adds the amount to one column chosen by gbnname and records a detail row in ENDGIBU.
		/// ENDGIBU is not cleared here. A detail is inserted only when no stored row has the same
		/// name, company and amount, so rerunning the import does not duplicate details.
		/// </summary>
		public void 기부금(string empno, string empnm, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				string gbn = "";
				bool 새상세 = true;
				bool 공제항목 = false;
				try
				{
					db = new DBquery();
					// 기존 기부금 저장한 내역
					sql = "select * from ENDGIBU where empno = ? and PRODATE = ?";
					System.Data.DataTable dt2 = db.Select(sql, empno, year);

					sql = "update ENDDETAILFAMILY set ETC14=0,  ETC16=0,  ETC17=0,  ETC18=0,  ETC19=0, ETC2317=0, ETC2501=0  where empno = ? and f_date = ?";
					db.Query(sql, empno, year);

					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						db = new DBquery();
						System.Data.DataRow[] drs = familyDt.Select("f_name = '" + dt.Rows[i]["f_name"].ToString() + "'");

						if (drs.Length == 0)
						{
							System.Windows.Forms.MessageBox.Show(dt.Rows[i]["f_name"].ToString() + "님이 가족에 등록되어 있지 않거나 다른 이름으로 등록되어 있을 수 있습니다. 확인하시기 바랍니다.");
							continue;
						}
						else
						{
							// The local gbn becomes ETC01 of the detail row. It is 1 for the
							// employee; otherwise it comes from F_FAMILYCD: 1 or 2 give 4, 3 gives
							// 2, 4 gives 3, 5 gives 5, and anything else gives 6.
							if (empnm.Equals(dt.Rows[i]["f_name"].ToString()))
							{
								gbn = "1";
							}
							else
							{
								if (drs[0]["F_FAMILYCD"].ToString().Equals("1") || drs[0]["F_FAMILYCD"].ToString().Equals("2"))
									gbn = "4";
								else if (drs[0]["F_FAMILYCD"].ToString().Equals("3"))
									gbn = "2";
								else if (drs[0]["F_FAMILYCD"].ToString().Equals("4"))
									gbn = "3";
								else if (drs[0]["F_FAMILYCD"].ToString().Equals("5"))
									gbn = "5";
								else
									gbn = "6";
							}

							공제항목 = false;

							// At most one category matches. 정치자금기부금 and 우리사주조합기부금 count only when
							// F_FAMILYCD is 0. For anyone else, and for an unknown gbnname, 공제항목
							// stays false, the statement built here is never run, and no detail is
							// inserted.
							sql = "update ENDDETAILFAMILY set ";
							if (dt.Rows[i]["gbnname"].ToString().Equals("법정기부금"))
							{
								sql += "   ETC14 = ETC14 + ?";
								공제항목 = true;
							}
							else if (dt.Rows[i]["gbnname"].ToString().Equals("종교단체외지정기부금"))
							{
								sql += "   ETC16 = ETC16 + ?";
								공제항목 = true;
							}
							else if (dt.Rows[i]["gbnname"].ToString().Equals("정치자금기부금") && drs[0]["F_FAMILYCD"].ToString().Equals("0"))
							{
								sql += "   ETC17 = ETC17 + ?";
								공제항목 = true;
							}
							else if (dt.Rows[i]["gbnname"].ToString().Equals("우리사주조합기부금") && drs[0]["F_FAMILYCD"].ToString().Equals("0"))
							{
								sql += "   ETC18 = ETC18 + ?";
								공제항목 = true;
							}
							else if (dt.Rows[i]["gbnname"].ToString().Equals("종교단체지정기부금"))
							{
								sql += "   ETC19 = ETC19 + ?";
								공제항목 = true;
							}
							else if (dt.Rows[i]["gbnname"].ToString().Equals("고향사랑기부금(일반)"))
							{
								sql += "   ETC2317 = ETC2317 + ?";
								공제항목 = true;
							}
							else if (dt.Rows[i]["gbnname"].ToString().Equals("고향사랑기부금(특별재난지역)"))
							{
								sql += "   ETC2501 = ETC2501 + ?";
								공제항목 = true;
							}
														
							sql += "   where empno = ? and f_name = ? and f_date = ?";
							if (공제항목)
							{
								//기부금 저장
								db.Query(sql, dt.Rows[i]["amount"].ToString(), empno, dt.Rows[i]["f_name"].ToString(), year);
							}

							//기부금 상세
							//2010-03-30 상세 중복으로 인한 입력안되게 수정.
							System.Data.DataRow[] dr2 = dt2.Select("ETC02 = '" + dt.Rows[i]["f_name"].ToString() + "' and GIBUNM = '" + dt.Rows[i]["company"].ToString().Replace("'", "''") + "' and GIBUAMT = " + dt.Rows[i]["amount"].ToString());
							
							// dt2 was read once, before the loop, so this check sees only details
							// saved by earlier runs; two identical rows in the same dt are both
							// inserted. Quotes in the company name are doubled so that the filter
							// stays a valid expression.
							if (dr2.Length > 0)
								새상세 = false;
							else
								새상세 = true;

							if (새상세 && 공제항목)
							{
								sql = "INSERT INTO ENDGIBU(EMPNO, PRODATE, EMPNM, GIBUCORNO,    ";
								sql += "GIBUNM, GIBUSNO, GIBUGBN, GIBUAMT, ENDDATE, GIBUNO, GIBUTXTNO,   ";
								sql += "ETC01, ETC02, ETC03, ETC04, ETC05, REALYEAR, OPT)    ";
								sql += "VALUES(?, ?, ?, ?, ";
								sql += "?, 1, ?, ?, ?, ?, '',    ";
								sql += "?, ?, ?, '1', ?, ?, '1') ";

								// Bound in order to EMPNO, PRODATE, EMPNM, GIBUCORNO (number),
								// GIBUNM, GIBUGBN (the row's gbn, not the local one), GIBUAMT,
								// ENDDATE (today), GIBUNO (i + 1), ETC01 (local gbn), ETC02
								// (name), ETC03 (F_JUMIN), ETC05 (amt1) and REALYEAR. GIBUSNO and
								// ETC04 are fixed at 1.
								db.Query(sql, empno, year, empnm, dt.Rows[i]["number"].ToString(),
									dt.Rows[i]["company"].ToString(), dt.Rows[i]["gbn"].ToString(), dt.Rows[i]["amount"].ToString(), System.DateTime.Now.ToString("yyyy-MM-dd"), i+1,
									gbn, dt.Rows[i]["f_name"].ToString(), drs[0]["F_JUMIN"].ToString(), dt.Rows[i]["amt1"].ToString(), year);
							}
						}
					}
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("기부금 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Replaces GBN 4 rows in ENDETC. Each deduction is 40 percent of the part of YgjAmt that
		/// fits inside a shared 6,000,000 budget. Rows of 5,000,000 and 3,000,000 give 2,000,000,
		/// then (3,000,000 - 2,000,000) * 0.4 = 400,000. Later rows give 0 but are still inserted.
		/// ETC1417 gets the raw total of all rows.
		/// </summary>
		public void 장기집합(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				double tempAmt = 0;
				double temp = 0;
				double 남은한도 = 6000000;
				try
				{
					db = new DBquery();
					sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ? AND GBN = '4'";
					db.Query(sql, empno, year + "-12-31");
					
					for(int i = 0; i < dt.Rows.Count; i++ )
					{
							temp = 0;
							tempAmt += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
							남은한도 -= double.Parse(dt.Rows[i]["YgjAmt"].ToString());
							if (남은한도 > 0)
							{
								temp = Convert.ToInt32(double.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4);	
							}
							else
							{
								if( int.Parse(dt.Rows[i]["YgjAmt"].ToString()) + 남은한도 > 0)
								{
									temp = Convert.ToInt32((double.Parse(dt.Rows[i]["YgjAmt"].ToString()) + 남은한도) * 0.4);	
								}
							}
							

							sql = "INSERT INTO ENDETC(EMPNO, PROYEAR, GBN, DT_TYPE, NAME1, NAME2, ACOUNT_NO, AMOUNT1, AMOUNT2, ETC2201, ETC2202, NO_CNT)  ";
							sql += "values(?, ?, '4', ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

							// startdate and month are stored in ETC2201 and ETC2202 of the same
							// row, and NO_CNT numbers rows from 1 in dt order.
							db.Query(sql, empno, year + "-12-31", dt.Rows[i]["gbn"].ToString(), dt.Rows[i]["company"].ToString(), dt.Rows[i]["companycode"].ToString(),
								dt.Rows[i]["account"].ToString(), dt.Rows[i]["YgjAmt"].ToString(), temp, dt.Rows[i]["startdate"].ToString(), dt.Rows[i]["month"].ToString(), i+1);
					}

					db = new DBquery();
					sql = "update ENDMAST set ";
					sql += "   ETC1417 = ? where empno = ?  and PRODDATE = ?";
					db.Query(sql, tempAmt, empno, year);

					
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("장기집합 투자증권저축 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Sums YgjAmt over all rows and overwrites ENDMAST.SangAmt. No detail rows are written and
		/// no cap applies.
		/// </summary>
		public void 주택임차차입금(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				double tempAmt = 0;
				try
				{	
					
					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						tempAmt += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
					}
					db = new DBquery();
					sql = "update ENDMAST set ";
					sql += "   SangAmt = ? where empno = ?  and PRODDATE = ?";
					db.Query(sql, tempAmt, empno, year);

				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("주택임차차입금 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Sorts each loan's amt into one of nine totals by start date and repayment period, then
		/// overwrites nine ENDMAST columns in one update. startdate is compared as an integer such
		/// as 20160301, so it must be an eight-digit date. Loans matching no bucket add nothing: a
		/// 2012–2014 loan under 15 years, or a 2015-or-later loan under 10 years.
		/// </summary>
		public void 장기주택저당차입금(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				double user_recognized_repayment_subtotal = 0;
				double account_balance_1_repayment = 0;
				double general_mortgage_loan_repayment = 0;

				double user_recognized_mortgage_loan = 0;
				double account_balance_1_mortgage_loan = 0;
				double general_mortgage_loan_account_balance = 0;

				double user_recognized_repayment_lease = 0;
				double account_balance_1_repayment_lease = 0;
				double general_mortgage_loan_repayment_lease = 0;

				try
				{
					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						if (int.Parse(dt.Rows[i]["startdate"].ToString()) < 20120000)
						{//2012년 이전 차입
							if (int.Parse(dt.Rows[i]["between"].ToString()) < 15)
							{//상환기간 15년 미만
								user_recognized_repayment_subtotal += double.Parse(dt.Rows[i]["amt"].ToString());

							}
							else if (int.Parse(dt.Rows[i]["between"].ToString()) >= 15
								&& int.Parse(dt.Rows[i]["between"].ToString()) <= 29)
							{//상환기간 15년~29년 이하
								account_balance_1_repayment += double.Parse(dt.Rows[i]["amt"].ToString());
							}
							else if (int.Parse(dt.Rows[i]["between"].ToString()) >= 30)
							{//상환기간 30년 이상
								general_mortgage_loan_repayment += double.Parse(dt.Rows[i]["amt"].ToString());
							}
						}
						else if (int.Parse(dt.Rows[i]["startdate"].ToString()) >= 20120000
							&& int.Parse(dt.Rows[i]["startdate"].ToString()) < 20150000)
						{//2012년 차입 ~ 2014년 차입
							if (int.Parse(dt.Rows[i]["between"].ToString()) >= 15)
							{//상환기간 15년 이상
								// Loans from 2012 to 2014 split on whether amt2 or amt3 is
								// positive: either one positive goes to ETC50, neither goes to
								// ETC48.
								if (int.Parse(dt.Rows[i]["amt2"].ToString()) > 0 || int.Parse(dt.Rows[i]["amt3"].ToString()) > 0)
								{
									user_recognized_mortgage_loan += double.Parse(dt.Rows[i]["amt"].ToString());
								}
								else
								{
									account_balance_1_mortgage_loan += double.Parse(dt.Rows[i]["amt"].ToString());
								}
								
							}
						}
						else if(int.Parse(dt.Rows[i]["startdate"].ToString()) >= 20150000)
						{//2015년 차입 이후 
							if (int.Parse(dt.Rows[i]["between"].ToString()) >= 15)
							{//상환기간 15년 이상
								// From 2015 the strictest test comes first. Both amt2 and amt3
								// positive go to ETC1521, exactly one goes to ETC1522, and neither
								// goes to ETC1523. For example, startdate 20160301, between 20,
								// amt2 100 and amt3 0 add amt to ETC1522.
								if (int.Parse(dt.Rows[i]["amt2"].ToString()) > 0 && int.Parse(dt.Rows[i]["amt3"].ToString()) > 0)
								{
									general_mortgage_loan_account_balance += double.Parse(dt.Rows[i]["amt"].ToString());
								}
								else if (int.Parse(dt.Rows[i]["amt2"].ToString()) > 0 || int.Parse(dt.Rows[i]["amt3"].ToString()) > 0)
								{
									user_recognized_repayment_lease += double.Parse(dt.Rows[i]["amt"].ToString());
								}
								else 
								{
									account_balance_1_repayment_lease += double.Parse(dt.Rows[i]["amt"].ToString());
								}
							}
							else if (int.Parse(dt.Rows[i]["between"].ToString()) >= 10
								&& int.Parse(dt.Rows[i]["between"].ToString()) < 15)
							{//상환기간 10년 이상 15년 미만
								// Loans of 10 to 14 years count only when amt2 or amt3 is
								// positive, and they go to ETC1524.
								if (int.Parse(dt.Rows[i]["amt2"].ToString()) > 0 || int.Parse(dt.Rows[i]["amt3"].ToString()) > 0)
								{
									general_mortgage_loan_repayment_lease += double.Parse(dt.Rows[i]["amt"].ToString());
								}
							}
						}
					}

					db = new DBquery();
					sql = "update ENDMAST set ";
					sql += " JangGi = ?";
					sql += ",HOUSE300 = ?";
					sql += ",ETC19 = ?";
					sql += ",ETC50 = ?";
					sql += ",ETC48 = ?";
					sql += ",ETC1521 = ?";
					sql += ",ETC1522 = ?";
					sql += ",ETC1523 = ?";
					sql += ",ETC1524 = ?";
					sql += "   where empno = ? and  PRODDATE = ?";
					// The nine totals bind in declaration order to JangGi, HOUSE300, ETC19, ETC50,
					// ETC48, ETC1521, ETC1522, ETC1523 and ETC1524.
					db.Query(sql, user_recognized_repayment_subtotal, account_balance_1_repayment, general_mortgage_loan_repayment,
						user_recognized_mortgage_loan, account_balance_1_mortgage_loan, general_mortgage_loan_account_balance,
						user_recognized_repayment_lease, account_balance_1_repayment_lease, general_mortgage_loan_repayment_lease, empno, year);
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("장기주택저당차입금 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Replaces GBN 3 rows in ENDETC and computes a 40 percent deduction per row under caps per
		/// kind, where gbn gives the kind and sumAmt picks the cap set. temp2 to temp5 hold raw
		/// amounts per kind, including amounts past a cap. ENDMAST receives these raw totals in
		/// ETC21, ETC22, ETC1525 and ETC23.
		/// </summary>
		public void 주택마련저축(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				double tempAmt = 0;
				double temp = 0;
				double temp2 = 0;
				double temp3 = 0;
				double temp4 = 0;
				double temp5 = 0;
				try
				{
					db = new DBquery();
					sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ? AND GBN = '3'";
					db.Query(sql, empno, year + "-12-31");

					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						// temp is reset for each row, so a kind that no branch handles is inserted
						// with a deduction of 0.
						temp = 0;
						if (sumAmt <= 70000000)
						{
							tempAmt += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
							
							if (dt.Rows[i]["gbn"].ToString().Equals("31"))
							{
								temp2 += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
								// The cap for kind 31 is 1,200,000 cumulative. Rows of 1,000,000
								// and 500,000 give 400,000, then (500,000 - 300,000) * 0.4 =
								// 80,000. A row lying wholly past the cap hits continue and is not
								// inserted, though its amount stays in the totals.
								if (temp2 >= 1200000)
								{
									if (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - (temp2-1200000) >= 0)
									{
										temp = (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - (temp2-1200000)) * 0.4;
									}
									else
									{
										continue;
									}
								}
								else
									temp = double.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4;

							}
							else if (dt.Rows[i]["gbn"].ToString().Equals("32"))
							{
								if (int.Parse(dt.Rows[i]["startdate"].ToString()) < 20150101)
									temp3 += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
								else
									temp4 += double.Parse(dt.Rows[i]["YgjAmt"].ToString());

								// Kind 32 shares one 2,400,000 cap across both start-date groups.
								// Amounts started before 20150101 go to temp3 and later ones to
								// temp4, for separate ENDMAST columns.
								if ((temp3 + temp4) >= 2400000)
								{
									if (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - ((temp3 + temp4)-2400000) >= 0)
									{
										temp = (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - ((temp3 + temp4)-2400000)) * 0.4;
									}
									else
									{
										continue;
									}
								}
								else
									temp = double.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4;
							}
							else if (dt.Rows[i]["gbn"].ToString().Equals("34"))
							{
								temp5 += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
								// Kind 34 follows the same pattern with a 1,800,000 cumulative
								// cap.
								if (temp5 >= 1800000)
								{
									if (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - (temp5-1800000) >= 0)
									{
										temp = (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - (temp5-1800000)) * 0.4;
									}
									else
									{
										continue;
									}
								}
								else
									temp = double.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4;
							}

							// Across all kinds, once tempAmt reaches 3,000,000, a row with nothing
							// inside that limit ends the loop with break, so later rows are
							// neither inserted nor totalled. A row only partly inside is inserted
							// with the deduction computed above, which is not reduced to the
							// 3,000,000 limit.
							if (tempAmt >= 3000000)
							{
								if ( double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - (tempAmt-3000000) <= 0)
								{
									break;
								}
							}

							sql = "INSERT INTO ENDETC(EMPNO, PROYEAR, GBN, DT_TYPE, NAME1, NAME2, ACOUNT_NO, AMOUNT1, AMOUNT2, NO_CNT)  ";
							sql += "values(?, ?, '3', ?, ?, ?, ?, ?, ?, ?) ";
						}
						else
						{
							// Above the sumAmt threshold, only kind 32 started before 20150101
							// (capped at 1,200,000) and kind 34 (capped at 1,800,000) earn a
							// deduction. Other rows, kind 31 included, are inserted with 0, and no
							// overall limit applies. temp2 and temp4 stay 0 in this branch, so
							// ETC21 and ETC1525 are stored as 0.
							tempAmt += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
							
							if (dt.Rows[i]["gbn"].ToString().Equals("32") && int.Parse(dt.Rows[i]["startdate"].ToString()) < 20150101)
							{
								temp3 += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
								if (temp3 >= 1200000)
								{
									if (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - (temp3-1200000) >= 0)
									{
										temp = (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - (temp3-1200000)) * 0.4;
									}
									else
									{
										continue;
									}
								}
								else
									temp = double.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4;
							}
							else if (dt.Rows[i]["gbn"].ToString().Equals("34"))
							{
								temp5 += double.Parse(dt.Rows[i]["YgjAmt"].ToString());
								if (temp5 >= 1800000)
								{
									if (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - (temp5-1800000) >= 0)
									{
										temp = (double.Parse(dt.Rows[i]["YgjAmt"].ToString()) - (temp5-1800000)) * 0.4;
									}
									else
									{
										continue;
									}
								}
								else
									temp = double.Parse(dt.Rows[i]["YgjAmt"].ToString()) * 0.4;
							}

							sql = "INSERT INTO ENDETC(EMPNO, PROYEAR, GBN, DT_TYPE, NAME1, NAME2, ACOUNT_NO, AMOUNT1, AMOUNT2, NO_CNT)  ";
							sql += "values(?, ?, '3', ?, ?, ?, ?, ?, ?, ?) ";
						}

						// Rows that hit continue or break never reach this insert; the statement
						// text itself was set inside each branch.
						db.Query(sql, empno, year + "-12-31", dt.Rows[i]["gbn"].ToString(), dt.Rows[i]["company"].ToString(), dt.Rows[i]["companycode"].ToString(),
							dt.Rows[i]["account"].ToString(), dt.Rows[i]["YgjAmt"].ToString(), temp, i+1);
					}

					db = new DBquery();
					sql = "update ENDMAST set ";
					
					sql += "   ETC21 = ?";
					sql += "   ,ETC22 = ?";
					sql += "   ,ETC1525 = ?";
					sql += "   ,ETC23 = ?";

					sql += "   where empno = ?  and PRODDATE = ?";
					db.Query(sql, temp2, temp3, temp4, temp5, empno, year);
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("주택마련저축 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// For every input row, deletes the existing DT_TYPE 61 rows with the same investyear,
		/// investgbn and company, then inserts every input row under GBN 6. All deletes finish
		/// before the first insert, so a later row's delete cannot remove a row inserted in this
		/// call. Inserted rows take DT_TYPE from each row's gbn, and AMOUNT2 is bound from tempAmt,
		/// which stays 0.
		/// </summary>
		public void 벤처기업투자신탁(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				double tempAmt = 0;

				try
				{
					db = new DBquery();

					for (int j = 0; j < dt.Rows.Count; j++)
					{
						sql = "DELETE FROM ENDETC WHERE EMPNO = ? AND PROYEAR = ? AND DT_TYPE = '61' "
							+ "AND investyear = ? AND investgbn = ? AND NAME1 = ?";
						db.Query(sql, empno, year + "-12-31", dt.Rows[j]["investyear"].ToString(), dt.Rows[j]["investgbn"].ToString(), dt.Rows[j]["company"].ToString());
					}

					tempAmt = 0;
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						sql = "INSERT INTO ENDETC(EMPNO, PROYEAR, GBN, DT_TYPE, NAME1, NAME2, ACOUNT_NO, AMOUNT1, AMOUNT2, investyear, investgbn, NO_CNT)  ";
						sql += "values(?, ?, '6', ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

						db.Query(sql, empno, year + "-12-31", dt.Rows[i]["gbn"].ToString(), dt.Rows[i]["company"].ToString(), dt.Rows[i]["companycode"].ToString(),
							dt.Rows[i]["account"].ToString(), dt.Rows[i]["YgjAmt"].ToString(), tempAmt, dt.Rows[i]["investyear"].ToString(), dt.Rows[i]["investgbn"].ToString(), i+1);
					}
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("벤처기업투자신탁 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// Sums amount over all rows and overwrites ENDMAST.HOSP. A null or empty dt leaves the
		/// stored value as it was.
		/// </summary>
		public void 건강보험(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				double tempAmt = 0;
				try
				{					
					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						tempAmt += double.Parse(dt.Rows[i]["amount"].ToString());
					}
					db = new DBquery();
					sql = "update ENDMAST set ";
					sql += "   HOSP = ? where empno = ?  and PRODDATE = ?";
					db.Query(sql, tempAmt, empno, year);

				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("건강보험 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}
		/// <summary>
		/// Same as 건강보험, but it writes the summed amount to ENDMAST.FUNDAMT.
		/// </summary>
		public void 국민연금(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				double tempAmt = 0;
				try
				{					
					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						tempAmt += double.Parse(dt.Rows[i]["amount"].ToString());
					}
					db = new DBquery();
					sql = "update ENDMAST set ";
					sql += "   FUNDAMT = ? where empno = ?  and PRODDATE = ?";
					db.Query(sql, tempAmt, empno, year);

				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("국민연금 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}
		/// <summary>
		/// Replaces ENDETC2 GBN 1 rows for the year, then inserts one row per input row with NO_CNT
		/// counting from 1. This table is keyed by the bare year rather than the year-12-31 form
		/// used for ENDETC. lsornm goes to NAME, lsorno to JUMIN, gbn to HOUSETYPE, arear to
		/// HOUSEM2 and adr to ADD1. startdt and enddt go to FROMDATE and TODATE.
		/// </summary>
		public void 월세(string empno, string year, System.Data.DataTable dt)
		{
			if (dt != null && dt.Rows.Count > 0)
			{
				String sql = "";
				try
				{
					db = new DBquery();
					sql = "DELETE FROM ENDETC2 WHERE EMPNO = ? AND PROYEAR = ? AND GBN = '1' ";
					db.Query(sql, empno, year);

					for(int i = 0; i < dt.Rows.Count; i++ )
					{
						db = new DBquery();
						sql = "INSERT INTO ENDETC2(EMPNO, PROYEAR, GBN, NAME, JUMIN, HOUSETYPE, HOUSEM2, ADD1, FROMDATE, TODATE, AMOUNT1, NO_CNT) VALUES(" ;

						sql += "?, ?, '1', ?, ?, ?, ?, ?, ?, ?, ?, ?)   ";

						db.Query(sql, empno, year, dt.Rows[i]["lsornm"].ToString(), dt.Rows[i]["lsorno"].ToString(), dt.Rows[i]["gbn"].ToString(),
							dt.Rows[i]["arear"].ToString(), dt.Rows[i]["adr"].ToString(), dt.Rows[i]["startdt"].ToString(), dt.Rows[i]["enddt"].ToString(),
							dt.Rows[i]["amount"].ToString(), i + 1);

					}
				}
				catch(System.Exception e)
				{
					System.Windows.Forms.MessageBox.Show("월세 저장 중 오류가 발생했습니다. \r\n" + e.ToString());
				}
			}
		}

		/// <summary>
		/// If the first character is a letter, returns the name uppercased with all spaces removed;
		/// otherwise returns it unchanged, so "john smith" becomes "JOHNSMITH". Char.IsLetter is
		/// also true for Hangul, so a Hangul name loses its spaces while its characters stay as
		/// they are. An empty name throws ArgumentOutOfRangeException from Char.IsLetter.
		/// </summary>
		public string foreignerCheck(String name)
		{
			string ret = "";
			if (Char.IsLetter(name, 0))
			{
				ret = name.ToUpper().Replace(" ", "");
			}
			else
			{
				ret = name;
			}

			return ret;
		}
	}
}
