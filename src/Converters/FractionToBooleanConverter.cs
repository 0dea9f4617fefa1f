using System;
using System.Globalization;
using System.Windows.Data;

namespace Quizgenerator.Converters
{
  /// <summary>
  /// Maps a grade fraction to a checkbox state. Any positive int or decimal is true, and anything
  /// else, null included, is false.
  /// </summary>
  public class FractionToBooleanConverter : IValueConverter
  {
    /// <summary>
    /// Converts a value. 
    /// </summary>
    /// <returns>
    /// A converted value. If the method returns null, the valid null value is used.
    /// </returns>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is int)
      {
        return ((int)value) > 0;        
      }
      if (value is decimal)
      {
        return ((decimal)value) > 0;
      }
      return false;
    }
    
    /// <summary>
    /// Converts a value. 
    /// </summary>
    /// <returns>
    /// A converted value. If the method returns null, the valid null value is used.
    /// </returns>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Back-conversion gives 100 for true and 0 for false, so partial fractions become full marks
      // when the box is checked.
      if (!(value is bool))
        throw new Exception("Boolean expected");
      return ((bool) value) ? 100 : 0;
    }
  }
}
