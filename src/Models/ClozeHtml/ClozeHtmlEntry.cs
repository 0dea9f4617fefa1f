using GalaSoft.MvvmLight;
using System.ComponentModel;

namespace Quizgenerator.Models.ClozeHtml
{
    /// <summary>
    /// One answer option inside a blank. Each setter notifies its Parent so that the owning blank
    /// re-renders HtmlString.
    /// </summary>
    public class ClozeHtmlEntry : ObservableObject
    {
        #region Properties


        private string answer = string.Empty;
        /// <summary>
        /// The <see cref="Answer" /> property's name.
        /// </summary>
        public const string AnswerPropertyName = "Answer";

        /// <summary>
        /// Sets and gets the Answer property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Answer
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
                // Parent is null until the entry is added to a ClozeHtml's original Entries
                // collection.
                if (Parent != null)
                    Parent.EntryChanged();
            }
        }

        private string feedback = string.Empty;
        /// <summary>
        /// The <see cref="Feedback" /> property's name.
        /// </summary>
        public const string FeedbackPropertyName = "Feedback";

        /// <summary>
        /// Sets and gets the Feedback property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Feedback
        {
            get
            {
                return feedback;
            }

            set
            {
                if (feedback == value)
                {
                    return;
                }

                RaisePropertyChanging(FeedbackPropertyName);
                feedback = value;
                RaisePropertyChanged(FeedbackPropertyName);
                if (Parent != null)
                    Parent.EntryChanged();
            }
        }

        private string tolerance = string.Empty;
        /// <summary>
        /// The <see cref="Tolerance" /> property's name.
        /// </summary>
        public const string TolerancePropertyName = "Tolerance";

        /// <summary>
        /// Sets and gets the Tolerance property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Tolerance
        {
            get
            {
                return tolerance;
            }

            set
            {
                if (tolerance == value)
                {
                    return;
                }

                RaisePropertyChanging(TolerancePropertyName);
                tolerance = value;
                RaisePropertyChanged(TolerancePropertyName);
                if (Parent != null)
                    Parent.EntryChanged();
            }
        }


        private int fraction = 0;
        /// <summary>
        /// The <see cref="Fraction" /> property's name.
        /// </summary>
        public const string FractionPropertyName = "Fraction";

        /// <summary>
        /// Sets and gets the Fraction property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int Fraction
        {
            get
            {
                return fraction;
            }

            set
            {
                if (fraction == value)
                {
                    return;
                }

                RaisePropertyChanging(FractionPropertyName);
                fraction = value;
                RaisePropertyChanged(FractionPropertyName);
                if (Parent != null)
                    Parent.EntryChanged();
            }
        }

        private ClozeHtml parent;
        /// <summary>
        /// Hidden from designer serialization because it points back to the owner, which would make
        /// a cycle.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ClozeHtml Parent
        {
            get => parent;
            set => parent = value;
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            return Answer;
        }

        /// <summary>
        /// Writes the fields directly, so no change notification is raised and Parent is left
        /// unchanged.
        /// </summary>
        public void Set(ClozeHtmlEntry entry)
        {
            answer = entry.Answer;
            feedback = entry.Feedback;
            tolerance = entry.Tolerance;
            // Reads the other entry's private field, which holds the same value as its Fraction
            // property.
            fraction = entry.fraction;
        }
        #endregion
    }
}
