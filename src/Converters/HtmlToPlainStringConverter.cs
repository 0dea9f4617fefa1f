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
            string html = value as string;
            // Entities are decoded before tags are stripped, so an encoded tag such as &lt;b&gt;
            // is also removed as a tag.
            string text = html != null ? HtmlRemoval.StripTagsCharArray(WebUtility.HtmlDecode(html)) : string.Empty;
            // Only line feeds are removed. Carriage returns and other whitespace are kept.
            return text.Replace("\n", "");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }      
    }
}
