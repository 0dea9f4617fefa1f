/*
 * Exposes a Question and a PenaltyEnabled flag as dependency properties so whatever hosts this
 * control can set or bind them. Question starts as null and PenaltyEnabled starts as true.
 */
using Quizgenerator.Models.Question;
using System.Windows;
using System.Windows.Controls;

namespace Quizgenerator.Controls
{
    /// <summary>
    /// Interaction logic for GeneralQuestionControl.xaml
    /// </summary>
    public partial class GeneralQuestionControl : UserControl
    {
        /// <summary>
        /// These are the names passed to Register below. They must match the CLR property names for
        /// XAML and bindings to resolve them.
        /// </summary>
        public const string QuestionPropertyName = "Question";
        public const string PenaltyEnabledPropertyName = "PenaltyEnabled";

        public Question Question
        {
            get { return (Question)GetValue(QuestionProperty); }
            set { SetValue(QuestionProperty, value); }
        }
        
        public bool PenaltyEnabled
        {
            get { return (bool)GetValue(PenaltyEnabledProperty); }
            set { SetValue(PenaltyEnabledProperty, value); }
        }

        /// <summary>
        /// No change callback is registered, so assigning a new Question runs no code in this
        /// class.
        /// </summary>
        public static readonly DependencyProperty QuestionProperty =
            DependencyProperty.Register(QuestionPropertyName,
                typeof(Question), typeof(GeneralQuestionControl),
                new UIPropertyMetadata(null));

        public static readonly DependencyProperty PenaltyEnabledProperty =
            DependencyProperty.Register(PenaltyEnabledPropertyName,
                typeof(bool), typeof(GeneralQuestionControl),
                new UIPropertyMetadata(true));

        public GeneralQuestionControl()
        {
            InitializeComponent();
        }
    }
}
