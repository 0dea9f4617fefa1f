using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Messages;
using Quizgenerator.Models;
using Quizgenerator.Models.Question;

namespace Quizgenerator.ViewModels
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class ShortanswerEditorViewModel : ViewModelBase
    {

        #region Properties

        /// <summary>
        /// The <see cref="Question" /> property's name.
        /// </summary>
        public const string QuestionPropertyName = "Question";

        private Shortanswer _question = null;

        /// <summary>
        /// Sets and gets the Question property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Shortanswer Question
        {
            get
            {
                return _question;
            }

            set
            {
                if (_question == value)
                {
                    return;
                }

                RaisePropertyChanging(QuestionPropertyName);
                _question = value;
                RaisePropertyChanged(QuestionPropertyName);
            }
        }

        private RelayCommand _addLineCommand;

        /// <summary>
        /// Gets the AddLineCommand.
        /// </summary>
        public RelayCommand AddLineCommand
        {
            get
            {
                return _addLineCommand
                    ?? (_addLineCommand = new RelayCommand(
                    delegate
                    {
                        // Assumes Question is set; this command has no CanExecute guard, so
                        // running it with no short-answer question selected throws.
                        Question.Answers.Add(new Answer());
                    }));
            }
        }

        private RelayCommand<Answer> _deleteLineCommand;

        /// <summary>
        /// Gets the DeleteLineCommand.
        /// </summary>
        public RelayCommand<Answer> DeleteLineCommand
        {
            get
            {
                // Deletion is disabled while only one answer is left, so a question always keeps
                // at least one answer. Without a question it is disabled too.
                return _deleteLineCommand
                    ?? (_deleteLineCommand = new RelayCommand<Answer>(
                    (p) => Question.Answers.Remove(p),
                    (p) => Question != null ? Question.Answers.Count() > 1 : false));
            }
        }

        /// <summary>
        /// This property is a Dictionary of CaseSensitiveOptions.
        /// The Key will be the true/false of the Case Sensitivity.
        /// </summary>
        public static Dictionary<bool, string> CaseSensitiveOptions
        {
            // The key is the stored case-sensitivity flag and the value is its German label.
            get
            {
                return new Dictionary<bool, string>()
                {
                    {false, "Nein, Groß-/Kleinschreibung unwichtig"},
                    {true, "Ja, Groß-/Kleinschreibung muss stimmen"}
                };
            }
        }

        /// <summary>
        /// This property is a Dictionary of the Possible Percentages.
        /// The Key will calculated to fraction.
        /// </summary>
        public static Dictionary<decimal, string> Fractions
        {
            // Decimal keys from 100 down to 0; the key is the percentage and is stored as the
            // answer's fraction.
            get
            {
                return new Dictionary<decimal, string>()
                {
                    {100, "100%"},
                    {90, "90%"},
                    {80, "80%"},
                    {70, "70%"},
                    {60, "60%"},
                    {50, "50%"},
                    {40, "40%"},
                    {30, "30%"},
                    {20, "20%"},
                    {10, "10%"},
                    {0, "0%"}
                };
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the ShortanswerEditorViewModel class.
        /// </summary>
        public ShortanswerEditorViewModel()
        {
            // A non-short-answer selection sets Question to null, and the views bound to it are
            // emptied.
            Messenger.Default.Register<QuestionToEditSelected>(
                this,
                x => Question = x.Question as Shortanswer);
        }
    }
}
