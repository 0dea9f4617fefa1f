/*
 * Tests how cloze gap text is parsed and written back. The cases cover grade, type, fractions,
 * tolerance and feedback, backslash escapes, type aliases, and how edits to entries rewrite the
 * gap text and raise HtmlString change notices.
 */
using System.Linq;
using Quizgenerator.Models.ClozeHtml;
using Quizgenerator.Services;
using Xunit;

namespace Quizgenerator.Tests
{
    public class ClozeTests
    {
        [Fact]
        public void ParserReadsGradeTypeFractionsToleranceAndFeedback()
        {
            // = marks a full-credit answer, and an answer with no fraction gets 0; :0.1 after an
            // answer is its tolerance, and # starts its feedback.
            var cloze = new ClozeParser().Parse("{12:NUMERICAL:=4:0.1#genau~%50%5:2~6#nein}");

            Assert.Equal(12, cloze.Grade);
            Assert.Equal(ClozeHtmlType.NUMERICAL, cloze.TypeAsEnum);
            Assert.Equal(new[] { "100|4|0.1|genau", "50|5|2|", "0|6||nein" },
                cloze.Entries.Select(e => e.Fraction + "|" + e.Answer + "|" + e.Tolerance + "|" + e.Feedback));
            // On writing, every answer carries an explicit %fraction%, and the type name stays as
            // it was given.
            Assert.Equal("{12:NUMERICAL:%100%4:0.1#genau~%50%5:2~%0%6#nein}", cloze.HtmlString);

            // 66.7 and 33.3 come out as 67 and 33, so Fraction is a rounded whole number; the SA
            // alias is accepted, and feedback may contain a colon.
            cloze = new ClozeParser().Parse("{1:SA:%66.7%Paris#Richtig: Hauptstadt~%33.3%Lyon}");
            Assert.Equal(new[] { "67|Paris||Richtig: Hauptstadt", "33|Lyon||" },
                cloze.Entries.Select(e => e.Fraction + "|" + e.Answer + "|" + e.Tolerance + "|" + e.Feedback));
        }

        [Fact]
        public void EscapedCharactersStayInTheTextAndAreEscapedAgainOnWrite()
        {
            // Escapes for ~ # } / and backslash are removed in Answer and Feedback and put back on
            // writing.
            var cloze = ClozeHtml.Parse(@"{1:SHORTANSWER:=a\~b\#c\}d\/e\\f#g\~h}");

            var entry = Assert.Single(cloze.Entries);
            Assert.Equal(@"a~b#c}d/e\f", entry.Answer);
            Assert.Equal("g~h", entry.Feedback);
            Assert.Equal(@"{1:SHORTANSWER:%100%a\~b\#c\}d\/e\\f#g\~h}", cloze.HtmlString);
        }

        [Fact]
        public void ParserGivesNullWithoutAType()
        {
            // A gap with a grade but no type part gives null rather than an empty model.
            Assert.Null(new ClozeParser().Parse("{1:SA}"));
        }

        [Theory]
        [InlineData("SHORTANSWER_C", ClozeHtmlType.SHORTANSWER_C)]
        [InlineData("SAC", ClozeHtmlType.SHORTANSWER_C)]
        [InlineData("UNKNOWN", ClozeHtmlType.SHORTANSWER)]
        public void TypeNamesAndAliasesMapToTheGapType(string type, ClozeHtmlType expected)
        {
            // An unknown name falls back to SHORTANSWER, and SAC is an alias for SHORTANSWER_C.
            Assert.Equal(expected, new ClozeHtml { Type = type }.TypeAsEnum);
        }

        [Fact]
        public void EditingAnEntryChangesTheWrittenGap()
        {
            var cloze = ClozeHtml.Parse("{1:MC:=ja~nein}");
            var changed = 0;
            // Counts only notices for HtmlString, not for other properties.
            cloze.PropertyChanged += (s, e) => changed += e.PropertyName == ClozeHtml.HtmlStringPropertyName ? 1 : 0;

            cloze.Entries[1].Feedback = "falsch";
            cloze.Entries.Add(new ClozeHtmlEntry { Answer = "vielleicht", Fraction = 50 });
            cloze.TypeAsEnum = ClozeHtmlType.MULTICHOICE_H;

            // Each of the three edits (an entry's feedback, an added entry, the type) raises
            // exactly one notice.
            Assert.Equal(3, changed);
            Assert.Equal("{1:MULTICHOICE_H:%100%ja~%0%nein#falsch~%50%vielleicht}", cloze.HtmlString);

            // After HtmlString is replaced, edits to the newly parsed entries still raise notices;
            // an added entry without a fraction is written as %0%.
            cloze.HtmlString = "{2:SA:=hier}";
            changed = 0;
            cloze.Entries[0].Answer = "dort";
            cloze.Entries.Add(new ClozeHtmlEntry { Answer = "da" });
            Assert.Equal(2, changed);
            Assert.Equal("{2:SA:%100%dort~%0%da}", cloze.HtmlString);
        }
    }
}
