using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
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
    public class MatchEditorViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// The <see cref="Question" /> property's name.
        /// </summary>
        public const string QuestionPropertyName = "Question";

        private Match question = null;

        /// <summary>
        /// Sets and gets the Question property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Match Question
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

        private RelayCommand addCommand;

        /// <summary>
        /// Gets the AddCommand.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return addCommand
                    ?? (addCommand = new RelayCommand(
                    delegate
                    {
                        // Empty strings rather than null, so bound text boxes and the export start
                        // from empty text.
                        Question.Subquestions.Add(new Subquestion() { Question = "", Answer = "" });
                    }));
            }
        }

        private RelayCommand<Subquestion> deleteLineCommand;

        /// <summary>
        /// Gets the DeleteLineCommand.
        /// </summary>
        public RelayCommand<Subquestion> DeleteLineCommand
        {
            get
            {
                return deleteLineCommand
                    ?? (deleteLineCommand = new RelayCommand<Subquestion>(
                    (p) => Question.Subquestions.Remove(p),
                    (p) => Question != null ? Question.Subquestions.Count > 2 : false));
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the MatchEditorViewModel class.
        /// </summary>
        public MatchEditorViewModel()
        {
            Messenger.Default.Register<QuestionToEditSelected>(
                this,
                x =>
                {
                    // A non-matching selection sets Question to null.
                    Question = x.Question as Match;
                });

            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
                Question = new Match
                {
                    QuestionText = "<p><strong><span style=\"text-decoration: underline;\">Hier steht der Fragetext.</span></strong></p>"
                };
            }

        }
    }
}
