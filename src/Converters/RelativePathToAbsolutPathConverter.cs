/*
 * Resolves a relative path string against the process's current working directory with
 * Path.GetFullPath. A non-string value, or a path that makes GetFullPath throw, gives null;
 * conversion is one-way.
 */
using System;
using System.IO;
using System.Windows.Data;

namespace Quizgenerator.Converters
{
    class RelativePathToAbsolutPathConverter : IValueConverter
    {
         public object Convert(object value, Type targetType, object parameter,
                      System.Globalization.CultureInfo culture)
        {
            var relative = value as string;
            try
            {
                return relative != null ? Path.GetFullPath(relative) : null;
            }
            catch (Exception)
            {                
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }    
    }
}
