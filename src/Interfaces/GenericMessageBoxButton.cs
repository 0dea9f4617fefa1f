/*
 * Choices of buttons a message box offers: Ok alone, or Ok with Cancel.
 */
namespace Quizgenerator.Interfaces
{
    public enum GenericMessageBoxButton
    {
        Ok,
        OkCancel
    }
}
