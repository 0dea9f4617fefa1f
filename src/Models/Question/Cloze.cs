/*
 * A cloze question with no fields beyond the shared base. On export it only stamps the type
 * "cloze" on the held XmlQuestion, then lets the base write the common fields.
 */
using System;
using Quizgenerator.Attributes;
using Quizgenerator.Models.MoodleXml;

namespace Quizgenerator.Models.Question
{
    [QuestionType(type:Type,image:"/Quizgenerator;component/Resources/Images/cloze.gif")]
    public class Cloze : Question
    {
        private const string Type = "cloze";

        

        /// <summary>
        /// Hides the base property, so code reading it through a Question reference gets the base's
        /// empty string.
        /// </summary>
        public new string DisplayType{
            get
            {
                return "Lückentext";
            }
        }

        public Cloze() { }

        public Cloze(XmlQuestion q) : base(q)
        {
        }

        public override XmlQuestion GetXmlQuestion()
        {
            XmlQuestion.type = Type;
            return base.GetXmlQuestion();
        }
    }
}
