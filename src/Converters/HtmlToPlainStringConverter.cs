using System;
using System.Globalization;
using System.Net;
using System.Windows.Data;
using Quizgenerator.Utilities;

namespace Quizgenerator.Converters
{
    public class HtmlToPlainStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {                               
            string s = value as string;
            // Entities are decoded before tags are stripped, so an encoded tag such as &lt;b&gt;
            // is also removed as a tag.
            string tmp = s != null ? HtmlRemoval.StripTagsCharArray(WebUtility.HtmlDecode(s)) : string.Empty;
            // Only line feeds are removed. Carriage returns and other whitespace are kept.
            tmp = tmp.Replace("\n", "");
            return tmp;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }      
    }
}
