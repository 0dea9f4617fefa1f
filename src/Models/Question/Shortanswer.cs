/*
 * A short-answer question that adds one flag, case sensitivity, to the base model. A new question
 * starts with one empty answer worth 100. Import reads the flag from the XML's integer, and export
 * writes it back as 1 or 0 with its Specified flag set before the base writes the common fields.
 */
using System.Collections.ObjectModel;
using Quizgenerator.Attributes;
using Quizgenerator.Models.MoodleXml;

namespace Quizgenerator.Models.Question
{
    [QuestionType(type: Type, image: "/Quizgenerator;component/Resources/Images/shortanswer.gif")]
    public class Shortanswer : Question
    {
        private const string Type = "shortanswer";

        public new string DisplayType
        {
            get { return "Kurzantwort"; }
        }



        public const string IsCaseSensitivePropertyName = "IsCaseSensitive";

        private bool isCaseSensitive = false;

        /// <summary>
        /// Sets and gets the IsCaseSensitive property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsCaseSensitive
        {
            get
            {
                return isCaseSensitive;
            }

            set
            {
                if (isCaseSensitive == value)
                {
                    return;
                }

                RaisePropertyChanging(IsCaseSensitivePropertyName);
                isCaseSensitive = value;
                RaisePropertyChanged(IsCaseSensitivePropertyName);
            }
        }

    

        public Shortanswer()
        {
            Answers = new ObservableCollection<Answer> {new Answer { Text = "", Fraction = 100, Feedback = ""}};
        }

        /// <summary>
        /// Case sensitivity is read from the XML's usecase, where 1 means case-sensitive.
        /// </summary>
        public Shortanswer(XmlQuestion q) : base(q)
        {
            // Any value other than 1 reads as not case-sensitive.
            IsCaseSensitive = q.IsCaseSensitive == 1;
        }

        public override XmlQuestion GetXmlQuestion()
        {
            XmlQuestion.type = Type;

            // Written every time, even when false, so an exported question states 0 explicitly
            // instead of leaving the value out.
            XmlQuestion.IsCaseSensitive = IsCaseSensitive ? 1 : 0;
            XmlQuestion.IsCaseSensitiveSpecified = true;

            return base.GetXmlQuestion();
        }

        

    }
}
