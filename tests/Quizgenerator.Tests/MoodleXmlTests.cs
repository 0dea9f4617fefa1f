/*
 * Tests the Moodle XML import and export of questions. Most tests write or load a temporary file
 * through TestQuestionFactory.Load and XmlQuestionExporter.Save, then compare questions by the
 * text Describe builds. Others call GetXmlQuestion on a single question to check how model values
 * become XML fields. Two tests read Data/AllTypes.xml, and the second relies on its fourth
 * question being the Numerical one.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GalaSoft.MvvmLight.Ioc;
using Quizgenerator.Interfaces;
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.Models.Question;
using Quizgenerator.Services;
using Quizgenerator.ViewModels;
using Xunit;

namespace Quizgenerator.Tests
{
    public class MoodleXmlTests
    {
        private const string AllTypes = "Data/AllTypes.xml";

        /// <summary>
        /// Joins the shared fields, then the fields of the concrete type, into one string, so a
        /// question before and after a round trip can be compared by string equality.
        /// </summary>
        private static string Describe(Question q)
        {
            var text = string.Join("|", q.GetType().Name, q.Name, q.QuestionText, q.GeneralFeedback, q.DefaultGrade, q.Penalty,
                string.Join(";", q.Answers.Select(a => a.Text + "/" + a.Fraction + "/" + a.Tolerance + "/" + a.Feedback)));
            // Type patterns pick the extra fields; any type not listed, such as TrueFalse or
            // Cloze, is described by the shared fields alone.
            switch (q)
            {
                case Multichoice m: return text + "|" + m.IsMultipleAnswersAllowed;
                case Shortanswer s: return text + "|" + s.IsCaseSensitive;
                case Numerical n:
                    return string.Join("|", text, n.UnitGradingType, n.UnitPenalty, n.ShowUnits, n.UnitsLeft, n.UsingUnits,
                        string.Join(";", n.Units.Select(u => u.UnitName + "/" + u.Multiplier)));
                case Essay e: return string.Join("|", text, e.ResponseFormat, e.ResponseFieldLines, e.Attachments, e.GraderInfo);
                case Match m: return text + "|" + string.Join(";", m.Subquestions.Select(s => s.Question + "/" + s.Answer));
                default: return text;
            }
        }

        [Fact]
        public void ImportExportImportKeepsEveryTypesFields()
        {
            var questions = TestQuestionFactory.Load(AllTypes);
            var before = questions.Select(Describe).ToList();
            // One question of each of seven types, in this order; the before indices below and the
            // [3] in the Numerical theory depend on it.
            Assert.Equal(new[] { "Multichoice", "TrueFalse", "Shortanswer", "Numerical", "Essay", "Match", "Cloze" },
                questions.Select(q => q.GetType().Name));
            // Fields in order: type, name, text, general feedback, grade 2, penalty 0.33, answers
            // as text/fraction/tolerance/feedback, then multiple answers allowed.
            Assert.Equal("Multichoice|Hauptstadt|<p>Welche Städte sind <b>Hauptstädte</b>?</p>|Siehe Atlas|2|0.33|"
                + "Berlin/50/0/Richtig;Wien/50/0/Auch richtig;Hamburg/-50/0/Falsch|True", before[0]);
            Assert.EndsWith("|Hund/100/0/Gut;Wolf/50/0/Fast|True", before[2]);
            // Numerical unit settings are held as display labels rather than numbers, and each
            // unit is kept as name/multiplier.
            Assert.EndsWith("|12.5/100/0.5/Genau|als Dezimalbruch (0-1) der Fragebewertung|0.2|Drop-Down-Menü|Links|"
                + "Die Einheit wird verwendet|m/1;cm/100", before[3]);
            Assert.EndsWith("|Unformatierter Text|15|2|Auf Stil achten", before[4]);
            Assert.EndsWith("|Rot/Tomate;Gelb/Banane;Grün/Gurke", before[5]);
            Assert.Contains("{1:SHORTANSWER:=Paris#Gut} und 2+2={2:NUMERICAL:=4:0.1}", before[6]);

            var path = Path.GetTempFileName();
            new XmlQuestionExporter().Save(questions, path, "$course$/Top/Export");

            // Re-importing the exported file must reproduce every description exactly.
            Assert.Equal(before, TestQuestionFactory.Load(path).Select(Describe));
        }

        [Fact]
        public void ExportKeepsMarkdownAsEscapedTextWithItsFormat()
        {
            var path = Path.GetTempFileName();
            // Markdown feedback containing an apostrophe, an escaped ampersand and asterisks.
            File.WriteAllText(path, "<quiz><question type=\"multichoice\"><name><text>M</text></name><correctfeedback format=\"markdown\">"
                + "<text>Peter's &amp; Pauls *Antwort*</text></correctfeedback></question></quiz>");
            var questions = TestQuestionFactory.Load(path);

            new XmlQuestionExporter().Save(questions, path, "$course$/Top/Export");

            var feedback = XDocument.Load(path).Descendants("correctfeedback").Single();
            Assert.Equal("markdown", (string)feedback.Attribute("format"));
            // Compared as serialized XML: the ampersand stays escaped, the other characters are
            // unchanged, and no CDATA wrapper is added.
            Assert.Equal("<text>Peter's &amp; Pauls *Antwort*</text>", feedback.Element("text").ToString());
        }

        [Fact]
        public void ExportEmbedsTheStoredImagesOfTheText()
        {
            // The locator publishes itself, then stops at the WPF types, which don't load under Mono.
            if (!SimpleIoc.Default.IsRegistered<IImageStorageService>())
                SimpleIoc.Default.Register<IImageStorageService, ImageStorageService>();
            // Record.Exception catches what the constructor throws, so the test goes on through
            // ViewModelLocator.Instance.
            Record.Exception(() => new ViewModelLocator());
            ViewModelLocator.Instance.ImageStorageService.AddImage(new XmlFile { name = "a.png", encoding = "base64", ValueBase64 = "AQID" });
            // fehlt.png is not in storage, so only a.png is expected among the embedded files.
            var question = new TrueFalse { QuestionText = "<img src=\"@@PLUGINFILE@@/fehlt.png\"><img src=\"@@PLUGINFILE@@/a.png\">" };

            Assert.Equal(new[] { "a.png" }, question.GetXmlQuestion().Questiontext.Files.Select(f => f.name));
        }

        [Fact]
        public void EssayWithoutResponseFormatImportsWithAnEmptyLabel()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "<quiz><question type=\"essay\"><name><text>A</text></name></question></quiz>");
            var factory = new TestQuestionFactory();

            // A missing responseformat gives an empty label and adds no message.
            Assert.Equal("", ((Essay)Assert.Single(TestQuestionFactory.Load(path, factory))).ResponseFormat);
            Assert.Empty(factory.Messages);
        }

        [Fact]
        public void ImportNamesUnnamedQuestionsAfterTheCategory()
        {
            var path = Path.GetTempFileName();
            // The export category ends in Kapitel; the TrueFalse and Match questions have no name,
            // and the Essay has one.
            new XmlQuestionExporter().Save(new Question[] { new TrueFalse(), new Essay { Name = "Eigen" }, new Match() }, path, "$course$/Top/Kapitel");

            // Unnamed questions take the last category segment plus a counter of unnamed questions
            // only, so Match is Kapitel 2 even though it comes third.
            Assert.Equal(new[] { "Kapitel 1", "Eigen", "Kapitel 2" }, TestQuestionFactory.Load(path).Select(q => q.Name));
        }

        [Fact]
        public void ImportOfABrokenFileShowsAnErrorAndGivesNoQuestions()
        {
            var path = Path.GetTempFileName();
            // Truncated XML that cannot be parsed.
            File.WriteAllText(path, "<quiz><question type=\"truefalse\">");
            var factory = new TestQuestionFactory();

            Assert.Empty(TestQuestionFactory.Load(path, factory));
            // Exactly one message is shown, and it names the file path.
            Assert.Contains(path, Assert.Single(factory.Messages));
        }

        /// <summary>
        /// Each positive fraction becomes 100/n and every other one -100/n, where n is the number
        /// of positive answers: [100,30,0] gives n=2, so 50, 50, -50. single is true when n is at
        /// most 1, and with n=0 all fractions are 0.
        /// </summary>
        [Theory]
        [InlineData(new[] { 100, 30, 0 }, false, new[] { 50, 50, -50 })]
        [InlineData(new[] { 0, 100, 0 }, true, new[] { -100, 100, -100 })]
        [InlineData(new[] { 0, 0, 0 }, true, new[] { 0, 0, 0 })]
        public void MultichoiceExportSharesTheFractionAmongCorrectAnswers(int[] fractions, bool single, int[] exported)
        {
            var question = new Multichoice();
            // A new Multichoice already has answers at indices 0 to 2, as the loop sets them
            // without adding any.
            for (var i = 0; i < fractions.Length; i++)
                question.Answers[i].Fraction = fractions[i];

            var xml = question.GetXmlQuestion();

            Assert.Equal(single, xml.single);
            Assert.Equal(exported.Select(f => (decimal)f), xml.Answer.Select(a => a.Fraction));
        }

        /// <summary>
        /// The index into UsingUnitsList alone fixes the exported unitgradingtype and showunits: 0
        /// gives 0 and 3, 1 gives 0 and 0, 2 gives 2 and 2.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 3)]
        [InlineData(1, 0, 0)]
        [InlineData(2, 2, 2)]
        public void NumericalExportDerivesGradingAndDisplayFromTheUnitUse(int usingUnits, int gradingType, int showUnits)
        {
            var question = (Numerical)TestQuestionFactory.Load(AllTypes)[3];
            question.UsingUnits = question.UsingUnitsList[usingUnits];

            var xml = question.GetXmlQuestion();

            Assert.Equal(gradingType, xml.unitgradingtype);
            Assert.Equal(showUnits, xml.showunits);
        }

        [Theory]
        [InlineData(0, false)]
        [InlineData(1, true)]
        public void ShortanswerReadsAndWritesUsecase(int usecase, bool caseSensitive)
        {
            // The XML usecase flag 0 or 1 maps to the bool and back without change.
            var question = new Shortanswer(new XmlQuestion { type = "shortanswer", IsCaseSensitive = usecase });

            Assert.Equal(caseSensitive, question.IsCaseSensitive);
            Assert.Equal(usecase, question.GetXmlQuestion().IsCaseSensitive);
        }
    }
}
