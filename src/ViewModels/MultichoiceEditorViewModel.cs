using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Messages;
using Quizgenerator.Models.Question;
using Quizgenerator.Utilities;

namespace Quizgenerator.ViewModels
{
    /// <summary>
    /// This class contains properties that the main View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class MultichoiceEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// The <see cref="Question" /> property's name.
        /// </summary>
        public const string QuestionPropertyName = "Question";

        /// <summary>
        /// The <see cref="SelectedAnswer" /> property's name.
        /// </summary>
        public const string SelectedAnswerPropertyName = "SelectedAnswer";


        /// <summary>
        /// Stays null until a QuestionToEditSelected message delivers a Multichoice, except in
        /// design mode.
        /// </summary>
        private Multichoice question = null;

        private Answer selectedAnswer = null;

        /// <summary>
        /// Get or sets the multichoice question which is beeing edited.
        /// </summary>
        public Multichoice Question
        {
            get
            {
                return this.question;
            }

            set
            {
                // Reference equality: assigning the same instance raises no change notifications,
                // so bindings are not refreshed.
                if (this.question == value)
                {
                    return;
                }

                this.RaisePropertyChanging(QuestionPropertyName);
                this.question = value;
                this.RaisePropertyChanged(QuestionPropertyName);
            }
        }

        public Answer SelectedAnswer
        {
            get 
            { 
                return selectedAnswer;
            }

            set
            {
                if (selectedAnswer == value)
                {
                    return;
                }

                this.RaisePropertyChanging(SelectedAnswerPropertyName);
                this.selectedAnswer = value;
                this.RaisePropertyChanged(SelectedAnswerPropertyName);
            }
        }

        #region Commands

        private RelayCommand addLineCommand;

        /// <summary>
        /// Gets the AddLine.
        /// </summary>
        public RelayCommand AddLineCommand
        {
            get
            {
                return addLineCommand
                    ?? (addLineCommand = new RelayCommand(
                    () =>
                    {
                        // The add command has no can-execute check, so it relies on Question being
                        // set before it runs.
                        Question.Answers.Add(new Answer());
                    }));
            }
        }

        private RelayCommand<Answer> deleteLineCommand;

        /// <summary>
        /// Gets the DeleteLine.
        /// </summary>
        public RelayCommand<Answer> DeleteLineCommand
        {
            get
            {
                return deleteLineCommand
                    ?? (deleteLineCommand = new RelayCommand<Answer>(
                    (p) => Question.Answers.Remove(p),
                    (p) =>
                        {
                            // Deletion is disabled once two answers remain, so the list never
                            // drops below two answers through this command.
                            if (Question != null && Question.Answers.Count() > 2)
                            {
                                return true;
                            }

                            return false;
                        }));
            }
        }

        private RelayCommand moveLineUpCommand;

        /// <summary>
        /// Gets the MoveLineUp.
        /// </summary>
        public RelayCommand MoveLineUpCommand
        {
            get
            {
                return moveLineUpCommand
                    ?? (moveLineUpCommand = new RelayCommand(
                    () => Question.Answers.MoveUp(SelectedAnswer), 
                    () => 
                        {
                            // Both null checks come before CanMoveUp, so the command stays
                            // disabled while no question is loaded.
                            return Question != null && Question.Answers != null && Question.Answers.CanMoveUp(SelectedAnswer);
                        }));
            }
        }

        private RelayCommand moveLineDownCommand;

        /// <summary>
        /// Gets the MoveLineDown.
        /// </summary>
        public RelayCommand MoveLineDownCommand
        {
            get
            {
                return moveLineDownCommand
                    ?? (moveLineDownCommand = new RelayCommand(
                    () => Question.Answers.MoveDown(SelectedAnswer), 
                    () => 
                        {
                            // Mirrors the move-up check; whether the last answer can move is
                            // decided by CanMoveDown.
                            return Question != null && Question.Answers != null && Question.Answers.CanMoveDown(SelectedAnswer);
                        }));
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the MultichoiceEditorViewModel class.
        /// </summary>
        public MultichoiceEditorViewModel()
        {
            // Any question that is not a Multichoice arrives here as null, so this editor clears
            // itself when another question type is selected.
            Messenger.Default.Register<QuestionToEditSelected>(this, x => this.Question = x.Question as Multichoice);
            
            // Design-time sample data only; at runtime the question comes from the messenger.
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
                Question = new Multichoice()
                {
                    QuestionText = "<p><strong><span style=\"text-decoration: underline;\">Hier steht der Fragetext.</span></strong></p>"
                };
            }
        }
    }
}
