/*
 * Contract for turning a string of HTML into a XAML string.
 */
namespace Quizgenerator.Interfaces
{
    public interface IHtmlToXamlConverter
    {
        string Convert(string html);
    }
}
