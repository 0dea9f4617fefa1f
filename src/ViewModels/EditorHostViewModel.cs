/*
 * Keeps the question that the editor area shows. The constructor subscribes to
 * QuestionToEditSelected on the default messenger and copies each message's question, which may be
 * null, into CurrentQuestion. In design mode a sample true/false question is put there so the
 * designer has content.
 */
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Messages;
using Quizgenerator.Models.Question;
using Quizgenerator.Converters;

namespace Quizgenerator.ViewModels
{
    public class EditorHostViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region CurrentQuestion

        /// <summary>
        /// The <see cref="CurrentQuestion" /> property's name.
        /// </summary>
        public const string CurrentQuestionPropertyName = "CurrentQuestion";

        private Question currentQuestion;

        /// <summary>
        /// Gets the CurrentQuestion property.
        /// </summary>
        public Question CurrentQuestion
        {
            get
            {
                return currentQuestion;
            }

            set
            {
                // Reference comparison: setting the same question again raises neither change
                // event.
                if (currentQuestion == value)
                {
                    return;
                }

                RaisePropertyChanging(CurrentQuestionPropertyName);
                currentQuestion = value;
                RaisePropertyChanged(CurrentQuestionPropertyName);
            }
        }

        #endregion

        public EditorHostViewModel()
        {
            // The lambda runs for every such message as long as the registration lasts, replacing
            // whatever was being edited.
            Messenger.Default.Register<QuestionToEditSelected>(this, x => CurrentQuestion = x.Question);


            if(IsInDesignMode)
            {
                CurrentQuestion = new TrueFalse { Name = "True false frage" };
            }
        }


    }
}
