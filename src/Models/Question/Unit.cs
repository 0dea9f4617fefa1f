/*
 * Observable unit with a name and a multiplier, both strings starting empty. Setters skip
 * unchanged values and otherwise notify before and after the assignment.
 */
using GalaSoft.MvvmLight;

namespace Quizgenerator.Models.Question
{
  public class Unit : ObservableObject
  {
    public const string MultiplierPropertyName = "Multiplier";
    private string _multiplier = string.Empty;

    /// <summary>
    /// Kept as text; nothing here parses it or checks that it is a number.
    /// </summary>
    public string Multiplier
    {
      get { return _multiplier; }

      set
      {
        if (_multiplier == value)
        {
          return;
        }

        RaisePropertyChanging(MultiplierPropertyName);
        _multiplier = value;
        RaisePropertyChanged(MultiplierPropertyName);
      }
    }

    public const string UnitNamePropertyName = "UnitName";
    private string _unitName = string.Empty;

    public string UnitName
    {
      get { return _unitName; }

      set
      {
        if (_unitName == value)
        {
          return;
        }

        RaisePropertyChanging(UnitNamePropertyName);
        _unitName = value;
        RaisePropertyChanged(UnitNamePropertyName);
      }
    }
  }
}
