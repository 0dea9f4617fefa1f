/*
 * Contract for turning a XAML string into an HTML string.
 */
namespace Quizgenerator.Interfaces
{
    public interface IXamlToHtmlConverter
    {
        string Convert(string xaml);
    }
}
