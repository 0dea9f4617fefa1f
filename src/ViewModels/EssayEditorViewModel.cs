using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Messages;
using Quizgenerator.Models.Question;

namespace Quizgenerator.ViewModels
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class EssayEditorViewModel : ViewModelBase
    {

        #region Properties

        /// <summary>
        /// The <see cref="Question" /> property's name.
        /// </summary>
        public const string QuestionPropertyName = "Question";

        private Essay question = null;

        /// <summary>
        /// Sets and gets the Question property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Essay Question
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
        /// The <see cref="ResponseFieldLinesList" /> property's name.
        /// </summary>
        public const string ResponseFieldLinesListPropertyName = "ResponseFieldLinesList";

        /// <summary>
        /// Filled once in the constructor; the list is never rebuilt, so later selections share the
        /// same choices.
        /// </summary>
        private List<int> responseFieldLinesList = new List<int>();

        /// <summary>
        /// Sets and gets the ResponseFieldLinesList property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public List<int> ResponseFieldLinesList
        {
            get
            {
                return responseFieldLinesList;
            }

            set
            {
                if (responseFieldLinesList == value)
                {
                    return;
                }

                RaisePropertyChanging(ResponseFieldLinesListPropertyName);
                responseFieldLinesList = value;
                RaisePropertyChanged(ResponseFieldLinesListPropertyName);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the EssayEditorViewModel class.
        /// </summary>
        public EssayEditorViewModel()
        {
            FillResponseFieldLinesList();
            Messenger.Default.Register<QuestionToEditSelected>(
                this,
                x =>
                {
                    Question = x.Question as Essay;
                    }
                );

            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
                question = new Essay()
                {
                    QuestionText = "Was ist eine Uhr",
                    GeneralFeedback = "Allgemeines Feedback",
                    ResponseFormat = "Antwortformat",
                    GraderInfo = "Information zur Bewertung"
                };
            }
        }

        /// <summary>
        /// Line counts 5, 10, 15 … 40 (eight choices) for the essay response field height.
        /// </summary>
        private void FillResponseFieldLinesList()
        {
            for (int i = 5; i <= 40; i+=5)
            {
                responseFieldLinesList.Add(i);
            }
        }

    }
}
