/*
 * Reports which button closed a message box: Ok or Cancel.
 */
namespace Quizgenerator.Interfaces
{
    public enum GenericMessageBoxResult
    {
        Ok,
        Cancel
    }
}
