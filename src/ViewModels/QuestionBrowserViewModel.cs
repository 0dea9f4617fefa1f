/*
 * Owns the ordered list of questions being authored and the one currently selected. It adds
 * questions from AddLoadedQuestions and AddNewQuestion messages, answers RequestQuestions with the
 * live collection, and empties the list on RemoveAllQuestions. Every change of SelectedQuestion,
 * including to null, is broadcast as QuestionToEditSelected, which is how the editor learns what
 * to show. The delete, up and down commands act on that selection.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Messages;
using Quizgenerator.Models.Question;
using Quizgenerator.Utilities;
using System.Collections.ObjectModel;

namespace Quizgenerator.ViewModels
{
    public class QuestionBrowserViewModel : ViewModelBase
    {
        /// <summary>
        /// Numbers new questions from 1. It only counts up and is not reset when all questions are
        /// removed, so numbering continues after a clear.
        /// </summary>
        private int questionCounter = 1;
        private ObservableCollection<Question> questions = new ObservableCollection<Question>();
        private ObservableCollection<Question> selectedQuestions = new ObservableCollection<Question>();

        #region Questions

        /// <summary>
        /// The <see cref="Questions" /> property's name.
        /// </summary>
        public const string QuestionsPropertyName = "Questions";

        /// <summary>
        /// Gets the Questions property.
        /// </summary>
        public ObservableCollection<Question> Questions
        {
            get
            {
                return questions;
            }

            set
            {
                if (questions == value)
                {
                    return;
                }

                RaisePropertyChanging(QuestionsPropertyName);
                questions = value;
                RaisePropertyChanged(QuestionsPropertyName);
            }
        }

        #endregion

        #region SelectedQuestion

        /// <summary>
        /// The <see cref="SelectedQuestion" /> property's name.
        /// </summary>
        public const string SelectedQuestionPropertyName = "SelectedQuestion";
        private Question question;

        /// <summary>
        /// Gets the SelectedQuestion property.
        /// </summary>
        public Question SelectedQuestion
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

                RaisePropertyChanging(SelectedQuestionPropertyName);
                question = value;
                RaisePropertyChanged(SelectedQuestionPropertyName);
            }
        }

        #endregion

        #region Commands

        private RelayCommand deleteSelectedCommand;
        /// <summary>
        /// Clearing the selection after removal also broadcasts a null QuestionToEditSelected, so
        /// the editor stops showing the deleted question.
        /// </summary>
        public RelayCommand DeleteSelectedCommand => deleteSelectedCommand ?? (deleteSelectedCommand = new RelayCommand(
            () =>
            {
                Questions.Remove(SelectedQuestion);
                SelectedQuestion = null;
            }, () => SelectedQuestion != null));

        #endregion

        #region SelectedQuestions

        /// <summary>
        /// The <see cref="SelectedQuestions" /> property's name.
        /// </summary>
        public const string SelectedQuestionsPropertyName = "SelectedQuestions";

        /// <summary>
        /// Gets the SelectedQuestions property.
        /// </summary>
        public ObservableCollection<Question> SelectedQuestions
        {
            get
            {
                return selectedQuestions;
            }

            set
            {
                if (selectedQuestions == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedQuestionsPropertyName);
                selectedQuestions = value;
                RaisePropertyChanged(SelectedQuestionsPropertyName);
            }
        }

        #endregion

        #region UpCommand

        private RelayCommand upCommand;
        /// <summary>
        /// Moves the selected question one place towards the start; can-execute asks CanMoveUp
        /// about the current selection.
        /// </summary>
        public RelayCommand UpCommand => upCommand ?? (upCommand = new RelayCommand(
            () => questions.MoveUp(SelectedQuestion), () => questions != null && questions.CanMoveUp(SelectedQuestion)));

        #endregion

        #region DownCommand

        private RelayCommand downCommand;
        /// <summary>
        /// Same as UpCommand, but towards the end of the list.
        /// </summary>
        public RelayCommand DownCommand => downCommand ?? (downCommand = new RelayCommand(
            () => questions.MoveDown(SelectedQuestion), () => questions != null && questions.CanMoveDown(SelectedQuestion)));
        #endregion

        public QuestionBrowserViewModel()
        {
            // Sample data only appears in the designer; at run time the list starts empty and is
            // filled through messages.
            DesignTimeInit();
            RegisterMessages();
            RegisterPropertyChangedListeners();
        }

        private void RegisterMessages()
        {
            Messenger.Default.Register<AddLoadedQuestions>(this, x =>
                {
                    // Appended in the order the message yields them; the import dialog sends a
                    // deferred query, which is enumerated here.
                    foreach (var question in x.Questions)
                    {
                        Questions.Add(question);
                    }
                });

            Messenger.Default.Register<AddNewQuestion>(this, x =>
            {
                // The question is renamed whatever its name was. For example, with the counter at
                // 3 it becomes 3.Frage, and the next new question gets 4.Frage.
                x.Question.Name = $"{questionCounter}.Frage";
                questionCounter += 1;
                Questions.Add(x.Question);
                // Selecting it triggers the PropertyChanged listener below, which sends the new
                // question to the editor.
                SelectedQuestion = x.Question;
            });

            // Replies with the Questions collection itself, not a copy; the export dialog copies
            // its items into its own list.
            Messenger.Default.Register<RequestQuestions>(this, x => Messenger.Default.Send(new AllQuestions { Questions = Questions }));
            // The selection is cleared before the list, so the editor is told to show nothing
            // before its question disappears.
            Messenger.Default.Register<RemoveAllQuestions>(this, x => { SelectedQuestion = null; Questions.Clear(); });
        }

        private void RegisterPropertyChangedListeners()
        {
            // The view model listens to its own change notification instead of sending from the
            // setter; only SelectedQuestion triggers a message.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == SelectedQuestionPropertyName)
                {
                    Messenger.Default.Send(new QuestionToEditSelected {Question = SelectedQuestion});
                }
            };
        }


        private void DesignTimeInit()
        {
            if (IsInDesignMode)
            {
                for (var i = 0; i < 10; i++)
                {
                    Questions.Add(new TrueFalse { Name = "Question_" + i, QuestionText = "Whats up?" });
                }
            }
        }
    }
}
