/*
 * Models a true or false question whose answers live in the base class's Answers collection; only
 * the XML type name is added on export.
 */
using System.Collections.ObjectModel;
using Quizgenerator.Attributes;
using Quizgenerator.Models.MoodleXml;

namespace Quizgenerator.Models.Question
{
    [QuestionType("truefalse", "/Quizgenerator;component/Resources/Images/truefalse.gif")]
    public class TrueFalse : Question
    {
        private const string Type = "truefalse";

        public new string DisplayType
        {
            get { return "Wahr-Falsch"; }
        }

        public TrueFalse()
        {
            // A new question marks "true" as fully correct with fraction 100 and "false" with 0.
            Answers = new ObservableCollection<Answer>
            {
                new Answer
                {
                    Text = "true",
                    Fraction = 100
                },
                new Answer
                {
                    Text = "false",
                    Fraction = 0
                }
            };
        }

        /// <summary>
        /// Adds nothing to the base class's reading of the XML.
        /// </summary>
        public TrueFalse(XmlQuestion q)
            : base(q)
        {
        }

        public override XmlQuestion GetXmlQuestion()
        {
            XmlQuestion.type = Type;
            return base.GetXmlQuestion();
        }
    }
}
