/*
 * Describes one doctor's leave or off-duty entry and turns its n구분 code into Korean text. ToString
 * builds a full phrase with the time range and the note, while GetDivisionName returns only the
 * category word. Codes 1 to 6 each have their own word, and any other value falls back to the
 * general leave word.
 */
namespace EMRAgent.DataAccess.DentWeb.Models
{

    public class TB_개인별휴무일
    {
    
        public short n담당의사 { get; set; }
        public int n구분 { get; set; }
        public string sz시작날짜 { get; set; }
        public string sz종료날짜 { get; set; }
        public string sz시작시각 { get; set; }
        public string sz종료시각 { get; set; }
        public int n요일 { get; set; }
        public string sz내용 { get; set; }

        public override string ToString()
        {
            string retStr = string.Empty;

            switch (n구분)
            {
                case 1:
                    retStr = "연차 " + sz내용;
                    break;
                case 2:
                    // Times are expected as four digits such as 0930, which Insert(2, ":") turns
                    // into 09:30. A null time or a string shorter than two characters throws at
                    // this point.
                    retStr = sz시작시각.Insert(2, ":") + "부터" + sz종료시각.Insert(2, ":") + "까지 비번 " + sz내용;
                    break;
                case 3:
                    retStr = sz시작시각.Insert(2, ":") + "부터" + sz종료시각.Insert(2, ":") + "까지 강의 " + sz내용;
                    break;
                case 4:
                    retStr = sz시작시각.Insert(2, ":") + "부터" + sz종료시각.Insert(2, ":") + "까지 학회 " + sz내용;
                    break;
                case 5:
                    retStr = sz시작시각.Insert(2, ":") + "부터" + sz종료시각.Insert(2, ":") + "까지 검진 " + sz내용;
                    break;
                case 6:
                    retStr = sz시작시각.Insert(2, ":") + "부터" + sz종료시각.Insert(2, ":") + "까지 반차 " + sz내용;
                    break;
                default:
                    retStr = "휴가 " + sz내용;
                    break;
            }

            // Trim removes the trailing space left when sz내용 is null or empty; for example, code 1
            // with no note gives just the leave word.
            return retStr.Trim();
        }

        public string GetDivisionName()
        {
            string retStr = string.Empty;

            switch (n구분)
            {
                case 1:
                    retStr = "연차";
                    break;
                case 2:
                    retStr = "비번";
                    break;
                case 3:
                    retStr = "강의";
                    break;
                case 4:
                    retStr = "학회";
                    break;
                case 5:
                    retStr = "검진";
                    break;
                case 6:
                    retStr = "반차";
                    break;
                default:
                    retStr = "휴가";
                    break;
            }

            return retStr.Trim();
        }
    }
}
