/*
 * Holds one Question, a Selected flag and a Path string as a bindable list entry. Each setter
 * returns early when the value is unchanged; otherwise it raises PropertyChanging, stores the
 * value and raises PropertyChanged, so listeners see the old value during the first event and the
 * new one during the second.
 */
using GalaSoft.MvvmLight;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Models
{
    public class ImportListItemModel : ObservableObject
    {
        public const string SelectedPropertyName = "Selected";
        public const string QuestionPropertyName = "Question";

        /// <summary>
        /// Defaults to false, so a new item starts unselected.
        /// </summary>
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


        /// <summary>
        /// Stays null until a Question is assigned.
        /// </summary>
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


        /// <summary>
        /// Starts as an empty string rather than null, so readers of Path get an empty string until
        /// a value is set.
        /// </summary>
        private string path = string.Empty;
        /// <summary>
        /// The <see cref="Path" /> property's name.
        /// </summary>
        public const string PathPropertyName = "Path";

        /// <summary>
        /// Sets and gets the Path property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Path
        {
            get
            {
                return path;
            }

            set
            {
                if (path == value)
                {
                    return;
                }

                RaisePropertyChanging(PathPropertyName);
                path = value;
                RaisePropertyChanged(PathPropertyName);
            }
        }
    }
}
