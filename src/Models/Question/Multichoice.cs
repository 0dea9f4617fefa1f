/*
 * A multiple-choice question in which any answer with a positive fraction counts as correct. On
 * export it derives the single/multiple flag from how many answers are positive. It then rewrites
 * every fraction so the correct answers share 100 equally and the wrong ones get the negated
 * share, before the base writes the common fields. Import reads only the single flag; fractions
 * arrive through the base as stored.
 */
using System.Collections.ObjectModel;
using Quizgenerator.Attributes;
using Quizgenerator.Models.MoodleXml;
using System.Linq;

namespace Quizgenerator.Models.Question
{
    [QuestionType(type: Type, image: "/Quizgenerator;component/Resources/Images/multichoice.gif")]
    public sealed class Multichoice : Question
    {
        private const string Type = "multichoice";

        public new string DisplayType{
            get
            {
                return "Multiple Choice";
            }
        }

        public const string IsMultipleAnswersAllowedPropertyName = "IsMultipleAnswersAllowed";

        private bool _isMultipleAnswersAllowed;

        /// <summary>
        /// Sets and gets the IsMultipleAnswersAllowed property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsMultipleAnswersAllowed
        {
            get
            {
                return _isMultipleAnswersAllowed;
            }

            set
            {
                if (_isMultipleAnswersAllowed == value)
                {
                    return;
                }

                RaisePropertyChanging(IsMultipleAnswersAllowedPropertyName);
                _isMultipleAnswersAllowed = value;
                RaisePropertyChanged(IsMultipleAnswersAllowedPropertyName);
            }
        }

        public Multichoice()
        {
            // A new question starts with three answers and none of them correct, so export
            // rewrites no fractions until one answer is given a positive fraction.
            Answers = new ObservableCollection<Answer>
            {
                new Answer {Fraction = 0},
                new Answer {Fraction = 0},
                new Answer {Fraction = 0}
            };
        }

        public Multichoice(XmlQuestion q) : base(q)
        {
            IsMultipleAnswersAllowed = !q.single;
        }

        public override XmlQuestion GetXmlQuestion()
        {
            XmlQuestion.type = Type;
            // Recomputed from the answers, so any value set through the property beforehand is
            // overwritten: two or more positive answers means multiple answers are allowed.
            IsMultipleAnswersAllowed = Answers.Where(a => a.Fraction > 0).Count() > 1;
            XmlQuestion.single = !IsMultipleAnswersAllowed;
            XmlQuestion.singleSpecified = true;
            SetCorrectFraction();

            return base.GetXmlQuestion();
        }

        /// <summary>
        /// Example: with four answers, two of them positive, the share is 100/2 = 50, so those two
        /// get 50 and the other two get -50. With three positive answers each gets 33.33…. With
        /// none positive, nothing changes. The model's own answers are modified too, and because
        /// wrong answers become negative, a later export finds the same correct set.
        /// </summary>
        private void SetCorrectFraction()
        {
            var correctAnswers = Answers.Where(a => a.Fraction > 0).ToList();
            if (correctAnswers.Count() != 0)
            {
                var correctFraction = 100 / (decimal)correctAnswers.Count();

                foreach (Answer a in Answers)
                {
                    if (a.Fraction > 0)
                    {
                        a.Fraction = correctFraction;
                    }
                    else
                    {
                        a.Fraction = -correctFraction;
                    }
                }
            }
        }
    }
}
