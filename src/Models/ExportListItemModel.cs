/*
 * Holds one Question together with a Selected flag as a bindable list entry. Both setters return
 * early on an unchanged value, so no events fire then; otherwise they raise PropertyChanging,
 * store the value and raise PropertyChanged, in that order.
 */
using GalaSoft.MvvmLight;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Models
{
    public class ExportListItemModel : ObservableObject
    {
        /// <summary>
        /// These strings are what the change events carry, so they must match the property names
        /// for bindings to refresh.
        /// </summary>
        public const string SelectedPropertyName = "Selected";
        public const string QuestionPropertyName = "Question";

        private bool selected;
        public bool Selected
        {
            get
            {
                return selected;
            }

            set
            {
                if (selected == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedPropertyName);
                selected = value;
                RaisePropertyChanged(SelectedPropertyName);
            }
        }


        private Question.Question question;

        public Question.Question Question
        {
            get
            {
                return question;
            }

            set
            {
                if (question == value)
                {
                    return;
                }

                RaisePropertyChanging(QuestionPropertyName);
                question = value;
                RaisePropertyChanged(QuestionPropertyName);
            }
        }
    }
}
