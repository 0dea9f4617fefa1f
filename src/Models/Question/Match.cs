/*
 * Models a matching question as an editable list of question and answer pairs and converts it to
 * and from Moodle XML subquestions. Each pair's question text is copied as is, while the answer
 * passes through the base class's formatted text conversion in both directions.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Quizgenerator.Attributes;
using Quizgenerator.Models.MoodleXml;

namespace Quizgenerator.Models.Question
{
    [QuestionType("matching", "/Quizgenerator;component/Resources/Images/match.png")]
    public sealed class Match : Question
    {
        private const string Type = "matching";

        public new string DisplayType
        {
            get { return "Zuordnung"; }
        }

        public const string SubquestionsPropertyName = "Subquestions";
        private ObservableCollection<Subquestion> subquestions = new ObservableCollection<Subquestion>();
        public ObservableCollection<Subquestion> Subquestions
        {
            get { return subquestions; }
            set
            {
                if (subquestions == value) return;
                RaisePropertyChanging(SubquestionsPropertyName);
                subquestions = value;
                RaisePropertyChanged(SubquestionsPropertyName);
            }
        }

        /// <summary>
        /// A new question starts with three empty pairs.
        /// </summary>
        public Match()
        {
            Subquestions = new ObservableCollection<Subquestion>
            {
                new Subquestion { Question = "", Answer = "" },
                new Subquestion { Question = "", Answer = "" },
                new Subquestion { Question = "", Answer = "" }
            };
        }

        public Match(XmlQuestion q)
            : base(q)
        {
            // Without XML subquestions the field initializer's empty collection is kept, since
            // this constructor does not run the parameterless one.
            if (q.Subquestions != null)
            {
                Subquestions =
                    new ObservableCollection<Subquestion>(q.Subquestions.Select(a => new Subquestion
                        {
                            Question = a.Content,
                            Answer = FormattedTextToString(a.Answer)
                        }));
            }
        }

        public override XmlQuestion GetXmlQuestion()
        {
            XmlQuestion.type = Type;
            // Builds a fresh array on every export, so rows removed in the model do not linger in
            // the XML.
            XmlQuestion.Subquestions =
                Subquestions.Select(
                    p => new Models.MoodleXml.Subquestion { Content = p.Question, Answer = StringToFormattedText(p.Answer) })
                    .ToArray();

            return base.GetXmlQuestion();
        }
    }
}
