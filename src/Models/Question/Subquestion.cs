/*
 * Observable pair of question and answer strings, both starting empty. Each setter skips unchanged
 * values and otherwise raises PropertyChanging and PropertyChanged around the assignment.
 */
using GalaSoft.MvvmLight;

namespace Quizgenerator.Models.Question
{
  public class Subquestion : ObservableObject
  {
    /// <summary>
    /// Name constants must match the property names used in notifications.
    /// </summary>
    public const string QuestionPropertyName = "Question";
    private string _question = string.Empty;

    public string Question
    {
      get { return _question; }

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

    public const string AnswerPropertyName = "Answer";
    private string _answer = string.Empty;

    public string Answer
    {
      get { return _answer; }

      set
      {
        if (_answer == value)
        {
          return;
        }

        RaisePropertyChanging(AnswerPropertyName);
        _answer = value;
        RaisePropertyChanged(AnswerPropertyName);
      }
    }
  }
}
