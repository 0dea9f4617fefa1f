/*
 * Wraps one parsed ClozeHtml so it can serve as a DataContext, raising change notifications before
 * and after it is replaced.
 */
using Quizgenerator.Models.ClozeHtml;
using GalaSoft.MvvmLight;

namespace Quizgenerator.Controls
{
    public class ClozeBindingObject : ObservableObject
    {
        public const string ClozeHtmlPropertyName = "ClozeHtml";
        private ClozeHtml cloze;

        public ClozeHtml ClozeHtml
        {
            get
            {
                return cloze;
            }
            set
            {
                // Assigning a value equal by == to the current one raises no notifications.
                if (cloze == value)
                {
                    return;
                }

                RaisePropertyChanging(ClozeHtmlPropertyName);
                cloze = value;
                RaisePropertyChanged(ClozeHtmlPropertyName);
            }
        }
    }
}
