/*
 * Observable model of one answer with text, feedback, a decimal fraction and a decimal tolerance.
 * Each setter does nothing when the new value equals the old one. Otherwise it raises
 * PropertyChanging, stores the value and raises PropertyChanged, using the matching name constant.
 */
using GalaSoft.MvvmLight;

namespace Quizgenerator.Models.Question
{
  public class Answer : ObservableObject
  {
    /// <summary>
    /// Each name constant must equal its property's name, since it is the name sent in change
    /// notifications.
    /// </summary>
    public const string TextPropertyName = "Text";
    /// <summary>
    /// Strings start as empty rather than null.
    /// </summary>
    private string _text = string.Empty;

    public string Text
    {
      get { return _text; }

      set
      {
        if (_text == value)
        {
          return;
        }

        RaisePropertyChanging(TextPropertyName);
        _text = value;
        RaisePropertyChanged(TextPropertyName);
      }
    }

    public const string FeedbackPropertyName = "Feedback";
    private string _feedback = string.Empty;

    public string Feedback
    {
      get { return _feedback; }

      set
      {
        if (_feedback == value)
        {
          return;
        }

        RaisePropertyChanging(FeedbackPropertyName);
        _feedback = value;
        RaisePropertyChanged(FeedbackPropertyName);
      }
    }

    public const string FractionPropertyName = "Fraction";
    private decimal _fraction;

    /// <summary>
    /// Any decimal is accepted; no range is enforced here.
    /// </summary>
    public decimal Fraction
    {
      get { return _fraction; }

      set
      {
        if (_fraction == value)
        {
          return;
        }

        RaisePropertyChanging(FractionPropertyName);
        _fraction = value;
        RaisePropertyChanged(FractionPropertyName);
      }
    }

    public const string TolerancePropertyName = "Tolerance";
    private decimal _tolerance;

    public decimal Tolerance
    {
      get { return _tolerance; }

      set
      {
        if (_tolerance == value)
        {
          return;
        }

        RaisePropertyChanging(TolerancePropertyName);
        _tolerance = value;
        RaisePropertyChanged(TolerancePropertyName);
      }
    }
  }
}
