/*
 * Turns a question object into an image by reading a QuestionTypeAttribute from the object's
 * runtime type and loading a BitmapImage from its IconPath as a relative URI; conversion is
 * one-way.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using Quizgenerator.Attributes;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Converters
{
    public class QuestionTypeToIconConverter : IValueConverter
    {           
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var type =  value.GetType();
                var attributes = Attribute.GetCustomAttributes(type).ToList();
                // The first QuestionTypeAttribute found wins. If none is present, or anything
                // throws, including GetType on a null value, Binding.DoNothing leaves the target
                // unchanged.
                foreach (Attribute attribute in attributes)
                {
                    var questionType = attribute as QuestionTypeAttribute;
                    if (questionType == null)
                        continue;
                    
                    var uri = new Uri(questionType.IconPath, UriKind.Relative);
                    return new System.Windows.Media.Imaging.BitmapImage(uri);                    
                }
                
            }
            catch (Exception)
            {
                return Binding.DoNothing;                
            }
          
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {            
            throw new NotImplementedException();
        }        
    }
}
