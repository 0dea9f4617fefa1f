using System.Collections.Generic;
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
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class NumericalEditorViewModel : ViewModelBase
    {

        #region Properties

        /// <summary>
        /// The <see cref="Question" /> property's name.
        /// </summary>
        public const string QuestionPropertyName = "Question";

        private Numerical question = null;

        /// <summary>
        /// Sets and gets the Question property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Numerical Question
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
        /// The <see cref="Answer" /> property's name.
        /// </summary>
        public const string AnswerPropertyName = "Answer";

        private Answer answer = null;

        /// <summary>
        /// Sets and gets the Answer property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Answer Answer
        {
            get
            {
                return answer;
            }

            set
            {
                if (answer == value)
                {
                    return;
                }

                RaisePropertyChanging(AnswerPropertyName);
                answer = value;
                RaisePropertyChanged(AnswerPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="SelectedUnit" /> property's name.
        /// </summary>
        public const string SelectedUnitPropertyName = "SelectedUnit";

        private Unit selectedUnit = null;

        /// <summary>
        /// Sets and gets the SelectedUnit property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Unit SelectedUnit
        {
            get
            {
                return selectedUnit;
            }

            set
            {
                if (selectedUnit == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedUnitPropertyName);
                selectedUnit = value;
                RaisePropertyChanged(SelectedUnitPropertyName);
            }
        }

        /// <summary>
        /// Adds a unit, not an answer; a numerical question keeps a single answer but can have many
        /// units.
        /// </summary>
        private RelayCommand addLineCommand;

        /// <summary>
        /// Gets the AddLineCommand.
        /// </summary>
        public RelayCommand AddLineCommand
        {
            get
            {
                return addLineCommand
                    ?? (addLineCommand = new RelayCommand(
                    delegate
                    {
                        Question.Units.Add(new Unit());
                    },
                    // Without a question, as after its deletion, there is nothing to add to.
                    () => Question != null));
            }
        }

        private RelayCommand<Unit> deleteLineCommand;

        /// <summary>
        /// Gets the DeleteLineCommand.
        /// </summary>
        public RelayCommand<Unit> DeleteLineCommand
        {
            get
            {
                return deleteLineCommand
                    ?? (deleteLineCommand = new RelayCommand<Unit>(
                    (p) => Question.Units.Remove(p),
                    (p) => Question != null ? Question.Units.Count > 1 : false));
            }
        }

        private RelayCommand moveLineUpCommand;

        /// <summary>
        /// Gets the MoveLineUpCommand.
        /// </summary>
        public RelayCommand MoveLineUpCommand
        {
            get
            {
                // Moving depends on SelectedUnit; the CanMoveUp and CanMoveDown extensions decide
                // whether a move is possible for the current position.
                return moveLineUpCommand
                    ?? (moveLineUpCommand = new RelayCommand(() => Question.Units.MoveUp(SelectedUnit), 
                    () => Question != null && Question.Units != null && Question.Units.CanMoveUp(SelectedUnit)));
            }
        }

        private RelayCommand moveLineDownCommand;

        /// <summary>
        /// Gets the MoveLineDownCommand.
        /// </summary>
        public RelayCommand MoveLineDownCommand
        {
            get
            {
                return moveLineDownCommand
                    ?? (moveLineDownCommand = new RelayCommand(() => Question.Units.MoveDown(SelectedUnit),
                    () => Question != null && Question.Units != null && Question.Units.CanMoveDown(SelectedUnit)));
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the NumericalEditorViewModel class.
        /// </summary>
        public NumericalEditorViewModel()
        {
            Messenger.Default.Register<QuestionToEditSelected>(
                this,
                x =>
                {
                    // A numerical question always gets exactly one editable Answer; if the list is
                    // empty, a new answer is created and added to the question. Any other
                    // selection leaves no answer to edit.
                    Answer = null;
                    Question = x.Question as Numerical;
                    if (Question == null) return;
                    // Only the first answer is edited; any further answers in the question are
                    // kept but not shown here.
                    Answer = Question.Answers.FirstOrDefault();
                    if (Answer != null) return;
                    Answer = new Answer();
                    Question.Answers.Add(Answer);
                });

            if (IsInDesignModeStatic)
            {
                // Code runs in Blend --> create design time data.
                Question = new Numerical()
                {
                    Answers = new System.Collections.ObjectModel.ObservableCollection<Answer>()
                    {
                        new Answer()
                        {
                            Feedback = "",
                            Fraction = 100,
                            Text = ""
                        },
                    },
                    Units = new System.Collections.ObjectModel.ObservableCollection<Unit>()
                    {
                        new Unit()
                        {
                            UnitName = "1",
                            Multiplier = "1"
                        },
                    }
                };
            }
        }
    }
}
