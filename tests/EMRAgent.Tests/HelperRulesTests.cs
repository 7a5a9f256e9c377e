/*
 * Checks small enum, number and resident-number helpers in isolation, with no server running.
 */
using EMRAgent.Common;
using EMRAgent.Helpers;
using Xunit;

namespace EMRAgent.Tests
{
    public class HelperRulesTests
    {
        [Fact]
        public void EnumHelpersFallBackToZeroDisplayAndName()
        {
            Assert.Equal(EMRProgram.Dentweb, "Dentweb".GetEnum<EMRProgram>());
            // An unknown value falls back to the zero member, None.
            Assert.Equal(EMRProgram.None, "99".GetEnum<EMRProgram>());
            Assert.Equal("덴트웹", EMRProgram.Dentweb.GetEnumDisplay());
            // A member with no display name gives its own name.
            Assert.Equal("EMRAgent_Check", IniFileTypes.EMRAgent_Check.GetEnumDisplay());
            Assert.Equal("덴트웹의 Port 기본값은 1436입니다.", EMRProgram.Dentweb.GetEnumDescription());
            Assert.Equal("클라우드 CRM", EasyDeskService.Torvevo.GetEnumDescription());
        }

        [Fact]
        public void GetNumKeepsValuesInsideTheBoundsOnly()
        {
            // GetNum returns 0 for a value outside the bounds or one that is not a number. A
            // thousands separator is accepted, so "1,000" reads as 1000.
            Assert.Equal(65051, InputHelper.GetNum("65051", 49152, 65535));
            Assert.Equal(0, InputHelper.GetNum("8080", 49152, 65535));
            Assert.Equal(0, InputHelper.GetNum("12a", 0, 100));
            Assert.Equal(1000, InputHelper.GetNum("1,000", 0, 5000));
        }

        [Fact]
        public void ResidentNumberDatesNeedOnlyTheFrontPart()
        {
            // Only the first six digits are needed. With an empty back part the year is read in
            // the 1900s, and the back part given in the third case puts 01 in the 2000s.
            Assert.Equal("1985-03-15", "850315".JuminToDate(""));
            Assert.Equal("1985년 03월 15일", "850315".JuminFormat(""));
            Assert.Equal("2001-02-28", "010228".JuminToDate("4567890"));
        }

        [Fact]
        public void IsNumericAcceptsDigitsOnly()
        {
            Assert.True(InputHelper.IsNumeric("31600123"));
            // A hyphen makes the text non-numeric, and null gives false instead of an exception.
            Assert.False(InputHelper.IsNumeric("3160-0123"));
            Assert.False(InputHelper.IsNumeric((string)null));
        }
    }
}
