/*
 * Maps an institution name, as printed on a statement, to a three-digit code string. The
 * constructor fills one hashtable with name-to-code pairs, and GetCompanyCode looks a name up in
 * two passes. The first pass uses the trimmed name as given. If that misses, the second pass uses
 * an alternate name. That name comes from a chain of exact and substring rules or, when none
 * applies, from the name with its full-width characters turned into single-byte forms. A name that
 * misses both passes raises a message box and yields an empty string.
 */
using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;

namespace PDF_Txt
{
    public class CompanyCode
    {
        /// <summary>
        /// Keys are compared exactly, so any space inside or around a name is part of its key;
        /// every value added here is a non-null code string.
        /// </summary>
        Hashtable ht = new Hashtable();

        public CompanyCode()
        {
            setCompany();
        }

        /// <summary>
        /// Works from each character's bytes in Encoding.Default, so what gets converted depends on
        /// which encoding that is at run time. Null input gives null and an empty string gives an
        /// empty string.
        /// </summary>
        private string toHalfChar(string src)
        {
            if (src == null)
                return null;

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < src.Length; i++)
            {
                Byte[] b = Encoding.Default.GetBytes(Convert.ToString(src[i]));

                // Characters that encode to two bytes are converted; a character that encodes to
                // one byte, such as plain ASCII, is kept as it is.
                if (b.Length == 2)
                {
                    if (b[0] == 0xA1 && b[1] == 0xA1)//전각 스페이스인 경우
                    { sb.Append(" "); }
                    else if (b[0] == 0xA3 && ((b[1] >= 0xA1 &&
                             b[1] <= 0xFE)))
                    {
                        // Subtracting 0x80 maps a second byte of 0xA1..0xFE onto 0x21..0x7E, the
                        // printable ASCII range; for example bytes 0xA3 0xC1 give 0xC1 - 0x80 =
                        // 0x41, the letter A.
                        sb.Append(Convert.ToChar(b[1] - 0x80));
                    }
                    else
                    {
                        sb.Append(src[i]);
                    }
                }
                else
                {
                    sb.Append(src[i]);
                }

            }

            return sb.ToString();
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException for a key already present, so a repeated name
        /// makes the constructor throw; each new pair needs a name not used below.
        /// </summary>
        private void setCompany()
        {
            
            ht.Add("새마을금고", "110");
            ht.Add("신용협동조합", "130");
            ht.Add("사단법인 과학기술인공제회", "150");

            ht.Add("신한금융투자", "170");
            ht.Add("노무라금융투자", "171");

            ht.Add("농협중앙회 및 산하기관", "190");
            ht.Add("수산업협동조합중앙회 및 산하기관", "210");
            ht.Add("산림조합", "230");
            ht.Add("저축은행", "250");
            ht.Add("자산운용 금융회사 전체", "270");

            ht.Add("한국산업은행", "301");
            // The leading space belongs to this key, and the first lookup trims its input, so this
            // entry only matches through the untrimmed full-width fallback when the input itself
            // starts with that space.
            ht.Add(" 한국씨티은행", "302");
            ht.Add("한국스탠다드차타드제일은행", "303");
            ht.Add("우리은행", "304");
            ht.Add("KEB 하나은행", "305");
            ht.Add("국민은행", "306");
            ht.Add("중소기업은행", "307");
            ht.Add("신한은행", "308");
            ht.Add("광주은행", "311");
            ht.Add("전북은행", "312");
            ht.Add("대구은행", "313");
            ht.Add("부산은행", "314");
            ht.Add("경남은행", "315");
            ht.Add("제주은행", "316");
            ht.Add("홍콩상하이은행", "317");
            ht.Add("중국건설은행", "318");
            ht.Add("우정사업본부", "350");


            // The trailing space belongs to the key; it is matched only by the alternate name
            // GetCompanyCode assigns for this insurer, which carries the same space.
            ht.Add("케이비생명보험 ", "401");
            ht.Add("교보생명보험", "402");
            ht.Add("오렌지라이프생명보험", "403");
            ht.Add("흥국생명보험", "404");
            ht.Add("삼성생명보험", "405");
            ht.Add("신한생명보험", "406");
            ht.Add("라이나생명보험", "407");
            ht.Add("푸본현대생명", "408");
            ht.Add("대한생명보험", "409");
            ht.Add("뉴욕생명보험", "410");
            ht.Add("메트라이프생명보험", "411");
            ht.Add("DB생명보험", "412");
            ht.Add("동양생명보험", "413");
            ht.Add("피씨에이생명보험", "414");
            ht.Add("에이비엘생명보험", "415");
            ht.Add("미래에셋생명보험", "416");
            ht.Add("KDB생명보험", "417");
            ht.Add("DGB 생명", "418");

            ht.Add("MG손해보험", "419");
            ht.Add("롯데손해보험", "420");
            ht.Add("한화손해보험", "421");
            ht.Add("KB손해보험", "422");
            ht.Add("아메리카인터내셔날어슈어런스캄파니", "423");
            ht.Add("흥국화재해상보험", "424");
            ht.Add("제일화재해상보험", "425");
            ht.Add("메리츠화재해상보험", "426");
            ht.Add("DB손해보험", "427");
            ht.Add("삼성화재해상보험", "428");
            ht.Add("현대해상화재보험", "429");

            ht.Add("아이비케이연금보험", "430");
            ht.Add("NH 농협생명보험", "431");
            ht.Add("농협손해보험", "432");
            ht.Add("하나생명보험", "433");
            ht.Add("한화생명보험", "434");
            ht.Add("푸르덴셜생명보험", "435");
            ht.Add("교보라이프플래닛생명보험", "436");
            ht.Add("에이스아메리칸화재해상보험", "437");
            ht.Add("더케이손해보험", "438");
            

            ht.Add("에셋플러스자산운용", "451");
            ht.Add("메리츠자산운용", "452");
            
            ht.Add("미래에셋증권", "501");
            ht.Add("이베스트투자증권","502");
            ht.Add("키움증권","503");
            ht.Add("토러스 투자증권", "504");
            ht.Add("아이비케이투자증권","505");
            ht.Add("케이프투자증권 ","506");
            ht.Add("애플투자증권","507");
            ht.Add("우리투자증권","508");
            ht.Add("교보증권","509");
            ht.Add("한국투자증권","510");
            ht.Add("미래에셋대우 ","511");
            ht.Add("하나금융투자","512");
            ht.Add("부국증권","513");
            ht.Add("대신증권","514");
            ht.Add("신영증권","515");
            ht.Add(" 골든브릿지투자증권", "516");
            ht.Add("한양증권","517");
            ht.Add("한화증권","518");
            ht.Add("메리츠종합금융증권","519");
            ht.Add("케이비증권 ","520");
            ht.Add("유진투자증권","521");
            ht.Add("현대차투자증권","522");
            ht.Add("한화투자증권","523");
            ht.Add("에스케이증권","524");
            ht.Add("솔로몬투자증권 ","525");
            ht.Add("DB금융투자","527");
            ht.Add("엔에이치투자증권","528");
            ht.Add("삼성증권","529");
            ht.Add("한맥투자증권","530");
            ht.Add("리딩투자증권 ","531");
            ht.Add("바로투자증권","532");
            ht.Add("하이투자증권","533");
            ht.Add("JP모간증권","534");
            ht.Add("메리린치증권","535");
            ht.Add("에스지증권","536");
            ht.Add("다이와증권캐피탈마켓","537");
            ht.Add("코리아RB증권","538");
            ht.Add("비엔지증권","539");
            ht.Add("흥국증권","540");
            ht.Add("비엔피파리바증권","541");
            ht.Add("KTB투자증권","542");
            ht.Add("BOS증권","543");
            ht.Add("BS투자증권","544");
            // The key begins with a single enclosed-letter symbol rather than separate brackets,
            // and only the substring rule in GetCompanyCode that sets this exact text reaches it.
            ht.Add("㈜펀드온라인코리아","545");


            ht.Add("현대캐피탈","546");
            ht.Add("한국주택금융공사 ", "547");
            ht.Add("케이뱅크 ", "548");
            ht.Add("카카오뱅크","549");

            ht.Add("한국포스증권 ", "550");

            ht.Add("유안타증권", "601");
            

            ht.Add("근로복지공단", "701");
            ht.Add("국가보훈처", "901");

        }

        /// <summary>
        /// Trims the input for the first lookup and for the rule checks, but hands it untrimmed to
        /// the full-width conversion when no rule applies.
        /// </summary>
        public string GetCompanyCode(string companyName)
        {
            string alternateName = "";
            string returnStr = "";

            try
            {
                // Hashtable's indexer returns null for a missing key, so ToString throws and the
                // catch block runs; that exception is how a miss is detected.
                returnStr = ht[companyName.Trim()].ToString();
            }
            catch (Exception errMsg)
            {
                // Statement spellings are mapped to an alternate name for a second lookup. Exact
                // matches are tested first, followed by Contains checks in which order decides the
                // winner when more than one applies. The 현대라이프 and 아이엔지 targets are not keys
                // in the table, so those names still end at the message box.
                if (companyName.Trim().Equals("엠지손해보험　주식회사"))
                    alternateName = "MG손해보험";
                else if (companyName.Trim().Equals("농협생명보험　주식회사"))
                    alternateName = "NH 농협생명보험";
                
                else if (companyName.Trim().Equals("케이디비생명보험（주"))
                    alternateName = "KDB생명보험";

                else if (companyName.Trim().Equals("（주）케이비손해보험"))
                    alternateName = "KB손해보험";
                else if (companyName.Trim().Equals("새마을금고중앙회"))
                    alternateName = "새마을금고";
                else if (companyName.Trim().Equals("신용협동조합중앙회"))
                    alternateName = "신용협동조합";
                else if (companyName.Trim().Contains("현대라이프생명보험") == true)
                    alternateName = "현대라이프생명보험(주)";
                else if (companyName.Trim().Contains("하나은행") == true)
                    alternateName = "KEB 하나은행";
                else if (companyName.Trim().Contains("메리츠화재해상보험") == true)
                    alternateName = "메리츠화재해상보험";
                else if (companyName.Trim().Contains("농협은행") == true)
                    alternateName = "농협중앙회 및 산하기관";
                else if (companyName.Trim().Contains("하나금융투자") == true)
                    alternateName = "하나금융투자";
                else if (companyName.Trim().Contains("아이엔지") == true)
                    alternateName = "아이엔지생명보험주식회사";
                else if (companyName.Trim().Contains("디지비") == true)
                    alternateName = "DGB 생명";
                else if (companyName.Trim().Contains("케이비생명보험") == true)
                    alternateName = "케이비생명보험 ";
                else if (companyName.Trim().Contains("아이비케이연금보험") == true)
                    alternateName = "아이비케이연금보험";
                else if (companyName.Trim().Contains("수산업협동조합중앙회") == true)
                    alternateName = "수산업협동조합중앙회 및 산하기관";
                else if (companyName.Trim().Contains("펀드온라인") == true)
                    alternateName = "㈜펀드온라인코리아";
                else
                    alternateName = toHalfChar(companyName);

                // The alternate name is used as it stands, with no trimming, so it must equal a
                // key character for character; a miss throws here as in the first lookup.
                try
                {
                    returnStr = ht[alternateName].ToString();
                }
                catch (Exception e)
                {
                    // The message shows the input exactly as passed in; the caller only receives
                    // the empty return.
                    MessageBox.Show(companyName + "는 등록되지 않은 상호입니다. 샘시스템으로 연락 주시기 바랍니다.");
                    return "";
                }


            }

            // Every failure path ends in an empty string, so callers test for "" to detect a
            // missing code.
            if (string.IsNullOrEmpty(returnStr))
                return "";
            else
                return returnStr;

        }
    }
}
