using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Messages;
using Quizgenerator.Models.Question;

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
    public class TrueFalseEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// The <see cref="Question" /> property's name.
        /// </summary>
        public const string QuestionPropertyName = "Question";

        /// <summary>
        /// Private Question for Binding
        /// </summary>
        private TrueFalse question = null;

        /// <summary>
        /// Sets and gets the Question property.
        /// </summary>
        public TrueFalse Question
        {
            get
            {
                return this.question;
            }

            set
            {
                // Reference comparison, so re-selecting the same question raises no notification.
                if (this.question == value)
                {
                    return;
                }

                this.RaisePropertyChanging(QuestionPropertyName);
                this.question = value;
                this.RaisePropertyChanged(QuestionPropertyName);
            }
        }

        /// <summary>
        /// Initializes a new instance of the TrueFalseEditorViewModel class.
        /// </summary>
        public TrueFalseEditorViewModel()
        {
            // The as-cast sets Question to null for any other question type, so this editor blanks
            // out when a non true/false question is chosen.
            Messenger.Default.Register<QuestionToEditSelected>(this, x => this.Question = x.Question as TrueFalse);

            // Gives the designer a sample question; at runtime this branch is skipped.
            if (IsInDesignMode)
            {
                Question = new TrueFalse()
                {
                    QuestionText = "<p><strong><span style=\"text-decoration: underline;\">Hier steht der Fragetext.</span></strong></p>",
                };
            }
        }
    }
}
