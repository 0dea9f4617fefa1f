/*
 * Contract for showing message boxes; one overload returns which button was chosen.
 */
namespace Quizgenerator.Interfaces
{
    public interface IMessageBoxService
    {
        GenericMessageBoxResult Show(string message, string caption, GenericMessageBoxButton buttons);
        void Show(string message, string caption);
    }
}
